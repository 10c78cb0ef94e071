/*
 * Describes one transaction request: an amount, two separate tip amounts, transaction data,
 * merchant options, a user id, a basket, additional info keyed by number and an other amount.
 * TransactionData and MerchantOptions are created on first read, so those getters do not return
 * null, and the copy constructor gives the copy its own collections. AmountTip and TipAmount are
 * backed by different fields, m_AmountTip and tipAmount, so setting one leaves the other
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SOLVEFEN.TimApi
{
    public class TransactionRequest
    {
        /// <summary>
        /// These internal fields let code elsewhere in the assembly read and write the request
        /// directly, bypassing the lazy getters, so they may still be null there.
        /// </summary>
        internal Amount m_amount;
        internal Amount m_AmountTip;
        internal TransactionData m_transactionData;
        internal List<MerchantOption> m_merchantOptions;
        internal int m_usrId;

        public TransactionRequest()
        {

        }

        /**
         * 
         * @param request
         *            original object to be copied
         */
        public TransactionRequest(TransactionRequest request)
        {
            // The amounts and user id are assigned directly, and the transaction data goes through
            // its copy constructor. Merchant options, basket items and additional info go into new
            // collections, with each basket item copied by new BasketItem.
            this.m_usrId = request.m_usrId;
            this.m_amount = request.m_amount;
            this.m_AmountTip = request.m_AmountTip;
            this.m_transactionData = new TransactionData(request.m_transactionData);

            // A null option list in the source stays null here until the MerchantOptions getter
            // creates an empty one on first read.
            if (request.m_merchantOptions != null)
            {
                this.m_merchantOptions = new List<MerchantOption>();

                foreach (MerchantOption opt in request.m_merchantOptions)
                {
                    m_merchantOptions.Add(opt);
                }
            }

            this.tipAmount = request.tipAmount;
            this.basket = new List<BasketItem>();

            // The source basket must be non-null, because foreach over null throws
            // NullReferenceException; a request whose Basket was set to null cannot be copied.
            foreach (BasketItem bi in request.basket)
            {
                this.basket.Add(new BasketItem(bi));
            }

            // A null source additionalInfo leaves this copy's default empty dictionary in place
            // rather than null.
            if (request.additionalInfo != null)
            {
                this.additionalInfo = new Dictionary<long, string>(request.additionalInfo);
            }
            this.amountOther = request.amountOther;
        }

        /**
         * amount
         * 
         * @return {Amount amount}
         */
        public Amount Amount
        {
            get { return m_amount; }
            set { m_amount = value; }
        }

        /**
         * tipAmount
         * 
         * @return {Amount amountTip}
         */
        public Amount AmountTip
        {
            get { return m_AmountTip; }
            set { m_AmountTip = value; }
        }

        /**
        * transactionData
        * 
        * @return {TransactionData transactionData}
        */
        public TransactionData TransactionData
        {
            get
            {
                // The check runs on every read, so even after TransactionData is set to null, the
                // next read returns a fresh empty instance.
                if (m_transactionData == null)
                {
                    m_transactionData = new TransactionData();
                }

                return m_transactionData;
            }
            set { m_transactionData = value; }
        }

        /**
         * merchantOptions
         * 
         * @return {List<MerchantOption> merchantOptions}
         */
        public List<MerchantOption> MerchantOptions
        {
            get
            {
                // Uses the same lazy pattern: a null list is replaced by an empty one on read, so
                // callers can add options without a null check.
                if (m_merchantOptions == null)
                {
                    m_merchantOptions = new List<MerchantOption>();
                }

                return m_merchantOptions;
            }
            set { m_merchantOptions = value; }
        }

        /**
         * userId
         * 
         * @return {int usrId}
         */
        public int UserId
        {
            get { return m_usrId; }
            set { m_usrId = value; }
        }

        private Amount tipAmount;

        private Amount amountOther;

        private Dictionary<long, string> additionalInfo = new Dictionary<long, string>();

        private List<BasketItem> basket = new List<BasketItem>();

        /**
         * additionalInfo
         * 
         * @return {Map<Long,String> additionalInfo}
         */
        public Dictionary<long, string> AdditionalInfo
        {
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

        /**
         * tipAmount
         * 
         * @return {Amount tipAmount}
         */
        public Amount TipAmount
        {
            get { return tipAmount; }
            set { tipAmount = value; }
        }

        /**
         * amountOther
         * 
         * @return {Amount amountOther}
         */
        public Amount AmountOther
        {
            get { return amountOther; }
            set { amountOther = value; }
        }

        /// <summary>
        /// Writes the user id right after "usrId" with no separator, e.g. "usrId7", and puts a
        /// space before the amount and transaction data only when they are non-null. Merchant
        /// options appear only when the list has entries; the basket, additional info, tipAmount
        /// and amountOther are not printed.
        /// </summary>
        public override string ToString()
        {
            StringBuilder oBuff = new StringBuilder();

            oBuff.Append("TransactionRequest(");

            oBuff.Append("usrId");
            oBuff.Append(m_usrId);

            if (m_amount != null)
            {
                oBuff.Append(" ");
            }
            oBuff.Append(m_amount);

            if (m_AmountTip != null)
            {
                oBuff.Append(" amountTip=");
                oBuff.Append(m_AmountTip);
            }

            if (m_transactionData != null)
            {
                oBuff.Append(" ");
            }
            oBuff.Append(m_transactionData);

            if (m_merchantOptions != null && m_merchantOptions.Count > 0)
            {
                oBuff.Append(" ");
                oBuff.Append(m_merchantOptions);
            }

            return oBuff.ToString();
        }
    }
}
