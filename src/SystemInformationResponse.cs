/*
 * Wraps a single NetworkInformation value that is set by the constructor and exposed through one
 * getter-only property.
 */
using System;
using System.Text;


namespace SOLVEFEN.TimApi {
  public class SystemInformationResponse {
    internal NetworkInformation m_networkInformation;
    
    public SystemInformationResponse(NetworkInformation networkInformation) {
      m_networkInformation = networkInformation;
    }

    public NetworkInformation NetworkInformation {
      get { return m_networkInformation; }
    }

    public override String ToString() {
      StringBuilder b = new StringBuilder();
      b.Append("SystemInformationResponse(");
      // A null value appends nothing, so the text is then "SystemInformationResponse()".
      b.Append(m_networkInformation);
      
      b.Append(')');

      return b.ToString();
    }
  }
}
