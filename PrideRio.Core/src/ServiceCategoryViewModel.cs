/*
 * Holds the category being edited and the loaded category list, and hands loading and saving to
 * ServiceCategoryService. Submit picks between creating and updating, and each save replaces
 * Result with the service's reply.
 */
using PrideRio.Core.Data.Models;
using System;
using System.Collections.Generic;

namespace PrideRio.Core
{
    public class ServiceCategoryViewModel
    {
        public ServiceCategoryViewModel()
        {
            Category = new Category();
            Result = new ResultHelper<Category>();
        }
        public List<Category> ServiceCategoryList { get; set; }
        public ResultHelper<Category> Result { get; set; }
        public Category Category { get; set; }

        public void GetServicesCategory()
        {
            try
            {
                ServiceCategoryList = ServiceCategoryService.GetServiceCategory();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Insert()
        {
            try
            {
                // The old message is cleared before Result is replaced, so a call that throws
                // leaves an empty message behind rather than a stale one.
                Result.Message = string.Empty;
                Result = ServiceCategoryService.Insert(Category);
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
                Result = ServiceCategoryService.Update(Category);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Submit()
        {
            // An Id of 0 goes to Insert; any other Id, including a negative one, goes to Update.
            if(Category.Id == 0)
            {
                Insert();
            }
            else
            {
                Update();
            }
        }
    }
}
