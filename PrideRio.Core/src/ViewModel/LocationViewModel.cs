/*
 * Holds location state for a screen and hands each action to LocationService, storing the outcome
 * in Result or IntResult. GetLocation loads the locations, flags those whose BusinessId matches
 * Settings.LocationKEY as active and orders master locations first. ResetLocation reapplies that
 * flag to the list already loaded. Insert stores the new BusinessId, and CopyLocationService later
 * sends it, so Insert has to succeed before a copy.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core.ViewModel
{
    public class LocationViewModel
    {
        public LocationViewModel()
        {
            Result = new ResultHelper<Location>();
            IntResult = new ResultHelper<int>();
            Location = new Location();
        }
        public int BusinessId { get; set; }
        public List<Location> LocationList { get; set; }
        public Location Location { get; set; }
        public ResultHelper<int> IntResult { get; set; }
        public ResultHelper<Location> Result { get; set; }
        public void GetLocation()
        {
            try
            {
                LocationList = LocationService.GetLocation();
                // Select is used only for its side effect of setting IsActive; ToList forces it to
                // run, and without it no item would change.
                LocationList.Where(c => c.BusinessId == Convert.ToInt32(Settings.LocationKEY)).Select(c => { c.IsActive = true; return c; }).ToList();
                //// Master location show first
                LocationList = LocationList.OrderByDescending(p => p.IsMaster).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
            /// <summary>
            /// Needs LocationList from an earlier GetLocation, or the null list throws. It clears
            /// every flag and then marks only the matching business as active again.
            /// </summary>
            public void ResetLocation()
        {
                LocationList.Select(c => { c.IsActive = false; return c; }).ToList();
                LocationList.Where(c => c.BusinessId == Convert.ToInt32(Settings.LocationKEY)).Select(c => { c.IsActive = true; return c; }).ToList();
        }
        public void Insert()
        {
            try
            {
                Result.Message = string.Empty;
                Result = LocationService.Insert(Location);
                if (Result.IsSuccess)
                {
                    // On success, takes the id from the first returned location, which assumes the
                    // result list has at least one item.
                    BusinessId = Result.Result[0].BusinessId;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void DeleteLocation(int Id)
        {
            // Starts from a fresh result, so if Delete throws, the result of an earlier call is
            // not left behind for the caller to read.
            IntResult = new ResultHelper<int>();
            try
            {
                IntResult = LocationService.Delete(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        public void CopyLocationService()
        {
            try
            {
                IntResult.Message = string.Empty;
                // Sends the BusinessId from the last successful Insert; it is 0 if Insert has not
                // succeeded on this instance.
                IntResult = LocationService.CopyLocationService(BusinessId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void LinkLocation(string username, string password)
        {
            try
            {
                Result.Message = string.Empty;
                // Replaces Result with the outcome of the link attempt; the credentials are passed
                // straight to the service.
                Result = LocationService.LinkLocation(username, password);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
