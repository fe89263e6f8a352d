using System;

namespace PrideRio.Core
{
   /// <summary>
   /// One block of staff working time, either regular or additional.
   /// </summary>
   public class WorkSchedule
    {
       public string Type { get; set; }
       public int Id { get; set; }
       public int StaffId { get; set; }
       public int ServiceId { get; set; }
       public DateTime StartDateTime { get; set; }       
       public DateTime EndDateTime { get; set; }
       public int ScheduleId { get; set; }
       /// <summary>
       /// Meant for additional hours; when set, the block takes precedence over appointments
       /// already booked in that time.
       /// </summary>
       public Boolean IsOverrideBlock { get; set; } //Flags if additional work shedule, that is blocks existing appointments.
       public RecuringRule RecurringRule { get; set; }
       public Boolean IsSelected { get; set; }//Used in frontend, checks the cbx

       #region UI RELATED PROPERTIES
       public string Name { get; set; }//Used in frontend, for grouping like some kind of Category
       public string Color { get; set; }//Used in frontend, color of that staff, usually based on calendar
        #endregion
   }
}
