/*
 * Holds the inputs for blocking times on chosen dates for staff. Insert passes the BlockTimeDate
 * list, which the caller must fill first, to BlockTimeDateService and stores the returned outcome
 * in Result.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.ViewModel
{
    public class BlockTimeDateViewModel : BaseViewModel
    {
        public BlockTimeDateViewModel()
        {
            // The list and result start non-null, so an Insert before any filling sends an empty
            // list, and readers of Result never meet null.
            this.BlockTimeDate = new List<FutureUnavailability>();
            this.Result = new ResultHelper<FutureUnavailability>();
        }
        public Data.Models.Staff SelectedStaff { get; set; }
        public ResultHelper<FutureUnavailability> Result { get; set; }
        public List<FutureUnavailability> BlockTimeDate { get; set; }
        public List<Staff> StaffList { get; set; }
        public List<DateTime> SelectedBlockDate { get; set; }
        public string SelectedAvailableFromTime { get; set; }
        public string SelectedAvailableToTime { get; set; }
        public void Insert()
        {
            try
            {
                this.Result = BlockTimeDateService.Insert(this.BlockTimeDate);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
