using System;
using PrideRio.Core.Data.Models;
using Newtonsoft.Json;
using PrideRio.Core.Helpers;


namespace PrideRio.Core.Data.Services
{
    public class ReportsServices
    {
        #region  Appointment Report

        /// <summary>
        /// To Get All Appointment Report
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="filterBy"></param>
        /// <param name="clientUsername"></param>
        /// <param name="arrivalStatus"></param>
        /// <param name="userComments"></param>
        /// <param name="addOns"></param>
        /// <param name="service"></param>
        /// <param name="appointmentStatus"></param>
        /// <param name="discountCode"></param>
        /// <param name="staff"></param>
        /// <param name="groupBy"></param>
        /// <param name="nextUrl"></param>
        /// <returns>
        /// <para>Model:: <see cref="PagedResultModel{TResult}" /> Type: <see cref="AppointmentReport"/></para>
        /// </returns>
        public static PagedResultModel<AppointmentReport> GetAppointmentReport(DateTime fromDate, DateTime toDate, string filterBy,
              string clientUsername, int arrivalStatus, string userComments, string addOns, int service, int staff,
              int appointmentStatus, string discountCode, string groupBy, string nextUrl)
        {
            // Null when the server returns an empty body.
            PagedResultModel<AppointmentReport> appointmentList = null;
            try
            {
                // nextUrl is passed through so the caller can page on from a previous result.
                var jsonString = ApiCaller.GetAppointmentReport(TokenHelper.TokenKey, fromDate, toDate, filterBy,
                    clientUsername, arrivalStatus, userComments, addOns, service,
                    staff, appointmentStatus, discountCode, groupBy, nextUrl);

                if (!string.IsNullOrEmpty(jsonString))
                {
                    appointmentList = JsonConvert.DeserializeObject<PagedResultModel<AppointmentReport>>(jsonString);
                }

            }
            catch (Exception exp)
            {
                throw exp;
            }

            return appointmentList;
        }

        #endregion

        #region Sales Report

        /// <summary>
        /// To Get All Sales Report
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="clientUsername"></param>
        /// <param name="service"></param>
        /// <param name="staff"></param>
        /// <param name="discountCode"></param>
        /// <param name="groupBy"></param>
        /// <param name="nextUrl"></param>
        /// <returns>
        /// <para>Model:: <see cref="PagedResultModel{TResult}" /> Type: <see cref="SalesReport"/></para>
        /// </returns>
        public static PagedResultModel<SalesReport> GetSalesReport(DateTime fromDate, DateTime toDate, string clientUsername, int service,
            int staff, string discountCode, string groupBy, string nextUrl)
        {
            // Null on an empty response.
            PagedResultModel<SalesReport> salesList = null;
            try
            {
                // Paged the same way as the appointment report via nextUrl.
                var jsonString = ApiCaller.GetSalesReport(TokenHelper.TokenKey, fromDate, toDate, clientUsername,
                    service, staff, discountCode, groupBy, nextUrl);

                if (!string.IsNullOrEmpty(jsonString))
                {
                    salesList = JsonConvert.DeserializeObject<PagedResultModel<SalesReport>>(jsonString);
                }

            }
            catch (Exception exp)
            {
                throw exp;
            }

            return salesList;
        }

        #endregion

        #region Customer Report

        /// <summary>
        /// To Get All Customer Report
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="userTag"></param>
        /// <param name="clientStatus"></param>
        /// <param name="bookingStatus"></param>
        /// <param name="nextUrl"></param>
        /// <returns>
        /// <para>Model:: <see cref="PagedResultModel{TResult}" /> Type: <see cref="CustomerReport"/></para>
        /// </returns>
        public static PagedResultModel<CustomerReport> GetCustomerListReport(DateTime fromDate, DateTime toDate, string userTag,
      string clientStatus, int bookingStatus, string nextUrl)
        {
            // Null on an empty response.
            PagedResultModel<CustomerReport> customerList = null;
            try
            {
                // bookingStatus is passed as an int filter unchanged.
                var jsonString = ApiCaller.GetCustomerListReport(TokenHelper.TokenKey, fromDate, toDate, userTag,
                     clientStatus, bookingStatus, nextUrl);

                if (!string.IsNullOrEmpty(jsonString))
                {
                    customerList = JsonConvert.DeserializeObject<PagedResultModel<CustomerReport>>(jsonString);
                }

            }
            catch (Exception exp)
            {
                throw exp;
            }

            return customerList;
        }

        #endregion

        #region Alert Report

        /// <summary>
        /// To Get All Alert Report
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="email"></param>
        /// <param name="cell"></param>
        /// <param name="nextUrl"></param>
        /// <returns>
        /// <para>Model:: <see cref="PagedResultModel{TResult}" /> Type: <see cref="BookingAlertReport"/></para>
        /// </returns>
        public static PagedResultModel<BookingAlertReport> GetAlertReport(DateTime fromDate, DateTime toDate, string email, string cell, string nextUrl)
        {
            // Null on an empty response.
            PagedResultModel<BookingAlertReport> alertList = null;
            try
            {
                // email and cell are passed straight through as filters.
                var jsonString = ApiCaller.GetAlertReport(TokenHelper.TokenKey, fromDate, toDate, email, cell, nextUrl);

                if (!string.IsNullOrEmpty(jsonString))
                {
                    alertList = JsonConvert.DeserializeObject<PagedResultModel<BookingAlertReport>>(jsonString);
                }

            }
            catch (Exception exp)
            {
                throw exp;
            }

            return alertList;
        }

        #endregion

        #region SMS Report

        /// <summary>
        /// To Get All SMS Report
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="smsSentTo"></param>
        /// <param name="callOrSms"></param>
        /// <param name="clientMobile"></param>
        /// <param name="nextUrl"></param>
        /// <returns>
        ///  <para>Model:: <see cref="PagedResultModel{TResult}" /> Type: <see cref="CallAndTextReport"/></para>
        /// </returns>
        public static PagedResultModel<CallAndTextReport> GetSMSReport(DateTime fromDate, DateTime toDate, string smsSentTo,
            string callOrSms, string clientMobile, string nextUrl)
        {
            // Null on an empty response.
            PagedResultModel<CallAndTextReport> smsList = null;
            try
            {
                // smsSentTo, callOrSms and clientMobile are forwarded as given.
                var jsonString = ApiCaller.GetSMSReport(TokenHelper.TokenKey, fromDate, toDate, smsSentTo, callOrSms,
                clientMobile, nextUrl);

                if (!string.IsNullOrEmpty(jsonString))
                {
                    smsList = JsonConvert.DeserializeObject<PagedResultModel<CallAndTextReport>>(jsonString);
                }

            }
            catch (Exception exp)
            {
                throw exp;
            }

            return smsList;
        }

        #endregion

        #region Credit Report

        /// <summary>
        /// To Get All Credit Report
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="chargeStatus"></param>
        /// <param name="chargeType"></param>
        /// <param name="nextUrl"></param>
        /// <returns>
        ///  <para>Model:: <see cref="PagedResultModel{TResult}" /> Type: <see cref="CreditChargesReport"/></para>
        /// </returns>
        public static PagedResultModel<CreditChargesReport> GetCreditReport(DateTime fromDate, DateTime toDate, string chargeStatus,
            string chargeType, string nextUrl)
        {
            // Null on an empty response.
            PagedResultModel<CreditChargesReport> creditList = null;
            try
            {
                // chargeStatus and chargeType are passed through as strings.
                var jsonString = ApiCaller.GetCreditReport(TokenHelper.TokenKey, fromDate, toDate, chargeStatus, chargeType, nextUrl);

                if (!string.IsNullOrEmpty(jsonString))
                {
                    creditList = JsonConvert.DeserializeObject<PagedResultModel<CreditChargesReport>>(jsonString);
                }

            }
            catch (Exception exp)
            {
                throw exp;
            }

            return creditList;
        }

        #endregion

        #region Tip Report

        /// <summary>
        /// To Get All Tip Report
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="clientUsername"></param>
        /// <param name="service"></param>
        /// <param name="staff"></param>
        /// <param name="discountCode"></param>
        /// <param name="groupBy"></param>
        /// <param name="nextUrl"></param>
        /// <returns>
        ///  <para>Model:: <see cref="PagedResultModel{TResult}" /> Type: <see cref="SalesReport"/></para>
        /// </returns>
        public static PagedResultModel<SalesReport> GetTipReport(DateTime fromDate, DateTime toDate, string clientUsername, int service,
            int staff, string discountCode, string groupBy, string nextUrl)
        {
            // Tips use the SalesReport model, so both reports deserialize to the same shape.
            PagedResultModel<SalesReport> tipList = null;
            try
            {
                // Takes the same filters as the sales report.
                var jsonString = ApiCaller.GetTipReport(TokenHelper.TokenKey, fromDate, toDate, clientUsername,
                    service, staff, discountCode, groupBy, nextUrl);

                if (!string.IsNullOrEmpty(jsonString))
                {
                    tipList = JsonConvert.DeserializeObject<PagedResultModel<SalesReport>>(jsonString);
                }

            }
            catch (Exception exp)
            {
                throw exp;
            }

            return tipList;
        }

        #endregion


    }
}
