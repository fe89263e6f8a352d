/*
 * Fetches the cities of one state from the remote API with the shared token key and deserializes
 * the JSON reply into a list of City; caught exceptions are rethrown to the caller.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Services
{
    public  class CityService
    {
        public static List<City> GetAllCities(int stateId)
        {
            List<City> countryList = null;
            try
            {
                string countryString = ApiCaller.GetAllCities(TokenHelper.TokenKey, stateId);
                // A null or empty reply skips deserialization, so the method returns null rather
                // than an empty list.
                if (!string.IsNullOrEmpty(countryString))
                {
                    countryList = JsonConvert.DeserializeObject<List<City>>(countryString);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return countryList;
        }
    }
}
