/*
 * Pairs a recipient with receipt text as an immutable value, both fixed at construction.
 */
using System.Text;

namespace SOLVEFEN.TimApi
{
	public class Receipt
	{
		private readonly SOLVEFEN.TimApi.Constants.Recipient recipient;
        private readonly string value;

		public Receipt( SOLVEFEN.TimApi.Constants.Recipient recipient, string value )
		{
			this.recipient = recipient;
            this.value = value;
        }

		public SOLVEFEN.TimApi.Constants.Recipient Recipient
		{
			get
			{
				return recipient;
			}
		}

		public string Value
		{
			get
			{
				return value;
			}
		}

		public override string ToString()
		{
			StringBuilder result = new StringBuilder();
			result.Append("Receipt");
			result.Append("(");

			result.Append("recipient=");
			result.Append(recipient);
			result.Append(" value='");
			// StringBuilder.Append with a null string appends nothing, so a null value prints as
			// value=''.
			result.Append(value);
			result.Append('\'');

			result.Append(")");
			return result.ToString();
		}
	}
}
