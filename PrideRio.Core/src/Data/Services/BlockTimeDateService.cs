/*
 * Posts a list of future unavailability entries to the API's block time-and-date endpoint under
 * the current token, and parses the reply into a single ResultHelper.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Services
{
    public class BlockTimeDateService
    {
        public static ResultHelper<FutureUnavailability> Insert(List<FutureUnavailability> blockTimeDate)
        {
            ResultHelper<FutureUnavailability> responseStatusresult = new ResultHelper<FutureUnavailability>();
            try
            {
                string strResponse = ApiCaller.InsertBlockTimeDate(TokenHelper.TokenKey, blockTimeDate);

                // One ResultHelper describes the whole submitted list; there is no result for each
                // entry.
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
