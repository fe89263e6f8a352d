/*
 * Passes image bytes to MeService.UploadBackgroundImage and keeps the returned result in Result
 * for the caller to inspect after the call. Exceptions go back to the caller.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;
using System;

namespace PrideRio.Core.ViewModel
{
    public class BackgroundImageViewModel
    {
        public BackgroundImageViewModel()
        {
        }
        /// <summary>
        /// Null until the first upload call returns.
        /// </summary>
        public ResultHelper<string> Result { get; set; }
        
        public void UploadBackgroundImage(byte[] image)
        {
            try
            {
                Result = MeService.UploadBackgroundImage(image);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
