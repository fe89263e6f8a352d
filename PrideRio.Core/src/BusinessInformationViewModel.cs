/*
 * Holds the country, state and city chosen on a business information screen.
 */
using PrideRio.Core.Data.Models;

namespace PrideRio.Core
{
    public class BusinessInformationViewModel
    {
        public BusinessInformationViewModel()
        {
            
        }
        public Country SelectedCountry { get; set; }
        public State SelectedState { get; set; }
        public City SelectedCity { get; set; }
    }
}
