/*
 * Fetches all timezones from TimezoneService into the Timezone list, replacing any earlier list.
 * The list is null until GetTimezone has run.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.ViewModel
{
    public class TimezoneSearchViewModel
    {
          public TimezoneSearchViewModel()
        {
        }
        public List<Timezone> Timezone { get; set; }

        public void GetTimezone()
        {
            try
            {
                this.Timezone = TimezoneService.GetAllTimezones();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

}
