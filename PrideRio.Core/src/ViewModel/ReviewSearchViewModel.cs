/*
 * Backs a review list screen: GetAllReview pages through all reviews with the NextUrl cursor, and
 * AdminReply posts a reply to one review, leaving the service's outcome in Result.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.ViewModel
{
    public class ReviewSearchViewModel
    {
        #region Exernal Variable
        public List<Review> ReviewList { get; set; }

        #endregion
        #region Constructor
        /// <summary>
        /// Result is created here so that AdminReply can write a message into it before any service
        /// call has run.
        /// </summary>
        public ReviewSearchViewModel()
        {
            Result = new ResultHelper<int>();
        }
        #endregion
        #region ScrollList Variable

        public PagedResultModel<Review> ReviewPageResult { get; set; }
        public string NextUrl { get; set; }
        public ResultHelper<int> Result { get; set; }
        #endregion
        #region BusinessLogic
        /// <summary>
        /// An empty NextUrl starts a new ReviewList, and later calls append to it. The cursor moves
        /// only when a page has results, so an empty page keeps the old cursor.
        /// </summary>
        public void GetAllReview()
        {
            try
            {
                ReviewPageResult = ReviewService.GetAllReview(NextUrl);
                if (ReviewPageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                        ReviewList = new List<Review>();

                    if (ReviewPageResult.Results.Count > 0)
                    {
                        ReviewList.AddRange(ReviewPageResult.Results as List<Review>);
                        NextUrl = ReviewPageResult.Next_URL;
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void AdminReply(string replyText,int reviewId)
        {
            try
            {
                // The empty-reply message is written to the current Result. The service call still
                // runs and replaces Result with its own outcome.
                if (string.IsNullOrEmpty(replyText))
                {
                    Result.Message = "Please Enter Reply.";
                }
                Result = ReviewService.AdminReply(replyText, reviewId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        
        }
        #endregion
    }
}
