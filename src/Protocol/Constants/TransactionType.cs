/*
 * Converts transaction types between the library's TransactionType enum and protocol strings,
 * which are the member names spelled the same way. Two mirrored dictionaries hold the pairs.
 * convert throws on an unmapped key, and convertIfValid falls back to TransactionType.Unknown.
 */
using System;
using System.Collections.Generic;
using E = SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class TransactionType
    {
        /// <summary>
        /// Unknown has no entry, so convert(TransactionType.Unknown) throws KeyNotFoundException. A
        /// new enum member needs a pair here and in protocol2TimApi before either convert overload
        /// accepts it.
        /// </summary>
        private static Dictionary<E.TransactionType, String> timApi2Protocol = new Dictionary<E.TransactionType, string>()
        {
            {E.TransactionType.Purchase, "Purchase"},
            {E.TransactionType.Credit, "Credit"},
            {E.TransactionType.Reversal, "Reversal"},
            {E.TransactionType.PreAuthorization, "PreAuthorization"},
            {E.TransactionType.FinalizePurchase, "FinalizePurchase"},
            {E.TransactionType.CashAdvance, "CashAdvance"},
            {E.TransactionType.PurchaseForcedAcceptance, "PurchaseForcedAcceptance"},
            {E.TransactionType.PurchaseWithCashback, "PurchaseWithCashback"},
            {E.TransactionType.PurchasePhoneAuthorized, "PurchasePhoneAuthorized"},
        };
        /// <summary>
        /// Lookups are ordinal and case-sensitive: "Purchase" matches, "purchase" does not.
        /// </summary>
        private static Dictionary<String, E.TransactionType> protocol2TimApi = new Dictionary<String, E.TransactionType>()
        {
            {"Purchase", E.TransactionType.Purchase},
            {"Credit", E.TransactionType.Credit},
            {"Reversal", E.TransactionType.Reversal},
            {"PreAuthorization", E.TransactionType.PreAuthorization},
            {"FinalizePurchase", E.TransactionType.FinalizePurchase},
            {"CashAdvance", E.TransactionType.CashAdvance},
            {"PurchaseForcedAcceptance", E.TransactionType.PurchaseForcedAcceptance},
            {"PurchaseWithCashback", E.TransactionType.PurchaseWithCashback},
            {"PurchasePhoneAuthorized", E.TransactionType.PurchasePhoneAuthorized},
        };

        public static String convert(E.TransactionType value)
        {
            return timApi2Protocol[value];
        }

        /// <summary>
        /// An unlisted string throws KeyNotFoundException, and null throws ArgumentNullException.
        /// </summary>
        public static E.TransactionType convert(String value)
        {
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Returns Unknown for an unlisted string such as "Refund" instead of throwing; null still
        /// throws, from ContainsKey.
        /// </summary>
        public static E.TransactionType convertIfValid(String value)
        {
            if (!protocol2TimApi.ContainsKey(value)) return E.TransactionType.Unknown;
            return protocol2TimApi[value];
        }
    }
}
