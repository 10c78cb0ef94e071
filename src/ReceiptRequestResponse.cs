/*
 * Holds print data and a HasMoreReceipts flag, both fixed by the constructor and read through
 * getter-only properties, with a ToString that writes both.
 */
using System;
using System.Text;


namespace SOLVEFEN.TimApi {
  public class ReceiptRequestResponse {
    internal PrintData m_printData;
    internal Boolean m_hasMoreReceipts;
    
    public ReceiptRequestResponse(PrintData printData, Boolean hasMoreReceipts) {
      m_printData = printData;
      m_hasMoreReceipts = hasMoreReceipts;
    }

    public PrintData PrintData {
      get { return m_printData; }
    }

    public Boolean HasMoreReceipts {
      get { return m_hasMoreReceipts; }
    }

    public override String ToString() {
      StringBuilder b = new StringBuilder();
      b.Append("ReceiptRequestResponse(");
      // There is no null check here: a null PrintData appends nothing, and the Boolean prints as
      // True or False, giving for example "ReceiptRequestResponse( hasMoreReceipts=False)".
      b.Append(m_printData);
      b.Append(" hasMoreReceipts=");
      b.Append(m_hasMoreReceipts);
      
      b.Append(')');

      return b.ToString();
    }
  }
}
