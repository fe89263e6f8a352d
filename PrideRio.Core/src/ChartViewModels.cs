/*
 * Two small data carriers: an order id with its text, and a feed string.
 */
namespace PrideRio.Core
{
    public class SLOrder
    {
        public int OrderId { get; set; }
        public string Order { get; set; }
    }
    public class SLAppointmentFeed
    {
        public string AppointmentFeedString { get; set; }
    }
}
