/*
 * Holds the outcome of an activation: print data and a sequence counter, both set by the
 * constructor and read back through getter-only properties, with ToString producing a text for
 * logging.
 */
using System;
using System.Text;


namespace SOLVEFEN.TimApi {
  public class ActivateResponse {
    /// <summary>
    /// Internal rather than private, so other code in the same assembly can still change these
    /// fields after construction.
    /// </summary>
    internal PrintData m_printData;
    internal Int32  m_actSeqCounter;
    
    public ActivateResponse(PrintData printData, Int32  actSeqCounter) {
      m_printData = printData;
      m_actSeqCounter = actSeqCounter;
    }

    public PrintData PrintData {
      get { return m_printData; }
    }

    public Int32 ActSeqCounter {
      get { return m_actSeqCounter; }
    }

    public override String ToString() {
      StringBuilder b = new StringBuilder();
      b.Append("ActivateResponse(");
      // A null PrintData is skipped, so the text then reads like "ActivateResponse(
      // actSeqCounter=5)".
      if (m_printData != null) {
        b.Append(m_printData.ToString());
      }
      b.Append(" actSeqCounter=");
      b.Append(m_actSeqCounter);
      
      b.Append(')');

      return b.ToString();
    }
  }
}
