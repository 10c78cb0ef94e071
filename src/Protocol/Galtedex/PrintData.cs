/*
 * Groups receipts and receipt item lists under one galtedex:PrintData element. The XML constructor
 * reads every Receipt child and then every ReceiptItems child, and toXmlNode writes them back in
 * that same order. As a result, receipts precede item lists in the output whatever their order in
 * the input.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /**
     * PrintData
     * 
     * Tag name: galtedex:PrintData
     * 
     * Used by:
     *     Response_BalanceInquiry
     *  
     *  Data Types:
     *  
     *      galtedex:Receipt (multiple)
     *      galtedex:ReceiptItems (multiple)
     * 
     */


    public class PrintData : Container
    {
        private List<Receipt> m_Receipt = new List<Receipt>();
        private List<ReceiptItems> m_ReceiptItems = new List<ReceiptItems>();

        public PrintData()
        {
        }

        /// <summary>
        /// Deep copy: each receipt and item list is copied, so edits to the copy do not reach the
        /// source.
        /// </summary>
        public PrintData(PrintData value) : base(value)
        {
            foreach (Receipt receipt in value.m_Receipt)
                m_Receipt.Add(new Receipt(receipt));
            foreach (ReceiptItems receiptItems in value.m_ReceiptItems)
                m_ReceiptItems.Add(new ReceiptItems(receiptItems));
        }

        /// <summary>
        /// The two loops gather children by tag, so any interleaving of Receipt and ReceiptItems in
        /// the source is not kept.
        /// </summary>
        public PrintData(XmlNode node)
        {
            foreach (XmlNode subnode in xmlGetChildren(node, "galtedex:Receipt"))
                m_Receipt.Add(new Receipt(subnode));

            foreach (XmlNode subnode in xmlGetChildren(node, "galtedex:ReceiptItems"))
                m_ReceiptItems.Add(new ReceiptItems(subnode));
        }

        /// <summary>
        /// Read-only properties return the live lists; callers fill them directly.
        /// </summary>
        public List<Receipt> Receipt
        {
            get { return m_Receipt; }
        }

        public List<ReceiptItems> ReceiptItems
        {
            get { return m_ReceiptItems; }
        }

        /// <summary>
        /// An instance with both lists empty still produces a bare PrintData element.
        /// </summary>
        public override XmlNode toXmlNode()

        {
            XmlNode node = new XmlNode("galtedex:PrintData");

            foreach (Receipt receipt in m_Receipt)
                xmlAddChild(node, "galtedex:Receipt", receipt);
            foreach (ReceiptItems receiptItems in m_ReceiptItems)
                xmlAddChild(node, "galtedex:ReceiptItems", receiptItems);
            return node;
        }
    }
}
