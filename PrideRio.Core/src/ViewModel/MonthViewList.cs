using System;

namespace PrideRio.Core.ViewModel
{
    /// <summary>
    /// Plain data holder for one list item: title, count, picture reference and id.
    /// </summary>
    public class MonthViewList
    {

        public String Title { get; set; }

        public int Count { get; set; }

        public String ProfilePicture { get; set; }

        public int Id { get; set; }

    }
}
