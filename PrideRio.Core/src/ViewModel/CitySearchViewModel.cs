/*
 * Loads the cities of one state through CityService into the City list. The list stays null until
 * SearchCity has run once, and each call replaces the previous list.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.ViewModel
{
    public class CitySearchViewModel
    {
        public CitySearchViewModel()
        {
        }
        public List<City> City { get; set; }
        public void SearchCity(int stateId)
        {
            try
            {
                this.City = CityService.GetAllCities(stateId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
