/*
 * Maps receipt request kinds between the TimApi enum and the protocol strings in both directions,
 * using two dictionaries that the static constructor fills once before first use. Only Reprint and
 * List are mapped, so convert throws KeyNotFoundException for any other value in either direction,
 * while convertIfValid returns Unknown for unknown strings.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class ReceiptRequestType
    {
        private static Dictionary<SOLVEFEN.TimApi.Constants.ReceiptRequestType, string> timApi2Protocol;

        private static Dictionary<string, SOLVEFEN.TimApi.Constants.ReceiptRequestType> protocol2TimApi;

        public static string convert(SOLVEFEN.TimApi.Constants.ReceiptRequestType value)
        {
            // The indexer throws KeyNotFoundException for any enum value without an entry, Unknown
            // included.
            return timApi2Protocol[value];
        }

        public static SOLVEFEN.TimApi.Constants.ReceiptRequestType convert(string value)
        {
            // The lookup uses the default case-sensitive string comparer, so "reprint" is not
            // found and throws.
            return protocol2TimApi[value];
        }

        public static SOLVEFEN.TimApi.Constants.ReceiptRequestType convertIfValid(string value)
        {
            // A null value makes ContainsKey throw ArgumentNullException instead of yielding
            // Unknown.
            if (!protocol2TimApi.ContainsKey(value))
            {
                return SOLVEFEN.TimApi.Constants.ReceiptRequestType.Unknown;
            }
            return protocol2TimApi[value];
        }

        static ReceiptRequestType()
        {
            // The two dictionaries must mirror each other; adding a pair to one but not the other
            // breaks round trips such as convert(convert(List)).
            timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.ReceiptRequestType, string>();
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptRequestType.Reprint, "Reprint");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptRequestType.List, "List");

            protocol2TimApi = new Dictionary<string, SOLVEFEN.TimApi.Constants.ReceiptRequestType>();
            protocol2TimApi.Add("Reprint", SOLVEFEN.TimApi.Constants.ReceiptRequestType.Reprint);
            protocol2TimApi.Add("List", SOLVEFEN.TimApi.Constants.ReceiptRequestType.List);
        }
    }
}
