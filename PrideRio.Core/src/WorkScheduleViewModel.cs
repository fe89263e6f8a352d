/*
 * Holds the state behind the work-schedule screens and turns it into calls on WorkScheduleService,
 * StaffService and ServiceService. Loading goes through GetWorkScheduleBatch or
 * GetRegularSchedule, which fill WorkScheduleList. FilterByService_Staff and FilterScheduleByDay
 * then narrow that list to the selected group's REGULAR rows, and FilterForRegular splits those
 * rows into seven per-weekday lists. Entry rows are validated and turned into submit models for
 * inserts: WorkScheduleTemp feeds regular inserts, and Temp, seeded by GetWorkSchedule or
 * GetAdditionalWorkSchedule, feeds additional ones. Validation text is left in messaage and
 * service outcomes in RegularResult, AdditionalResult and IntResult. Deletes pick rows from the
 * cached lists and, on success, prune WorkScheduleList and RegularWorkScheduleList in place.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core
{
    public class WorkScheduleViewModel
    {
        /// <summary>
        /// Only the result holders, WorkSchedule with its RecurringRule, and
        /// SelectedWorkScheduleList are created here. The other lists stay null until a load method
        /// or the caller sets them, so filters and deletes need a load first.
        /// </summary>
        public WorkScheduleViewModel()
        {

            RegularResult = new List<ResultHelper<WorkSchedule>>();
            AdditionalResult = new ResultHelper<WorkSchedule>();
            this.WorkSchedule = new WorkSchedule
            {
                RecurringRule = new RecuringRule()
            };
            SelectedWorkScheduleList = new List<WorkSchedule>();
            IntResult = new ResultHelper<object>();
        }
        public Boolean IsAllServiceSelected { get; set; }

        /// <summary>
        /// Validation text from the create and insert methods; it is reset to empty at their start,
        /// so an empty value after a call means every entry row passed the time check.
        /// </summary>
        public string messaage { get; set; }
        public List<ResultHelper<WorkSchedule>> RegularResult { get; set; }
        /// <summary>
        /// Outcome of the last delete; DeleteRegularScheduleList sets IsSuccess on the existing
        /// instance when there is nothing to delete, which is why the constructor creates it.
        /// </summary>
        public ResultHelper<object> IntResult { get; set; }
        public ResultHelper<WorkSchedule> AdditionalResult { get; set; }
        public List<Service> ServiceList { get; set; }
        public List<Staff> StaffList { get; set; }
        public ScheduleGroup SelectedScheduleGroup { get; set; }
        public List<ScheduleGroup> ScheduleGroupList { get; set; }
        public WorkSchedule WorkSchedule { get; set; }
        public List<WorkSchedule> SelectedWorkScheduleList { get; set; }
        public List<WorkSchedule> RegularWorkScheduleList { get; set; }
        public List<WorkSchedule> AllWorkScheduleList { get; set; }
        public List<WorkSchedule> IrregularWorkScheduleList { get; set; }
        public List<WorkSchedule> WorkScheduleList { get; set; }
        public List<WorkSchedule> Reg_MondayScheduleList { get; set; }
        public List<WorkSchedule> Reg_TuesdayScheduleList { get; set; }
        public List<WorkSchedule> Reg_WednesdayScheduleList { get; set; }
        public List<WorkSchedule> Reg_ThursdayScheduleList { get; set; }
        public List<WorkSchedule> Reg_FridayScheduleList { get; set; }
        public List<WorkSchedule> Reg_SaturdayScheduleList { get; set; }
        public List<WorkSchedule> Reg_SundayScheduleList { get; set; }

        public List<DateTime> IrregularHeaderList { get; set; }
        public PagedResultModel<WorkSchedule> IrregularSchedulePageResult { get; set; }


        /// <summary>
        /// Entry rows for additional (irregular) schedules, read by
        /// CreateAdditionalScheduleSubmitModel and IrregularInsert.
        /// </summary>
        public List<WorkScheduleTemp> Temp { get; set; }

        /// <summary>
        /// Entry rows for regular schedules, read only by CreateRegularScheduleSubmitModel.
        /// </summary>
        public List<WorkScheduleTemp> WorkScheduleTemp { get; set; }
        /// <summary>
        /// Bounds of the displayed week: WeekStart is a Monday at midnight, and WeekEnd is set by
        /// GetWorkScheduleBatch and SetFutureDates to one second before the next Monday.
        /// </summary>
        public DateTime WeekStart { get; set; }
        public DateTime WeekEnd { get; set; }
        #region Regular Work Schedule


        public void RegularInsert(List<RegularWorkScheduleSubmitModel> schedules)
        {
            try
            {
                // Replaces RegularResult with the service's list of per-submission results;
                // nothing else in this class changes.
                RegularResult = WorkScheduleService.RegularInsert(schedules);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Builds one submit model per WorkScheduleTemp row, each carrying that row's single
        /// weekday and times plus the full staff and service id lists. For example, seven filled
        /// rows give seven models. A row with an unset start or end stops the whole method before
        /// anything is inserted, even rows already built, and leaves the weekday named in messaage.
        /// </summary>
        public void CreateRegularScheduleSubmitModel(int schedulegrpId, List<int> staffIds, List<int> serviceIds)
        {
            List<RegularWorkScheduleSubmitModel> list = new List<RegularWorkScheduleSubmitModel>();
            messaage = string.Empty;
            foreach (var regular in WorkScheduleTemp)
            {
                if (regular.StartTime == DateTime.MinValue || regular.EndTime == DateTime.MinValue)
                {
                    messaage = "Fill valid time for " + regular.Weekday;
                    return;
                }
                list.Add(new RegularWorkScheduleSubmitModel
                {
                    WorkDay = new List<string> { regular.Weekday },
                    StartTime = regular.StartTime,
                    EndTime = regular.EndTime,
                    ScheduleId = schedulegrpId,
                    StaffId = staffIds,
                    ServiceId = serviceIds
                });
            }
            RegularInsert(list);
        }
        #endregion

        #region Irregular Work Schedule

        /// <summary>
        /// Expands the Temp rows into one WorkSchedule per row, staff and service without inserting
        /// anything. For example, one row, 2 staff and 3 services give 6 entries, all sharing the
        /// same recurringRule instance. An unset time returns null with messaage set. Empty
        /// staffIds or serviceIds give an empty list with an empty message.
        /// </summary>
        public List<WorkSchedule> CreateAdditionalScheduleSubmitModel(RecuringRule recurringRule, List<int> staffIds, List<int> serviceIds, bool isOverRide)
        {
            List<WorkSchedule> list = new List<WorkSchedule>();
            messaage = string.Empty;
            try
            {
                foreach (var additional in Temp)
                {
                    if (additional.StartTime == DateTime.MinValue || additional.EndTime == DateTime.MinValue)
                    {
                        messaage = "Fill valid time ";
                        return null;
                    }
                    foreach (var staffId in staffIds)
                    {
                        foreach (var serviceId in serviceIds)
                        {
                            // ScheduleId 0 keeps these entries out of any schedule group, unlike
                            // regular rows, which FilterScheduleByDay matches to
                            // SelectedScheduleGroup.Id.
                            list.Add(new WorkSchedule
                            {
                                Type = "ADDITIONAL",
                                StaffId = staffId,
                                ServiceId = serviceId,
                                StartDateTime = additional.StartTime,
                                EndDateTime = additional.EndTime,
                                IsOverrideBlock = isOverRide,
                                ScheduleId = 0,
                                RecurringRule = recurringRule
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return list;

        }

        /// <summary>
        /// Sends one submit model per Temp row to the service, each with the full staff and service
        /// id lists. Only the row's start is sent as a DateTime; its end time rides on the copied
        /// rule's Until. On an invalid row it returns before the service call, so AdditionalResult
        /// keeps its previous value.
        /// </summary>
        public void IrregularInsert(RecuringRule recurringRule, List<int> staffIds, List<int> serviceIds, bool isOverRide)
        {
            try
            {
                List<AdditionalWorkScheduleSubmitModel> list = new List<AdditionalWorkScheduleSubmitModel>();
                messaage = string.Empty;
                foreach (var additional in Temp)
                {
                    if (additional.StartTime == DateTime.MinValue || additional.EndTime == DateTime.MinValue)
                    {
                        messaage = "Fill valid time for " + additional.Weekday;
                        return;
                    }
                    list.Add(new AdditionalWorkScheduleSubmitModel
                    {
                        RecurringRule = new RecuringRule
                        {
                            Byday = recurringRule.Byday,
                            Until = recurringRule.Until.Date.Add(additional.EndTime.TimeOfDay),
                            Count = recurringRule.Count,
                            Freq = recurringRule.Freq,
                            RepeatEvery = recurringRule.RepeatEvery
                        },
                        StartDatetime = additional.StartTime,
                        IsOverrideBlock = isOverRide,
                        StaffId = staffIds,
                        ServiceId = serviceIds
                    });

                }
                AdditionalResult = WorkScheduleService.InsertWorkSchedule(list);

            }
            catch (Exception ex)
            {

                throw ex;
            }

        }
        #endregion

        #region Delete Work Schedule

        /// <summary>
        /// An empty weekday selects nothing at all; the weekday only gates the staff and service
        /// branch and does not filter those rows itself. Only scheduleType 0 actually deletes.
        /// Other types just return the chosen rows, for example for the caller to pass their ids to
        /// DeleteIrregularScheduleList.
        /// </summary>
        public List<WorkSchedule> DeleteSchedule(int staffId, int serviceId, string weekday, int scheduleType)
        {
            List<WorkSchedule> deleteSchedule = new List<WorkSchedule>();
            // With a weekday and a staff or service id, the rows come from
            // SelectedWorkScheduleList; when both ids are set, the service filter narrows the
            // staff filter's result.
            if (!string.IsNullOrEmpty(weekday) && (staffId != 0 || serviceId != 0))
            {

                if (staffId != 0)
                {
                    deleteSchedule = SelectedWorkScheduleList.Where(a => a.StaffId == staffId).ToList();
                }


                if (serviceId != 0)
                {
                    deleteSchedule = (staffId != 0 ? deleteSchedule : SelectedWorkScheduleList).Where(a => a.ServiceId == serviceId).ToList();
                }
            }
            else if (!string.IsNullOrEmpty(weekday))
            {
                // Without staff or service ids, the whole stored list for that weekday is chosen;
                // that list is returned as the same object, not a copy.
                deleteSchedule = WeekWiseFilterDelete(weekday, scheduleType);

            }
            if (scheduleType == 0)
            {
                DeleteRegularScheduleList(deleteSchedule);
            }
            return deleteSchedule;
        }
        /// <summary>
        /// Deletes by Id through the service and, on success, removes the same ids from
        /// RegularWorkScheduleList and WorkScheduleList, so both must already be loaded. The Reg_
        /// weekday lists are not touched until FilterForRegular runs again.
        /// </summary>
        public void DeleteRegularScheduleList(List<WorkSchedule> deleteSchedule)
        {
            List<int> deleteIds = deleteSchedule.Select(p => p.Id).ToList();
            if (deleteIds.Count() > 0)
            {
                IntResult = WorkScheduleService.DeleteRegularById(deleteIds);
                if (IntResult.IsSuccess)
                {
                    RegularWorkScheduleList.RemoveAll(schedule => deleteIds.Contains(schedule.Id));
                    WorkScheduleList.RemoveAll(schedule => deleteIds.Contains(schedule.Id));
                }
            }
            else
            {
                // With nothing to delete, no service call is made and the caller still sees
                // success.
                IntResult.IsSuccess = true;
            }


        }
        /// <summary>
        /// Unlike the regular delete, this updates no cached list; IrregularWorkScheduleList
        /// reflects the change only after GetIrregular runs again.
        /// </summary>
        public void DeleteIrregularScheduleList(List<int> deleteIds)
        {
            IntResult = WorkScheduleService.DeleteAdditionalById(deleteIds);
        }

        /// <summary>
        /// Matches exact upper-case weekday names and returns the stored Reg_ list only for
        /// scheduleType 0. An unknown name or any other type falls through to a new empty list.
        /// </summary>
        public List<WorkSchedule> WeekWiseFilterDelete(string weekday, int scheduleType)
        {
            List<WorkSchedule> deleteSchedule = new List<WorkSchedule>();

            if (weekday == "MONDAY")
            {
                if (scheduleType == 0)
                {
                    return Reg_MondayScheduleList;
                }
            }
            if (weekday == "TUESDAY")
            {
                if (scheduleType == 0)
                {
                    return Reg_TuesdayScheduleList;
                }
            }
            if (weekday == "WEDNESDAY")
            {
                if (scheduleType == 0)
                {
                    return Reg_WednesdayScheduleList;
                }
            }
            if (weekday == "THURSDAY")
            {
                if (scheduleType == 0)
                {
                    return Reg_ThursdayScheduleList;

                }
            }
            if (weekday == "FRIDAY")
            {
                if (scheduleType == 0)
                {
                    return Reg_FridayScheduleList;
                }
            }
            if (weekday == "SATURDAY")
            {
                if (scheduleType == 0)
                {
                    return Reg_SaturdayScheduleList;
                }
            }
            if (weekday == "SUNDAY")
            {
                if (scheduleType == 0)
                {
                    return Reg_SundayScheduleList;
                }

            }
            return deleteSchedule;
        }
        #endregion

        #region For Filtering Records

        public void GetWorkScheduleBatch(int serviceId, int staffId, string dbPath, bool forService, bool forStaff)
        {
            try
            {
                // Staff and services are loaded before filtering because FilterByService_Staff's
                // staff branch reads ServiceList; rows marked IsHiddenFromAdmin are dropped.
                StaffList = StaffService.GetAllStaff(dbPath, true);
                StaffList = StaffList.Where(q => q.IsHiddenFromAdmin == false).ToList();
                ServiceList = ServiceService.GetAllServices(dbPath, true);
                ServiceList = ServiceList.Where(s => s.IsHiddenFromAdmin == false).ToList();


                List<object> response = new List<object>();
                // Only staffId goes to the service; service narrowing happens locally in
                // FilterScheduleByDay. The response is positional: index 0 must be the schedules
                // and index 1 the groups.
                response = WorkScheduleService.GetRegularWorkScheduleBatch(dbPath, staffId);
                WorkScheduleList = (List<WorkSchedule>)response[0];
                ScheduleGroupList = (List<ScheduleGroup>)response[1];
                // The loop does not stop at the first match, so when ranges overlap, the last
                // group covering today wins. If none covers today, SelectedScheduleGroup keeps its
                // earlier value, which is null on a fresh instance.
                foreach (var gp in ScheduleGroupList)
                {
                    if (DateTime.Today >= gp.StartDate && DateTime.Today <= gp.EndDate)
                    {
                        SelectedScheduleGroup = gp;
                    }
                }
                // DayOfWeek counts Sunday as 0, so it is shifted to count from Monday; this lands on
                // the day before the Monday on or before today and the next line moves to that
                // Monday, e.g. Sunday Mar 10 gives a week of Mar 04 to Mar 10 23:59:59.
                WeekStart = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7) - 1);
                WeekStart = WeekStart.AddDays(1);
                WeekEnd = WeekStart.AddDays(7);
                WeekEnd = WeekEnd.AddSeconds(-1);

                FilterScheduleByDay(serviceId, staffId);


            }
            catch (Exception ex)
            {

                throw ex;
            }




        }
        /// <summary>
        /// Pages through additional schedules. Page 0 clears the previous result so an empty next
        /// URL is sent; later pages pass the previous page's Next_URL, so calls must go in page
        /// order.
        /// </summary>
        public void GetIrregular(DateTime startDate, int pageIndex, int staffId, int serviceId)
        {
            try
            {
                if (pageIndex == 0)
                {
                    // Dropping the old page here is what makes the nextUrl below stay empty for a
                    // fresh first page.
                    IrregularSchedulePageResult = null;
                }


                string nextUrl = string.Empty;
                try
                {
                    if (IrregularSchedulePageResult != null)
                    {
                        nextUrl = IrregularSchedulePageResult.Next_URL;
                    }

                    IrregularSchedulePageResult = WorkScheduleService.GetAdditionalWorkSchedule(startDate, pageIndex, nextUrl, staffId);

                    if (IrregularSchedulePageResult != null)
                    {

                        if (IrregularSchedulePageResult.Results.Count > 0)
                        {
                            // The cast through object succeeds only if Results really is a
                            // List<WorkSchedule>; otherwise it throws InvalidCastException.
                            List<WorkSchedule> IrrSchedule = (List<WorkSchedule>)(object)IrregularSchedulePageResult.Results;

                            IrregularWorkScheduleList = FilterByService_Staff(serviceId, staffId, IrrSchedule);
                        }
                        else
                        {
                            // An empty page leaves the list null rather than empty. A null page
                            // result leaves the previous list in place.
                            IrregularWorkScheduleList = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public void GetRegularSchedule(int serviceId, int staffId)
        {
            try
            {
                // Reloads only the schedules; groups, staff, services and SelectedScheduleGroup
                // are reused from the last GetWorkScheduleBatch.
                WorkScheduleList = WorkScheduleService.GetRegularWorkSchedule();
                FilterScheduleByDay(serviceId, staffId);

            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        #endregion

        #region For Stripping Day wise Records

        public void FilterScheduleByDay(int serviceId, int staffId)
        {
            AllWorkScheduleList = FilterByService_Staff(serviceId, staffId, WorkScheduleList);

            // The group check runs only for REGULAR rows because && short-circuits, so
            // SelectedScheduleGroup must be set whenever such rows exist.
            RegularWorkScheduleList = AllWorkScheduleList.Where(x => x.Type == "REGULAR" && x.ScheduleId == SelectedScheduleGroup.Id).ToList();
            FilterForRegular();

        }
        /// <summary>
        /// Filters by a caller-given set of services instead of ServiceList. Schedules with
        /// ServiceId 0 are kept for every service, and an empty services list yields no rows.
        /// </summary>
        public void FilterRegularScheduleForBusinessHours(List<Service> services)
        {
            List<int> serviceIds = services.Select(p => p.Id).ToList();
            AllWorkScheduleList = new List<WorkSchedule>();
            foreach (var id in serviceIds)
            {
                // ServiceId 0 rows match every id, so they are added once per service; the
                // repeats are removed after the loop.
                AllWorkScheduleList.AddRange(WorkScheduleList.Where(m => m.ServiceId == id || m.ServiceId == 0).ToList());

            }
            AllWorkScheduleList = AllWorkScheduleList.Distinct().ToList();

            RegularWorkScheduleList = AllWorkScheduleList.Where(x => x.Type == "REGULAR" && x.ScheduleId == SelectedScheduleGroup.Id).ToList();
            FilterForRegular();

        }
        /// <summary>
        /// A row id of 0 means the row applies to every service or staff. serviceId takes
        /// precedence, so a staffId is ignored when both are set. For example, serviceId 5 keeps
        /// rows with ServiceId 5 or 0.
        /// </summary>
        public List<WorkSchedule> FilterByService_Staff(int serviceId, int staffId, List<WorkSchedule> WorkScheduleLst)
        {
            List<WorkSchedule> list = new List<WorkSchedule>();
            if (serviceId != 0)
            {
                list = WorkScheduleLst.Where(x => x.ServiceId == serviceId || x.ServiceId == 0).ToList();
            }
            else if (staffId != 0)
            {
                list = WorkScheduleLst.Where(x => x.StaffId == staffId || x.StaffId == 0).ToList();
                List<int> ids = ServiceList.Select(p => p.Id).ToList();
                // The staff branch also keeps only rows whose service is in ServiceList, which
                // GetWorkScheduleBatch has already filtered to non-hidden services.
                list = list.Where(w => ids.Contains(w.ServiceId) || w.ServiceId == 0).ToList();
            }
            else
            {
                // With no filter, the same list object is returned, so AllWorkScheduleList can end
                // up being WorkScheduleList itself.
                list = WorkScheduleLst;
            }
            return list;
        }
        public void FilterForRegular()
        {
            // All seven fields briefly share one empty list; each is replaced by its own list on
            // the lines below.
            Reg_MondayScheduleList = Reg_TuesdayScheduleList = Reg_WednesdayScheduleList = Reg_ThursdayScheduleList = Reg_FridayScheduleList = Reg_SaturdayScheduleList = Reg_SundayScheduleList = new List<WorkSchedule>();

            // A row whose Byday names several days lands in each of those day lists. Every row
            // needs a non-null RecurringRule and Byday, and the day names must be upper case to
            // match.
            Reg_MondayScheduleList = RegularWorkScheduleList.Where(m => m.RecurringRule.Byday.Contains("MONDAY")).ToList();
            Reg_TuesdayScheduleList = RegularWorkScheduleList.Where(m => m.RecurringRule.Byday.Contains("TUESDAY")).ToList();
            Reg_WednesdayScheduleList = RegularWorkScheduleList.Where(m => m.RecurringRule.Byday.Contains("WEDNESDAY")).ToList();
            Reg_ThursdayScheduleList = RegularWorkScheduleList.Where(m => m.RecurringRule.Byday.Contains("THURSDAY")).ToList();
            Reg_FridayScheduleList = RegularWorkScheduleList.Where(m => m.RecurringRule.Byday.Contains("FRIDAY")).ToList();
            Reg_SaturdayScheduleList = RegularWorkScheduleList.Where(m => m.RecurringRule.Byday.Contains("SATURDAY")).ToList();
            Reg_SundayScheduleList = RegularWorkScheduleList.Where(m => m.RecurringRule.Byday.Contains("SUNDAY")).ToList();

        }


        #endregion

        #region Templates with HEAders

        /// <summary>
        /// Steps back one week. If WeekStart is a Monday, WeekEnd becomes the Sunday before it and
        /// WeekStart the Monday six days earlier. The return value is the new range as "MMM dd -
        /// MMM dd".
        /// </summary>
        public string SetBackDates()
        {
            WeekEnd = WeekStart.AddDays(-1);
            WeekStart = WeekEnd.AddDays(-6);

            return WeekStart.ToString("MMM dd") + " - " + WeekEnd.ToString("MMM dd");
        }

        public string SetFutureDates()
        {
            // Steps forward one week: the new start is a week after the old start, and the end
            // is one second short of the following Monday.
            WeekStart = WeekStart.AddDays(7);
            WeekEnd = WeekStart.AddDays(7);
            WeekEnd = WeekEnd.AddSeconds(-1);
            return WeekStart.ToString("MMM dd") + " - " + WeekEnd.ToString("MMM dd");
        }

        /// <summary>
        /// Seeds Temp with one row for each weekday (Ids 1 to 7) plus a blank-weekday row (Id 8).
        /// Their times stay DateTime.MinValue, so CreateAdditionalScheduleSubmitModel and
        /// IrregularInsert reject all of Temp until every row's times are filled in.
        /// </summary>
        public void GetWorkSchedule()
        {
            try
            {
                List<WorkScheduleTemp> TempWorkSchedule = new List<WorkScheduleTemp>();
                TempWorkSchedule.Add(new WorkScheduleTemp
                {
                    Id = 1,
                    Weekday = "MONDAY",
                });
                TempWorkSchedule.Add(new WorkScheduleTemp
                {
                    Id = 2,
                    Weekday = "TUESDAY",
                });
                TempWorkSchedule.Add(new WorkScheduleTemp
                {
                    Id = 3,
                    Weekday = "WEDNESDAY",
                });
                TempWorkSchedule.Add(new WorkScheduleTemp
                {
                    Id = 4,
                    Weekday = "THURSDAY",
                });
                TempWorkSchedule.Add(new WorkScheduleTemp
                {
                    Id = 5,
                    Weekday = "FRIDAY",
                });
                TempWorkSchedule.Add(new WorkScheduleTemp
                {
                    Id = 6,
                    Weekday = "SATURDAY",
                });
                TempWorkSchedule.Add(new WorkScheduleTemp
                {
                    Id = 7,
                    Weekday = "SUNDAY",
                });
                TempWorkSchedule.Add(new WorkScheduleTemp
                {
                    Id = 8,
                    Weekday = ""
                });
                Temp = TempWorkSchedule;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Seeds Temp with only the blank-weekday row, so an additional insert needs just one pair
        /// of times.
        /// </summary>
        public void GetAdditionalWorkSchedule()
        {
            try
            {
                List<WorkScheduleTemp> TempWorkSchedule = new List<WorkScheduleTemp>();

                TempWorkSchedule.Add(new WorkScheduleTemp
                {
                    Id = 8,
                    Weekday = ""
                });

                Temp = TempWorkSchedule;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Builds display lines: for a known Freq, the start date, a "till" line and a label; the
        /// last line always holds the start and end times separated by a newline. An unrecognised
        /// Freq gives only that time line. RepeatEvery 2 selects the alternate or bi-weekly label,
        /// and any other value gives the plain one.
        /// </summary>
        public List<string> IrregularScheduleDescription(string Freq, DateTime StartDateTime, DateTime EndDateTime, DateTime Until, int RepeatEvery, List<string> Byday)
        {
            List<string> res = new List<string>();
            if (Freq == "NONE")
            {
                res.Add(StartDateTime.ToString("MMM dd yyyy"));
            }
            if (Freq == "DAILY")
            {
                res.Add(StartDateTime.ToString("MMM dd yyyy"));
                res.Add("till " + Until.ToString("MMM dd yyyy"));
                if (RepeatEvery == 2)
                {
                    res.Add("(Alternate days)");
                }
                else
                {
                    res.Add("(Daily)");
                }

            }

            if (Freq == "WEEKLY")
            {
                string days = string.Empty;
                // With several days, each becomes its first two letters passed through ProperCase,
                // each followed by ", ". A single day is used as given, and an empty list gives an
                // empty day text.
                if (Byday.Count() > 1)
                {
                    foreach (string day in Byday)
                    {
                        days = days + MiscellaneousHelper.ProperCase(day.Substring(0, 2)) + ", ";
                    }
                }
                else
                {
                    days = string.Join(", ", Byday);
                }

                res.Add(StartDateTime.ToString("MMM dd yyyy"));
                res.Add("till " + Until.ToString("MMM dd yyyy"));
                if (RepeatEvery == 2)
                {
                    res.Add("(Bi-Weekly - " + days + ")");
                }
                else
                {
                    res.Add("(Weekly - " + days + ")");
                }


            }

            if (Freq == "MONTHLYBYDAY")
            {
                res.Add(StartDateTime.ToString("MMM dd yyyy"));
                res.Add("till " + Until.ToString("MMM dd yyyy"));
                res.Add("(Monthly by Day)");

            }
            if (Freq == "MONTHLYBYDATE")
            {
                res.Add(StartDateTime.ToString("MMM dd yyyy"));
                res.Add("till " + Until.ToString("MMM dd yyyy"));
                res.Add("(Monthly by Date)");

            }

            res.Add(StartDateTime.ToString("hh:mm tt") + "\n" + EndDateTime.ToString("hh:mm tt"));

            return res;
        }

        /// <summary>
        /// Groups rows that share start time, rule Until and staff, which folds back the
        /// per-service fan-out of CreateAdditionalScheduleSubmitModel. For example, one staff with
        /// 3 services and the same start and end makes one group of 3. Each group's Id holds the
        /// StaffId, and a null input gives an empty list.
        /// </summary>
        public List<WorkScheduleGroup> GroupAdditionalWorkSchedule(List<WorkSchedule> schedule)
        {
            List<WorkScheduleGroup> groupList = new List<WorkScheduleGroup>();
            if (schedule != null)
            {
                var list = schedule.GroupBy(c => new { c.StartDateTime, c.RecurringRule.Until, c.StaffId }).Select(gcs => new WorkScheduleGroup
                {
                    StartDateTime = gcs.Key.StartDateTime,
                    Id = gcs.Key.StaffId,
                    UntilDateTime = gcs.Key.Until,
                    WorkScheduleList = gcs.ToList()
                });
                groupList = list.ToList();
            }

            return groupList;
        }

        /// <summary>
        /// Groups by the same keys as GroupAdditionalWorkSchedule, but the input must not be null,
        /// and every row needs a RecurringRule for its Until.
        /// </summary>
        public List<WorkScheduleGroup> GroupRegularWorkSchedule(List<WorkSchedule> schedule)
        {
            List<WorkScheduleGroup> groupList = new List<WorkScheduleGroup>();

            var list = schedule.GroupBy(c => new { c.StartDateTime, c.RecurringRule.Until, c.StaffId }).Select(gcs => new WorkScheduleGroup
            {
                StartDateTime = gcs.Key.StartDateTime,
                Id = gcs.Key.StaffId,
                UntilDateTime = gcs.Key.Until,
                WorkScheduleList = gcs.ToList()
            });
            groupList = list.ToList();
            return groupList;
        }
        #endregion

    }
}
