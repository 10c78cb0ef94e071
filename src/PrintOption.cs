/*
 * Describes print settings per receipt recipient. PrintOptionList holds one PrintOption for the
 * merchant and one for the cardholder, each carrying a format, a width and a list of flags. The
 * list's constructor creates both options with defaults, and either can then be edited or replaced
 * through the properties.
 */
using System.Collections.Generic;
using System.Text;
using SOLVEFEN.TimApi.Constants;

/// <summary>
/// PrintOptions specify the print format for individual TIM APIs. Feel free to omit parts of this class or the
/// whole class if you do not need this for you requests.
/// @since 1.11
/// </summary>
namespace SOLVEFEN.TimApi
{
    public class PrintOptionList
    {
        private PrintOption m_merchant;
        private PrintOption m_cardholder;

        public PrintOption Merchant
        {
            get { return m_merchant; }
            set { m_merchant = value; }
        }

        public PrintOption Cardholder
        {
            get { return m_cardholder; }
            set { m_cardholder = value; }
        }

        /// <summary>
        /// Creates fresh options for both recipients so neither property starts null. A caller may
        /// still set either one to null afterward, and ToString then omits it.
        /// </summary>
        public PrintOptionList()
		{
            m_merchant = new PrintOption(Recipient.Merchant);
            m_cardholder = new PrintOption(Recipient.Cardholder);
		}

        public override string ToString()
        {
            StringBuilder b = new StringBuilder("PrintOptionList(");
            if (m_merchant != null)
            {
                b.Append("merchant=");
                b.Append(m_merchant);
            }
            if (m_cardholder != null)
            {
                b.Append(" cardholder=");
                b.Append(m_cardholder);
            }
            b.Append(")");
            return b.ToString();
        }
    }

	/// <summary>
	/// Defaults are Normal format, width 40 and an empty flag list, and PrintWidth is not
	/// range-checked. The recipient is fixed by the constructor and has no property, so it is only
	/// visible through ToString.
	/// </summary>
	public class PrintOption
	{
        private PrintFormat m_printFormat = PrintFormat.Normal;
        private int m_printWidth = 40;
		private List<PrintFlag> m_printFlags = new List<PrintFlag>();
        private Recipient m_recipient;

        public PrintFormat PrintFormat
        {
            get { return m_printFormat; }
            set { m_printFormat = value; }
        }

        public int PrintWidth
        {
            get { return m_printWidth; }
            set { m_printWidth = value; }
        }

        /// <summary>
        /// Returns the live list, so flags added through it change this option directly.
        /// </summary>
        public List<PrintFlag> PrintFlags
        {
            get { return m_printFlags; }
            set { m_printFlags = value; }
        }

        public PrintOption(Recipient recipient)
        {
            m_recipient = recipient;
        }

        /// <summary>
        /// All four values are always written. The flag list is appended through the list object's
        /// own ToString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder b = new StringBuilder("PrintOption(");
            b.Append("recipient=");
            b.Append(m_recipient);
            b.Append(" printFormat=");
            b.Append(m_printFormat);
            b.Append(" printWidth=");
            b.Append(m_printWidth);
            b.Append(" printFlags=");
            b.Append(m_printFlags);
            b.Append(")");
            return b.ToString();
        }
    }

}
