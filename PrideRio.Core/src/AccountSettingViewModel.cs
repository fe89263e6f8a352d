/*
 * Holds the state behind an account settings screen and passes each edit to a static data service,
 * keeping the reply in the matching ResultHelper property for the view to read. Profession groups
 * are loaded into ProfessionGroupList and then queried by GetProfessionIds, so GetProfessionsGroup
 * has to run first. Weekly hours take a two-step path: CreateRegularScheduleSubmitModel checks and
 * converts the per-day rows in WorkScheduleTemp, then hands them to RegularInsert. Methods that
 * wrap a service call rethrow any exception it raises.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;

namespace PrideRio.Core
{
    public class AccountSettingViewModel
    {
        /// <summary>
        /// Creates the result holders and the editable models up front, so the insert methods can
        /// clear a Message and the view can bind fields before any call; the Selected values, Temp,
        /// WorkScheduleTemp and ProfessionGroupList stay null until set.
        /// </summary>
        public AccountSettingViewModel()
        {
            BusinessProfileResult=new ResultHelper<BusinessProfile>();
            ServiceResult=new ResultHelper<Service>();
            StaffResult=new ResultHelper<Staff>();
            RegularResult=new List<ResultHelper<WorkSchedule>>();BusinessProfile=new BusinessProfile();
            Service=new Service();
            Staff=new Staff();
        }

        public List<ResultHelper<WorkSchedule>> RegularResult { get; set; }
        public ResultHelper<BusinessProfile> BusinessProfileResult { get; set; }
        public ResultHelper<Service> ServiceResult { get; set; }
        public ResultHelper<Staff> StaffResult { get; set; }
        public Currency SelectedCurrency { get; set; }
        public Profession SelectedProfession { get; set; }
        public Timezone SelectedTimezone { get; set; }
        public Service Service { get; set; }
        public Staff Staff { get; set; }
        /// <summary>
        /// Filled by GetWorkSchedule; it is a separate property from WorkScheduleTemp, which is the
        /// list CreateRegularScheduleSubmitModel reads.
        /// </summary>
        public List<WorkScheduleTemp> Temp { get; set; }
        public BusinessProfile BusinessProfile { get; set; }
        public List<ProfessionGroup> ProfessionGroupList { get; set; }
        public List<WorkScheduleTemp> WorkScheduleTemp { get; set; }

        public void GetProfessionsGroup()
        {
            try
            {
                ProfessionGroupList = ProfessionService.GetProfessionsGroup();
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// A PgId of zero or below returns an empty list, while an id with no matching group
        /// returns null, because FirstOrDefault over List&lt;int&gt; values yields null.
        /// </summary>
        public List<int> GetProfessionIds(int PgId)
        {
            List<int> ProfessionIds = new List<int>();
            if (PgId > 0)
            {
                ProfessionIds = ProfessionGroupList.Where(p => p.Id == PgId).Select(p => p.Professions).FirstOrDefault();
            }
            return ProfessionIds;
        }


        public void UpdateBusinessProfile()
        {
            try
            {
                // SelectedProfession must be set, or this line throws before the service is
                // called.
                BusinessProfile.ProfessionId = SelectedProfession.Id;
                BusinessProfileResult = BusinessSettingService.UpdateProfile(BusinessProfile);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        public void ServiceInsert()
        {
            try
            {
                // Clearing the message first means that if Insert throws, the old ServiceResult is
                // kept without a stale message.
                ServiceResult.Message = string.Empty;
                Service.Category = new Category();
                ServiceResult = ServiceService.Insert(Service);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        public void StaffInsert()
        {
            try
            {
                StaffResult.Message = string.Empty;
                StaffResult = StaffService.Insert(Staff);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Builds one submit model per row, each holding the same schedule group id and the same
        /// staffIds and serviceIds list instances. Example: MONDAY 09:00-17:00 and TUESDAY
        /// 10:00-14:00 give two models with WorkDay ["MONDAY"] and ["TUESDAY"]. An empty
        /// WorkScheduleTemp still calls RegularInsert with an empty list.
        /// </summary>
        public void CreateRegularScheduleSubmitModel(int schedulegrpId, List<int> staffIds, List<int> serviceIds)
        {
            List<RegularWorkScheduleSubmitModel> schedules = new List<RegularWorkScheduleSubmitModel>();
            foreach (WorkScheduleTemp t in WorkScheduleTemp)
            {
                // DateTime.MinValue is the default for an unset time. One incomplete row stops the
                // whole batch: RegularResult becomes a single result holding the message, and
                // nothing is sent, including the rows already accepted.
                if (t.StartTime == DateTime.MinValue || t.EndTime == DateTime.MinValue)
                {
                     string message = "Fill valid time for "+t.Weekday;
                    RegularResult = new List<ResultHelper<WorkSchedule>>() { new ResultHelper<WorkSchedule>() { Message = message } };
                    return;
                }
                else
                {
                    schedules.Add(new RegularWorkScheduleSubmitModel()
                    {
                        StaffId = staffIds,
                        ServiceId = serviceIds,
                        WorkDay = new List<string>() { t.Weekday },
                        StartTime = t.StartTime,
                        EndTime = t.EndTime,
                        ScheduleId = schedulegrpId
                    });
                }
               
            }
            RegularInsert(schedules);
        }

        public void RegularInsert(List<RegularWorkScheduleSubmitModel> schedules)
        {
            
            try
            {
                RegularResult = WorkScheduleService.RegularInsert(schedules);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Numbers the days Monday first, Ids 1 to 7, whereas WeekdayViewModel starts at Sunday, so
        /// the two Id schemes differ.
        /// </summary>
        public void GetWorkSchedule()
        {
            try
            {
                List<WorkScheduleTemp> scheduleList=new List<WorkScheduleTemp>();
                scheduleList.Add(new WorkScheduleTemp() {Id = 1, Weekday = "MONDAY"});
                scheduleList.Add(new WorkScheduleTemp() { Id = 2, Weekday = "TUESDAY" });
                scheduleList.Add(new WorkScheduleTemp() { Id = 3, Weekday = "WEDNESDAY" });
                scheduleList.Add(new WorkScheduleTemp() { Id = 4, Weekday = "THURSDAY" });
                scheduleList.Add(new WorkScheduleTemp() { Id = 5, Weekday = "FRIDAY" });
                scheduleList.Add(new WorkScheduleTemp() { Id = 6, Weekday = "SATURDAY" });
                scheduleList.Add(new WorkScheduleTemp() { Id = 7, Weekday = "SUNDAY" });
                Temp= scheduleList;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

    }
}
