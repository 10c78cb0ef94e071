/*
 * Holds receipt texts and receipt items. The constructor derives merchant and cardholder receipt
 * strings from each Receipt's recipient. The public properties and the internal get methods return
 * the same stored list references.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SOLVEFEN.TimApi.Constants;
using System.Xml.Serialization;

namespace SOLVEFEN.TimApi
{
    /// <summary>
    /// Class GalteDexPrintData
    /// </summary>
    public class PrintData
    {
        private List<Receipt> receipts;
        private List<ReceiptItems> receiptItems;
        
        protected string m_merchantReceipt;
        protected string m_cardholderReceipt;

        /// <summary>
        /// class constructor
        /// </summary>
        public PrintData(List<Receipt> receipts, List<ReceiptItems> receiptItems)
        {
            this.receipts = receipts;
            this.receiptItems = receiptItems;

            // Later receipts overwrite earlier ones. For example, a Merchant "A" followed by a
            // Both "B" leaves both strings as "B". Any other recipient value sets nothing, so an
            // unmatched field stays null. A null receipts list throws NullReferenceException here.
            foreach (Receipt r in receipts)
            {
                if (r.Recipient == Recipient.Merchant)
                {
                    this.m_merchantReceipt = r.Value;
                }
                else if (r.Recipient == Recipient.Cardholder)
                {
                    this.m_cardholderReceipt = r.Value;
                }
                else if (r.Recipient == Recipient.Both)
                {
                    this.m_merchantReceipt = r.Value;
                    this.m_cardholderReceipt = r.Value;
                }
            }
        }

        public List<Receipt> Receipts 
        {
            get
            {
                return this.receipts;
            }
        }

        internal List<Receipt> getReceipts()
        {
            return this.receipts;
        }

        public List<ReceiptItems> ReceiptItems
        {
            get
            {
                return this.receiptItems;
            }
        }

        internal List<ReceiptItems> getReceiptItems()
        {
            return this.receiptItems;
        }

        public string MerchantReceipt
        {
            get
            {
                return this.m_merchantReceipt;
            }
        }

        public string CardholderReceipt
        {
            get
            {
                return this.m_cardholderReceipt;
            }
        }

        /// <summary>
        /// method ToString
        /// </summary>
        public override String ToString()
        {
            // Both lists print as their type names, so the receipt text itself does not appear.
            StringBuilder sb = new StringBuilder();
            sb.Append("PrintData");
            sb.Append("(");
            sb.Append("receipts=");
            sb.Append(this.receipts);
            sb.Append(" receiptItems=");
            sb.Append(this.receiptItems);
            sb.Append(")");
            return sb.ToString();
        }
    }
}
