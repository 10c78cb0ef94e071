/*
 * Records eight yes/no payment capabilities. Three are general (DCC, declined receipts, partial
 * approval) and five belong to ep2, led by an availability flag. All are fixed by the constructor
 * and read through the can... and is... methods.
 */
using System.Text;

namespace SOLVEFEN.TimApi
{
	/// <summary>
	///  Payment features supported by the terminal.
	/// @since 1.16.0
	/// </summary>
    public class FeaturesPayment
	{

	    private bool dcc = false;
	    private bool declinedReceipts = false;
	    private bool partialApproval = false;
	    private bool ep2Available = false;
	    private bool ep2Dcc = false;
	    private bool ep2DeclinedReceipts = false;
	    private bool ep2MultiAccountSelection = false;
	    private bool ep2MultiContractSelection = false;

	    /// <summary>
	    /// All eight parameters are bool and are stored by position, so the argument order must
	    /// follow the field order exactly; the compiler cannot catch a swap. The ep2 flags are
	    /// stored independently of ep2Available, so canEp2Dcc can return true while isEp2Available
	    /// returns false.
	    /// </summary>
	    public FeaturesPayment(bool dcc, bool declinedReceipts, bool partialApproval, bool ep2Available, bool ep2Dcc, bool ep2DeclinedReceipts, bool ep2MultiAccountSelection, bool ep2MultiContractSelection)
	    {
		    this.dcc = dcc;
		    this.declinedReceipts = declinedReceipts;
		    this.partialApproval = partialApproval;
		    this.ep2Available = ep2Available;
		    this.ep2Dcc = ep2Dcc;
		    this.ep2DeclinedReceipts = ep2DeclinedReceipts;
		    this.ep2MultiAccountSelection = ep2MultiAccountSelection;
		    this.ep2MultiContractSelection = ep2MultiContractSelection;
	    }

	    public bool canDcc()
	    {
		    return dcc;
	    }

	    public bool canDeclinedReceipts()
	    {
		    return declinedReceipts;
	    }

	    public bool canPartialApproval()
	    {
		    return partialApproval;
	    }

	    public bool isEp2Available()
	    {
		    return ep2Available;
	    }

	    public bool canEp2Dcc()
	    {
		    return ep2Dcc;
	    }

	    public bool canEp2DeclinedReceipts()
	    {
		    return ep2DeclinedReceipts;
	    }

	    public bool canEp2MultiAccountSelection()
	    {
		    return ep2MultiAccountSelection;
	    }

	    public bool canEp2MultiContractSelection()
	    {
		    return ep2MultiContractSelection;
	    }

		/// <summary>
		/// Always lists every flag as True or False, in the same order as the constructor
		/// parameters.
		/// </summary>
		public override string ToString()
		{
			StringBuilder b = new StringBuilder();
			b.Append("FeaturesPayment");
			b.Append("(");
			b.Append("dcc=");
			b.Append(dcc);
			b.Append(" declinedReceipts=");
			b.Append(declinedReceipts);
			b.Append(" partialApproval=");
			b.Append(partialApproval);
			b.Append(" ep2Available=");
			b.Append(ep2Available);
			b.Append(" ep2Dcc=");
			b.Append(ep2Dcc);
			b.Append(" ep2DeclinedReceipts=");
			b.Append(ep2DeclinedReceipts);
			b.Append(" ep2MultiAccountSelection=");
			b.Append(ep2MultiAccountSelection);
			b.Append(" ep2MultiContractSelection=");
			b.Append(ep2MultiContractSelection);
			b.Append(")");
			return b.ToString();
		}
	}
}
