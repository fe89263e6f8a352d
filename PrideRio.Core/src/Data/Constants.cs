/*
 * Fixed root endpoints for requests: an auth host, an API root, the same root with a version
 * segment, and a payments host.
 */
namespace PrideRio.Core.Data
{
    public static class Constants
    {
        public const string BaseAddress = "https://auth.bookingservice.example";
        public const string ApiBatchAddress = "https://api.bookingservice.example/api/";
        public const string ApiBaseAddress = "https://api.bookingservice.example/api/v1/";
        public const string PaymentBaseAddress = "https://payments.bookingservice.example/";
    }
}
