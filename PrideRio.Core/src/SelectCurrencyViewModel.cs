/*
 * Fetches the currency list from the API with the stored token and exposes it to a view model for
 * picking a currency. CurrencyService returns null rather than an empty list when the response is
 * empty, and SelectCurrencyViewModel.GetCurrencies stores whatever it receives in Currency.
 */
using System;
using System.Collections.Generic;
using PrideRio.Core.Data;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;

namespace PrideRio.Core
{
    public class Currency
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Symbol { get; set; }
        public string Abbreviation { get; set; }
    }

    public class CurrencyService
    {
        /// <summary>
        /// Deserializes the JSON array into Currency objects; any exception, including a parse
        /// failure, is rethrown.
        /// </summary>
        public static List<Currency> GetCurrencies()
        {
            List<Currency> currencyList = null;
            try
            {
                string resultJsonString = ApiCaller.GetCurrency(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(resultJsonString))
                {
                    currencyList = JsonConvert.DeserializeObject<List<Currency>>(resultJsonString);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return currencyList;
        }
    }
}

namespace PrideRio.Core
{
    public class SelectCurrencyViewModel
    {
        public SelectCurrencyViewModel()
        {
        }
        public List<Currency> Currency { get; set; }
        public void GetCurrencies()
        {
            try
            {
                Currency = CurrencyService.GetCurrencies();
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
}
