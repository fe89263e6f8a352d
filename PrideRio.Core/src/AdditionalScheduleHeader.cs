/*
 * Holds a schedule date range, an id and two selection flags.
 */
using System;

namespace PrideRio.Core
{
	public class AdditionalScheduleHeader
	{
        public DateTime ScheduleDate;
        public DateTime UntilDate;
        public int Id;
        public bool isSelected;
        public bool isAllSelected;
    }
}
