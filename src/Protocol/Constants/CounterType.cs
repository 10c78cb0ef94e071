using System;
using System.Collections.Generic;
using System.Linq;
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    /// <summary>
    /// Maps the public counter type enum to and from its protocol string. The two tables are filled
    /// separately and must stay mirror images, or a round trip fails.
    /// </summary>
    public static class CounterType
    {
        private static Dictionary<SOLVEFEN.TimApi.Constants.CounterType, string> timApi2Protocol;

        private static Dictionary<string, SOLVEFEN.TimApi.Constants.CounterType> protocol2TimApi;

        /// <summary>
        ///     Conversion from Constants values to Protocol values
        /// </summary>
        /// <param name="value">Counter type value to be converted</param>
        /// <returns>Counter Type Protocol value</returns>
        public static string convert(SOLVEFEN.TimApi.Constants.CounterType value)
        {
            // Throws KeyNotFoundException for any enum member without an entry, which includes
            // Unknown.
            return timApi2Protocol[value];
        }

        /// <summary>
        ///     Conversion from Protocol values to Constants values
        /// </summary>
        /// <param name="value">Counter type value to be converted</param>
        /// <returns>Counter Type Constants value</returns>
        public static SOLVEFEN.TimApi.Constants.CounterType convert(string value)
        {
            // Lookup is exact and case-sensitive. Any string other than "Shift" or "Balance"
            // throws KeyNotFoundException, so received data should go through convertIfValid.
            return protocol2TimApi[value];
        }

        /// <summary>
        ///     Conversion from Protocol values to Constants values when the value can be unknown,
        ///     this should be used to convert communication received values.
        /// </summary>
        /// <param name="value">Counter type value in protocol format</param>
        /// <returns>Counter type in timapi format</returns>
        public static SOLVEFEN.TimApi.Constants.CounterType convertIfValid(string value)
        {
            // Unrecognised strings map to Unknown instead of throwing. A null value still throws
            // ArgumentNullException from the dictionary.
            if (!protocol2TimApi.ContainsKey(value))
            {
                return SOLVEFEN.TimApi.Constants.CounterType.Unknown;
            }
            return protocol2TimApi[value];
        }

        /// <summary>
        /// A new counter type needs an entry added here in both tables.
        /// </summary>
        static CounterType()
        {
            timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.CounterType, string>();
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.CounterType.Shift, "Shift");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.CounterType.Balance, "Balance");

            protocol2TimApi = new Dictionary<string, SOLVEFEN.TimApi.Constants.CounterType>();
            protocol2TimApi.Add("Shift", SOLVEFEN.TimApi.Constants.CounterType.Shift);
            protocol2TimApi.Add("Balance", SOLVEFEN.TimApi.Constants.CounterType.Balance);
        }
    }
}
