/*
 * Translates result codes between the ResultCode enum and the integer codes of the TimXml
 * protocol, using two lookup tables filled once by the static constructor. Incoming integers go
 * through convert(Int32), which throws for unlisted values, or through convertIfValid, which falls
 * back to Unknown; outgoing enum values go through convert(ResultCode). The tables are
 * hand-written mirror images, so every pair added to one must be added, reversed, to the other, or
 * conversions will fail in one direction. After construction the shown code only reads the tables.
 */
using System;
using System.Collections.Generic;
using SOLVEFEN.TimApi.Constants;


namespace SOLVEFEN.TimApi.Protocol.Constants {
  /**
   * Mapper for ResultCode between TimObjects and TimXml protocol.
   */
  public static class ResultCode {
    /// <summary>
    /// Enum-to-integer table, used when turning a result into its protocol number. It has no entry
    /// for Unknown, so converting Unknown outward throws KeyNotFoundException instead of yielding a
    /// number.
    /// </summary>
    private static Dictionary<SOLVEFEN.TimApi.Constants.ResultCode, Int32 > timApi2Protocol;
    /// <summary>
    /// Integer-to-enum table, used when reading a protocol answer. Keys are the integers exactly as
    /// they arrive, with no range check, so any integer not listed here, negative or large, is
    /// simply a missing key.
    /// </summary>
    private static Dictionary<Int32 , SOLVEFEN.TimApi.Constants.ResultCode> protocol2TimApi;

    /// <summary>
    /// Runs once, before the first use of any member of this class. Dictionary.Add throws
    /// ArgumentException on a duplicate key, and an exception thrown here surfaces as
    /// TypeInitializationException on this and every later call. A duplicated enum member or
    /// integer introduced while editing the lists therefore disables all conversion instead of
    /// quietly overwriting an entry.
    /// </summary>
    static ResultCode() {
      // Inside a class named ResultCode, the bare name ResultCode means this static class, which
      // is why every enum reference in this file is fully qualified.
      timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.ResultCode, Int32 >();
      // Zero maps to Ok; every other entry in both tables is a non-Ok result.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.Ok , 0 );
      // Codes come in blocks that share a hundreds digit and mostly a name prefix, here 50 to 54
      // for the Api entries. The numbers inside each block are consecutive, while the gaps between
      // blocks, for example 55 to 99, are unmapped and come back as Unknown from convertIfValid.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ApiCancelEcr , 50 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ApiInvalidAnswer , 51 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ApiDisabledFeature , 52 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ApiFunctionDisallowed , 53 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ApiPersistencyProblem , 54 );
      // The block from 100 to 107 also holds 104 and 105, whose names lack the Api prefix, so a
      // name's prefix does not always match its block.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ApiConnectFailServer , 100 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ApiConnectFailTerminal , 101 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ApiConnectionLostServer , 102 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ApiConnectionLostTerminal , 103 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.EthernetDisconnected , 104 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.Rs232Disconnected , 105 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ApiTimeoutServer , 106 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ApiTimeoutTerminal , 107 );
      // Two separate Server blocks follow, 200 to 203 and 250 to 252; the integers 204 to 249 are
      // unmapped.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ServerInvalidAnswer , 200 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ServerInvalidRequest , 201 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ServerDisabledFeature , 202 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ServerPersistencyProblem , 203 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ServerConnectFailTerminal , 250 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ServerConnectionLostTerminal , 251 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.ServerTimeoutTerminal , 252 );
      // The block from 300 to 306 covers the Unavailable entries and Rs232NotConfigured.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CcrUnavailable , 300 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.McrUnavailable , 301 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.NfcUnavailable , 302 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.DisplayUnavailable , 303 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.PinPadUnavailable , 304 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.Rs232Unavailable , 305 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.Rs232NotConfigured , 306 );
      // The block from 400 to 413 is the second largest. Ccr, Mcr and Nfc variants of the same
      // kind appear in that order, for example CardErrorCcr 403, CardErrorMcr 404 and CardErrorNfc
      // 405.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardReaderErrorCcr , 400 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardReaderErrorMcr , 401 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardReaderErrorNfc , 402 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardErrorCcr , 403 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardErrorMcr , 404 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardErrorNfc , 405 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardReadError , 406 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardReadTimeout , 407 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardInsertionTimeout , 408 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardReaderKeysLost , 409 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardReaderSecurityError , 410 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardTimeout , 411 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardNotReadable , 412 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardInvalidData , 413 );
      // PinPad entries take 500 to 502, and the Cardholder and CardRemoved entries take 550 to
      // 552.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.PinPadSecurityError , 500 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.PinPadTampered , 501 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.PinPadKeysLost , 502 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardholderStop , 550 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardholderTimeout , 551 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CardRemoved , 552 );
      // The Tim-prefixed entries take 600 to 604.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.TimTimeoutEcr , 600 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.TimConnectFailPaymentHost , 601 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.TimConnectionLostPaymentHost , 602 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.TimTimeoutAnswerRs232 , 603 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.TimCommunicationFailure , 604 );
      // The block from 700 to 709 mixes Galtedex-prefixed names with BusyOtherController 706,
      // BusyMaintenance 707 and RequestPending 708, so the prefix alone does not show a name's
      // block here either.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.GaltedexGeneralError , 700 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.GaltedexInvalidRequest , 701 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.GaltedexWrongCashier , 702 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.GaltedexWrongEcrId , 703 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.GaltedexUnknownReferenceNumber , 704 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.GaltedexWrongState , 705 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.BusyOtherController , 706 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.BusyMaintenance , 707 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.RequestPending , 708 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.GaltedexUnsupportedRequest , 709 );
      // The final block, 800 to 820, is the largest, with 21 consecutive Trx, Declined, Cashback
      // and other entries; 820 is the highest mapped integer.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.TrxNoCommonApplications , 800 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.TrxLimitExceeded , 801 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.TrxNoCommonCvm , 802 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.DeclinedCvmFailed , 803 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.TrxReferral , 804 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.TrxInvalidAuthResponse , 805 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.DeclinedGeneric , 806 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.DeclinedSaldoTooLow , 807 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.DeclinedWrongPin , 808 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.DeclinedCardBlocked , 809 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.DeclinedSecurityIssue , 810 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.DeclinedUsageControl , 811 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.DeclinedDoubleTransaction , 812 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.DeclinedGenericFirstAc , 813 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.DeclinedGenericSecondAc , 814 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.TrxCommitTimeout , 815 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.TrxRollbackImpossible , 816 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CashbackAmountTooLow , 817 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.CashbackAmountTooHigh , 818 );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.BasketDeclined , 819 );
      // To add a code, append it here and also, reversed, at the end of the second table. Both
      // lists keep the same order, so a missing half can be spotted by comparing them line by
      // line.
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ResultCode.NoTrxInGroupExceeded , 820 );
    
      
      // Built as the exact inverse of the first table. Because enum members and integers are each
      // unique across the lists, both tables hold the same 84 entries and every pair converts both
      // ways; for example 808 gives DeclinedWrongPin, and DeclinedWrongPin gives 808.
      protocol2TimApi = new Dictionary<Int32 , SOLVEFEN.TimApi.Constants.ResultCode>();
      // The order of Add calls has no effect on lookups; it only mirrors the first table to make
      // side-by-side comparison easy.
      protocol2TimApi.Add(0 , SOLVEFEN.TimApi.Constants.ResultCode.Ok);
      protocol2TimApi.Add(50 , SOLVEFEN.TimApi.Constants.ResultCode.ApiCancelEcr);
      protocol2TimApi.Add(51 , SOLVEFEN.TimApi.Constants.ResultCode.ApiInvalidAnswer);
      protocol2TimApi.Add(52 , SOLVEFEN.TimApi.Constants.ResultCode.ApiDisabledFeature);
      protocol2TimApi.Add(53 , SOLVEFEN.TimApi.Constants.ResultCode.ApiFunctionDisallowed);
      protocol2TimApi.Add(54 , SOLVEFEN.TimApi.Constants.ResultCode.ApiPersistencyProblem);
      protocol2TimApi.Add(100 , SOLVEFEN.TimApi.Constants.ResultCode.ApiConnectFailServer);
      protocol2TimApi.Add(101 , SOLVEFEN.TimApi.Constants.ResultCode.ApiConnectFailTerminal);
      protocol2TimApi.Add(102 , SOLVEFEN.TimApi.Constants.ResultCode.ApiConnectionLostServer);
      protocol2TimApi.Add(103 , SOLVEFEN.TimApi.Constants.ResultCode.ApiConnectionLostTerminal);
      protocol2TimApi.Add(104 , SOLVEFEN.TimApi.Constants.ResultCode.EthernetDisconnected);
      protocol2TimApi.Add(105 , SOLVEFEN.TimApi.Constants.ResultCode.Rs232Disconnected);
      protocol2TimApi.Add(106 , SOLVEFEN.TimApi.Constants.ResultCode.ApiTimeoutServer);
      protocol2TimApi.Add(107 , SOLVEFEN.TimApi.Constants.ResultCode.ApiTimeoutTerminal);
      protocol2TimApi.Add(200 , SOLVEFEN.TimApi.Constants.ResultCode.ServerInvalidAnswer);
      protocol2TimApi.Add(201 , SOLVEFEN.TimApi.Constants.ResultCode.ServerInvalidRequest);
      protocol2TimApi.Add(202 , SOLVEFEN.TimApi.Constants.ResultCode.ServerDisabledFeature);
      protocol2TimApi.Add(203 , SOLVEFEN.TimApi.Constants.ResultCode.ServerPersistencyProblem);
      protocol2TimApi.Add(250 , SOLVEFEN.TimApi.Constants.ResultCode.ServerConnectFailTerminal);
      protocol2TimApi.Add(251 , SOLVEFEN.TimApi.Constants.ResultCode.ServerConnectionLostTerminal);
      protocol2TimApi.Add(252 , SOLVEFEN.TimApi.Constants.ResultCode.ServerTimeoutTerminal);
      protocol2TimApi.Add(300 , SOLVEFEN.TimApi.Constants.ResultCode.CcrUnavailable);
      protocol2TimApi.Add(301 , SOLVEFEN.TimApi.Constants.ResultCode.McrUnavailable);
      protocol2TimApi.Add(302 , SOLVEFEN.TimApi.Constants.ResultCode.NfcUnavailable);
      protocol2TimApi.Add(303 , SOLVEFEN.TimApi.Constants.ResultCode.DisplayUnavailable);
      protocol2TimApi.Add(304 , SOLVEFEN.TimApi.Constants.ResultCode.PinPadUnavailable);
      protocol2TimApi.Add(305 , SOLVEFEN.TimApi.Constants.ResultCode.Rs232Unavailable);
      protocol2TimApi.Add(306 , SOLVEFEN.TimApi.Constants.ResultCode.Rs232NotConfigured);
      protocol2TimApi.Add(400 , SOLVEFEN.TimApi.Constants.ResultCode.CardReaderErrorCcr);
      protocol2TimApi.Add(401 , SOLVEFEN.TimApi.Constants.ResultCode.CardReaderErrorMcr);
      protocol2TimApi.Add(402 , SOLVEFEN.TimApi.Constants.ResultCode.CardReaderErrorNfc);
      protocol2TimApi.Add(403 , SOLVEFEN.TimApi.Constants.ResultCode.CardErrorCcr);
      protocol2TimApi.Add(404 , SOLVEFEN.TimApi.Constants.ResultCode.CardErrorMcr);
      protocol2TimApi.Add(405 , SOLVEFEN.TimApi.Constants.ResultCode.CardErrorNfc);
      protocol2TimApi.Add(406 , SOLVEFEN.TimApi.Constants.ResultCode.CardReadError);
      protocol2TimApi.Add(407 , SOLVEFEN.TimApi.Constants.ResultCode.CardReadTimeout);
      protocol2TimApi.Add(408 , SOLVEFEN.TimApi.Constants.ResultCode.CardInsertionTimeout);
      protocol2TimApi.Add(409 , SOLVEFEN.TimApi.Constants.ResultCode.CardReaderKeysLost);
      protocol2TimApi.Add(410 , SOLVEFEN.TimApi.Constants.ResultCode.CardReaderSecurityError);
      protocol2TimApi.Add(411 , SOLVEFEN.TimApi.Constants.ResultCode.CardTimeout);
      protocol2TimApi.Add(412 , SOLVEFEN.TimApi.Constants.ResultCode.CardNotReadable);
      protocol2TimApi.Add(413 , SOLVEFEN.TimApi.Constants.ResultCode.CardInvalidData);
      protocol2TimApi.Add(500 , SOLVEFEN.TimApi.Constants.ResultCode.PinPadSecurityError);
      protocol2TimApi.Add(501 , SOLVEFEN.TimApi.Constants.ResultCode.PinPadTampered);
      protocol2TimApi.Add(502 , SOLVEFEN.TimApi.Constants.ResultCode.PinPadKeysLost);
      protocol2TimApi.Add(550 , SOLVEFEN.TimApi.Constants.ResultCode.CardholderStop);
      protocol2TimApi.Add(551 , SOLVEFEN.TimApi.Constants.ResultCode.CardholderTimeout);
      protocol2TimApi.Add(552 , SOLVEFEN.TimApi.Constants.ResultCode.CardRemoved);
      protocol2TimApi.Add(600 , SOLVEFEN.TimApi.Constants.ResultCode.TimTimeoutEcr);
      protocol2TimApi.Add(601 , SOLVEFEN.TimApi.Constants.ResultCode.TimConnectFailPaymentHost);
      protocol2TimApi.Add(602 , SOLVEFEN.TimApi.Constants.ResultCode.TimConnectionLostPaymentHost);
      protocol2TimApi.Add(603 , SOLVEFEN.TimApi.Constants.ResultCode.TimTimeoutAnswerRs232);
      protocol2TimApi.Add(604 , SOLVEFEN.TimApi.Constants.ResultCode.TimCommunicationFailure);
      protocol2TimApi.Add(700 , SOLVEFEN.TimApi.Constants.ResultCode.GaltedexGeneralError);
      protocol2TimApi.Add(701 , SOLVEFEN.TimApi.Constants.ResultCode.GaltedexInvalidRequest);
      protocol2TimApi.Add(702 , SOLVEFEN.TimApi.Constants.ResultCode.GaltedexWrongCashier);
      protocol2TimApi.Add(703 , SOLVEFEN.TimApi.Constants.ResultCode.GaltedexWrongEcrId);
      protocol2TimApi.Add(704 , SOLVEFEN.TimApi.Constants.ResultCode.GaltedexUnknownReferenceNumber);
      protocol2TimApi.Add(705 , SOLVEFEN.TimApi.Constants.ResultCode.GaltedexWrongState);
      protocol2TimApi.Add(706 , SOLVEFEN.TimApi.Constants.ResultCode.BusyOtherController);
      protocol2TimApi.Add(707 , SOLVEFEN.TimApi.Constants.ResultCode.BusyMaintenance);
      protocol2TimApi.Add(708 , SOLVEFEN.TimApi.Constants.ResultCode.RequestPending);
      protocol2TimApi.Add(709 , SOLVEFEN.TimApi.Constants.ResultCode.GaltedexUnsupportedRequest);
      protocol2TimApi.Add(800 , SOLVEFEN.TimApi.Constants.ResultCode.TrxNoCommonApplications);
      protocol2TimApi.Add(801 , SOLVEFEN.TimApi.Constants.ResultCode.TrxLimitExceeded);
      protocol2TimApi.Add(802 , SOLVEFEN.TimApi.Constants.ResultCode.TrxNoCommonCvm);
      protocol2TimApi.Add(803 , SOLVEFEN.TimApi.Constants.ResultCode.DeclinedCvmFailed);
      protocol2TimApi.Add(804 , SOLVEFEN.TimApi.Constants.ResultCode.TrxReferral);
      protocol2TimApi.Add(805 , SOLVEFEN.TimApi.Constants.ResultCode.TrxInvalidAuthResponse);
      protocol2TimApi.Add(806 , SOLVEFEN.TimApi.Constants.ResultCode.DeclinedGeneric);
      protocol2TimApi.Add(807 , SOLVEFEN.TimApi.Constants.ResultCode.DeclinedSaldoTooLow);
      protocol2TimApi.Add(808 , SOLVEFEN.TimApi.Constants.ResultCode.DeclinedWrongPin);
      protocol2TimApi.Add(809 , SOLVEFEN.TimApi.Constants.ResultCode.DeclinedCardBlocked);
      protocol2TimApi.Add(810 , SOLVEFEN.TimApi.Constants.ResultCode.DeclinedSecurityIssue);
      protocol2TimApi.Add(811 , SOLVEFEN.TimApi.Constants.ResultCode.DeclinedUsageControl);
      protocol2TimApi.Add(812 , SOLVEFEN.TimApi.Constants.ResultCode.DeclinedDoubleTransaction);
      protocol2TimApi.Add(813 , SOLVEFEN.TimApi.Constants.ResultCode.DeclinedGenericFirstAc);
      protocol2TimApi.Add(814 , SOLVEFEN.TimApi.Constants.ResultCode.DeclinedGenericSecondAc);
      protocol2TimApi.Add(815 , SOLVEFEN.TimApi.Constants.ResultCode.TrxCommitTimeout);
      protocol2TimApi.Add(816 , SOLVEFEN.TimApi.Constants.ResultCode.TrxRollbackImpossible);
      protocol2TimApi.Add(817 , SOLVEFEN.TimApi.Constants.ResultCode.CashbackAmountTooLow);
      protocol2TimApi.Add(818 , SOLVEFEN.TimApi.Constants.ResultCode.CashbackAmountTooHigh);
      protocol2TimApi.Add(819 , SOLVEFEN.TimApi.Constants.ResultCode.BasketDeclined);
      // This is the last pair; an integer above 820 or in any gap reaches this table as a missing
      // key.
      protocol2TimApi.Add(820 , SOLVEFEN.TimApi.Constants.ResultCode.NoTrxInGroupExceeded);
    }

    /**
     * Converts a TimXml protocol ResultCode into a TimObjects ResultCode.
     */
    public static SOLVEFEN.TimApi.Constants.ResultCode convert(Int32  value) {
      // Strict lookup: the indexer throws KeyNotFoundException for any integer not listed, for
      // example convert(55) or convert(999). Use convertIfValid when the integer may be one that
      // is not in the table.
      return protocol2TimApi[value];
    }

    /**
     * Converts a TimXml protocol ResultCode into a TimObjects ResultCode.
     * Returns Unknown in case the input value is unknown.
     */
    public static SOLVEFEN.TimApi.Constants.ResultCode convertIfValid(Int32  value) {
      // The key is checked first so that an unlisted integer never reaches the throwing indexer:
      // convertIfValid(999) returns Unknown, while convertIfValid(806) returns DeclinedGeneric.
      if (!protocol2TimApi.ContainsKey(value)) {
        // Unknown is only a fallback on the reading side. It is not in timApi2Protocol, so passing
        // this result back into convert(ResultCode) throws.
        return SOLVEFEN.TimApi.Constants.ResultCode.Unknown;
      }

      // This second lookup of the same key cannot throw, because the check above has just
      // confirmed that the key is present.
      return protocol2TimApi[value];
    }

    /**
     * Converts a TimObjects ResultCode into a TimXml protocol ResultCode.
     */
    public static Int32  convert(SOLVEFEN.TimApi.Constants.ResultCode value) {
      // Returns the protocol integer for a mapped member, for example CardRemoved gives 552. It
      // throws KeyNotFoundException for any member absent from the first table, which includes
      // Unknown and any integer cast to the enum that is not a declared member.
      return timApi2Protocol[value];
    }
  }
}
