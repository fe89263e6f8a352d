using System;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using Newtonsoft.Json;
using PrideRio.Core.Helpers;

namespace PrideRio.Core.Data.Services
{
    public class BlockingService
    {
        /// <summary>
        /// To Fetch All the Booking Data
        /// </summary>
        /// <param name="date"> DateTime </param>
        /// <param name="staffId"> 0: for All the Staffs
        ///  From 1: will be the staff specific</param>
        /// <returns>
        /// <para>Get All the Booking List, Fut.Block.List Of Day and
        ///  Future Block List mentioned in the respective order</para>
        /// </returns>
        public static List<object> GetDayBlocking(DateTime date, int staffId)
        {
            // Four slots in fixed order, each null when its part is empty: bookings, two paged
            // unavailability lists, then a plain list.
            var batchList = new List<object>();
            try
            {
                // staffId 0 asks for every staff member; the response must hold at least four
                // strings.
                var jsonVal = ApiCaller.GetDayBlocking(TokenHelper.TokenKey, date, staffId);

                if (!string.IsNullOrEmpty(jsonVal[0]))
                {
                    batchList.Add(JsonConvert.DeserializeObject<PagedResultModel<BookingFeed>>(jsonVal[0]));
                }
                else
                {
                    batchList.Add(null);
                }

                if (!string.IsNullOrEmpty(jsonVal[1]))
                {
                    batchList.Add(JsonConvert.DeserializeObject<PagedResultModel<FutureUnavailability>>(jsonVal[1]));
                }
                else
                {
                    batchList.Add(null);
                }

                if (!string.IsNullOrEmpty(jsonVal[2]))
                {
                    batchList.Add(JsonConvert.DeserializeObject<PagedResultModel<FutureUnavailability>>(jsonVal[2]));
                }
                else
                {
                    batchList.Add(null);
                }

                if (!string.IsNullOrEmpty(jsonVal[3]))
                {
                    // The fourth part is a plain list, not paged like the others.
                    batchList.Add(JsonConvert.DeserializeObject<List<FutureUnavailability>>(jsonVal[3]));
                }
                else
                {
                    batchList.Add(null);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return batchList;
        }

    }
}
