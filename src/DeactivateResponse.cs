/*
 * Holds what a deactivation returns, print data and a counter list, both stored by the constructor
 * and exposed read-only, with a ToString for diagnostics.
 */
using System;
using System.Text;


namespace SOLVEFEN.TimApi {
  public class DeactivateResponse {
    internal PrintData m_printData;
    internal CounterList m_counters;
    
    public DeactivateResponse(PrintData printData, CounterList counters) {
      m_printData = printData;
      m_counters = counters;
    }

    public PrintData PrintData {
      get { return m_printData; }
    }

    public CounterList Counters {
      get { return m_counters; }
    }

    public override String ToString() {
      StringBuilder b = new StringBuilder();
      b.Append("DeactivateResponse(");
      if (m_printData != null) {
        b.Append(m_printData.ToString());
      }

      // The counters are appended after a space only when present, so a response with print data
      // but null counters prints no trailing space before the closing parenthesis.
      if (m_counters != null) {
        b.Append(' ');
        b.Append(m_counters);
      }
      
      b.Append(')');

      return b.ToString();
    }
  }
}
