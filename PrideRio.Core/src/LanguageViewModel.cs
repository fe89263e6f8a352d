/*
 * Defines the Language record exchanged with the API as JSON, and LanguageService, which fetches
 * the language list and sends a language to be made the default. Each call passes
 * TokenHelper.TokenKey to ApiCaller and reads the JSON reply with Newtonsoft.Json.
 */
using PrideRio.Core.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;

namespace PrideRio.Core
{
    public class Language
    {
        public int Id
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public string Country
        {
            get;
            set;
        }
        public string Culture
        {
            get;
            set;
        }
        public bool IsDefault
        {
            get;
            set;
        }
        public bool IsEnable
        {
            get;
            set;
        }
    }
    public class LanguageService
    {
        /// <summary>
        /// Returns null, not an empty list, when the API reply is null or empty, so callers must
        /// check for null.
        /// </summary>
        public static List<Language> GetLanguage()
        {
            List<Language> languages = null;
            try
            {
                var result = ApiCaller.GetLanguage(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(result))
                {
                    languages = JsonConvert.DeserializeObject<List<Language>>(result);
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return languages;
        }

        /// <summary>
        /// Sends the language through ApiCaller.UpdateDefaultLanguage. An empty reply returns a new
        /// default ResultHelper.
        /// </summary>
        public static ResultHelper<Language> Insert(Language language)
        {
            try
            {
                ResultHelper<Language> helper = new ResultHelper<Language>();
                var result = ApiCaller.UpdateDefaultLanguage(TokenHelper.TokenKey,language);
                if (!string.IsNullOrEmpty(result))
                {
                    helper = JsonConvert.DeserializeObject<ResultHelper<Language>>(result);
                }
                return helper;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
