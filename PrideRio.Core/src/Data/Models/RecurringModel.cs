/*
 * One dated staff-and-service slot with add-ons and their amount; both availability flags start
 * true.
 */
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Models
{
    public class RecurringModel
    {
        public Staff Staff { get; set; }
        public Service Service { get; set; }
        public DateTime Date { get; set; }
        public bool IsRemoved { get; set; }
        public bool IsAvailable { get; set; } = true;
        public bool IsAvailablebutBlock { get; set; } = true;
        /// <summary>
        /// A public field, not a property. It is created empty, so a new instance can take Add
        /// calls without a null check.
        /// </summary>
        public List<OrderAddOn> AddonList = new List<OrderAddOn>();
        public decimal Addonamount { get; set; }
    }
}
