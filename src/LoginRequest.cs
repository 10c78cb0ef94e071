/*
 * Collects the settings for a login: PosId, print options, IntegratorId and manufacturer flags,
 * each a plain get/set property over its own field with no validation. Until they are set, the
 * strings and the list are null and the flags are 0.
 */
using System;
using SOLVEFEN.TimApi;
using SOLVEFEN.TimApi.Constants;
using System.Collections.Generic;
using System.Text;

namespace SOLVEFEN.TimApi
{
  public class LoginRequest
  {
    private String posId;
private List<PrintOption> printOptions;
private String integratorId;
private Int32  manufacturerFlags;
    
    

  
           

    public String PosId
    {
      get { return posId; }
      set { this.posId = value; }
    }

    public List<PrintOption> PrintOptions
    {
      get { return printOptions; }
      set { this.printOptions = value; }
    }

    public String IntegratorId
    {
      get { return integratorId; }
      set { this.integratorId = value; }
    }

    public Int32  ManufacturerFlags
    {
      get { return manufacturerFlags; }
      set { this.manufacturerFlags = value; }
    }

    public override string ToString() {
      StringBuilder b = new StringBuilder();
      b.Append("LoginRequest(");
      
        // Both string ids are omitted when null or empty, while printOptions and manufacturerFlags
        // are always written; with nothing set the text is "LoginRequest( printOptions=
        // manufacturerFlags=0)".
        if (!string.IsNullOrEmpty(posId)) {
          b.Append("posId=");
          b.Append(posId);
        }
      b.Append(" printOptions=");
      b.Append(printOptions);
        if (!string.IsNullOrEmpty(integratorId)) {
          b.Append(" integratorId=");
          b.Append(integratorId);
        }
      b.Append(" manufacturerFlags=");
      b.Append(manufacturerFlags);
      
      
      b.Append(')');

      return b.ToString();
    }
  }
}
