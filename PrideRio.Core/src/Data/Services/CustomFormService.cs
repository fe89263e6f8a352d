/*
 * Loads form definitions and submits intake forms through the API, parsing JSON with Json.NET
 * under the current token. The text "CHECK BOX" is rewritten to "CHECKBOX" in every
 * form-definition response before parsing. The batch method returns its two parsed results by
 * position in an untyped list.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Services
{
    public static class CustomFormService
    {

        /// <summary>
        /// Returns null, not an empty object, when the API gives an empty response for the service.
        /// </summary>
        public static IntakeFormResult GetCustomForm(int serviceId)
        {
            IntakeFormResult listResult = null;
            try
            {
                string strResponse = ApiCaller.GetCustomFormMaster(TokenHelper.TokenKey, serviceId);

                if (!string.IsNullOrEmpty(strResponse))
                {
                    // The replacement is a plain text substitution over the whole response, so it
                    // also changes that phrase inside any other string values, such as labels.
                    string finalResult = strResponse.Replace("CHECK BOX", "CHECKBOX");

                    listResult = JsonConvert.DeserializeObject<IntakeFormResult>(finalResult);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return listResult;
        }

        public static IntakeFormSubmit GetIntakeForm()
        {
            IntakeFormSubmit listResult = null;
            try
            {
                string strResponse = ApiCaller.GetIntakeForm(TokenHelper.TokenKey);

                if (!string.IsNullOrEmpty(strResponse))
                {
                    string finalResult = strResponse.Replace("CHECK BOX", "CHECKBOX");

                    listResult = JsonConvert.DeserializeObject<IntakeFormSubmit>(finalResult);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return listResult;
        }

        /// <summary>
        /// Submits the form through ApiCaller.CRUD. An empty reply leaves a default ResultHelper as
        /// the result instead of null.
        /// </summary>
        public static ResultHelper<IntakeFormSubmit> CRUD(IntakeFormSubmit  intakeform)
        {

            try
            {
                ResultHelper<IntakeFormSubmit> responseStatusresult = new ResultHelper<IntakeFormSubmit>();

                string result = ApiCaller.CRUD(TokenHelper.TokenKey, intakeform);

                if (!string.IsNullOrEmpty(result))
                {
                  
                    responseStatusresult = JsonConvert.DeserializeObject<ResultHelper<IntakeFormSubmit>>(result);
                }
                return responseStatusresult;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// The returned list always has exactly two slots: index 0 holds an IntakeFormResult and
        /// index 1 a List&lt;Tax&gt;. Either one is null when its response string is empty, so
        /// callers must cast by position.
        /// </summary>
        public static List<object> GetCustomForm_TaxesBatch(int id)
        {
            List<object> retVal = new List<object>();
            try
            {
                List<string> strResponse = ApiCaller.GetCustomForm_TaxesBatch(TokenHelper.TokenKey, id);
                // Expects ApiCaller to return at least two strings: the first is the form
                // definition and the second the tax list.
                if (!string.IsNullOrEmpty(strResponse[0]))
                {
                    string finalResult = strResponse[0].Replace("CHECK BOX", "CHECKBOX");

                    retVal.Add(JsonConvert.DeserializeObject<IntakeFormResult>(finalResult));
                }
                else
                {
                    retVal.Add(null);
                }
                if (!string.IsNullOrEmpty(strResponse[1]))
                {
                    retVal.Add(JsonConvert.DeserializeObject<List<Tax>>(strResponse[1]));
                }
                else
                {
                    retVal.Add(null);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return retVal;
        }
    }
}
