/*
 * Sends a batch of future unavailability entries to the API as block dates under the current
 * token, and returns the API's parsed result.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Services
{
    public class BlockDatesService
    {
        public static ResultHelper<FutureUnavailability> Insert(List<FutureUnavailability> blockDates)
        {
            ResultHelper<FutureUnavailability> responseStatusresult = new ResultHelper<FutureUnavailability>();
            try
            {
                string strResponse = ApiCaller.InsertBlockDates(TokenHelper.TokenKey, blockDates);

                    // The whole list is posted in one call, and one ResultHelper comes back for
                    // the batch rather than one per entry.
                    responseStatusresult = JsonConvert.DeserializeObject<ResultHelper<FutureUnavailability>>(strResponse);
                
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return responseStatusresult;
        }

     
    }
}
