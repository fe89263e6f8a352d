/*
 * Uploads an image and then registers the uploaded result as the background image, using two
 * server calls that share TokenHelper.TokenKey.
 */
using System;
using Newtonsoft.Json;
using PrideRio.Core.Helpers;
using PrideRio.Core.Data.Models;
using System.Net.Http.Headers;

namespace PrideRio.Core.Data.Services
{
    public class MeService
    {
        /// <summary>
        /// To upload image for Multiple Purpose
        /// </summary>
        /// <param name="image"> Byte[]</param>
        /// <returns>
        /// <para>Model:: <see cref="ResultHelper" /> with Not Null in Validation and Null 
        /// in Success </para>
        /// </returns>
        public static ResultHelper<string> UploadBackgroundImage(byte[] image)
        {
            try
            {
                // Returned as-is when the upload reply is empty, so callers get a non-null result
                // unless an exception is thrown.
                ResultHelper<string> res = new ResultHelper<string>();
                var jsonVal = ApiCaller.UploadBackgroundImage(TokenHelper.TokenKey, image);
                if (!string.IsNullOrEmpty(jsonVal))
                {
                    res = JsonConvert.DeserializeObject<ResultHelper<string>>(jsonVal);
                    // The second call runs only after a successful upload and uses the first entry
                    // of Result. Its reply replaces res, but an empty reply leaves the upload
                    // result in place.
                    if (res.IsSuccess)
                    {
                        var val = ApiCaller.UpdateBackgroundImage(TokenHelper.TokenKey, res.Result[0]);
                        if (!string.IsNullOrEmpty(val))
                        {
                            res = JsonConvert.DeserializeObject<ResultHelper<string>>(val);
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
