/*
 * Bundles a terminal's hardware, payment and galtedex feature objects with its terminal id. All
 * four are fixed at construction and exposed read-only.
 */
using System.Text;

namespace SOLVEFEN.TimApi
{
	/// <summary>
	///  Representation of the supported features of a terminal.
	/// 
	/// @since 1.13.0
	/// </summary>
    public class Features
	{

	    private FeaturesHardware hardware = null;
	    private FeaturesPayment payment = null;
	    private FeaturesGaltedex galtedex = null;
	    private string terminalId = null;

	    /// <summary>
	    /// Any argument may be null; the matching getter then returns null and ToString skips that
	    /// part.
	    /// </summary>
	    public Features(FeaturesHardware hardware, FeaturesPayment payment, FeaturesGaltedex galtedex, string terminalId)
	    {
		    this.hardware = hardware;
		    this.payment = payment;
		    this.galtedex = galtedex;
		    this.terminalId = terminalId;
	    }

	    public FeaturesHardware Hardware 
	    {
		    get
		    {
			    return hardware;
		    }
	    }

	    public FeaturesPayment Payment 
	    {
		    get
		    {
			    return payment;
		    }
	    }

	    public FeaturesGaltedex Galtedex 
	    {
		    get
		    {
			    return galtedex;
		    }
	    }

	    public string TerminalId 
	    {
		    get
		    {
			    return terminalId;
		    }
	    }

		/// <summary>
		/// Each non-null feature part is appended through its own ToString. The terminal id is not
		/// part of the output, and with all parts null the result is "Features()".
		/// </summary>
		public override string ToString()
		{
			StringBuilder b = new StringBuilder();
			b.Append("Features");
			b.Append("(");
			if (hardware != null)
			{
				b.Append("hardware=");
				b.Append(hardware);
			}
			if (payment != null)
			{
				b.Append(" payment=");
				b.Append(payment);
			}
			if (galtedex != null)
			{
				b.Append(" galtedex=");
				b.Append(galtedex);
			}
			b.Append(")");
			return b.ToString();
		}
	}
}
