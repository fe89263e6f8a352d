using System;
using System.Collections.Generic;

namespace PrideRio.Core
{
    /// <summary>
    /// Groups schedules that share one date range for display.
    /// </summary>
    public class WorkScheduleGroup
    {
        public DateTime StartDateTime { get; set; }
        public int Id { get; set; }
        public DateTime UntilDateTime { get; set; }
        public Boolean IsSelected { get; set; }//Used in frontend, checks the cbx
        /// <summary>
        /// A public field, not a property, so JSON.NET still maps it, but UI binding that needs
        /// properties will not see it.
        /// </summary>
        public List<WorkSchedule> WorkScheduleList;
        #region UI RELATED PROPERTIES
        public string Name { get; set; }//Used in frontend, for grouping like some kind of Category
        public string Color { get; set; }//Used in frontend, color of that staff, usually based on calendar
        #endregion
    }
}
