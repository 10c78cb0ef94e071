/*
 * Maps the ProcessingDisposition enum to and from protocol strings through two static dictionaries
 * that the static constructor builds once. The wire tokens use upper-case suffixes ("OnECR",
 * "OnEFT") that differ from the enum member names, so conversion has to go through these tables
 * rather than through the enum's own names.
 */
using System;
using System.Collections.Generic;
using SOLVEFEN.TimApi.Protocol.Galtedex;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class ProcessingDisposition
    {
        private static Dictionary<SOLVEFEN.TimApi.Constants.ProcessingDisposition, String> timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.ProcessingDisposition, String>();
        private static Dictionary<String, SOLVEFEN.TimApi.Constants.ProcessingDisposition> protocol2TimApi = new Dictionary<String, SOLVEFEN.TimApi.Constants.ProcessingDisposition>();

        static ProcessingDisposition()
        {
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ProcessingDisposition.OnEcr, "OnECR");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ProcessingDisposition.OnEft, "OnEFT");


            protocol2TimApi.Add("OnECR", SOLVEFEN.TimApi.Constants.ProcessingDisposition.OnEcr);
            protocol2TimApi.Add("OnEFT", SOLVEFEN.TimApi.Constants.ProcessingDisposition.OnEft);
        }

        static public String convert(SOLVEFEN.TimApi.Constants.ProcessingDisposition value)
        {
            return timApi2Protocol[value];
        }

        /// <summary>
        /// Throws KeyNotFoundException for any string not in the table, including "OnEcr" spelled
        /// like the enum member.
        /// </summary>
        static public SOLVEFEN.TimApi.Constants.ProcessingDisposition convert(String value)
        {
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Returns Unknown for an unlisted string such as "OnEcr" instead of throwing.
        /// </summary>
        static public SOLVEFEN.TimApi.Constants.ProcessingDisposition convertIfValid(String value)
        {
            if (!protocol2TimApi.ContainsKey(value))
                return SOLVEFEN.TimApi.Constants.ProcessingDisposition.Unknown;
            return protocol2TimApi[value];
        }
    }
}
