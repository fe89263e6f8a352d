/*
 * Holds a tax list and operation results for a view and hands fetching, inserting and deleting to
 * TaxService. Callers set Tax before calling Insert, because Insert sends that property, and then
 * read Result or IntResult for the outcome.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core
{
    public class TaxViewModel
    {
        public TaxViewModel() 
        {
            Tax = new Tax();
            Result = new ResultHelper<Tax>();
        }

        public List<Tax> TaxList { get; set; }
        public ResultHelper<Tax> Result { get; set; }

        /// <summary>
        /// Stays null until Delete runs.
        /// </summary>
        public ResultHelper<object> IntResult { get; set; }

        public Tax Tax { get; set; }

        public void GetTaxes()
        {
            try
            {
                TaxList = TaxService.GetTax();
                // OrderBy is a stable sort, so taxes with the same isCustom value keep the order
                // the service returned.
                TaxList = TaxList.OrderBy(p => p.isCustom).ToList();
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
                Result = new ResultHelper<Tax>();
                Result = TaxService.Insert(Tax);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Delete(int id)
        {
            try
            {
                IntResult = new ResultHelper<object>();
                IntResult = TaxService.Delete(id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
