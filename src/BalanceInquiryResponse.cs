/*
 * Holds the result of a balance inquiry as an amount and its print data. Both can be replaced
 * after construction, and ToString renders them on one line for logging.
 */
using System.Text;

namespace SOLVEFEN.TimApi
{
    public class BalanceInquiryResponse
    {

        private Amount amount;
        private PrintData printData;

        public BalanceInquiryResponse(Amount amount,
                    PrintData printData
                    )
        {
            this.amount = amount;
            this.printData = printData;
        }

        /// <summary>
        /// Each field goes through StringBuilder.Append(object), which writes that object's
        /// ToString text. A null amount or print data therefore leaves only its label, e.g.
        /// "BalanceInquiryResponse(amount= printData=)".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("BalanceInquiryResponse");
            builder.Append("(");
            builder.Append("amount=");
            builder.Append(amount);
            builder.Append(" printData=");
            builder.Append(printData);
            builder.Append(")");
            return builder.ToString();
        }

        public Amount Amount
        {
            get { return amount; }
            set { this.amount = value; }
        }

        public PrintData PrintData
        {
            get { return printData; }
            set { this.printData = value; }
        }
    }
}
