/*
 * Wraps the remote API calls for services: listing, searching, fetching by id, insert, update,
 * delete, active and private toggles, time intervals, dependencies and image upload. Each call
 * passes TokenHelper.TokenKey and deserializes the JSON reply into a model or a ResultHelper.
 * GetAllServices can also serve the full list from a local SQL cache that holds the raw JSON in a
 * single SLService row. Each offline method first reopens the shared static dbService through
 * EstablishConnectionService with the path it was given. Caught exceptions are rethrown to the
 * caller.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Services
{
    public class ServiceService
    {
        /// <summary>
        /// Reads the cache first when isDumpData is true and falls back to the API only if the
        /// cache yields null. When isDumpData is false, it always calls the API. For example, with
        /// isDumpData true and a cached list, no API call is made and serviceString stays empty, so
        /// the cache is not rewritten.
        /// </summary>
        public static List<Service> GetAllServices(string dbPath, bool isDumpData)
        {
            string serviceString = string.Empty;
            List<Service> serviceList = null;
            try
            {
                if (isDumpData)
                {
                    serviceList = GetServiceOffline(dbPath);
                    // GetServiceOffline returns null when the table has no row or the stored
                    // string is empty, and that is the only case that triggers a network fetch
                    // here.
                    if (serviceList == null)
                    {
                        serviceString = ApiCaller.GetAllServices(TokenHelper.TokenKey);
                    }
                }
                else
                {
                    serviceString = ApiCaller.GetAllServices(TokenHelper.TokenKey);
                }
                // serviceString is empty when the cached list was used or the API returned
                // nothing; in both cases the cache is left unchanged.
                if (!string.IsNullOrEmpty(serviceString))
                {
                    serviceList = JsonConvert.DeserializeObject<List<Service>>(serviceString);
                    // Stores the raw JSON string rather than the list, so each offline read
                    // deserializes it again.
                    InsertServiceOffline(serviceString, dbPath);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return serviceList;
        }

        /// <summary>
        /// Sends the search text to the API as given and returns null when the reply is null or
        /// empty.
        /// </summary>
        public static List<Service> SearchService(string searchText)
        {
            List<Service> serviceList = null;
            try
            {
                string serviceString = ApiCaller.SearchService(TokenHelper.TokenKey, searchText);
                if (!string.IsNullOrEmpty(serviceString))
                {
                    serviceList = JsonConvert.DeserializeObject<List<Service>>(serviceString);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return serviceList;
        }
        public static ResultHelper<Service> Insert(Service service)
        {
            try
            {
                // Starts from a new ResultHelper, so an empty reply returns a default result
                // instead of null.
                ResultHelper<Service> result = new ResultHelper<Service>();
                string json = ApiCaller.InsertService(TokenHelper.TokenKey, service);
                if (!string.IsNullOrEmpty((json)))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<Service>>((json));
                }
                return result;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public static ResultHelper<Service> Update(Service service)
        {
            try
            {
                // Starts from a new ResultHelper, so an empty reply returns a default result
                // instead of null.
                ResultHelper<Service> result = new ResultHelper<Service>();
                string json = ApiCaller.UpdateService(TokenHelper.TokenKey, service);
                if (!string.IsNullOrEmpty((json)))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<Service>>((json));
                }
                return result;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Unlike Insert and Update, the reply is deserialized without the empty-reply check.
        /// </summary>
        public static ResultHelper<object> DeleteById(int Ids)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.DeleteServiceById(TokenHelper.TokenKey, Ids);
                result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        public static Service GetServiceById(int id)
        {
            Service service = null;
            try
            {
                // The method returns null when the reply is null or empty.
                string json = ApiCaller.GetServiceById(TokenHelper.TokenKey, id);
                if (!string.IsNullOrEmpty(json))
                {
                    service = JsonConvert.DeserializeObject<Service>(json);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return service;
        }

        /// <summary>
        /// Sends the whole id list in one API call. ActiveService, PrivateService and PublicService
        /// follow the same pattern, each with its matching ApiCaller method and with no empty-reply
        /// check.
        /// </summary>
        public static ResultHelper<object> InActiveService(List<int> StaffId)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.InActiveService(TokenHelper.TokenKey, StaffId);
                result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        public static ResultHelper<object> ActiveService(List<int> StaffId)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.ActiveService(TokenHelper.TokenKey, StaffId);
                result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        public static ResultHelper<object> PrivateService(List<int> StaffId)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.PrivateService(TokenHelper.TokenKey, StaffId);
                result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        public static ResultHelper<object> PublicService(List<int> StaffId)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.PublicService(TokenHelper.TokenKey, StaffId);
                result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// Forwards SlotType and SlotValue to the API unchanged; no checks are made on either value
        /// here.
        /// </summary>
        public static ResultHelper<object> SetServiceTimeInterval(int staffId, int SlotType, string SlotValue)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.SetServiceTimeInterval(TokenHelper.TokenKey, staffId, SlotType, SlotValue);
                result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// Sends the list of DependentIds together with the single staffId in one call.
        /// </summary>
        public static ResultHelper<object> ServiceDependency(List<DependentIds> StaffIds, int staffId)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.ServiceDependency(TokenHelper.TokenKey, StaffIds, staffId);
                result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// Both byte arrays are sent in one call, and an empty reply keeps the default result
        /// created above.
        /// </summary>
        public static ResultHelper<object> UploadServiceImage(int Id, byte[] image,byte[] image2)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string imagestring = ApiCaller.UploadServiceImage(TokenHelper.TokenKey, Id, image, image2);
                if (!string.IsNullOrEmpty(imagestring))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>(imagestring);
                }
            }
            catch (Exception e)
            {

                throw e;
            }
            return result;
        }

        #region offlineservice
        /// <summary>
        /// This handle is shared by every offline method. Each of them reassigns it through
        /// EstablishConnectionService before use, so it points at the path passed to that call.
        /// </summary>
        private static SQLDatabase<SLService> dbService;

        /// <summary>
        /// Has to run before dbService is used, because the field stays null until the first call.
        /// </summary>
        public static void EstablishConnectionService(string connectionPath)
        {
            dbService = OfflineDatabaseFactory.Create<SLService>(connectionPath);
        }

        public static void InsertServiceOffline(string serviceString, string dbPath)
        {
            try
            {
                EstablishConnectionService(dbPath);
                // Clearing the table before the add leaves a single cached row, which
                // GetServiceOffline relies on when it reads index 0.
                dbService.DeleteAll("SLService");
                SLService service = new SLService();
                service.ServiceString = serviceString;
                dbService.Add(service);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public static List<Service> GetServiceOffline(string dbPath)
        {
            List<Service> services = null;
            try
            {
                EstablishConnectionService(dbPath);
                List<SLService> sLServices = null;

                sLServices = dbService.GetAll("SLService");
                // Only the first row is read, and an empty table leaves the result null.
                if (sLServices.Count > 0)
                {
                    if (!string.IsNullOrEmpty(sLServices[0].ServiceString))
                    {
                        services = JsonConvert.DeserializeObject<List<Service>>(sLServices[0].ServiceString);
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return services;
        }

        /// <summary>
        /// Clears the cached list and returns null, because services is never assigned.
        /// </summary>
        public static List<Service> DeleteServiceOffline(string dbPath)
        {
            List<Service> services = null;
            try
            {
                EstablishConnectionService(dbPath);

                dbService.DeleteAll("SLService");

            }
            catch (Exception ex)
            {

                throw ex;
            }
            return services;
        }
        #endregion
    }

}
