/*
 * Translates display resource identifiers between the library's enum and the integer codes used in
 * protocol messages. A static constructor builds a forward and a reverse dictionary once; the
 * three lookup methods read them without changing them. Codes fall into two blocks, 100 to 110 and
 * 1000 to 1018, and everything outside those blocks is unmapped. Adding a resource means adding
 * one line to each table, with the same code in both.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class ResourceId
    {
        /// <summary>
        /// Enum-to-code table; Unknown has no entry, so it cannot be converted to a code.
        /// </summary>
        private static Dictionary<SOLVEFEN.TimApi.Constants.ResourceId, int> timApi2Protocol;
        /// <summary>
        /// Code-to-enum table holding the same pairs as the forward table, reversed.
        /// </summary>
        private static Dictionary<int, SOLVEFEN.TimApi.Constants.ResourceId> protocol2TimApi;

        /// <summary>
        /// Strict lookup: convert(ResourceId.SelectPump) returns 104, and an enum member without an
        /// entry throws KeyNotFoundException.
        /// </summary>
        public static int convert(SOLVEFEN.TimApi.Constants.ResourceId value)
        {
            return timApi2Protocol[value];
        }


        /// <summary>
        /// Strict lookup: convert(1006) returns PleaseWait, and any code outside both blocks throws
        /// KeyNotFoundException.
        /// </summary>
        public static SOLVEFEN.TimApi.Constants.ResourceId convert(int value)
        {
            return protocol2TimApi[value];
        }


        /// <summary>
        /// Tolerant lookup for untrusted input: convertIfValid(1006) gives PleaseWait, while 111 or
        /// 999 gives Unknown instead of throwing.
        /// </summary>
        public static SOLVEFEN.TimApi.Constants.ResourceId convertIfValid(int value)
        {
            return ( protocol2TimApi.ContainsKey(value) ? protocol2TimApi[value] :  SOLVEFEN.TimApi.Constants.ResourceId.Unknown);
        }


        /**
         * Constructor
         */
        /** @cond EXCL_SYMBOLS */
        
        static ResourceId()
        {
            // The runtime runs this once, before the first use of any member, so the convert
            // methods never see a partly filled table; an exception thrown here resurfaces as
            // TypeInitializationException on every later use.
            timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.ResourceId, int>();

            // First block: codes 100 to 110 in steps of one.
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.EnterMileage, 100);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.EnterCarNumber, 101);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.EnterDriverCode, 102);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.EnterFleetId, 103);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.SelectPump, 104);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.SelectWashingStation, 105);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.SelectProgram, 106);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.SelectProduct, 107);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.LoadCard, 108);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.ReadCode, 109);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.CheckCode, 110);
            // Second block starts at 1000; codes 111 to 999 are unlisted, so convert(int) throws
            // for them and convertIfValid returns Unknown.
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.NoRechargeCard, 1000);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.ShowPhoneNumberWithAmount, 1001);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.EnterPhoneOrPrepaidNumber, 1002);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.PhoneNumberTooLong, 1003);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.PhoneNumberTooShort, 1004);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.EnterPhoneNumber, 1005);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.PleaseWait, 1006);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.ProcessingDeclined, 1007);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.ProcessingOk, 1008);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.RegisterCard, 1009);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.WelcomeCard, 1010);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.ShowPhoneNumber, 1011);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.InterAccountTransfer, 1012);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.InterAccountTransferConfirmation, 1013);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.DisbursementFromAccount, 1014);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.DepositOwnAccount, 1015);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.EmptyDialog, 1016);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.PacketAcknowledgement, 1017);
            // Last forward entry; a new resource needs a line here and a mirrored line in the
            // reverse table below.
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResourceId.PinEntry, 1018);
            

            // Must hold exactly the pairs above, reversed; a missing line breaks conversion in
            // only one direction, which is easy to miss.
            protocol2TimApi = new Dictionary<int, SOLVEFEN.TimApi.Constants.ResourceId>();

            protocol2TimApi.Add(100, SOLVEFEN.TimApi.Constants.ResourceId.EnterMileage);
            protocol2TimApi.Add(101, SOLVEFEN.TimApi.Constants.ResourceId.EnterCarNumber);
            protocol2TimApi.Add(102, SOLVEFEN.TimApi.Constants.ResourceId.EnterDriverCode);
            protocol2TimApi.Add(103, SOLVEFEN.TimApi.Constants.ResourceId.EnterFleetId);
            protocol2TimApi.Add(104, SOLVEFEN.TimApi.Constants.ResourceId.SelectPump);
            protocol2TimApi.Add(105, SOLVEFEN.TimApi.Constants.ResourceId.SelectWashingStation);
            protocol2TimApi.Add(106, SOLVEFEN.TimApi.Constants.ResourceId.SelectProgram);
            protocol2TimApi.Add(107, SOLVEFEN.TimApi.Constants.ResourceId.SelectProduct);
            protocol2TimApi.Add(108, SOLVEFEN.TimApi.Constants.ResourceId.LoadCard);
            protocol2TimApi.Add(109, SOLVEFEN.TimApi.Constants.ResourceId.ReadCode);
            protocol2TimApi.Add(110, SOLVEFEN.TimApi.Constants.ResourceId.CheckCode);
            // Mirrors the 1000-series block above; mapping one code to two members would make Add
            // throw ArgumentException.
            protocol2TimApi.Add(1000, SOLVEFEN.TimApi.Constants.ResourceId.NoRechargeCard);
            protocol2TimApi.Add(1001, SOLVEFEN.TimApi.Constants.ResourceId.ShowPhoneNumberWithAmount);
            protocol2TimApi.Add(1002, SOLVEFEN.TimApi.Constants.ResourceId.EnterPhoneOrPrepaidNumber);
            protocol2TimApi.Add(1003, SOLVEFEN.TimApi.Constants.ResourceId.PhoneNumberTooLong);
            protocol2TimApi.Add(1004, SOLVEFEN.TimApi.Constants.ResourceId.PhoneNumberTooShort);
            protocol2TimApi.Add(1005, SOLVEFEN.TimApi.Constants.ResourceId.EnterPhoneNumber);
            protocol2TimApi.Add(1006, SOLVEFEN.TimApi.Constants.ResourceId.PleaseWait);
            protocol2TimApi.Add(1007, SOLVEFEN.TimApi.Constants.ResourceId.ProcessingDeclined);
            protocol2TimApi.Add(1008, SOLVEFEN.TimApi.Constants.ResourceId.ProcessingOk);
            protocol2TimApi.Add(1009, SOLVEFEN.TimApi.Constants.ResourceId.RegisterCard);
            protocol2TimApi.Add(1010, SOLVEFEN.TimApi.Constants.ResourceId.WelcomeCard);
            protocol2TimApi.Add(1011, SOLVEFEN.TimApi.Constants.ResourceId.ShowPhoneNumber);
            protocol2TimApi.Add(1012, SOLVEFEN.TimApi.Constants.ResourceId.InterAccountTransfer);
            protocol2TimApi.Add(1013, SOLVEFEN.TimApi.Constants.ResourceId.InterAccountTransferConfirmation);
            protocol2TimApi.Add(1014, SOLVEFEN.TimApi.Constants.ResourceId.DisbursementFromAccount);
            protocol2TimApi.Add(1015, SOLVEFEN.TimApi.Constants.ResourceId.DepositOwnAccount);
            protocol2TimApi.Add(1016, SOLVEFEN.TimApi.Constants.ResourceId.EmptyDialog);
            protocol2TimApi.Add(1017, SOLVEFEN.TimApi.Constants.ResourceId.PacketAcknowledgement);
            // Both tables end at 1018, so 1019 and higher are unmapped.
            protocol2TimApi.Add(1018, SOLVEFEN.TimApi.Constants.ResourceId.PinEntry);
            
        }
        /** @endcond */
    }
}
