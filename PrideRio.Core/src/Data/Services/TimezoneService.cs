/*
 * Fetches the timezone list from the remote API with TokenHelper.TokenKey, deserializes a
 * non-empty JSON reply into a List<Timezone> and returns null when the reply is empty; exceptions
 * are rethrown.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Services
{
    public class TimezoneService
    {
        public static List<Timezone> GetAllTimezones()
        {
            List<Timezone> timezones = null;
            try
            {
                var result = ApiCaller.GetAllTimezones(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(result))
                {
                    timezones = JsonConvert.DeserializeObject<List<Timezone>>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return timezones;
        }
    }
}
