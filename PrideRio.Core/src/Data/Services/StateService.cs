/*
 * Fetches the states of one country from the remote API: countryId and TokenHelper.TokenKey go to
 * ApiCaller.GetAllStates, a non-empty JSON reply becomes a List<State>, and null is returned when
 * the reply is empty; exceptions are rethrown.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Services
{
    public static class StateService
    {
        public static List<State> GetAllStates(int countryId)
        {
            List<State> states = null;
            try
            {
                var result = ApiCaller.GetAllStates(TokenHelper.TokenKey, countryId);
                if (!string.IsNullOrEmpty(result))
                {
                    states = JsonConvert.DeserializeObject<List<State>>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return states;
        }
    }
}
