/*
 * Fetches every country from the remote API with the shared token key and deserializes the JSON
 * reply into a list of Country; caught exceptions are rethrown to the caller.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Services
{
    public static class CountryService
    {
        public static List<Country> GetAllCountries()
        {
            List<Country> countryList = null;
            try
            {
                string countryString = ApiCaller.GetAllCountries(TokenHelper.TokenKey);
                // A null or empty reply skips deserialization, so the method returns null rather
                // than an empty list.
                if (!string.IsNullOrEmpty(countryString))
                {
                    countryList = JsonConvert.DeserializeObject<List<Country>>(countryString);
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
