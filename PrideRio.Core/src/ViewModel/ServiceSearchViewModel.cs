/*
 * Holds the state of the service screens and passes each action to ServiceService, keeping the
 * reply in Result or IntResult for the UI to read. ServiceList is the shared working set:
 * GetAllServices, SearchService and GetServiceOffline replace it. CalculatePrecisionTime,
 * FilterDependency and ServiceDependency read it or change its items, so a loader must run before
 * them. Several methods change items in place with Select followed by ToList, where only the
 * effect on the shared objects matters.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core.ViewModel
{
    public class ServiceSearchViewModel
    {
        /// <summary>
        /// Only Service, Result and IntResult are created here; ServiceList and ServiceSelectedList
        /// stay null until something assigns them.
        /// </summary>
        public ServiceSearchViewModel()
        {
            Service = new Service();
            Result = new ResultHelper<Service>();
            IntResult = new ResultHelper<object>();
        }

        public List<Service> ServiceList { get; set; }

        public String Message { get; set; }

        public Category SelectedServiceCategory { get; set; }

        public Service Service { get; set; }

        public List<Service> ServiceSelectedList { get; set; }

        public ResultHelper<Service> Result { get; set; }

        public ResultHelper<object> IntResult { get; set; }


        public void Insert()
        {
            try
            {

                // Emptied first, so if the service call throws, the screen does not show an older
                // message.
                Result.Message = string.Empty;
                Result = ServiceService.Insert(Service);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Update()
        {
            try
            {

                Result.Message = string.Empty;
                Result = ServiceService.Update(Service);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Id 0 marks a service not yet stored, which is inserted; any other id updates the stored
        /// service from Service.
        /// </summary>
        public void Submit()
        {
            if (Service.Id == 0)
            {
                Insert();
            }
            else
            {
                Update();
            }
        }

        /// <summary>
        /// Replaces Service with the service fetched for Id, so a following Submit updates that
        /// service.
        /// </summary>
        public void GetStaffByID(int Id)
        {
            try
            {
                Service = ServiceService.GetServiceById(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void InActiveService(List<int> Id)
        {
            try
            {
                IntResult = ServiceService.InActiveService(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ActiveService(List<int> Id)
        {
            try
            {
                IntResult = ServiceService.ActiveService(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public void Delete(int Ids)
        {
            try
            {
                IntResult.Message = string.Empty;

                IntResult = ServiceService.DeleteById(Ids);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }




        public void PublicService(List<int> Id)
        {
            try
            {
                IntResult = ServiceService.PublicService(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void PrivateService(List<int> Id)
        {
            try
            {
                IntResult = ServiceService.PrivateService(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SetServiceTimeInterval(int staffId, int SlotType, string SlotValue)
        {
            IntResult.Message = string.Empty;

            try
            {
                IntResult = ServiceService.SetServiceTimeInterval(staffId, SlotType, SlotValue);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends staffIds as the dependency list of service staffId. On success, the matching item
        /// in ServiceList gets a new DependentServiceIds holding the same ids, so the local list
        /// matches the server without a reload.
        /// </summary>
        public void ServiceDependency(List<int> staffIds, int staffId)
        {
            IntResult.Message = string.Empty;

            try
            {
                // Wraps each id in a DependentIds object, the form the service call takes.
                var staffIds1 = staffIds.Select(k => new DependentIds { id = k }).ToList();
                IntResult = ServiceService.ServiceDependency(staffIds1, staffId);

                if(IntResult.IsSuccess)
                {
                    //only one service can be selected
                    ServiceList.Where(c => c.Id == staffId).Select(c =>
                    {
                        c.DependentServiceIds = new List<int>();
                        c.DependentServiceIds.AddRange(staffIds);
                        return c;
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


      
        /// <summary>
        /// When isDumpData is false, every loaded service gets the same PrecisionTime. That value
        /// is computed before hidden services are dropped, so their durations still count. A
        /// nonzero serviceId marks that service's dependents as selected; the list FilterDependency
        /// returns is discarded.
        /// </summary>
        public void GetAllServices(string dbPath, bool isDumpData, int serviceId, bool showAllService)
        {
            try
            {
                ServiceList = ServiceService.GetAllServices(dbPath, isDumpData);
                if (!isDumpData)
                {
                    var precisionTime = CalculatePrecisionTime();
                    ServiceList.Select(c =>
                    {
                        c.PrecisionTime = precisionTime;
                        return c;
                    }).ToList();
                }

                if (!showAllService)
                {
                    ServiceList = ServiceList.Where(s => !s.IsHiddenFromAdmin).ToList();
                }

                if (serviceId != 0)
                {
                    FilterDependency(serviceId);
                }
          }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns 0 for an empty list. Otherwise it returns the shortest duration, or the gap
        /// between it and a second tracked duration when that gap is positive and smaller. For
        /// durations 60, 40, 50 the minimum is 40 and the second is 50, so the gap of 10 is
        /// returned. For durations 30, 45, 15 the gap is 15, which is not below 15, so 15 is
        /// returned.
        /// </summary>
        public int CalculatePrecisionTime()
        {
            if (ServiceList.Count() == 0)
            {
                return 0;
            }
            // Both trackers start at the first duration, so the second never exceeds it; with one
            // service the result is that service's duration.
            var minPrecison = ServiceList[0].DurationInMinutes;
            var totPrecison = ServiceList[0].DurationInMinutes;

            int totalServiceCount = ServiceList.Count();

            for (var index = 0; index < totalServiceCount; index++)
            {
                var lstDurations = checkAndGetDuration(minPrecison, totPrecison, ServiceList[index].DurationInMinutes);
                minPrecison = lstDurations[0];
                totPrecison = lstDurations[1];
            }

            var total = (totPrecison - minPrecison);
            if (total > 0 && total < minPrecison)
            {
                return total;
            }

            return minPrecison;
        }

        /// <summary>
        /// Returns [a, b]. a becomes dur when dur is lower, and b becomes dur only when dur lies
        /// strictly between the updated a and b. So a duration that has just become the minimum
        /// never also becomes b.
        /// </summary>
        public List<int> checkAndGetDuration(int a, int b, int dur)
        {
            
            if (dur < a)
            {
                a = dur;
              }
            if (dur < b && dur > a)
            {
                b = dur;
            }
            List<int> lstInts = new List<int>();
            lstInts.Add(a);
            lstInts.Add(b);

            return lstInts;
        }





        public void SearchService(string searchText)
        {
            try
            {
                // True only for an empty string. Message is set, but the search still runs and
                // replaces ServiceList, and later searches do not clear Message.
                if (searchText == string.Empty && searchText == "")
                {
                    Message = "Please select Service.";
                }
                ServiceList = ServiceService.SearchService(searchText);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// On a successful reply, returns the Cover of the uploaded image, read as JSON from the
        /// first item of the reply's Result. Otherwise it returns an empty string.
        /// </summary>
        public String UplaodServiceImage(int Id, byte[] image, byte[] image2)
        {
            String coverImage = string.Empty;

            try
            {
                IntResult = ServiceService.UploadServiceImage(Id, image, image2);

                if (IntResult.IsSuccess)
                {
                    Data.Models.Image uploadedImage = JsonConvert.DeserializeObject<Data.Models.Image>(IntResult.Result[0].ToString());
                    coverImage = uploadedImage.Cover;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return coverImage;
        }

        /// <summary>
        /// Labels must match the UI exactly. Active and Suspended split on IsHiddenFromAdmin,
        /// Private takes every disabled service whether hidden or not, and Public needs neither
        /// flag. Any other label returns the same list instance.
        /// </summary>
        public List<Service> FilterList(string stringValue, List<Service> list)
        {
            List<Service> listFilter = new List<Service>();
            if (stringValue == "Active")
            {
                listFilter = list.Where(s => !s.IsHiddenFromAdmin).ToList(); ;
            }
            else if (stringValue == "Suspended")
            {              
                listFilter = list.Where(service => service.IsHiddenFromAdmin).ToList();
            }
            else if (stringValue == "Private")
            {
                listFilter = list.Where(service => service.IsDisable).ToList();
            }
            else if (stringValue == "Public")
            {
                listFilter = list.Where(service => (!service.IsDisable && !service.IsHiddenFromAdmin)).ToList();
            }
            else
            {
                listFilter = list;
            }       

            return listFilter;
        }


        /// <summary>
        /// Counts in the order total, active, suspended, private, public, using the rules of
        /// FilterList. Example: 10 services, 3 hidden and 4 disabled, with 1 both, gives 10, 7, 3,
        /// 4, 4.
        /// </summary>
        public List<int> FilterCount(List<Service> list)
        {
            try
            {
                var list2 = new List<int>();
                list2.Add(list.Count());
                list2.Add(list.Where(p => p.IsHiddenFromAdmin == false).ToList().Count());
                list2.Add((list.Where(service => service.IsHiddenFromAdmin == true).ToList()).Count());
                list2.Add((list.Where(service => service.IsDisable == true).ToList()).Count());
                list2.Add(((list.Where(service => (service.IsDisable == false && service.IsHiddenFromAdmin == false)).ToList()).Count()));
                return list2;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Collects the services named in DependentServiceIds of service serviceId, in that order,
        /// skipping ids not found in ServiceList, and flags each as selected. An unknown serviceId
        /// or a null id list gives an empty list.
        /// </summary>
        public List<Service> FilterDependency(int serviceId)
        {
            var serviceList = ServiceList.Where(a =>  a.Id == serviceId).Select(a => a.DependentServiceIds).FirstOrDefault();
            List<Service> serviceListNew = new List<Service>();
            if (serviceList != null)
            {
                if (serviceList.Count > 0)
                {
                    foreach (var b in serviceList)
                    {
                        var dependentService = ServiceList.Where(c => c.Id == b).ToList().FirstOrDefault();
                        if (dependentService != null)
                        {
                            serviceListNew.Add(dependentService);
                        }
                    }
                }
                // ToList forces the Select; the flags are set on the same objects that ServiceList
                // holds.
                serviceListNew.Select(c =>
                {
                    c.IsSelected = true;
                    return c;
                }).ToList();
            }            
            return serviceListNew;
        }

        /// <summary>
        /// Returns a copy of list without the service itself and without any service whose
        /// dependencies include serviceId or a service that depends on it. Example: if B depends on
        /// A and C on B, then for A the ids are A and B, so B and C are both removed.
        /// </summary>
        public List<Service> EditDependencyList(List<Service> list,int serviceId)
        {
            List<int> serviceIds = new List<int>();
            serviceIds.Add(serviceId);

            //To select all other services that has dependency for the selected service
            List<Service> serviceListNew = new List<Service>(list);
            serviceIds.AddRange(list.Where(p => p.DependentServiceIds.Contains(serviceId)).Select(p => p.Id).ToList());
            serviceListNew.Remove(list.Where(a => a.Id == serviceId).ToList().FirstOrDefault());
            foreach (var ids in serviceIds)
            {
                serviceListNew.RemoveAll(a => a.DependentServiceIds.Contains(ids));
            }

            return serviceListNew;
        }

        /// <summary>
        /// Replaces ServiceList with the services read from the local database at dbPath.
        /// </summary>
        public void GetServiceOffline(String dbPath)
        {
            try
            {
                ServiceList = ServiceService.GetServiceOffline(dbPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
