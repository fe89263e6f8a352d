using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.ViewModel
{
    /// <summary>
    /// Loads all countries into Country; a service error is rethrown to the caller.
    /// </summary>
    public class SearchCountryViewModel
    {
        public SearchCountryViewModel()
        {
        }
        public List<Country> Country { get; set; }

        public void GetAllCountry()
        {
            try
            {
                List<Country> country = CountryService.GetAllCountries();
                this.Country = country;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
   
}
