/*
 * An immutable receipt line holding its item type, recipient and text, all set once in the
 * constructor.
 */
using System.Text;

namespace SOLVEFEN.TimApi
{
	public class ReceiptItem
	{
		private readonly SOLVEFEN.TimApi.Constants.ReceiptItemType receiptItemType;
		private readonly SOLVEFEN.TimApi.Constants.Recipient recipient;
		private readonly string value;

		public ReceiptItem( SOLVEFEN.TimApi.Constants.ReceiptItemType receiptItemType, SOLVEFEN.TimApi.Constants.Recipient recipient, string value )
		{
			this.receiptItemType = receiptItemType;
			this.recipient = recipient;
            this.value = value;
        }

		public SOLVEFEN.TimApi.Constants.ReceiptItemType ReceiptItemType
		{
			get
			{
				return receiptItemType;
			}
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

		/// <summary>
		/// Renders ReceiptItem(receiptItemType=… value='…'). The recipient is not part of this
		/// text, and a null value prints as ''.
		/// </summary>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder();
			result.Append("ReceiptItem");
			result.Append("(");

			result.Append("receiptItemType=");
			result.Append(receiptItemType);
			result.Append(" value='");
			result.Append(value);
			result.Append('\'');

			result.Append(")");
			return result.ToString();
		}
	}
}
