/*
 * An exception carrying a ResultCode plus an optional error message, native error, PpInfo, extra
 * key/value details and print data. The short constructor uses the result code's name as Message
 * and leaves everything else null except an empty details map. The full constructor stores each
 * argument as given, and its errorMessage also becomes Message.
 */
using System;
using System.Collections.Generic;
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi {
  public class TimException : Exception {
    internal ResultCode m_resultCode;
    internal String m_errorMessage;
    internal NativeError m_nativeError;
    internal PpInfo ppInfo;
    internal Dictionary<String, String> additionalErrorInfo;
    internal PrintData printData;
    

    /// <summary>
    /// AdditionalErrorInfo starts as an empty dictionary here, so after this constructor it can be
    /// read without a null check. ErrorMessage stays null even though Message holds the code's
    /// name.
    /// </summary>
    public TimException(ResultCode resultCode) : base(resultCode.ToString()) {
      m_resultCode = resultCode;
      m_errorMessage = null;
      m_nativeError = null;
      ppInfo = null;
      additionalErrorInfo = new Dictionary<String, String>();
      printData = null;
    }
    

    /// <summary>
    /// No defaults are applied here: a null additionalErrorInfo stays null, and a null errorMessage
    /// lets Exception supply its own default Message.
    /// </summary>
    public TimException(ResultCode resultCode, String errorMessage, NativeError nativeError, PpInfo ppInfo, Dictionary<String, String> additionalErrorInfo, PrintData printData) : base(errorMessage) {
      m_resultCode = resultCode;
      m_errorMessage = errorMessage;
      m_nativeError = nativeError;
      this.ppInfo = ppInfo;
      this.additionalErrorInfo = additionalErrorInfo;
      this.printData = printData;
    }

    public ResultCode ResultCode {
      get { return m_resultCode; }
    }

    public String ErrorMessage {
      get { return m_errorMessage; }
    }

    public NativeError NativeError {
      get { return m_nativeError; }
    }

    public PpInfo PpInfo {
      get { return ppInfo; }
    }

    public Dictionary<String, String> AdditionalErrorInfo {
      get { return additionalErrorInfo; }
    }

    public PrintData PrintData {
      get { return printData; }
    }
  }
}
