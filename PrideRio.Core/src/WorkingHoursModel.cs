/*
 * Data shapes for recurring working-hours submissions. RecuringRule holds a count, a frequency
 * string, a repeat interval, a list of day strings and an end date.
 * RecurringAvailabilitySubmitModel pairs start dates, staff ids and service ids with one rule and
 * a type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using PrideRio.Core.Data.Models;
using Newtonsoft.Json;
using PrideRio.Core.Data;
using PrideRio.Core.Helpers;

namespace PrideRio.Core
{
    public class RecuringRule
    {
        public int Count { get; set; }
        public string Freq { get; set; }
        public int RepeatEvery { get; set; }
        public List<string> Byday { get; set; }
        public DateTime Until { get; set; }
    }

    public class RecurringAvailabilitySubmitModel
    {
        /// <summary>
        /// Sets returnType to "Admin" on every new instance. Callers that need another value must
        /// overwrite it.
        /// </summary>
        public RecurringAvailabilitySubmitModel()
        {
            returnType = "Admin";
        }

        /// <summary>
        /// Unlike StaffId and Service, this list has no initializer, so it is null until it is
        /// assigned.
        /// </summary>
        public List<DateTime> Startdate { get; set; }
        public List<int> StaffId { get; set; } = new List<int>();
        public List<int> Service { get; set; } = new List<int>();
        public string Type { get; set; }
        public RecuringRule RecurringRule { get; set; }
        public string returnType { get; set; }
    }
}
