/*
 * Static converters that turn XML-RPC reply hashtables into typed values. Amounts in hundredths
 * become decimals, with an optional separate sign entry. Byte arrays become Windows-1252 text.
 * Missing or mistyped entries become empty strings or zero instead of throwing.
 */
namespace Pelrovio.Lib.Payments.POS_SIBS
{
    using System;
    using System.Collections;
    using System.Text;
    using Pelrovio.Lib.Trace;

    internal static class Helpers
    {
        /// <summary>
        /// Scales to hundredths and rounds to the nearest integer, ties to even: 12.34 gives 1234
        /// and 12.345 gives 1234. Amounts outside the Int32 range throw OverflowException.
        /// </summary>
        public static int DecimalToSibsAmount(decimal money)
        {
            return Convert.ToInt32(money * new decimal(100));
        }

        public static decimal SibsAmountToDecimal(string money)
        {
            // Parses with the invariant culture and divides by 100, so "1234" gives 12.34; a null
            // string converts to zero.
            return Convert.ToDecimal(money, System.Globalization.CultureInfo.InvariantCulture) / new decimal(100);
        }

        public static string DecodeBinaryDataString(Hashtable hash, string hashKey)
        {
            if (hash == null || string.IsNullOrEmpty(hashKey) || hash[hashKey] == null)
            {
                return string.Empty;
            }

            // A value that is present but not a byte array is traced as an error and read as empty
            // text rather than converted.
            var bytes = hash[hashKey] as byte[];
            if (bytes == null)
            {
                Tracer.TraceError("Hash[{0}] is not of type (byte[])", hashKey);
                return string.Empty;
            }

            var coder = Encoding.GetEncoding("Windows-1252");
            return coder.GetString(bytes);
        }

        public static string GetString(Hashtable hash, string hashKey)
        {
            if (hash == null || hash[hashKey] == null)
            {
                return string.Empty;
            }

            return hash[hashKey].ToString();
        }

        public static int GetInt32(Hashtable hash, string hashKey)
        {
            if (hash == null || hashKey == null || hash[hashKey] == null)
            {
                return 0;
            }
            
            // Only string values are parsed; a boxed integer or unparseable text yields 0, the
            // same as a missing key.
            if (int.TryParse(hash[hashKey] as string, out var ans))
            {
                return ans;
            }

            return 0;
        }

        public static decimal GetSibsAmount(Hashtable hash, string valueHashKey, string signalHashKey)
        {
            decimal value = (hash == null || hash[valueHashKey] == null) ? decimal.Zero : SibsAmountToDecimal(hash[valueHashKey] as string);
            // A zero amount is never negated and a null signal key ignores any sign, so "500" with
            // a "-" signal gives -5.00.
            if (signalHashKey != null && value != decimal.Zero && hash != null)
            {
                if ((hash[signalHashKey] as string) == "-")
                {
                    value = -value;
                }
            }

            return value;
        }
    }
}
