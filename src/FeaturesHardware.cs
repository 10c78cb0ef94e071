/*
 * Records seven yes/no hardware capabilities of a terminal, set once through the constructor and
 * read back through the has... and canSet... methods. There are no setters, so an instance never
 * changes after creation.
 */
using System.Text;

namespace SOLVEFEN.TimApi
{
	/// <summary>
	/// Hardware features of the terminal.
	/// @since 1.16.0
	/// </summary>
    public class FeaturesHardware
	{

	    /// <summary>
	    /// These false initialisers are always overwritten, because the constructor is the only way
	    /// to create an instance.
	    /// </summary>
	    private bool cardholderDisplay = false;
	    private bool merchantDisplay = false;
	    private bool printer = false;
	    private bool displayBrightness = false;
	    private bool displayContrast = false;
	    private bool alertTones = false;
	    private bool keypadTones = false;

	    /// <summary>
	    /// Arguments map one to one onto fields in the order listed, so callers must pass them in
	    /// exactly this order. Since all are bool, a swapped pair still compiles.
	    /// </summary>
	    public FeaturesHardware(bool cardholderDisplay, bool merchantDisplay, bool printer, bool displayBrightness, bool displayContrast, bool alertTones, bool keypadTones)
	    {
		    this.cardholderDisplay = cardholderDisplay;
		    this.merchantDisplay = merchantDisplay;
		    this.printer = printer;
		    this.displayBrightness = displayBrightness;
		    this.displayContrast = displayContrast;
		    this.alertTones = alertTones;
		    this.keypadTones = keypadTones;
	    }

	    public bool hasCardholderDisplay()
	    {
		    return cardholderDisplay;
	    }

	    public bool hasMerchantDisplay()
	    {
		    return merchantDisplay;
	    }

	    public bool hasPrinter()
	    {
		    return printer;
	    }

	    public bool canSetDisplayBrightness()
	    {
		    return displayBrightness;
	    }

	    public bool canSetDisplayContrast()
	    {
		    return displayContrast;
	    }

	    public bool canSetAlertTones()
	    {
		    return alertTones;
	    }
	    public bool canSetKeypadTones()
	    {
		    return keypadTones;
	    }

		/// <summary>
		/// Writes all seven flags every time as name=True or name=False pairs, because appending a
		/// bool gives True or False.
		/// </summary>
		public override string ToString()
		{
			StringBuilder b = new StringBuilder();
			b.Append("FeaturesHardware");
			b.Append("(");
			b.Append("cardholderDisplay=");
			b.Append(cardholderDisplay);
			b.Append(" merchantDisplay=");
			b.Append(merchantDisplay);
			b.Append(" printer=");
			b.Append(printer);
			b.Append(" displayBrightness=");
			b.Append(displayBrightness);
			b.Append(" displayContrast=");
			b.Append(displayContrast);
			b.Append(" alertTones=");
			b.Append(alertTones);
			b.Append(" keypadTones=");
			b.Append(keypadTones);
			b.Append(")");
			return b.ToString();
		}
	}
}
