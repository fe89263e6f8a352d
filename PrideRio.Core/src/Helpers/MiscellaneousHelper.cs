/*
 * Turns fixed review scores into rating words and rewrites a string so that each space-separated
 * word starts with a capital letter. Neither helper throws to the caller: a score with no match
 * gives an empty string, and if the conversion fails the original input is returned.
 */
using System;

namespace PrideRio.Core.Helpers
{
    public static class MiscellaneousHelper
    {
        public static string GetReviewRatingType(decimal reviewRating)
        {
            string rating = string.Empty;
            // Only exact scores match, so 100.0m maps to Excellent, but 90 or 0 returns an empty
            // string.
            if (reviewRating == 100)
            {
                rating = "Excellent";
            }
            else if (reviewRating == 80)
            {
                rating = "Very Good";
            }
            else if (reviewRating == 60)
            {
                rating = "Good";
            }
            else if (reviewRating == 40)
            {
                rating = "Bad";
            }
            else if (reviewRating == 20)
            {
                rating = "Very Bad";
            }

            return rating;
        }
        /// <summary>
        /// Method to change first letter of each word to upper case of given string
        /// </summary>
        /// <param name="s"></param>
        /// <returns>string with each word capitalized</returns>
        public static string ProperCase( this string s)
        {
            string result = string.Empty;
            string _s = s;
            try
            {

                if( !string.IsNullOrEmpty( s ))
                {

                    s = s.ToLower( ).Trim( );

                    // Splitting on single spaces leaves empty pieces where spaces repeat, and the
                    // length check drops them. So "  hELLO   wORLD " becomes "Hello World " with
                    // one trailing space, and a string of only spaces returns an empty string.
                    foreach( string s1 in s.Split( new char[ ] { ' ' }))
                    {
                        if( s1.Length > 0 )
                        {
                            result += char.ToUpper( s1[ 0 ]).ToString( );
                            result += s1.Substring( 1, s1.Length - 1 ) + " ";
                        }
                    }
                    _s = result;
                }
            }
            catch( Exception )
            {
            }
            // Null or empty input, or input whose conversion threw, is returned unchanged.
            return _s;
        }
    }
}
