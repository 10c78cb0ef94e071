using System;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    /// <summary>
    /// This class converts the Protocols CVM constant against the CVM TimApi constant.
    /// </summary>
    public static class Cvm
    {
        // TimApi to Protocol
        private static Dictionary<TimApi.Constants.Cvm, String> timApi2Protocol = new Dictionary<TimApi.Constants.Cvm, String>();
        // Protocol to TimApi
        private static Dictionary<String, TimApi.Constants.Cvm> protocol2TimApi = new Dictionary<String, TimApi.Constants.Cvm>();

        /// <summary>
        /// Converts the given TimApi Cvm constant to the corresponding String Protocol constant.
        /// </summary>
        public static String convert(TimApi.Constants.Cvm value) {
            // Unknown has no entry here, so converting it throws KeyNotFoundException instead of
            // producing a protocol string.
            return timApi2Protocol[value];
        }

        /// <summary>
        /// Converts the given String value to a TimApi Cvm constant.
        /// </summary>
        public static TimApi.Constants.Cvm convert(String value) {
            // The match is case-sensitive. An unlisted string throws KeyNotFoundException and null
            // throws ArgumentNullException.
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Converts a String value to the corresponding TimApi Cvm constant. If the string 
        /// is invalid Cvm.Unknown is returned
        /// </summary>
        public static TimApi.Constants.Cvm convertIfValid(String value) {
            // Null still throws from ContainsKey. Only a non-null string without an exact entry
            // falls back to Unknown.
            if (protocol2TimApi.ContainsKey(value) == false) {
                return TimApi.Constants.Cvm.Unknown;
            }
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Every pair must appear in both maps so a round trip returns the same value. A duplicate
        /// key makes Add throw during type initialization.
        /// </summary>
        static Cvm() {
            timApi2Protocol.Add(TimApi.Constants.Cvm.Pin, "Pin");
            timApi2Protocol.Add(TimApi.Constants.Cvm.PinSignature, "PinSignature");
            timApi2Protocol.Add(TimApi.Constants.Cvm.Signature, "Signature");
            timApi2Protocol.Add(TimApi.Constants.Cvm.OnDevice, "OnDevice");
            timApi2Protocol.Add(TimApi.Constants.Cvm.NoCvm, "NoCvm");

            protocol2TimApi.Add("Pin", TimApi.Constants.Cvm.Pin);
            protocol2TimApi.Add("PinSignature", TimApi.Constants.Cvm.PinSignature);
            protocol2TimApi.Add("Signature", TimApi.Constants.Cvm.Signature);
            protocol2TimApi.Add("OnDevice", TimApi.Constants.Cvm.OnDevice);
            protocol2TimApi.Add("NoCvm", TimApi.Constants.Cvm.NoCvm);

        }


    }
}
