/*
 * Reads paged reviews from the API and posts an admin reply to a review, parsing each JSON reply
 * with Json.NET under the current token.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;

namespace PrideRio.Core.Data.Services
{
    public class ReviewService
    {
        /// <summary>
        /// nextUrl selects the page to fetch; the result is null when the reply is empty.
        /// </summary>
        public static PagedResultModel<Review> GetAllReview( string nextUrl)
        {
            string strResponse = string.Empty;
            PagedResultModel<Review> listResult = null;
            try
            {
                    strResponse = ApiCaller.GetAllReview(TokenHelper.TokenKey, nextUrl);

                if (!string.IsNullOrEmpty(strResponse))
                {
                    // The PagedResultModel parsed here is the same wrapper the booking feed uses,
                    // holding one page of Results.
                    listResult = JsonConvert.DeserializeObject<PagedResultModel<Review>>(strResponse);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return listResult;
        }

        /// <summary>
        /// The ResultHelper is typed with int. An empty reply returns the default instance created
        /// above instead of null.
        /// </summary>
        public static ResultHelper<int> AdminReply(string replyText, int reviewId)
        {
            string strResponse = string.Empty;
            ResultHelper<int> result = new ResultHelper<int>();
            string reason = string.Empty;
            try
            {
                    strResponse = ApiCaller.AdminReply(TokenHelper.TokenKey, replyText, reviewId);
                if (!string.IsNullOrEmpty(strResponse))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<int>>(strResponse);
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
