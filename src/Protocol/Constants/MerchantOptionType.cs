using System;
using SOLVEFEN.TimApi.Constants;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{

    /// <summary>
    /// <para>Utility class to transform internal values to protocol constants and  vice versa.</para>
    /// <para>Please do not use this class!  ONLY FOR INTERNAL USE! This class may change in future releases. The utility may change its behaviour concerning exceptions or return values without further notice!</para>
    /// </summary>
    public static class MerchantOptionType
    {

        /// <summary>
        /// Both maps are filled only by the static constructor and must mirror each other. An entry
        /// present in only one map breaks the round trip between value and string.
        /// </summary>
        private static Dictionary<TimApi.Constants.MerchantOptionType, System.String> timApi2Protocol;
        private static Dictionary<System.String, TimApi.Constants.MerchantOptionType> protocol2TimApi;

        /// <summary>
        /// Transforms from internal value to protocol string. Throws exception of type KeyNotFoundException if value unknown. Please do not use this method!  ONLY FOR INTERNAL USE! This method may change in future releases. The utility may change its behaviour concerning exceptions or return values without further notice!
        /// </summary>
        /// <param name="value">Value in API namespace</param>
        /// <returns>Protocol string</returns>
        public static System.String convert(TimApi.Constants.MerchantOptionType value)
        {
            // Unknown is never mapped, so converting it throws KeyNotFoundException instead of
            // producing a string.
            return timApi2Protocol[value];
        }

        /// <summary>
        /// Transforms from protocol string to internal value. Throws exception of type KeyNotFoundException if value unknown. Please do not use this method!  ONLY FOR INTERNAL USE! This method may change in future releases. The utility may change its behaviour concerning exceptions or return values without further notice!
        /// </summary>
        /// <param name="value">Protocol string</param>
        /// <returns>Value in API namespace</returns>
        public static TimApi.Constants.MerchantOptionType convert(System.String value)
        {
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Transforms from protocol string to internal value. Check validator hasValue(...) before call! Please do not use this method!  ONLY FOR INTERNAL USE! This method may change in future releases. The utility may change its behaviour concerning exceptions or return values without further notice!
        /// </summary>
        /// <param name="value">Protocol string</param>
        /// <returns>Value in API namespace, Unknown if illegal</returns>
        public static TimApi.Constants.MerchantOptionType convertIfValid(System.String value)
        {
            // A null value throws ArgumentNullException here. Only exact, case-sensitive matches
            // of the four listed names avoid the Unknown fallback, so "merchanttid" yields
            // Unknown.
            if (protocol2TimApi.ContainsKey(value) == false)
            {
                return TimApi.Constants.MerchantOptionType.Unknown;
            }
            return protocol2TimApi[value];

        }

        static MerchantOptionType()
        {
            timApi2Protocol = new Dictionary<TimApi.Constants.MerchantOptionType, System.String>();

            // Each protocol string matches its member's name only because it is written out here.
            // Renaming an enum member does not change the string sent on the wire.
            timApi2Protocol.Add(TimApi.Constants.MerchantOptionType.AdditionalMerchantData, "AdditionalMerchantData");
            timApi2Protocol.Add(TimApi.Constants.MerchantOptionType.MultiAccountIndex, "MultiAccountIndex");
            timApi2Protocol.Add(TimApi.Constants.MerchantOptionType.MultiContractIndex, "MultiContractIndex");
            timApi2Protocol.Add(TimApi.Constants.MerchantOptionType.MerchantTid, "MerchantTid");

            protocol2TimApi = new Dictionary<System.String, TimApi.Constants.MerchantOptionType>();

            // A repeated key makes Add throw and fails type initialization. Every later use of the
            // class then raises TypeInitializationException.
            protocol2TimApi.Add("AdditionalMerchantData", TimApi.Constants.MerchantOptionType.AdditionalMerchantData);
            protocol2TimApi.Add("MultiAccountIndex", TimApi.Constants.MerchantOptionType.MultiAccountIndex);
            protocol2TimApi.Add("MultiContractIndex", TimApi.Constants.MerchantOptionType.MultiContractIndex);
            protocol2TimApi.Add("MerchantTid", TimApi.Constants.MerchantOptionType.MerchantTid);
        }
    }
}
