/*
 * Loads one staff member's blocking data for a single day in one service call and splits it into
 * separate properties for the view. Blockings is not filled by the method shown here.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.ViewModel
{
    public class BlockingViewModel
    {
        public BlockingViewModel()
        {

        }
        public PagedResultModel<BookingFeed> BookingFeeds { get; set; }
        public PagedResultModel<FutureUnavailability> BlockDates { get; set; }
        public PagedResultModel<FutureUnavailability> BlockTimes { get; set; }
        public List<FutureUnavailability> GoogleBlockTimes { get; set; }
        public List<Blocking> Blockings { get; set; }

        public void GetBatchforBlocking(DateTime bookingDate, int staffId)
        {
            try
            {
                var result = new List<object>();
                result = BlockingService.GetDayBlocking(bookingDate, staffId);
                // The service result is positional: index 0 is booking feeds, 1 is blocked dates,
                // 2 is blocked times and 3 is Google blocked times. A list with fewer than four
                // items throws an index error, and a different order or type makes the casts
                // throw.
                BookingFeeds = (PagedResultModel<BookingFeed>)result[0];
                BlockDates = (PagedResultModel<FutureUnavailability>)result[1];
                BlockTimes = (PagedResultModel<FutureUnavailability>)result[2];
                GoogleBlockTimes = (List<FutureUnavailability>)result[3];
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
