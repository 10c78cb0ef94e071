/*
 * Carries the result of a transaction: its type, amount, amount due, DCC amount, saldo, tip,
 * transaction information, DCC disclaimer, card data, print data, additional info and basket. The
 * constructor sets all twelve values. Most are read-only through getters, while AdditionalInfo and
 * Basket also have setters. ToString builds a labelled one-line summary for logging.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SOLVEFEN.TimApi
{
    public class TransactionResponse
    {
        /// <summary>
        /// These internal fields give code in the same assembly write access despite the read-only
        /// public getters.
        /// </summary>
        internal Constants.TransactionType m_transactionType;
        internal Amount m_amount;
        internal Amount m_amountDue;
        internal AmountDcc m_amountDcc;
        internal Amount m_amountSaldo;
        internal Amount m_amountTip;
        internal TransactionInformation m_transactionInformation;
        internal string m_dccDisclaimer;
        internal CardData m_cardData;
        internal PrintData m_printData;

        public TransactionResponse(Constants.TransactionType transactionType,
                            Amount amount,
                            Amount amountDue,
                            AmountDcc amountDcc,
                            Amount amountSaldo,
                            TransactionInformation transactionInformation,
                            string dccDisclaimer,
                            CardData cardData,
                            PrintData printData,
                            Amount tipAmount,
                            Dictionary<long, string> additionalInfo,
                            List<BasketItem> basket)
        {
            m_transactionType = transactionType;
            m_amount = amount;
            m_amountDue = amountDue;
            m_amountDcc = amountDcc;
            m_amountSaldo = amountSaldo;
            m_transactionInformation = transactionInformation;
            m_dccDisclaimer = dccDisclaimer;
            m_cardData = cardData;
            m_printData = printData;
            m_amountTip = tipAmount;

            // A null additionalInfo keeps the field's default empty dictionary. Otherwise a new
            // dictionary holds the given entries, so later edits to the caller's map do not reach
            // this response.
            if (additionalInfo != null)
            {
                this.additionalInfo = new Dictionary<long, string>(additionalInfo);
            }

            // The basket is always a new list, empty when null is passed, with each item copied
            // through the BasketItem copy constructor.
            this.basket = new List<BasketItem>();

            if (basket != null)
            {
                foreach (BasketItem bi in basket)
                {
                    this.basket.Add(new BasketItem(bi));
                }
            }
        }

        /// <summary>
        /// Each label is added only when its value is non-null, and Append of a null object writes
        /// nothing, so absent values disappear from the text. The tip amount is written at two
        /// places, after the amount and again after the print data. additionalInfo and basket print
        /// through their ToString, which for Dictionary and List gives the type name rather than
        /// the entries.
        /// </summary>
        public override string ToString()
        {
            StringBuilder oBuff = new StringBuilder();

            oBuff.Append("TransactionResponse(");
            oBuff.Append("transactionType=");
            oBuff.Append(m_transactionType);

            if (m_amount != null)
            {
                oBuff.Append(" amount=");
            }
            oBuff.Append(m_amount);

            if (m_amountTip != null)
            {
                oBuff.Append(" tipAmount=");
            }
            oBuff.Append(m_amountTip);

            if (m_amountDue != null)
            {
                oBuff.Append(" amountDue=");
                oBuff.Append(m_amountDue);
            }

            if (m_amountDcc != null)
            {
                oBuff.Append(" amountDcc=");
            }
            oBuff.Append(m_amountDcc);

            if (m_amountSaldo != null)
            {
                oBuff.Append(" amountSaldo=");
            }
            oBuff.Append(m_amountSaldo);

            if (m_transactionInformation != null)
            {
                oBuff.Append(" transactionInformation=");
            }
            oBuff.Append(m_transactionInformation);

            if (m_dccDisclaimer != null)
            {
                oBuff.Append(" dccDisclaimer=");
            }
            oBuff.Append(m_dccDisclaimer);

            if (m_cardData != null)
            {
                oBuff.Append(" cardData=");
            }
            oBuff.Append(m_cardData);

            if (m_printData != null)
            {
                oBuff.Append(" printData=");
            }
            oBuff.Append(m_printData);

            if (m_amountTip != null)
            {
                oBuff.Append(" tipAmount=");
            }
            oBuff.Append(m_amountTip);

            // additionalInfo and basket are non-null after construction, so these labels print
            // unless a setter has assigned null.
            if (additionalInfo != null)
            {
                oBuff.Append(" additionalInfo=");
            }
            oBuff.Append(additionalInfo);

            if (basket != null)
            {
                oBuff.Append(" basket=");
            }
            oBuff.Append(basket);

            oBuff.Append(")");
            return oBuff.ToString();
        }

        public Constants.TransactionType TransactionType
        {
            get { return m_transactionType; }
        }

        public Amount Amount
        {
            get { return m_amount; }
        }

        public Amount AmountDue
        {
            get { return m_amountDue; }
        }

        public AmountDcc AmountDcc
        {
            get { return m_amountDcc; }
        }

        public Amount AmountSaldo
        {
            get { return m_amountSaldo; }
        }

        public Amount AmountTip
        {
            get { return m_amountTip; }
        }

        public TransactionInformation TransactionInformation
        {
            get { return m_transactionInformation; }
        }

        public string DccDisclaimer
        {
            get { return m_dccDisclaimer; }
        }

        public CardData CardData
        {
            get { return m_cardData; }
        }

        public PrintData PrintData
        {
            get { return m_printData; }
        }

        /// <summary>
        /// Both collections start empty, so a response has non-null collections unless a setter
        /// later assigns null.
        /// </summary>
        private Dictionary<long, string> additionalInfo = new Dictionary<long, string>();

        private List<BasketItem> basket = new List<BasketItem>();

        /**
         * additionalInfo
         * 
         * @return {Map<Long,String> additionalInfo}
         */
        public Dictionary<long, string> AdditionalInfo
        {
            // Returns and replaces the live dictionary, making no copy on either path, unlike the
            // constructor.
            get { return additionalInfo; }
            set { additionalInfo = value; }
        }

        /**
         * basket
         * 
         * @return {List<BasketItem> basket}
         */
        public List<BasketItem> Basket
        {
            get { return basket; }
            set { basket = value; }
        }
    }
}
