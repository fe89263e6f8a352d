/*
 * Loads add-ons and services for an add-on editing screen and saves add-ons through AddOnService.
 * GetAddOn fetches every add-on and flags those linked to a given service. GetAllServices narrows
 * the service catalog to the caller's selection. Submit chooses Insert or Update from AddOn.Id.
 * Callers set AddOn and Items before Submit, then read the outcome from Result, or from IntResult
 * after Delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;

namespace PrideRio.Core.ViewModel
{
    public class AddOnViewModel
    {
        public AddOnViewModel()
        {
            // Both results start non-null so that Insert, Update and Delete can clear their
            // Message before the service result replaces them.
            Result = new ResultHelper<AddOns>();
            IntResult = new ResultHelper<int>();
        }
        public ResultHelper<AddOns> Result { get; set; }
        public ResultHelper<int> IntResult { get; set; }
        public List<Service> ServiceList { get; set; }
        public AddOns AddOn { get; set; }
        public List<AddOns> AddOnList { get; set; }
        public List<Item> Items { get; set; }

        public void GetAddOn(int serviceId)
        {

            try
            {
                AddOnList = AddOnService.GetAllAddOn();

                if (AddOnList != null)
                {
                    if (serviceId != 0)
                    {
                        // Sets IsSelected in place on each matching add-on; the trailing ToList
                        // only forces the Select to run, and the list it builds is discarded. An
                        // add-on whose ServiceIds holds 0 is flagged for every service, e.g.
                        // ServiceIds {0} with serviceId 7 is selected. With serviceId 0 nothing is
                        // flagged.
                        AddOnList.Where(c => (c.ServiceIds).Contains(serviceId) || (c.ServiceIds).Contains(0))
                                .Select(c => { c.IsSelected = true; return c; })
                                .ToList();

                    }
                }

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void GetAllServices(List<Service> selectedServices,string dbPath,bool isDumpData)
        {
            try
            {
                List<Service> serviceList = PrideRio.Core.Data.Services.ServiceService.GetAllServices(dbPath,isDumpData);
                serviceList = MapService(selectedServices, serviceList);
                // Hidden services are dropped only after mapping, so the result is the selected
                // services that exist in the catalog and are not hidden from admin.
                ServiceList = serviceList.Where(s => s.IsHiddenFromAdmin == false).ToList();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Keeps each selected service whose Id appears in serviceList, in selected-list order, as
        /// a new Service that carries only Id and IsHiddenFromAdmin from the catalog entry. A match
        /// repeated in either list is added once per matching pair.
        /// </summary>
        public List<Service> MapService(List<Service> selectedlist,List<Service> serviceList)
        {
            List<Service> serviceListToUse = new List<Service>();
            foreach (Service fromSelectedList in selectedlist)
            {
                foreach (Service fromMasterServicelist in serviceList)
                {
                    if (fromSelectedList.Id == fromMasterServicelist.Id)
                    {
                        serviceListToUse.Add(new Service() { Id = fromMasterServicelist.Id, IsHiddenFromAdmin = fromMasterServicelist.IsHiddenFromAdmin });
                    }
                }
            }
            return serviceListToUse;
        }

        public void Insert()
        {
            try
            {
                Result.Message = string.Empty;
                AddOn.Items = Items;
                Result = AddOnService.Insert(AddOn);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void Update(bool isEditMode)
        {
            try
            {
                Result.Message = string.Empty;
                if (!isEditMode)
                {
                   
                    // In edit mode AddOn keeps its own Items; otherwise Items replaces them only
                    // when it is non-empty, so an empty list leaves the existing items untouched.
                    if (Items.Count != 0)
                    {
                        AddOn.Items = Items;
                    }
                }
                Result = AddOnService.Update(AddOn);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void Submit()
        {
            // An Id of 0 marks an add-on not yet stored; stored ones go through Update in non-edit
            // mode, so a non-empty Items list is attached.
            if (AddOn.Id == 0)
            {
                Insert();
            }
            else
            {
                Update(false);
            }
        }

        public void Delete(List<int> Ids)
        {
            try
            {
                IntResult.Message = string.Empty;
                IntResult = AddOnService.DeleteById(Ids);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }


}
