/*
 * Small string helpers for blank checks, case-insensitive equality, a leading-digit test,
 * invariant formatting and invariant number parsing.
 */
using System;
using System.Globalization;

namespace BeltaFen.Core.Extensions
{
    public static class StringExtensions
    {
        public static bool HasValue(this string value)
        {
            // Unlike IsNullOrEmpty, a whitespace-only string counts here as having no value.
            return !string.IsNullOrWhiteSpace(value);
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Equal apart from letter case.
        /// </summary>
        public static bool SoftEqual(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        public static bool StartsWithNumber(this string value)
        {
            var text = value?.TrimStart();
            // Leading whitespace is skipped first, so "  12 Main" gives true, while null or
            // all-blank text gives false.
            return !string.IsNullOrEmpty(text) && char.IsDigit(text[0]);
        }

        public static string InvariantCultureFormat(this string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        /// <summary>
        /// Reads a number written with a "." decimal point; 0 when the text is not a number.
        /// </summary>
        public static double ToDouble(this string value)
        {
            // NumberStyles.Float allows a sign and an exponent but not a thousands separator. So
            // "1e3" gives 1000, and "3,5" or null gives 0.
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var result) ? result : 0;
        }
    }
}
