/*
 * Base view model whose one helper returns the role value held by Settings.
 */
using PrideRio.Core.Helpers;

namespace PrideRio.Core
{
    public class BaseViewModel
    {
        public BaseViewModel()
        { 
        }

        /// <summary>
        /// Reads Settings.RoleKEY on every call rather than caching it, so the value is always
        /// current.
        /// </summary>
        public string GetRole() {
            return Settings.RoleKEY;
        }
    }
}
