/*
 * Loads the intake form, marks the items that apply to a given service, submits new or edited
 * items through CustomFormService, and loads the service list narrowed to a selection. The
 * constructor does not set IntakeFormList. GetIntakeForm or a caller must fill it before CRUD or
 * filtering can act on its items.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core
{
    public class IntakeFormViewModel
    {
        public IntakeFormViewModel()
        {
            Result = new ResultHelper<IntakeFormSubmit>();
            CustomFormMaster = new CustomFormSubmit();
            Options = new List<IntakeFormOptions>();
        }

        public ResultHelper<IntakeFormSubmit> Result { get; set; }

        public IntakeFormSubmit IntakeFormList { get; set; }
        public CustomFormSubmit CustomFormMaster { get; set; }

        public List<Service> ServiceList { get; set; }

        public List<IntakeFormOptions> Options { get; set; }

        public void CRUD(bool isEditMode, int serviceId)
        {
            try
            {
                Result.Message = string.Empty;

                if (!isEditMode)
                {
                    if (CustomFormMaster != null)
                    {
                        // In add mode the new item joins the list before submission and is taken
                        // out again if the submission fails.
                        IntakeFormList.Items.Add(CustomFormMaster);
                    }
                }
                // ToList forces the lazy Select to run, so the Type change really happens.
                // "CHECKBOX" items are sent as "CHECK BOX" and keep that spelling in memory
                // afterwards.
                IntakeFormList.Items.Where(c => c.Type == "CHECKBOX").Select(c => { c.Type = "CHECK BOX"; return c; }).ToList();
                Result = CustomFormService.CRUD(IntakeFormList);
                if (Result.IsSuccess)
                {
                    FilterIntakeForService(serviceId);
                }
                else
                {
                    // List.Remove changes nothing when the item is absent, as in edit mode unless
                    // it was added earlier.
                    IntakeFormList.Items.Remove(CustomFormMaster);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        public void GetAllServices(List<Service> selectedServices, string dbPath, bool isDumpData)
        {
            try
            {
                List<Service> serviceList = ServiceService.GetAllServices(dbPath,isDumpData);

                serviceList = MapService(selectedServices, serviceList);

                ServiceList = serviceList.Where(s => s.IsHiddenFromAdmin == false).ToList();
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// For each selected service, in selection order, copies only Id and IsHiddenFromAdmin from
        /// the matching loaded service into a new Service. A selection without a match is dropped,
        /// and a repeated selection appears twice.
        /// </summary>
        public List<Service> MapService(List<Service> selectedlist, List<Service> serviceList)
        {
            List<Service> ser = new List<Service>();
            foreach (var s in selectedlist)
            {
                foreach (var item in serviceList)
                {
                    if (s.Id == item.Id)
                    {
                        ser.Add(new Service { Id = item.Id, IsHiddenFromAdmin = item.IsHiddenFromAdmin });
                    }
                }
            }
            return ser;
        }

        public void GetIntakeForm(int serviceId)
        {
            try
            {
                IntakeFormList = CustomFormService.GetIntakeForm();
                FilterIntakeForService(serviceId);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        public void FilterIntakeForService(int serviceId)
        {
            try
            {
                if (IntakeFormList != null)
                {
                    if (serviceId != 0)
                    {
                        // Items listing the service id, or 0, are marked selected. A serviceId of
                        // 0 changes nothing, and earlier selections are never cleared. Any
                        // exception, such as one from a null ServiceIds, is swallowed.
                        IntakeFormList.Items.Where(c => c.ServiceIds.Contains(serviceId) || c.ServiceIds.Contains(0)).Select(c => { c.IsSelected = true; return c; }).ToList();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public class IntakeFormOptions
    {
        public int Id { get; set; }
        public string Option { get; set; }
    }
}
