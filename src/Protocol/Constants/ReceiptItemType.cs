/*
 * Translates receipt item kinds between the library enum SOLVEFEN.TimApi.Constants.ReceiptItemType
 * and the strings used on the protocol side, in both directions. A static constructor fills two
 * private dictionaries once, before the first call, and the three convert methods only read them
 * afterwards. Strings match exactly as written, because the dictionaries use the default comparer,
 * so "amount" does not find "Amount". Each member is paired with the same string in both tables,
 * so converting a member to its string and back yields the same member.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class ReceiptItemType {
        /// <summary>
        /// Enum-to-string table. Any enum member without an entry here, such as Unknown, makes
        /// convert(enum) throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<SOLVEFEN.TimApi.Constants.ReceiptItemType, string> timApi2Protocol;
        /// <summary>
        /// String-to-enum table, the mirror of the one above. A member added to only one of the two
        /// tables converts in one direction and throws in the other.
        /// </summary>
        private static Dictionary<string, SOLVEFEN.TimApi.Constants.ReceiptItemType> protocol2TimApi;

        /// <summary>
        /// Uses the dictionary indexer directly, so a member missing from the table throws
        /// KeyNotFoundException instead of returning a value. For example, ReceiptItemType.Amount
        /// yields "Amount".
        /// </summary>
        public static string convert(SOLVEFEN.TimApi.Constants.ReceiptItemType value) {
            return timApi2Protocol[value];
        }

        /// <summary>
        /// Strict parse of a protocol string. An unlisted or differently cased string throws
        /// KeyNotFoundException, and a null string throws ArgumentNullException. Use convertIfValid
        /// where incoming text may be unfamiliar.
        /// </summary>
        public static SOLVEFEN.TimApi.Constants.ReceiptItemType convert(string value) {
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Lenient parse that maps every unlisted string to Unknown, so "TrmId" gives TrmId while
        /// "Foo" or "trmid" gives Unknown. A null argument still throws, from ContainsKey.
        /// </summary>
        public static SOLVEFEN.TimApi.Constants.ReceiptItemType convertIfValid(string value) {
            if (! protocol2TimApi.ContainsKey(value)) {
                return SOLVEFEN.TimApi.Constants.ReceiptItemType.Unknown;
            }            
            // Reached only after the key has been found, so this lookup cannot throw.
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Runs once, before the first use of any member of this class. Dictionary.Add throws on a
        /// repeated key, so a duplicated entry in either list would make the type fail to
        /// initialise, and every later call would throw TypeInitializationException.
        /// </summary>
        static ReceiptItemType() {
            timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.ReceiptItemType, string>();
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.ActId, "ActId");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.AccPer, "AccPer");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.AcqId, "AcqId");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.Aid, "Aid");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.Amount, "Amount");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.AmountDcc, "AmountDcc");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.AmountOther, "AmountOther");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.AuthCode, "AuthCode");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.BrandName, "BrandName");            
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.Currency, "Currency");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.CurrencyDcc, "CurrencyDcc");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.DccDisclaimer, "DccDisclaimer");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.Disclaimer, "Disclaimer");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.Exponent, "Exponent");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.ExponentDcc, "ExponentDcc");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.MarkupDcc, "MarkupDcc");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.MarkupExponentDcc, "MarkupExponentDcc");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.CardNumberPrintableMerchant, "CardNumberPrintableMerchant");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.CardNumberPrintableCardholder, "CardNumberPrintableCardholder");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.RateDcc, "RateDcc");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.RateExponentDcc, "RateExponentDcc");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.TimeStampDate, "TimeStampDate");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.TimeStampTime, "TimeStampTime");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.TrmId, "TrmId");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.TrxRefNum, "TrxRefNum");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.TrxSeqCnt, "TrxSeqCnt");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.PosEntryMode, "PosEntryMode");            
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.CardExpiryDate, "CardExpiryDate");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.CardNumberEnc, "CardNumberEnc");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.AmountSaldo, "AmountSaldo");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptItemType.EcrSeqCounter, "EcrSeqCounter");

            // Reverse table, built from the same strings in the same order. Each string must equal
            // the one paired with the same member above, or round trips break.
            protocol2TimApi = new Dictionary<string, SOLVEFEN.TimApi.Constants.ReceiptItemType>();
            protocol2TimApi.Add("ActId", SOLVEFEN.TimApi.Constants.ReceiptItemType.ActId);
            protocol2TimApi.Add("AccPer", SOLVEFEN.TimApi.Constants.ReceiptItemType.AccPer);
            protocol2TimApi.Add("AcqId", SOLVEFEN.TimApi.Constants.ReceiptItemType.AcqId);
            protocol2TimApi.Add("Aid", SOLVEFEN.TimApi.Constants.ReceiptItemType.Aid);
            protocol2TimApi.Add("Amount", SOLVEFEN.TimApi.Constants.ReceiptItemType.Amount);
            protocol2TimApi.Add("AmountDcc", SOLVEFEN.TimApi.Constants.ReceiptItemType.AmountDcc);
            protocol2TimApi.Add("AmountOther", SOLVEFEN.TimApi.Constants.ReceiptItemType.AmountOther);
            protocol2TimApi.Add("AuthCode", SOLVEFEN.TimApi.Constants.ReceiptItemType.AuthCode);
            protocol2TimApi.Add("BrandName", SOLVEFEN.TimApi.Constants.ReceiptItemType.BrandName);
            protocol2TimApi.Add("Currency", SOLVEFEN.TimApi.Constants.ReceiptItemType.Currency);
            protocol2TimApi.Add("CurrencyDcc", SOLVEFEN.TimApi.Constants.ReceiptItemType.CurrencyDcc);
            protocol2TimApi.Add("DccDisclaimer", SOLVEFEN.TimApi.Constants.ReceiptItemType.DccDisclaimer);
            protocol2TimApi.Add("Disclaimer", SOLVEFEN.TimApi.Constants.ReceiptItemType.Disclaimer);
            protocol2TimApi.Add("Exponent", SOLVEFEN.TimApi.Constants.ReceiptItemType.Exponent);
            protocol2TimApi.Add("ExponentDcc", SOLVEFEN.TimApi.Constants.ReceiptItemType.ExponentDcc);
            protocol2TimApi.Add("MarkupDcc", SOLVEFEN.TimApi.Constants.ReceiptItemType.MarkupDcc);
            protocol2TimApi.Add("MarkupExponentDcc", SOLVEFEN.TimApi.Constants.ReceiptItemType.MarkupExponentDcc);
            protocol2TimApi.Add("CardNumberPrintableMerchant", SOLVEFEN.TimApi.Constants.ReceiptItemType.CardNumberPrintableMerchant);
            protocol2TimApi.Add("CardNumberPrintableCardholder", SOLVEFEN.TimApi.Constants.ReceiptItemType.CardNumberPrintableCardholder);
            protocol2TimApi.Add("RateDcc", SOLVEFEN.TimApi.Constants.ReceiptItemType.RateDcc);
            protocol2TimApi.Add("RateExponentDcc", SOLVEFEN.TimApi.Constants.ReceiptItemType.RateExponentDcc);
            protocol2TimApi.Add("TimeStampDate", SOLVEFEN.TimApi.Constants.ReceiptItemType.TimeStampDate);
            protocol2TimApi.Add("TimeStampTime", SOLVEFEN.TimApi.Constants.ReceiptItemType.TimeStampTime);
            protocol2TimApi.Add("TrmId", SOLVEFEN.TimApi.Constants.ReceiptItemType.TrmId);
            protocol2TimApi.Add("TrxRefNum", SOLVEFEN.TimApi.Constants.ReceiptItemType.TrxRefNum);
            protocol2TimApi.Add("TrxSeqCnt", SOLVEFEN.TimApi.Constants.ReceiptItemType.TrxSeqCnt);
            protocol2TimApi.Add("PosEntryMode", SOLVEFEN.TimApi.Constants.ReceiptItemType.PosEntryMode);
            
            protocol2TimApi.Add("CardExpiryDate", SOLVEFEN.TimApi.Constants.ReceiptItemType.CardExpiryDate);
            protocol2TimApi.Add("CardNumberEnc", SOLVEFEN.TimApi.Constants.ReceiptItemType.CardNumberEnc);
            protocol2TimApi.Add("AmountSaldo", SOLVEFEN.TimApi.Constants.ReceiptItemType.AmountSaldo);
            protocol2TimApi.Add("EcrSeqCounter", SOLVEFEN.TimApi.Constants.ReceiptItemType.EcrSeqCounter);
        }
    }
}
