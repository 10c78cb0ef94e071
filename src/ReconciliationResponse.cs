/*
 * Holds a reconciliation result, a counter list and print data, both set by the constructor and
 * exposed through getter-only properties.
 */
using System;
using System.Text;


namespace SOLVEFEN.TimApi {
  public class ReconciliationResponse {
    internal CounterList m_counters;
    internal PrintData m_printData;
    
    public ReconciliationResponse(CounterList counters, PrintData printData) {
      m_counters = counters;
      m_printData = printData;
    }

    public CounterList Counters {
      get { return m_counters; }
    }

    public PrintData PrintData {
      get { return m_printData; }
    }

    public override String ToString() {
      StringBuilder b = new StringBuilder();
      b.Append("ReconciliationResponse(");
      // Print data and counters are appended back to back, with no label or separator, and a null
      // part adds nothing.
      b.Append(m_printData);
      b.Append(m_counters);
      
      b.Append(')');

      return b.ToString();
    }
  }
}
