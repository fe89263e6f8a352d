/*
 * Loads the states of one country through StateService into State. The list is null before the
 * first SearchState call, and each call replaces it.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.ViewModel
{
    public class StateSearchViewModel
    {
          public StateSearchViewModel()
        {
        }
        public List<State> State { get; set; }
        public void SearchState(int countryId)
        {
            try
            {
                this.State = StateService.GetAllStates(countryId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
    
}
