/*
 * Keeps a paged local list of payments and mirrors server-side changes into it. Order payments and
 * customer payments both load page by page into the same PaymentList and share one NextUrl cursor,
 * so a cursor left by one loader is passed on to the other. Delete, refund and date updates call
 * the server first and change matching local entries only when the returned Result reports
 * success.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace PrideRio.Core
{
    public class PaymentDetailViewModel
    {
        public PaymentDetailViewModel()
        {
            Result = new ResultHelper<int>();
        }
        public List<Payment> PaymentList { get; set; }
        public PagedResultModel<Payment> PaymentPageResultList { get; set; }
        public ResultHelper<int> Result { get; set; }
        public string NextUrl { get; set; }

        /// <summary>
        /// Unlike GetCustomerPayments, the list is reset only when a page has results, so an empty
        /// first page leaves PaymentList as it was, possibly null.
        /// </summary>
        public void GetPaymentDetail(int orderId)
        {
            try
            {
                PaymentPageResultList = PaymentService.GetPaymentDetail(orderId, NextUrl);
                if(PaymentPageResultList != null)
                {
                    if(PaymentPageResultList.Results.Count > 0)
                    {
                        if (string.IsNullOrEmpty(NextUrl))
                        {
                            PaymentList = new List<Payment>();
                        }
                        PaymentList.AddRange((List<Payment>)PaymentPageResultList.Results);
                        NextUrl = PaymentPageResultList.Next_URL;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// An empty first page still produces an empty PaymentList here; NextUrl advances only when
        /// results arrive.
        /// </summary>
        public void GetCustomerPayments(int customerId)
        {
            try
            {
                PaymentPageResultList = CustomerService.GetCustomerPayments(customerId, NextUrl);
                if(PaymentPageResultList != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                    {
                        PaymentList = new List<Payment>();
                    }
                    if (PaymentPageResultList.Results.Count > 0)
                    {
                        PaymentList.AddRange((List<Payment>)PaymentPageResultList.Results);
                        NextUrl = PaymentPageResultList.Next_URL;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void DeleteById(int paymentId)
        {
            try
            {
                Result = PaymentService.DeleteById(paymentId);
                if (Result.IsSuccess)
                {
                    // Every local entry with this id is removed, which requires PaymentList to be
                    // loaded.
                    PaymentList.RemoveAll(x => x.Id == paymentId);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public void RefundById(int paymentId)
        {
            try
            {
                Result = PaymentService.RefundById(paymentId);
                if (Result.IsSuccess)
                {
                    // ToList forces the lazy Select to run, and that is what sets Status to 2 on
                    // every payment with this id; the resulting list itself is discarded.
                    PaymentList.Where(w => w.Id == paymentId).Select(c => { c.Status = 2; return c; }).ToList();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdatePaymentDate(int paymentId, DateTime date, int locationId)
        {
            try
            {
                Result = PaymentService.UpdatePaymentDate(paymentId, date, locationId);
                if (Result.IsSuccess)
                {
                    // The same pattern updates only PaidOn locally; locationId is sent to the
                    // server but not stored.
                    PaymentList.Where(w => w.Id == paymentId).Select(c => { c.PaidOn = date; return c; }).ToList();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
