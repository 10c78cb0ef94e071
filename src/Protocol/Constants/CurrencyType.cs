using System;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    /// <summary>
    /// This class converts the Protocols CurrencyType constant against the CurrencyType TimApi constant.
    /// </summary>
    public static class CurrencyType
    {
        // TimApi to Protocol
        private static Dictionary<TimApi.Constants.CurrencyType, String> timApi2Protocol = new Dictionary<TimApi.Constants.CurrencyType, String>();
        // Protocol to TimApi
        private static Dictionary<String, TimApi.Constants.CurrencyType> protocol2TimApi = new Dictionary<String, TimApi.Constants.CurrencyType>();

        /// <summary>
        /// Converts the given TimApi CurrencyType constant to the corresponding String Protocol constant.
        /// </summary>
        public static String convert(TimApi.Constants.CurrencyType value) {
            // Throws KeyNotFoundException for any value without an entry, including Unknown, which
            // is never added to this map.
            return timApi2Protocol[value];
        }

        /// <summary>
        /// Converts the given String value to a TimApi CurrencyType constant.
        /// </summary>
        public static TimApi.Constants.CurrencyType convert(String value) {
            // Exact, case-sensitive match only: "local" or an unlisted name throws
            // KeyNotFoundException, and null throws ArgumentNullException.
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Converts a String value to the corresponding TimApi CurrencyType constant. If the string 
        /// is invalid CurrencyType.Unknown is returned
        /// </summary>
        public static TimApi.Constants.CurrencyType convertIfValid(String value) {
            // ContainsKey still throws on null, so only non-null unmatched strings map to Unknown.
            if (protocol2TimApi.ContainsKey(value) == false) {
                return TimApi.Constants.CurrencyType.Unknown;
            }
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Keep both maps mirrored. A duplicate Add throws and fails type initialization on first
        /// use.
        /// </summary>
        static CurrencyType() {
            timApi2Protocol.Add(TimApi.Constants.CurrencyType.Local, "Local");
            timApi2Protocol.Add(TimApi.Constants.CurrencyType.Foreign, "Foreign");
            timApi2Protocol.Add(TimApi.Constants.CurrencyType.Dcc, "Dcc");

            protocol2TimApi.Add("Local", TimApi.Constants.CurrencyType.Local);
            protocol2TimApi.Add("Foreign", TimApi.Constants.CurrencyType.Foreign);
            protocol2TimApi.Add("Dcc", TimApi.Constants.CurrencyType.Dcc);

        }
    }
}
