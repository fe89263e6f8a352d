/*
 * Collects whole-day unavailability blocks for a set of staff members and sends them to
 * BlockDatesService as one batch. A caller fills StaffList and SelectedBlockDate, then calls
 * CreateList. CreateList builds the entries into BlockDates and calls Insert, and the service's
 * outcome lands in Result.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core.ViewModel
{
    public class BlockDatesViewModel : BaseViewModel
    {
        public BlockDatesViewModel()
        {
            this.BlockDates = new List<FutureUnavailability>();
            this.Result = new ResultHelper<FutureUnavailability>();
        }
        public Staff SelectedStaff { get; set; }
        public List<FutureUnavailability> BlockDates { get; set; }
        public List<Staff> StaffList { get; set; }
        public List<DateTime> SelectedBlockDate { get; set; }
        public ResultHelper<FutureUnavailability> Result { get; set; }
        public void Insert()
        {
            try
            {
                this.Result = BlockDatesService.Insert(this.BlockDates);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds one entry per staff member per selected date, so 2 staff and 3 dates give 6
        /// entries, all with the same reason. Entries are appended to BlockDates instead of
        /// replacing it, so anything already in the list is sent to the service with them.
        /// </summary>
        public void CreateList(string reason)
        {
            try
            {
                foreach (Staff staff in this.StaffList)
                {
                    var items = from p in this.SelectedBlockDate
                                select new FutureUnavailability 
                                { 
                                    // Start and end are the same selected date value. The
                                    // recurring rule has no weekdays and the frequency text "0".
                                    Type="DATE",
                                    StaffId = staff.Id,
                                    StartDateTime = p,
                                    EndDateTime = p,
                                    RecurringRule = new RecuringRule
                                    {
                                        Byday = new List<String>(),
                                        Freq="0"
                                    },
                                    Reason = reason
                                    ,
                                };
                    this.BlockDates.AddRange(items);
                }
                this.Insert();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
