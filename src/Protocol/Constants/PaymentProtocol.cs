using System;
using System.Collections.Generic;
using SOLVEFEN.TimApi.Constants;


namespace SOLVEFEN.TimApi.Protocol.Constants {
  /**
   * Mapper for PaymentProtocol between TimObjects and TimXml protocol.
   */
  public static class PaymentProtocol {
    /// <summary>
    /// Both tables must hold the same pairs in opposite directions. Unknown has no wire string, so
    /// convert(Unknown) throws KeyNotFoundException.
    /// </summary>
    private static Dictionary<SOLVEFEN.TimApi.Constants.PaymentProtocol, String> timApi2Protocol;
    private static Dictionary<String, SOLVEFEN.TimApi.Constants.PaymentProtocol> protocol2TimApi;

    static PaymentProtocol() {
      timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.PaymentProtocol, String>();
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PaymentProtocol.Ep2 , "ep2" );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PaymentProtocol.Ev , "ev" );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PaymentProtocol.ValueMaster , "vm" );
      timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PaymentProtocol.v3cxml , "3CXml" );
    
      
      protocol2TimApi = new Dictionary<String, SOLVEFEN.TimApi.Constants.PaymentProtocol>();
      // String keys compare case-sensitively, so "3cxml" or "EP2" is not found.
      protocol2TimApi.Add("ep2" , SOLVEFEN.TimApi.Constants.PaymentProtocol.Ep2);
      protocol2TimApi.Add("ev" , SOLVEFEN.TimApi.Constants.PaymentProtocol.Ev);
      protocol2TimApi.Add("vm" , SOLVEFEN.TimApi.Constants.PaymentProtocol.ValueMaster);
      protocol2TimApi.Add("3CXml" , SOLVEFEN.TimApi.Constants.PaymentProtocol.v3cxml);
    }

    /**
     * Converts a TimXml protocol PaymentProtocol into a TimObjects PaymentProtocol.
     */
    public static SOLVEFEN.TimApi.Constants.PaymentProtocol convert(String value) {
      // Throws KeyNotFoundException for an unlisted string and ArgumentNullException for null.
      return protocol2TimApi[value];
    }

    /**
     * Converts a TimXml protocol PaymentProtocol into a TimObjects PaymentProtocol.
     * Returns Unknown in case the input value is unknown.
     */
    public static SOLVEFEN.TimApi.Constants.PaymentProtocol convertIfValid(String value) {
      // Only unlisted non-null strings give Unknown; null still throws ArgumentNullException from
      // ContainsKey.
      if (!protocol2TimApi.ContainsKey(value)) {
        return SOLVEFEN.TimApi.Constants.PaymentProtocol.Unknown;
      }

      return protocol2TimApi[value];
    }

    /**
     * Converts a TimObjects PaymentProtocol into a TimXml protocol PaymentProtocol.
     */
    public static String convert(SOLVEFEN.TimApi.Constants.PaymentProtocol value) {
      return timApi2Protocol[value];
    }
  }
}
