/*
 * Holds a time window with a start, an end, a blocked flag and a quantity.
 */
using System;

namespace PrideRio.Core
{
    public class AvailableTime
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public bool IsBlocked { get; set; }

        public int Quantity { get; set; }
    }
}
