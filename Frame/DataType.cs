/*
 * Turns loosely typed values from strings, database cells and boxed numbers into int, decimal or
 * DateTime without throwing. The object overloads send strings through the string parsers and give
 * other values to Convert under the invariant culture.
 */
using System;
using System.Globalization;

namespace Frame
{
    /// <summary>Conversions that give 0 (or DateTime.MinValue) for null, DBNull, empty or unreadable values.</summary>
    public static class DataType
    {
        public static int strToInt(string s)
        {
            int i;
            // Integer style takes only digits and a leading sign, so " -42 " gives -42 but
            // "12,000" gives 0.
            return int.TryParse((s ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
        }

        public static decimal strToDecimal(string s)
        {
            decimal d;
            return decimal.TryParse((s ?? "").Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0m;
        }

        public static DateTime ToDateTime(string s)
        {
            DateTime d;
            // The current culture is tried first, and the invariant culture only when that fails.
            if (DateTime.TryParse(s, out d)) return d;
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : DateTime.MinValue;
        }

        public static int int_from_obj(object o)
        {
            if (o == null || o is DBNull) return 0;
            if (o is string) return strToInt((string)o);
            try
            {
                // A double is rounded to even here (2.5 gives 2), and an overflow falls into the
                // catch and gives 0.
                return Convert.ToInt32(o, CultureInfo.InvariantCulture);
            }
            catch
            {
                return 0;
            }
        }

        public static decimal decimal_from_obj(object o)
        {
            if (o == null || o is DBNull) return 0m;
            if (o is string) return strToDecimal((string)o);
            try
            {
                return Convert.ToDecimal(o, CultureInfo.InvariantCulture);
            }
            catch
            {
                return 0m;
            }
        }
    }
}
