/*
 * Wraps a single integer TimeInterval value.
 */
namespace PrideRio.Core
{
    public class SLReminderTime
    {
        public int TimeInterval { get; set; }
    }
}
