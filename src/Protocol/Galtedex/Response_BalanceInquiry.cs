/*
 * Models the balance inquiry response as a galtedex:Response element. Its attributes carry the
 * header, a result code and a timestamp, and its optional children carry the balance, transaction
 * information, a disclaimer text, print data and card data. Objects come from the parameterless
 * constructor (preset to NonFinTransaction and BalanceInquiry), from a deep copy, or from parsing.
 * toXmlNode writes back every non-null member and uses the same timestamp format as parsing, so a
 * parsed response can be serialized again.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Response_BalanceInquiry : Message
    {
        private string m_FunctionGroup;
        private string m_Function;
        private long? m_SequenceNumber = null;
        /// <summary>
        /// Null when the attribute is missing; an empty attribute parses as 0.
        /// </summary>
        private long? m_ResultCode = null;
        /// <summary>
        /// Nullable, so an absent TimeStamp attribute stays absent on output.
        /// </summary>
        private DateTime? m_TimeStamp = null;
        private AmountSaldo m_AmountSaldo;
        private TransactionInformation m_TransactionInformation;
        /// <summary>
        /// Held as plain text rather than a container: it is read with getTextContent and written
        /// back as a text child.
        /// </summary>
        private string m_Disclaimer;
        private PrintData m_PrintData;
        private CardData m_CardData;

        public Response_BalanceInquiry()
        {
            // Only this constructor presets the header; the copy and XML constructors take it from
            // their source.
            FunctionGroup = "NonFinTransaction";
            Function = "BalanceInquiry";
        }

        public Response_BalanceInquiry(Response_BalanceInquiry value) : base(value)
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_ResultCode = value.m_ResultCode;
            m_TimeStamp = value.m_TimeStamp;
            // Nested containers are copied through their copy constructors, while the long?,
            // DateTime? and string fields are values or immutable, so plain assignment suffices.
            m_AmountSaldo = value.m_AmountSaldo != null ? new AmountSaldo(value.m_AmountSaldo) : null;
            m_TransactionInformation = value.m_TransactionInformation != null ? new TransactionInformation(value.m_TransactionInformation) : null;
            m_Disclaimer = value.m_Disclaimer;
            m_PrintData = value.m_PrintData != null ? new PrintData(value.m_PrintData) : null;
            m_CardData = value.m_CardData != null ? new CardData(value.m_CardData) : null;
        }

        public Response_BalanceInquiry(XmlNode node)
        {
            if (xmlHasAttribute(node, "FunctionGroup"))
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            if (xmlHasAttribute(node, "Function"))
                m_Function = xmlGetAttribute(node, "Function");
            if (xmlHasAttribute(node, "SequenceNumber"))
                m_SequenceNumber =
                        ((xmlGetAttribute(node, "SequenceNumber").Length > 0)
                            ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber"))
                            : 0);
            // Convert.ToInt64 throws FormatException on non-numeric text and OverflowException
            // outside the long range.
            if (xmlHasAttribute(node, "ResultCode"))
                m_ResultCode =
                        ((xmlGetAttribute(node, "ResultCode").Length > 0)
                            ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode"))
                            : 0);
            // Parsing and writing share the format string yyyyMMdd'T'HHmmssZ; change both
            // together, or a round trip no longer reproduces the attribute.
            if (xmlHasAttribute(node, "TimeStamp"))
                m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
            if (xmlHasChild(node, "galtedex:AmountSaldo"))
                m_AmountSaldo = new AmountSaldo(xmlGetChild(node, "galtedex:AmountSaldo"));
            if (xmlHasChild(node, "galtedex:TransactionInformation"))
                m_TransactionInformation = new TransactionInformation(xmlGetChild(node, "galtedex:TransactionInformation"));
            if (xmlHasChild(node, "galtedex:Disclaimer"))
                m_Disclaimer = xmlGetChild(node, "galtedex:Disclaimer").getTextContent();
            // PrintData collects its receipts and item lists from this child itself.
            if (xmlHasChild(node, "galtedex:PrintData"))
                m_PrintData = new PrintData(xmlGetChild(node, "galtedex:PrintData"));
            if (xmlHasChild(node, "galtedex:CardData"))
                m_CardData = new CardData(xmlGetChild(node, "galtedex:CardData"));
        }

        public string FunctionGroup
        {
            get { return m_FunctionGroup; }
            set { m_FunctionGroup = value; }
        }

        public string Function
        {
            get { return m_Function; }
            set { m_Function = value; }
        }

        public long? SequenceNumber
        {
            get { return m_SequenceNumber; }
            set { m_SequenceNumber = value; }
        }

        public long? ResultCode
        {
            get { return m_ResultCode; }
            set { m_ResultCode = value; }
        }

        public DateTime? TimeStamp
        {
            get { return m_TimeStamp; }
            set { m_TimeStamp = value; }
        }

        public AmountSaldo AmountSaldo
        {
            get { return m_AmountSaldo; }
            set { m_AmountSaldo = value; }
        }

        public TransactionInformation TransactionInformation
        {
            get { return m_TransactionInformation; }
            set { m_TransactionInformation = value; }
        }

        public string Disclaimer
        {
            get { return m_Disclaimer; }
            set { m_Disclaimer = value; }
        }

        public PrintData PrintData
        {
            get { return m_PrintData; }
            set { m_PrintData = value; }
        }

        public CardData CardData
        {
            get { return m_CardData; }
            set { m_CardData = value; }
        }

        public override string getFunctionGroup()
        {
            return m_FunctionGroup;
        }

        public override string getFunction()
        {
            return m_Function;
        }

        public override long? getSequenceNumber()
        {
            return m_SequenceNumber;
        }

        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:Response");
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null)
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            if (m_Function != null)
                xmlSetAttribute(node, "Function", m_Function);
            if (m_SequenceNumber != null)
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.ToString());
            if (m_ResultCode != null)
                xmlSetAttribute(node, "ResultCode", m_ResultCode.ToString());
            // The cast is valid because the null check above guarantees a value.
            if (m_TimeStamp != null)
                xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", (DateTime) m_TimeStamp));
            if (m_AmountSaldo != null)
                xmlAddChild(node, "galtedex:AmountSaldo", m_AmountSaldo);
            if (m_TransactionInformation != null)
                xmlAddChild(node, "galtedex:TransactionInformation", m_TransactionInformation);
            // Written as a text child, mirroring the getTextContent read in the XML constructor.
            if (m_Disclaimer != null)
                xmlAddChild(node, "galtedex:Disclaimer", m_Disclaimer);
            if (m_PrintData != null)
                xmlAddChild(node, "galtedex:PrintData", m_PrintData);
            // Children follow a fixed order: AmountSaldo, TransactionInformation, Disclaimer,
            // PrintData, CardData.
            if (m_CardData != null)
                xmlAddChild(node, "galtedex:CardData", m_CardData);

            return node;
        }
    }
}
