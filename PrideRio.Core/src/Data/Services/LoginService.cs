using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;

namespace PrideRio.Core.Data.Services
{
    public class LoginService
    {
        /// <summary>
        /// On success Result[0] is the token and Result[1] the signed-in account (Me) as JSON.
        /// </summary>
        public static ResultHelper<string> CheckLogin(string username, string password, string mirevioName)
        {
            try
            {
                return ApiCaller.CheckLogin(username, password, mirevioName);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// The account of the current token; null when the reply is empty.
        /// </summary>
        public static Me GetAccountClaims()
        {
            Me me = null;
            try
            {
                var jsonVal = ApiCaller.GetAccountClaims(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(jsonVal))
                {
                    me = JsonConvert.DeserializeObject<Me>(jsonVal);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return me;
        }

        public static ResultHelper<string> LogoutToken()
        {
            try
            {
                ResultHelper<string> res = new ResultHelper<string>();
                var jsonVal = ApiCaller.Logout(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(jsonVal))
                {
                    res = JsonConvert.DeserializeObject<ResultHelper<string>>(jsonVal);
                }
                return res;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// The server's message for an out-of-date app on this platform; empty when it is up to date.
        /// </summary>
        public static string CheckVersion(string platform)
        {
            try
            {
                return ApiCaller.CheckVersion(TokenHelper.TokenKey, platform);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public static string CheckVersionIOS()
        {
            return CheckVersion("iOS");
        }
    }
}
