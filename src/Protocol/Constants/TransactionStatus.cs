/*
 * Maps the TransactionStatus enum to and from the protocol's status strings, which here match the
 * enum member names exactly. Two static dictionaries holding the same twelve pairs are filled once
 * in the static constructor: one is used for encoding and the other for decoding. When a status is
 * added, both must be extended together, or it will convert in one direction only. Unknown has no
 * entry, so convertIfValid can produce it but it can never be encoded.
 */
using System;
using System.Collections.Generic;
using SOLVEFEN.TimApi.Protocol.Galtedex;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class TransactionStatus
    {
        /// <summary>
        /// Encoding table: passing Unknown, or any value not listed here, makes
        /// convert(TransactionStatus) throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<SOLVEFEN.TimApi.Constants.TransactionStatus, String> timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.TransactionStatus, String>();
        /// <summary>
        /// Decoding table: keys match only by exact, case-sensitive string comparison.
        /// </summary>
        private static Dictionary<String, SOLVEFEN.TimApi.Constants.TransactionStatus> protocol2TimApi = new Dictionary<String, SOLVEFEN.TimApi.Constants.TransactionStatus>();

        static TransactionStatus()
        {
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.TransactionStatus.Busy, "Busy");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.TransactionStatus.Idle, "Idle");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.TransactionStatus.WaitForCard, "WaitForCard");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.TransactionStatus.ReadingCard, "ReadingCard");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.TransactionStatus.ApplicationSelection, "ApplicationSelection");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.TransactionStatus.WaitForProceed, "WaitForProceed");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.TransactionStatus.DccSelection, "DccSelection");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.TransactionStatus.EnterTip, "EnterTip");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.TransactionStatus.PinEntry, "PinEntry");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.TransactionStatus.SignatureCapture, "SignatureCapture");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.TransactionStatus.Processing, "Processing");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.TransactionStatus.WaitForCommit, "WaitForCommit");


            protocol2TimApi.Add("Busy", SOLVEFEN.TimApi.Constants.TransactionStatus.Busy);
            protocol2TimApi.Add("Idle", SOLVEFEN.TimApi.Constants.TransactionStatus.Idle);
            protocol2TimApi.Add("WaitForCard", SOLVEFEN.TimApi.Constants.TransactionStatus.WaitForCard);
            protocol2TimApi.Add("ReadingCard", SOLVEFEN.TimApi.Constants.TransactionStatus.ReadingCard);
            protocol2TimApi.Add("ApplicationSelection", SOLVEFEN.TimApi.Constants.TransactionStatus.ApplicationSelection);
            protocol2TimApi.Add("WaitForProceed", SOLVEFEN.TimApi.Constants.TransactionStatus.WaitForProceed);
            protocol2TimApi.Add("DccSelection", SOLVEFEN.TimApi.Constants.TransactionStatus.DccSelection);
            protocol2TimApi.Add("EnterTip", SOLVEFEN.TimApi.Constants.TransactionStatus.EnterTip);
            protocol2TimApi.Add("PinEntry", SOLVEFEN.TimApi.Constants.TransactionStatus.PinEntry);
            protocol2TimApi.Add("SignatureCapture", SOLVEFEN.TimApi.Constants.TransactionStatus.SignatureCapture);
            protocol2TimApi.Add("Processing", SOLVEFEN.TimApi.Constants.TransactionStatus.Processing);
            protocol2TimApi.Add("WaitForCommit", SOLVEFEN.TimApi.Constants.TransactionStatus.WaitForCommit);
        }

        /// <summary>
        /// Strict encode: each listed status yields its token, and Unknown throws because it has no
        /// entry.
        /// </summary>
        static public String convert(SOLVEFEN.TimApi.Constants.TransactionStatus value)
        {
            return timApi2Protocol[value];
        }

        /// <summary>
        /// Strict decode: an unlisted string such as "Waiting" throws KeyNotFoundException, so use
        /// this only where the input is known to be one of the twelve tokens.
        /// </summary>
        static public SOLVEFEN.TimApi.Constants.TransactionStatus convert(String value)
        {
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Lenient decode: "Waiting", or "idle" in lower case, returns Unknown rather than
        /// throwing.
        /// </summary>
        static public SOLVEFEN.TimApi.Constants.TransactionStatus convertIfValid(String value)
        {
            if (!protocol2TimApi.ContainsKey(value))
                return SOLVEFEN.TimApi.Constants.TransactionStatus.Unknown;
            return protocol2TimApi[value];
        }
    }
}
