/*
 * Holds one weekday's start and end times with an id and a reference id.
 */
using SQLite;
using System;
namespace PrideRio.Core
{
	public class WorkScheduleTemp
	{
	    public int Id { get; set; }
        public string Weekday { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int referenceId { get; set; }

    }
}
