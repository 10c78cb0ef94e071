/*
 * Packs a list of status functions into one integer bit mask for the protocol side, and unpacks
 * such a mask back into a list, using two mirrored dictionaries of single-bit values.
 */
using System;
using System.Collections.Generic;
using E = SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class StatusFunctions
    {
        /// <summary>
        /// Each function owns a distinct single bit, from 1 up to 64, so OR-ing them never mixes
        /// two functions together.
        /// </summary>
        private static Dictionary<E.StatusFunctions, Int32> timApi2Protocol = new Dictionary<E.StatusFunctions, Int32>()
        {
            {E.StatusFunctions.FeatureRequest, 0b1},
            {E.StatusFunctions.TerminalStatus, 0b10},
            {E.StatusFunctions.SystemInformation, 0b100},
            {E.StatusFunctions.ApplicationInformation, 0b1000},
            {E.StatusFunctions.HardwareInformation, 0b10000},
            {E.StatusFunctions.KeepAlive, 0b100000},
            {E.StatusFunctions.LicenseChanged, 0b1000000},
        };
        private static Dictionary<Int32, E.StatusFunctions> protocol2TimApi = new Dictionary<Int32, E.StatusFunctions>()
        {
            {0b1, E.StatusFunctions.FeatureRequest},
            {0b10, E.StatusFunctions.TerminalStatus},
            {0b100, E.StatusFunctions.SystemInformation},
            {0b1000, E.StatusFunctions.ApplicationInformation},
            {0b10000, E.StatusFunctions.HardwareInformation},
            {0b100000, E.StatusFunctions.KeepAlive},
            {0b1000000, E.StatusFunctions.LicenseChanged},
        };

        /// <summary>
        /// Example: [FeatureRequest, KeepAlive] gives 1 | 32 = 33. An empty list gives 0, a
        /// repeated function sets its bit only once, and a function missing from the table throws
        /// KeyNotFoundException.
        /// </summary>
        public static Int32 convert(List<E.StatusFunctions> value)
        {
            Int32 retVal = 0;
            foreach (E.StatusFunctions function in value)
            {
                retVal |= timApi2Protocol[function];
            }
            return retVal;
        }

        /// <summary>
        /// Tests each known bit against the mask: 33 yields FeatureRequest and KeepAlive, bits with
        /// no entry such as 128 are ignored, and 0 yields an empty list.
        /// </summary>
        public static List<E.StatusFunctions> convert(Int32 value)
        {
            List<E.StatusFunctions> retVal = new List<E.StatusFunctions>();
            foreach (KeyValuePair<Int32, E.StatusFunctions> element in protocol2TimApi)
            {
                if ((value & element.Key) != 0)
                {
                    retVal.Add(element.Value);
                }
            }
            return retVal;
        }
    }
}
