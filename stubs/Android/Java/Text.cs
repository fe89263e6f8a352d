// Stand-in for java.text's DateFormat and SimpleDateFormat as Mono.Android binds them (Java.Text): Java date patterns over System.DateTime.
using System;
using System.Globalization;
using System.Text;

namespace Java.Text
{
    public abstract class DateFormat : Java.Lang.Object
    {
        public abstract string Format(Java.Util.Date date);
        public abstract Java.Util.Date Parse(string source);
    }

    public class SimpleDateFormat : DateFormat
    {
        readonly string pattern;
        readonly CultureInfo culture;

        /// <summary>
        /// Java takes the device's default locale here; this stub always uses en-US.
        /// </summary>
        public SimpleDateFormat(string pattern) : this(pattern, Java.Util.Locale.Us) { }
        public SimpleDateFormat(string pattern, Java.Util.Locale locale) { this.pattern = ToNet(pattern); culture = locale.Culture; }

        public override string Format(Java.Util.Date date) => date.Value.ToString(pattern, culture);

        public override Java.Util.Date Parse(string source)
        {
            if (DateTime.TryParseExact(source, pattern, culture, DateTimeStyles.AllowWhiteSpaces, out var value))
                return new Java.Util.Date(value);
            // Java parses leniently from the start of the text and throws ParseException; this
            // stub needs the whole text to match and throws FormatException.
            throw new FormatException("Unparseable date: \"" + source + "\"");
        }

        // Java letters that differ from .NET's: E (day name), a (am/pm), S (fraction), u (day number).
        static string ToNet(string java)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < java.Length; i++)
            {
                char c = java[i];
                if (c == '\'') { int end = java.IndexOf('\'', i + 1); if (end < 0) end = java.Length - 1; sb.Append(java, i, end - i + 1); i = end; continue; }
                int n = 1; while (i + n < java.Length && java[i + n] == c) n++;
                switch (c)
                {
                    case 'E': sb.Append(n >= 4 ? "dddd" : "ddd"); break;
                    case 'a': sb.Append("tt"); break;
                    case 'S': sb.Append('f', n); break;
                    case 'd': case 'M': case 'y': case 'H': case 'h': case 'm': case 's': case 'z': sb.Append(c, n); break;
                    default: if (char.IsLetter(c)) sb.Append(c, n); else { foreach (var _ in new string(c, n)) sb.Append('\\').Append(c); } break;
                }
                i += n - 1;
            }
            return sb.ToString();
        }
    }
}
