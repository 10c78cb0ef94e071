/*
 * Groups receipt items under one receipt type. The constructor copies the passed list, so later
 * changes to the caller's list do not show here.
 */
using System.Collections.Generic;
using System.Text;

namespace SOLVEFEN.TimApi
{
    public class ReceiptItems
    {
        private readonly SOLVEFEN.TimApi.Constants.ReceiptType receiptType;
        private readonly List<ReceiptItem> receiptItem;

        public ReceiptItems(SOLVEFEN.TimApi.Constants.ReceiptType receiptType, List<ReceiptItem> receiptItem)
        {
            this.receiptType = receiptType;
            // Only the list is copied; the ReceiptItem objects are shared. A null argument makes
            // the List constructor throw ArgumentNullException.
            this.receiptItem = new List<ReceiptItem>(receiptItem);
        }

        public SOLVEFEN.TimApi.Constants.ReceiptType ReceiptType
        {
            get
            {
                return receiptType;
            }
        }

        public List<ReceiptItem> ReceiptItem
        {
            get
            {
                // Returns the internal list itself, so callers can add or remove items on this
                // object.
                return receiptItem;
            }
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            result.Append("ReceiptItems");
            result.Append("(");

            result.Append("receiptType=");
            result.Append(receiptType);
            result.Append(" receiptItem=");
            // Appending the list calls List's own ToString, which gives its type name, so the
            // individual items do not appear.
            result.Append(receiptItem);

            result.Append(")");
            return result.ToString();
        }
    }
}
