/*
 * Models a nested counter report. A CounterList holds a counter type, a sequence counter and its
 * Counters. Each Counter describes one brand, payment protocol and acquirer, with its counts and a
 * list of Totals. Each Total has a count and an amount sum, broken down into TrxDetail entries per
 * transaction type and DCC flag. Constructors store the passed lists by reference, replacing the
 * initial empty lists, and ClearChilds empties a list in place.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SOLVEFEN.TimApi.Constants;
using System.Xml.Serialization;

namespace SOLVEFEN.TimApi
{
    /// <summary>
    /// Class GalteDexCounterList
    /// </summary>
    public class CounterList
    {
        internal CounterType m_counterType;
        internal int m_seqCounter;
        internal List<Counter> childNodes = new List<Counter>();
        /// <summary>
        /// The constructor never sets the currency, so Currency returns "CHF" unless assembly code
        /// writes this field.
        /// </summary>
        internal String m_currency = "CHF";

        /// <summary>
        /// Empties the shared list in place, so a list obtained from Counters is emptied too. If
        /// the constructor received null, this call throws NullReferenceException.
        /// </summary>
        internal void ClearChilds()
        {
            childNodes.Clear();
        }

        /// <summary>
        /// class constructor
        /// </summary>
        public CounterList(CounterType counterType, int seqCounter, List<Counter> counters)
        {
            // A null counters argument makes Counters return null.
            this.m_counterType = counterType;
            this.m_seqCounter = seqCounter;
            this.childNodes = counters;
        }

        public CounterType CounterType
        {
            get
            {
                return this.m_counterType;
            }
        }

        public int SeqCounter
        {
            get
            {
                return this.m_seqCounter;
            }
        }

        public string Currency
        {
            get
            {
                return this.m_currency;
            }
        }

        public List<Counter> Counters
        {
            get
            {
                return childNodes;
            }
        }

        /// <summary>
        /// method ToString
        /// </summary>
        public override String ToString()
        {
            // Appending the list prints its type name, not the Counter entries.
            StringBuilder sb = new StringBuilder("CounterList(");
            sb.Append("counterType=");
            sb.Append(this.m_counterType);
            sb.Append(" seqCounter=");
            sb.Append(this.m_seqCounter);
            sb.Append(" counters=");
            sb.Append(this.childNodes);
            sb.Append(")");
            return sb.ToString();
        }

    }

    /// <summary>
    /// Class GalteDexCounter
    /// </summary>
    public class Counter
    {
        /// <summary>
        /// The empty-string default is overwritten by the constructor argument, which may be null.
        /// </summary>
        internal string m_brandName = "";
        internal PaymentProtocol m_paymentProtocol;
        internal int m_acqId;
        internal int m_count;
        /// <summary>
        /// The overall, DCC and foreign counts are independent values, and no relation between them
        /// is checked.
        /// </summary>
        internal int m_countDcc;
        internal int m_countForeign;

        internal List<Total> childNodes = new List<Total>();

        internal void ClearChilds()
        {
            childNodes.Clear();
        }

        public string BrandName
        {
            get
            {
                return m_brandName;
            }
        }

        public PaymentProtocol PaymentProtocol
        {
            get
            {
                return this.m_paymentProtocol;
            }
        }

        public int AcqId
        {
            get
            {
                return this.m_acqId;
            }
        }

        public int Count
        {
            get
            {
                return this.m_count;
            }
        }

        public int CountDcc
        {
            get
            {
                return this.m_countDcc;
            }
        }

        public int CountForeign
        {
            get
            {
                return this.m_countForeign;
            }
        }

        public List<Total> Totals
        {
            get
            {
                return childNodes;
            }
        }

        /// <summary>
        /// class constructor
        /// </summary>
        public Counter(string brandName, PaymentProtocol paymentProtocol, int acqId, int count, int countDcc, int countForeign, List<Total> totals)
        {
            // The totals list is stored by reference and may be null; ToString checks for null
            // before walking it.
            this.m_brandName = brandName;
            this.m_paymentProtocol = paymentProtocol;
            this.m_acqId = acqId;
            this.m_count = count;
            this.m_countDcc = countDcc;
            this.m_countForeign = countForeign;
            this.childNodes = totals;
        }

        /// <summary>
        /// method ToString
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Counter(");
            // A null brand name skips both label and value, because appending null adds nothing.
            // Each Total's text then follows countForeign directly, with no separator.
            if (m_brandName != null) { sb.Append("brandName="); }
            sb.Append(this.m_brandName);
            sb.Append(" paymentProtocol=");
            sb.Append(this.m_paymentProtocol);
            sb.Append(" acqId=");
            sb.Append(this.m_acqId);
            sb.Append(" count=");
            sb.Append(this.m_count);
            sb.Append(" countDcc=");
            sb.Append(this.m_countDcc);
            sb.Append(" countForeign=");
            sb.Append(this.m_countForeign);
            if (this.childNodes != null)
            {
                foreach (Total total in this.childNodes)
                {
                    sb.Append(total.ToString());
                }
            }

            return sb.ToString();
        }

    }

    /// <summary>
    /// Class GalteDexTotal
    /// </summary>
    public class Total
    {
        internal int m_count;
        /// <summary>
        /// The amount sum may be null. The Amount type fixes the currency and decimal places of the
        /// sum.
        /// </summary>
        internal Amount m_amountSum;
        internal List<TrxDetail> childNodes = new List<TrxDetail>();

        internal void ClearChilds()
        {
            childNodes.Clear();
        }

        public int Count
        {
            get
            {
                return this.m_count;
            }
        }

        public Amount AmountSum
        {
            get
            {
                return this.m_amountSum;
            }
        }

        public List<TrxDetail> TrxDetails
        {
            get
            {
                return childNodes;
            }
        }

        /// <summary>
        /// class constructor
        /// </summary>
        public Total(int count, Amount amountSum, List<TrxDetail> trxDetails)
        {
            this.m_count = count;
            this.m_amountSum = amountSum;
            this.childNodes = trxDetails;
        }

        /// <summary>
        /// method ToString
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder("Total(");
            // A null sum skips its label. Otherwise Amount.ToString supplies text such as "CHF
            // 12.50". The detail list prints as its type name.
            if (m_amountSum != null) { sb.Append("amountSum="); }
            sb.Append(this.m_amountSum);
            sb.Append(" trxDetails=");
            sb.Append(this.childNodes);
            return sb.ToString();
        }

    }

    /// <summary>
    /// Class GalteDexTrxDetail
    /// </summary>
    public class TrxDetail
    {
        internal bool m_dccFlag;
        internal TransactionType m_transactionType;
        internal int m_count;
        internal Amount m_amountSum;

        /// <summary>
        /// class constructor
        /// </summary>
        public TrxDetail(bool dccFlag, TransactionType transactionType, int count, Amount amountSum)
        {
            this.m_dccFlag = dccFlag;
            this.m_transactionType = transactionType;
            this.m_count = count;
            this.m_amountSum = amountSum;
        }

        /// <summary>
        /// DccFlag is the only TrxDetail value that can be changed after construction.
        /// </summary>
        public bool DccFlag
        {
            get
            {
                return this.m_dccFlag;
            }
            set
            {
                this.m_dccFlag = value;
            }
        }

        public TransactionType TransactionType
        {
            get
            {
                return this.m_transactionType;
            }
        }

        public int Count
        {
            get
            {
                return this.m_count;
            }
        }

        public Amount AmountSum
        {
            get
            {
                return this.m_amountSum;
            }
        }

        /// <summary>
        /// method ToString
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder("TrxDetail(");
            sb.Append("dccFlag=");
            sb.Append(this.m_dccFlag);
            sb.Append(" transactionType=");
            sb.Append(this.m_transactionType);
            sb.Append(" count=");
            sb.Append(this.m_count);
            // The label is added only for a non-null sum, and a null sum then appends nothing.
            if (m_amountSum != null) { sb.Append(" amountSum ="); }
            sb.Append(this.m_amountSum);
            sb.Append(")");
            return sb.ToString();
        }
    }
}
