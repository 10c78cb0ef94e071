using System;
using SOLVEFEN.TimApi.Constants;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{

    /// <summary>
    /// <para>Utility class to transform internal values to protocol constants and  vice versa.</para>
    /// <para>Please do not use this class!  ONLY FOR INTERNAL USE! This class may change in future releases. The utility may change its behaviour concerning exceptions or return values without further notice!</para>
    /// </summary>
    public static class EcrInfoType
    {

        /// <summary>
        /// Both maps are filled only by the static constructor and must list the same pairs. A pair
        /// added to one map alone makes conversion work in only one direction.
        /// </summary>
        private static Dictionary<TimApi.Constants.EcrInfoType, System.String> timApi2Protocol;
        private static Dictionary<System.String, TimApi.Constants.EcrInfoType> protocol2TimApi;

        /// <summary>
        /// Transforms from internal value to protocol string. Throws exception of type KeyNotFoundException if value unknown. Please do not use this method!  ONLY FOR INTERNAL USE! This method may change in future releases. The utility may change its behaviour concerning exceptions or return values without further notice!
        /// </summary>
        /// <param name="value">Value in API namespace</param>
        /// <returns>Protocol string</returns>
        public static System.String convert(TimApi.Constants.EcrInfoType value)
        {
            // Unknown has no entry, so converting it throws KeyNotFoundException.
            return timApi2Protocol[value];
        }

        /// <summary>
        /// Transforms from protocol string to internal value. Throws exception of type KeyNotFoundException if value unknown. Please do not use this method!  ONLY FOR INTERNAL USE! This method may change in future releases. The utility may change its behaviour concerning exceptions or return values without further notice!
        /// </summary>
        /// <param name="value">Protocol string</param>
        /// <returns>Value in API namespace</returns>
        public static TimApi.Constants.EcrInfoType convert(System.String value)
        {
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Transforms from protocol string to internal value. Check validator hasValue(...) before call! Please do not use this method!  ONLY FOR INTERNAL USE! This method may change in future releases. The utility may change its behaviour concerning exceptions or return values without further notice!
        /// </summary>
        /// <param name="value">Protocol string</param>
        /// <returns>Value in API namespace, Unknown if illegal</returns>
        public static TimApi.Constants.EcrInfoType convertIfValid(System.String value)
        {
            // Matching uses the default case-sensitive string comparer. A null value throws
            // ArgumentNullException here instead of yielding Unknown.
            if (protocol2TimApi.ContainsKey(value) == false)
            {
                return TimApi.Constants.EcrInfoType.Unknown;
            }
            return protocol2TimApi[value];

        }

        static EcrInfoType()
        {
            timApi2Protocol = new Dictionary<TimApi.Constants.EcrInfoType, System.String>();

            // Add throws on a duplicate key. That would fail the static constructor, and every
            // later use of the class would raise TypeInitializationException.
            timApi2Protocol.Add(TimApi.Constants.EcrInfoType.Os, "Os");
            timApi2Protocol.Add(TimApi.Constants.EcrInfoType.EcrApplication, "EcrApplication");
            // The protocol spelling is "EftAPI", not the enum name "EftApi". A lookup of "EftApi"
            // falls through to Unknown in convertIfValid.
            timApi2Protocol.Add(TimApi.Constants.EcrInfoType.EftApi, "EftAPI");
            timApi2Protocol.Add(TimApi.Constants.EcrInfoType.EftModule, "EftModule");

            protocol2TimApi = new Dictionary<System.String, TimApi.Constants.EcrInfoType>();

            protocol2TimApi.Add("Os", TimApi.Constants.EcrInfoType.Os);
            protocol2TimApi.Add("EcrApplication", TimApi.Constants.EcrInfoType.EcrApplication);
            protocol2TimApi.Add("EftAPI", TimApi.Constants.EcrInfoType.EftApi);
            protocol2TimApi.Add("EftModule", TimApi.Constants.EcrInfoType.EftModule);
        }
    }
}
