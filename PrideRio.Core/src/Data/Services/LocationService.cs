using System;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using Newtonsoft.Json;
using PrideRio.Core.Helpers;
namespace PrideRio.Core.Data.Services
{
    public class LocationService
    {
        /// <summary>
        /// To get the details of Locations Asscociated
        /// </summary>
        /// <returns>
        ///  <para>Model:: <see List"{TResult}" /> Type: <see cref="Location"/></para>
        /// </returns>
        public static List<Location> GetLocation()
        {
            // Null on an empty response rather than an empty list.
            List<Location> location = null;

            try
            {
                var jsonVal = ApiCaller.GetLocation(TokenHelper.TokenKey);

                if (!string.IsNullOrEmpty(jsonVal))
                {
                    location = JsonConvert.DeserializeObject<List<Location>>(jsonVal);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return location;
        }

        /// <summary>
        /// To Insert Location
        /// </summary>
        /// <param name="location"></param>
        /// <returns>
        /// <para>Model:: <see cref="ResultHelper{TResult}" /> with Data containing Id of Locations</para>
        /// </returns>
        public static ResultHelper<Location> Insert(Location location)
        {
            try
            {
                // A default result is returned when the body is empty.
                ResultHelper<Location> res = new ResultHelper<Location>();
                var jsonVal = ApiCaller.InsertLocation(TokenHelper.TokenKey, location);

                if (!string.IsNullOrEmpty(jsonVal))
                {
                    res = JsonConvert.DeserializeObject<ResultHelper<Location>>(jsonVal);
                }
                return res;
            }
            catch (Exception exp)
            {
                throw exp;
            }

        }

        /// <summary>
        /// To Delete Location by its ID
        /// </summary>
        /// <param name="LocationId"></param>
        /// <returns>
        /// <para>Model:: <see cref="ResultHelper" /> with True in Validation and False 
        /// in Success </para>
        /// </returns>
        public static ResultHelper<int> Delete(int LocationId)
        {
            ResultHelper<int> res = new ResultHelper<int>();
            try
            {
                var jsonVal = ApiCaller.DeleteLocation(TokenHelper.TokenKey, LocationId);
                // No empty check; a null or empty body makes res null or throws.
                res = JsonConvert.DeserializeObject<ResultHelper<int>>(jsonVal);
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return res;
        }

        /// <summary>
        /// To Copy Services from one location to another location
        /// </summary>
        /// <param name="businessId"> From where the copy has to be done</param>
        /// <returns>
        ///  <para>Model:: <see cref="ResultHelper{TResult}" /> Type: int</para>
        /// </returns>
        public static ResultHelper<int> CopyLocationService(int businessId)
        {
            try
            {
                ResultHelper<int> res = new ResultHelper<int>();
                // Copies into the current business from the given businessId, using the signed-in
                // user's token.
                var jsonVal = ApiCaller.CopyLocationService(TokenHelper.TokenKey, businessId);

                if (!string.IsNullOrEmpty(jsonVal))
                {
                    res = JsonConvert.DeserializeObject<ResultHelper<int>>(jsonVal);
                }
                return res;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Get LocationInfo by Username and Password
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static ResultHelper<Location> LinkLocation(string username, string password)
        {
            try
            {
                // Stays a default result if any step yields no data, so a failed link and an empty
                // reply look the same.
                ResultHelper<Location> res = new ResultHelper<Location>();
                //Login Check
                ResultHelper<string> _res = ApiCaller.CheckLogin(username, password, string.Empty);
                // The first entry of the login result is used as the token of the other account;
                // it is only used to read that account's profile.
                if (!string.IsNullOrEmpty(_res.Result[0]))
                {
                    //Make a call To Get Data To Link Locations
                    BusinessProfile _profile = null;

                    // The profile is read with the other account's token, not
                    // TokenHelper.TokenKey.
                    string jsonDat = ApiCaller.GetBusinessProfile(_res.Result[0]);
                    if (!string.IsNullOrEmpty(jsonDat))
                    {
                        _profile = JsonConvert.DeserializeObject<BusinessProfile>(jsonDat);
                        if (_profile != null)
                        {
                            //Make a call To Link Locations
                            string jsonVal = ApiCaller.LinkLocation(TokenHelper.TokenKey, _profile.BusinessIdText);
                            if (!string.IsNullOrEmpty(jsonVal))
                            {
                                res = JsonConvert.DeserializeObject<ResultHelper<Location>>(jsonVal);
                            }
                        }
                    }
                }
                return res;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
    }
}
