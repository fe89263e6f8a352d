/*
 * Backs a screen for listing and editing resources. GetResources loads every resource and marks
 * those serving a given service. GetAllServices loads services and keeps the selected ones that
 * are not hidden from admin. Submit copies the Ids from ServiceList onto the edited resource, then
 * inserts it when its Id is 0 and updates it otherwise. FilterList and FilterCount give the status
 * filters and their counts for the list. Insert and update replies land in Result; delete replies
 * land in IntResult.
 */
using PrideRio.Core.Data;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core
{
    public class ResourcesViewModel
    {
        public ResourcesViewModel()
        {
            Result = new ResultHelper<Resources>();
            IntResult = new ResultHelper<int>();
            // A new Resources object has Id 0, so Submit inserts it unless an existing resource's
            // Id is set. ResourcesList stays null until GetResources runs.
            Resources = new Resources();
            ServiceList = new List<Service>();

        }
        public ResultHelper<Resources> Result
        {
            get;
            set;
        }
        public ResultHelper<int> IntResult
        {
            get;
            set;
        }

        public Resources Resources
        {
            get;
            set;
        }

        public List<Resources> ResourcesList
        {
            get;
            set;
        }

        public List<Service> ServiceList
        {
            get;
            set;
        }
        /// <summary>
        /// Reloads the full list each time, which discards IsSelected marks from any earlier call.
        /// </summary>
        public void GetResources(int serviceId)
        {
            try
            {
                ResourcesList = ResourcesService.GetAllResources();
                FilterByService(serviceId);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Marks resources rather than removing any: those listing serviceId, or listing 0, get
        /// IsSelected set to true. For serviceId 5, a resource with [0] or [5, 8] is marked, and
        /// one with [3] is not. ToList is needed because Select is lazy, and without it no flag
        /// would be set. A serviceId of 0 marks nothing.
        /// </summary>
        public void FilterByService(int serviceId)
        {
            if (ResourcesList != null)
            {
                if (serviceId != 0)
                    ResourcesList.Where(c => c.ServiceIds.Contains(serviceId) || c.ServiceIds.Contains(0))
                        .Select(c => { c.IsSelected = true; return c; }).ToList();
            }
        }

        /// <summary>
        /// dbPath and isDumpData are passed unchanged to ServiceService.
        /// </summary>
        public void GetAllServices(List<Service> selectedServices, string dbPath, bool isDumpData)
        {
            try
            {
                var listService = ServiceService.GetAllServices(dbPath, isDumpData);
                // The mapped services carry only Id and IsHiddenFromAdmin, so ServiceList has no
                // other service details.
                listService = MapService(selectedServices, listService);
                ServiceList = listService.Where(s => s.IsHiddenFromAdmin == false).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Keeps the order of selectedlist and drops any selected Id not found in serviceList. For
        /// selected [2, 7] and all services [1, 2, 3], the result is [Service 2]. Duplicate Ids in
        /// either list produce duplicate entries, since every matching pair adds one.
        /// </summary>
        public List<Service> MapService(List<Service> selectedlist, List<Service> serviceList)
        {
            List<Service> mapedList = new List<Service>();
            foreach (var item in selectedlist)
            {
                foreach (var item1 in serviceList)
                {
                    if (item.Id == item1.Id)
                    {
                        mapedList.Add(new Service
                        {
                            Id = item1.Id,
                            IsHiddenFromAdmin = item1.IsHiddenFromAdmin

                        });
                    }
                }
            }


            return mapedList;

        }
        /// <summary>
        /// A missing name sets Message and returns without calling the service.
        /// </summary>
        public void Insert()
        {
            try
            {
                Result.Message = string.Empty;
                if (string.IsNullOrEmpty(Resources.Name))
                {
                    Result.Message = "Resource Name is Empty";
                    return;
                }
                // The service reply replaces Result entirely.
                Result = ResourcesService.Insert(Resources);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only IsSuccess and Message are copied from the reply, so the rest of Result keeps its
        /// earlier values.
        /// </summary>
        public void Update(List<Resources> resourcesList)
        {
            try
            {
                Result.Message = string.Empty;
                var helper = ResourcesService.Update(resourcesList);
                Result.IsSuccess = helper.IsSuccess;
                Result.Message = helper.Message;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Submit()
        {
            if (ServiceList != null)
            {
                // Overwrites the resource's service links with the Ids from ServiceList; an empty
                // list unlinks every service.
                Resources.ServiceIds = ServiceList.Select(p => p.Id).ToList();
            }
            // An Id of 0 marks a resource that has not been saved yet.
            if (Resources.Id == 0)
            {
                Insert();
            }
            else
            {
                List<Resources> resourcesList = new List<Resources>();
                resourcesList.Add(Resources);
                Update(resourcesList);
            }
        }

        /// <summary>
        /// Clearing the message is undone at once, because the service reply replaces IntResult.
        /// </summary>
        public void Delete(List<int> Ids)
        {
            try
            {
                IntResult.Message = string.Empty;
                IntResult = ResourcesService.DeleteById(Ids);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Labels are matched exactly. Any other label, "All" for instance, returns the same list
        /// instance rather than a copy.
        /// </summary>
        public List<Resources> FilterList(string stringValue, List<Resources> list)
        {
            try
            {
                List<Resources> result = new List<Resources>();
                if (stringValue == "Active")
                {
                    result = list.Where(p => p.IsEnabled == true).ToList();
                }
                else if (stringValue == "Inactive")
                {
                    result = list.Where(p => p.IsEnabled == false).ToList();
                }
                else if (stringValue == "Attached to Service")
                {
                    result = list.Where(p => p.ServiceIds.Count > 0).ToList();
                }
                else if (stringValue == "Not Attached to Service")
                {
                    result = list.Where(p => p.ServiceIds.Count == 0).ToList();
                }
                else
                {
                    result = list;
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns five counts in a fixed order: total, active, inactive, attached to a service,
        /// not attached. For three resources, two enabled and one attached, the result is [3, 2, 1,
        /// 1, 2].
        /// </summary>
        public List<int> FilterCount(List<Resources> list)
        {
            try
            {
                List<int> listcount = new List<int>();
                listcount.Add(list.Count());
                listcount.Add(list.Where(p => p.IsEnabled == true).ToList().Count());
                listcount.Add(list.Where(p => p.IsEnabled == false).ToList().Count());
                listcount.Add(list.Where(p => p.ServiceIds.Count > 0).ToList().Count());
                listcount.Add(list.Where(p => p.ServiceIds.Count == 0).ToList().Count());

                return listcount;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }

}
