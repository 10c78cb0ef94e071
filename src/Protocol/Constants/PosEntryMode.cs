/*
 * Translates point-of-service entry modes between the library's enum and the integer codes carried
 * in protocol messages. A static constructor fills two dictionaries, one per direction, before any
 * member is used, and the convert methods only read them afterwards. The two tables must stay
 * exact mirrors, or a value could convert one way but not back.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class PosEntryMode
    {
        /// <summary>
        /// Enum-to-code table; an enum member without an entry here, such as Unknown, makes
        /// convert(enum) throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<SOLVEFEN.TimApi.Constants.PosEntryMode, int> timApi2Protocol;
        private static Dictionary<int, SOLVEFEN.TimApi.Constants.PosEntryMode> protocol2TimApi;

        /// <summary>
        /// Strict lookup: convert(PosEntryMode.Icc) returns 5.
        /// </summary>
        public static int convert(SOLVEFEN.TimApi.Constants.PosEntryMode value)
        {
            return timApi2Protocol[value];
        }


        /// <summary>
        /// Strict lookup for codes read from a message; an unlisted code such as 96 throws
        /// KeyNotFoundException, so prefer convertIfValid when the code comes from outside.
        /// </summary>
        public static SOLVEFEN.TimApi.Constants.PosEntryMode convert(int value)
        {
            return protocol2TimApi[value];
        }


        /// <summary>
        /// Tolerant lookup: convertIfValid(91) gives MagStripeFallback, while 96 or any other
        /// unlisted code gives Unknown instead of throwing.
        /// </summary>
        public static SOLVEFEN.TimApi.Constants.PosEntryMode convertIfValid(int value)
        {
            return ( protocol2TimApi.ContainsKey(value) ? protocol2TimApi[value] :  SOLVEFEN.TimApi.Constants.PosEntryMode.Unknown);
        }


        /**
         * Constructor
         */
        /** @cond EXCL_SYMBOLS */
        
        static PosEntryMode()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each enum member may
            // appear only once; a duplicate would make the static constructor fail and the type
            // unusable.
            timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.PosEntryMode, int>();

            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.Unspecified, 0);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.Manual, 1);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.MagStripeIncomplete, 2);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.BarCode, 3);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.Ocr, 4);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.Icc, 5);
            // Codes 6 to 89 have no entry, so convert throws for them and convertIfValid maps them
            // to Unknown.
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.MagStripe, 90);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.MagStripeFallback, 91);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.MagStripeFallbackAgain, 92);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.MagStripeFallbackIccFail, 93);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.EmergencyDataEntry, 94);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.Ecommerce, 95);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.CtlessIcc, 97);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PosEntryMode.CtlessMagStrige, 98);
            

            // Every pair above must reappear here reversed; a code listed in only one table
            // converts in one direction only.
            protocol2TimApi = new Dictionary<int, SOLVEFEN.TimApi.Constants.PosEntryMode>();

            protocol2TimApi.Add(0, SOLVEFEN.TimApi.Constants.PosEntryMode.Unspecified);
            protocol2TimApi.Add(1, SOLVEFEN.TimApi.Constants.PosEntryMode.Manual);
            protocol2TimApi.Add(2, SOLVEFEN.TimApi.Constants.PosEntryMode.MagStripeIncomplete);
            protocol2TimApi.Add(3, SOLVEFEN.TimApi.Constants.PosEntryMode.BarCode);
            protocol2TimApi.Add(4, SOLVEFEN.TimApi.Constants.PosEntryMode.Ocr);
            protocol2TimApi.Add(5, SOLVEFEN.TimApi.Constants.PosEntryMode.Icc);
            protocol2TimApi.Add(90, SOLVEFEN.TimApi.Constants.PosEntryMode.MagStripe);
            protocol2TimApi.Add(91, SOLVEFEN.TimApi.Constants.PosEntryMode.MagStripeFallback);
            protocol2TimApi.Add(92, SOLVEFEN.TimApi.Constants.PosEntryMode.MagStripeFallbackAgain);
            protocol2TimApi.Add(93, SOLVEFEN.TimApi.Constants.PosEntryMode.MagStripeFallbackIccFail);
            protocol2TimApi.Add(94, SOLVEFEN.TimApi.Constants.PosEntryMode.EmergencyDataEntry);
            protocol2TimApi.Add(95, SOLVEFEN.TimApi.Constants.PosEntryMode.Ecommerce);
            protocol2TimApi.Add(97, SOLVEFEN.TimApi.Constants.PosEntryMode.CtlessIcc);
            protocol2TimApi.Add(98, SOLVEFEN.TimApi.Constants.PosEntryMode.CtlessMagStrige);
            
        }
        /** @endcond */
    }
}
