/*
 * Loads a batch's block dates, block times and googleBlockTime entries into lists, deletes the
 * selected ones through FutureUnavailabilityService, and builds readable text for a block's span
 * and recurrence. Each delete method either replaces IntResult with the service's result or, when
 * no ids are given, only sets its Message, so the UI reads IntResult after every call.
 * BlockDescription and BlockDetail are string builders that touch no state. BlockDetail calls
 * FindWeekOfDate for day-of-month recurrences.
 */
namespace PrideRio.Core
{
    using System;
    using System.Collections.Generic;
    using PrideRio.Core.Data.Models;
    using PrideRio.Core.Helpers;
    using PrideRio.Core.Data;
    using System.Linq;

    public class FutureUnavailabilityViewModel : BaseViewModel
    {
        public FutureUnavailabilityViewModel()
        {
            // Created up front so that a delete with an empty id list can set IntResult.Message
            // without a null check.
            IntResult = new ResultHelper<int>();
        }

        public Staff SelectedStaff { get; set; }
        public List<FutureUnavailability> BlockDates { get; set; }
        public List<FutureUnavailability> BlockTimeDate { get; set; }
        public List<FutureUnavailability> googleBlockTime { get; set; }
        public string Message { get; set; }

        public ResultHelper<FutureUnavailability> Result { get; set; }
        public ResultHelper<int> IntResult { get; set; }

        public void GetCustomerBatchDetails(int id)
        {
            try
            {
                var lstDetails = new List<Object>();
                lstDetails = FutureUnavailabilityService.GetFutureUnavailabilityBatchDetails(id);
                // The positions match the service's fixed order. A null first or second slot makes
                // the Results access throw, and that exception is rethrown; a null third slot just
                // leaves googleBlockTime null.
                var pageResultModel = (PagedResultModel<FutureUnavailability>)lstDetails[0];
                BlockDates = pageResultModel.Results.ToList();
                var pageResultModel1 = (PagedResultModel<FutureUnavailability>)lstDetails[1];
                BlockTimeDate = pageResultModel1.Results.ToList();

                googleBlockTime = (List<FutureUnavailability>)lstDetails[2];
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        public void DeleteDateById(List<int> blockDateIDs)
        {
            try
            {

                // An empty list skips the service and only writes the message onto the current
                // IntResult, which may still hold fields from an earlier delete. A null list
                // throws.
                if (blockDateIDs.Count > 0)
                {
                    IntResult = FutureUnavailabilityService.DeleteDateById(blockDateIDs);
                }
                else
                {
                    IntResult.Message = "Please select Block Date.";
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        public void DeleteTimeById(List<int> blockTimeDateIDs)
        {
            try
            {
                // Same empty-list rule as DeleteDateById, with the date-and-time message.
                if (blockTimeDateIDs.Count > 0)
                {
                    IntResult = FutureUnavailabilityService.DeleteTimeById(blockTimeDateIDs);
                }
                else
                {
                    IntResult.Message = "Please select Block Date & Time.";
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        public void DeleteGoogleTimeById(List<int> blockTimeDateIDs)
        {
            try
            {
                // Same empty-list rule, with the same message as DeleteTimeById.
                if (blockTimeDateIDs.Count > 0)
                {
                    IntResult = FutureUnavailabilityService.DeleteGoogleTimeById(blockTimeDateIDs);
                }
                else
                {
                    IntResult.Message = "Please select Block Date & Time.";
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        public string BlockDescription(DateTime StartDate, DateTime EndDate, DateTime StartTime, DateTime EndTime)
        {
            // The end moment is rebuilt from EndDate's date and EndTime's clock time. Both are
            // formatted with the current culture and the joined text is parsed back, so the
            // formats and the parse must agree.
            string endTime = EndDate.ToString("d");
            string endtimedate = EndTime.ToString("T");
            string f1 = endTime + " " + endtimedate;
            DateTime endSlot = Convert.ToDateTime(f1);
            string hoursmins;
            // StartTime is used whole, date included, as the start; StartDate only feeds the text.
            double diff = (endSlot - StartTime).TotalMinutes;
            // A span of exactly one day would show as 00 hours under the hh format, so it becomes
            // 1439 minutes and reads "23 hrs 59 min".
            if (diff == 1440)
            {
                diff = diff - 1;
            }
            if (diff > 59)
            {
                // Only the hours component (0 to 23) is printed, so whole days in a longer span do
                // not appear. Example: 90 minutes gives "01:30:00", hence "01 hrs 30 min"; 120
                // minutes gives "02 hrs".
                var str = TimeSpan.FromMinutes(diff);
                string f = str.ToString(@"hh\:mm\:ss");
                string hour = f.Substring(0, 2);
                string mins = f.Substring(3, 2);
                if (mins == "00")
                {
                    hoursmins = hour + " hrs";
                }
                else
                {
                    hoursmins = hour + " hrs " + mins + " min";
                }
            }
            else
            {
                // Below one hour the raw minute count is printed, e.g. 45 gives "45 min".
                hoursmins = diff + " min";
            }

            // The date and the time are joined only by the leading space of the time format, and
            // the time text is upper-cased.
            string blockDiscription = "from " + StartDate.ToString("MMMMM dd yyyy") + StartTime.ToString(" h:mm tt").ToUpper() + " (" + hoursmins + ")";
            return blockDiscription;
        }

        public string BlockDetail(DateTime StartDate, DateTime EndDate, string RecurringType, int RepeatEvery, List<string> WeekGroup, int Count)
        {
            string RecType = string.Empty, repeat = string.Empty, WeekList = string.Empty, details = string.Empty, occurrence = string.Empty;

            // Brackets open in repeat ("(Every N") or in "( Weekly on", and close in "days)" or in
            // the ")" added to a non-empty week list. A type not matched below leaves RecType
            // empty.
            if (RecurringType == "NONE")
            {
                RecType = "";
            }
            if (RecurringType == "DAILY")
            {
                if (RepeatEvery == 1)
                {
                    RecType = "Daily";
                }
                else
                {
                    RecType = "days)";
                }
            }
            if (RecurringType == "WEEKLY")
            {
                if (RepeatEvery > 1)
                {
                    RecType = "weeks on";
                }
                else
                {
                    RecType = "( Weekly on";
                }
            }
            if (RecurringType == "DAYOFMONTH")
            {
                RecType = FindWeekOfDate(StartDate);
            }
            if (RepeatEvery == 1)
            {
                repeat = "";
            }
            else
            {
                repeat = "(Every " + RepeatEvery;
            }
            if (Count > 0)
            {
                occurrence = ", " + Count + " times";
            }
            else
            {
                occurrence = "";
            }

            // A null WeekGroup makes string.Join throw; an empty one gives no week list and no
            // closing bracket.
            string WeekGroupVal = string.Join(", ", WeekGroup);
            if (WeekGroupVal == "")
            {
                WeekList = "";
            }
            else
            {
                WeekList = MiscellaneousHelper.ProperCase(WeekGroupVal);
                WeekList += ")";
            }
            // This date is treated as meaning no end, so no "till" clause is added. It is built
            // directly, independent of the current culture.
            DateTime MaxDate = new DateTime(2070, 1, 1);
            // Example: DAILY with RepeatEvery 3, no weekdays, Count 0 and EndDate equal to
            // StartDate gives repeat "(Every 3" and RecType "days)". The result is "(Every 3 days)
            // ", with a trailing space left by the empty week list.
            if (StartDate == EndDate || EndDate == MaxDate)
            {
                if (repeat == "")
                {
                    details = RecType + " " + WeekList + occurrence;
                }
                else
                {
                    details = repeat + " " + RecType + " " + WeekList + occurrence;
                }
            }
            else
            {
                // A real end date adds the till clause and keeps every separator space, even
                // around empty parts.
                details = "till " + EndDate.ToString("MMMMM dd yyyy") + " " + repeat + " " + RecType + " " + WeekList + occurrence;
            }
            return details;
        }

        public string FindWeekOfDate(DateTime date)
        {
            string WeekData = string.Empty;
            // The week rank is the day of the month divided by 7: days 1-7 give First, 8-14
            // Second, 15-21 Third, 22-28 Fourth and 29-31 Fifth. Example: the 15th gives 15/7 ≈
            // 2.14, so Third, as in "Monthly on Third Tuesday".
            double dt = Convert.ToDouble(date.ToString("dd"));
            double wd = dt / 7.0;
            string week = String.Empty;
            // The day name is the DayOfWeek enum name, whatever the culture.
            String day = date.DayOfWeek.ToString();

            if (wd <= 1)
            {
                week = "First";
            }
            if ((wd > 1) && (wd <= 2))
            {
                week = "Second";
            }
            if ((wd > 2) && (wd <= 3))
            {
                week = "Third";
            }
            if ((wd > 3) && (wd <= 4))
            {
                week = "Fourth";
            }
            if ((wd > 4) && (wd <= 5))
            {
                week = "Fifth";
            }
            WeekData = "Monthly on " + week + " " + day;
            return WeekData;
        }
    }
}
