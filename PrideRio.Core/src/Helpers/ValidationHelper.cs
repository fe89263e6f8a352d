using System;

namespace PrideRio.Core.Helpers
{
    public class ValidationHelper
    {
        public static bool CheckEmailAddress(string emailId)
        {
            String expression;
            // The address has to start and end with a letter or digit, and the top-level domain
            // must be 2 to 9 letters.
            expression = @"^([0-9a-zA-Z]([-\.\w]*[0-9a-zA-Z])?@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$";
            // Regex.IsMatch throws ArgumentNullException when emailId is null.
            bool isValid = System.Text.RegularExpressions.Regex.IsMatch(emailId, expression);
            return isValid;
        }
    }
}
