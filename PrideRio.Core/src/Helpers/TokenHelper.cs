/*
 * Holds one static, process-wide token string that any code may read or replace.
 */
namespace PrideRio.Core.Helpers
{
    public static class TokenHelper
    {
        public static string TokenKey { get; set;}
    }
}
