/*
 * Plain data record for a postal code area: its code and area name, the Ids of linked staff, and
 * enabled and selected flags.
 */
using System.Collections.Generic;

namespace PrideRio.Core
{
    public class PostalCodes
    {
        public int Id
        {
            get;
            set;
        }
        public string Code
        {
            get;
            set;
        }
        public string Area
        {
            get;
            set;
        }
        public List<int> Staff
        {
            get;
            set;
        }
        public bool IsEnabled
        {
            get;
            set;
        }
        public bool IsSelected
        {
            get;
            set;
        }
    }
}
