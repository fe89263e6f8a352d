/*
 * Signs users in and out: LoginCommandNew sends Username, Password and MirevioName to
 * LoginService, stores the returned token in TokenHelper, deserializes Me and saves its
 * upper-cased role in Settings. GetAccountClaims refreshes Me and the role from the service.
 * IsLoggedIn only looks at the stored token, so it reflects whether a login set it or a logout
 * cleared it. LogoutCommand clears the token and cached settings and deletes offline service and
 * staff data under the given database path.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.ViewModel
{
    public class LoginViewModel : BaseViewModel
    {

        public LoginViewModel()
        {
            Result = new ResultHelper<string>();
        }

        public ResultHelper<string> Result { get; set; }

        public Me Me { get; set; }

        public void LoginCommandNew()
        {
            try
            {
                IsBusy = true;
                Result = new ResultHelper<string>();
                Result.Message = string.Empty;
                // The service result replaces the empty one built above; on success its list holds
                // the token at index 0 and a JSON Me object at index 1.
                Result = LoginService.CheckLogin(Username, Password, MirevioName);

                if (Result.IsSuccess)
                {

                    //Save accounttoken in configuration manager helper
                    TokenHelper.TokenKey = Result.Result[0];

                    Me = JsonConvert.DeserializeObject<Me>(Result.Result[1]);

                    // The role is stored upper-cased, e.g. "admin" becomes "ADMIN".
                    Settings.RoleKEY = Me.Role.ToUpper();
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetAccountClaims()
        {
            try
            {
               Me = LoginService.GetAccountClaims();

               // A null result leaves the previously stored role unchanged.
               if (Me != null)
               {
                   Settings.RoleKEY = Me.Role.ToUpper();
               }
              
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void LogoutCommand(String dbpath)
        {
            try
            {
                IsBusy = true;
                Result = new ResultHelper<string>();
                Result.Message = string.Empty;
                // Local state is cleared only after this call returns, so if LogoutToken throws,
                // the token and offline data stay in place.
                Result = LoginService.LogoutToken();
                TokenHelper.TokenKey = null;
                Settings.LocationKEY = null;
                Settings.RSKEY = new List<RecentSearchCustomer>();
                ServiceService.DeleteServiceOffline(dbpath);
                StaffService.DeleteStaffOffline(dbpath);
                CustomerService.Clear();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        public String CheckVersion(string platform)
        {
            return LoginService.CheckVersion(platform);
        }

        //check token is available in our system or not
        public bool IsLoggedIn()
        {
            bool blnStatus = false;
            // True only when a non-empty token is held; the token is not checked with the server.
            if (!string.IsNullOrEmpty(TokenHelper.TokenKey))
            {
                blnStatus = true;
            }
            else
            {
                blnStatus = false;
            }
            return blnStatus;
        }


        public String CheckVersionIOS()
        {
            try
            {
                String strMessage = LoginService.CheckVersionIOS();
                return strMessage;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public String Username { get; set; }
        public String Password { get; set; }
        public String MirevioName { get; set; }
        public String Role { get; set; }
        public bool IsBusy { get; set; }

        public void RememberMeSave(string username, string password, bool isRemember)
        {
          
            // Only the username is kept when remembering; the password key is blanked in both
            // branches.
            if (isRemember)
            {
                Settings.RememberMeKEY = "TRUE";
                Settings.UsernameKEY = username;
                Settings.PasswordKEY = "";
            }
            else
            {
                Settings.RememberMeKEY = "FALSE";
                Settings.UsernameKEY = "";
                Settings.PasswordKEY = "";
            }
            
           
        
        }

        }
}
