/*
 * Represents the reply to a voucher load as a plain data object and converts it to and from an
 * XmlNode tree. The XML constructor fills fields from attributes and child elements, the copy
 * constructor duplicates another instance, and toXmlNode writes the fields back out, skipping any
 * that are null. The properties and the get overrides all read and write the same private fields,
 * so a value set by one path is seen by every other. A missing attribute or child leaves its field
 * null, which in turn keeps it out of the serialized node.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /// <summary>
    /// A class generated from the message description file.
    /// </summary>
    public class Response_LoadVoucher : Message
    {
        /// <summary>
        /// Numeric and date fields are nullable so that "absent from the XML" stays distinct from a
        /// real zero or a default date; toXmlNode tests each against null before writing it.
        /// </summary>
        private System.Nullable<long> m_SequenceNumber = null;
        private System.Nullable<long> m_ResultCode = null;
        private System.Nullable<DateTime> m_TimeStamp = null;
        private string m_FunctionGroup;
        private string m_Function;
        /// <summary>
        /// The nested message parts are reference types where null means the part was not present;
        /// each one is parsed and serialized by its own class.
        /// </summary>
        private TransactionInformation m_TransactionInformation;
        private Amount m_Amount;
        private AmountSaldo m_AmountSaldo;
        private string m_Disclaimer;
        private CardData m_CardData;
        private PrintData m_PrintData;
        /// <summary>
        /// Constructor
        /// </summary>
        public Response_LoadVoucher()
        {
            // Only this constructor supplies FunctionGroup and Function values; the XmlNode
            // constructor leaves them null when the node lacks those attributes.
            this.FunctionGroup = "FinTransaction";
            this.Function = "LoadVoucher";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">value</param>
        public Response_LoadVoucher(Response_LoadVoucher value)
            : base(value)
        {
            // Strings and nullable value types are copied by assignment; strings are immutable, so
            // sharing them between instances has no side effects.
            this.m_FunctionGroup = value.m_FunctionGroup;
            this.m_Function = value.m_Function;
            this.m_SequenceNumber = value.m_SequenceNumber;
            this.m_ResultCode = value.m_ResultCode;
            this.m_TimeStamp = value.m_TimeStamp;
            // Each nested part is rebuilt through its own copy constructor instead of sharing the
            // reference, so replacing or editing a part on the copy does not reach the source
            // through these fields; a null part stays null.
            this.m_TransactionInformation = value.m_TransactionInformation != null ? new TransactionInformation(value.m_TransactionInformation) : null;
            this.m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
            this.m_AmountSaldo = value.m_AmountSaldo != null ? new AmountSaldo(value.m_AmountSaldo) : null;
            this.m_Disclaimer = value.m_Disclaimer;
            this.m_CardData = value.m_CardData != null ? new CardData(value.m_CardData) : null;
            this.m_PrintData = value.m_PrintData != null ? new PrintData(value.m_PrintData) : null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node">an XML node to be used to initialize this class</param>
        public Response_LoadVoucher(XmlNode node)
        {
            // Each attribute is looked up before it is read, so a missing attribute leaves the
            // field at its initial null rather than assigning anything.
            if (this.xmlHasAttribute(node, "FunctionGroup"))
                this.m_FunctionGroup = this.xmlGetAttribute(node, "FunctionGroup");
            if (this.xmlHasAttribute(node, "Function"))
                this.m_Function = this.xmlGetAttribute(node, "Function");
            // An attribute that is present but empty becomes 0, not null: SequenceNumber="" gives
            // 0, "42" gives 42, and no attribute leaves null. Convert.ToInt64 throws
            // FormatException on non-numeric text and OverflowException beyond the long range.
            if (this.xmlHasAttribute(node, "SequenceNumber"))
                this.m_SequenceNumber = (this.xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(this.xmlGetAttribute(node, "SequenceNumber")) : 0);
            if (this.xmlHasAttribute(node, "ResultCode"))
                this.m_ResultCode = (this.xmlGetAttribute(node, "ResultCode").Length > 0 ? Convert.ToInt64(this.xmlGetAttribute(node, "ResultCode")) : 0);
            // The same pattern string is passed to SetStringfromDT in toXmlNode; the two must stay
            // identical for a timestamp to survive being written and read back.
            if (this.xmlHasAttribute(node, "TimeStamp"))
                this.m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", this.xmlGetAttribute(node, "TimeStamp"));
            if (this.xmlHasChild(node, "galtedex:TransactionInformation"))
                this.m_TransactionInformation = new TransactionInformation(this.xmlGetChild(node, "galtedex:TransactionInformation"));
            if (this.xmlHasChild(node, "galtedex:Amount"))
                this.m_Amount = new Amount(this.xmlGetChild(node, "galtedex:Amount"));
            if (this.xmlHasChild(node, "galtedex:AmountSaldo"))
                this.m_AmountSaldo = new AmountSaldo(this.xmlGetChild(node, "galtedex:AmountSaldo"));
            // Disclaimer is carried as a child element's text content rather than as an attribute
            // or as a nested part with its own class.
            if (this.xmlHasChild(node, "galtedex:Disclaimer"))
                this.m_Disclaimer = this.xmlGetChild(node, "galtedex:Disclaimer").getTextContent();
            if (this.xmlHasChild(node, "galtedex:CardData"))
                this.m_CardData = new CardData(this.xmlGetChild(node, "galtedex:CardData"));
            if (this.xmlHasChild(node, "galtedex:PrintData"))
                this.m_PrintData = new PrintData(this.xmlGetChild(node, "galtedex:PrintData"));
        }

        /// <value>
        /// a <see cref="System.String" />
        /// </value>
        public string FunctionGroup
        {
            get { return this.m_FunctionGroup; }
            set { this.m_FunctionGroup = value; }
        }
        /// <value>
        /// a <see cref="System.String" />
        /// </value>
        public string Function
        {
            get { return this.m_Function; }
            set { this.m_Function = value; }
        }
        /// <value>
        /// a <see cref="System.Int64" />
        /// </value>
        public System.Nullable<long> SequenceNumber
        {
            get { return this.m_SequenceNumber; }
            set { this.m_SequenceNumber = value; }
        }
        /// <value>
        /// a <see cref="System.Int64" />
        /// </value>
        public System.Nullable<long> ResultCode
        {
            get { return this.m_ResultCode; }
            set { this.m_ResultCode = value; }
        }
        /// <value>
        /// a <see cref="System.DateTime" />
        /// </value>
        public System.Nullable<System.DateTime> TimeStamp
        {
            get { return this.m_TimeStamp; }
            set { this.m_TimeStamp = value; }
        }
        /// <value>
        /// a <see cref="TransactionInformation" />
        /// </value>
        public TransactionInformation TransactionInformation
        {
            get { return this.m_TransactionInformation; }
            set { this.m_TransactionInformation = value; }
        }
        /// <value>
        /// a <see cref="Amount" />
        /// </value>
        public Amount Amount
        {
            get { return this.m_Amount; }
            set { this.m_Amount = value; }
        }
        /// <value>
        /// a <see cref="AmountSaldo" />
        /// </value>
        public AmountSaldo AmountSaldo
        {
            get { return this.m_AmountSaldo; }
            set { this.m_AmountSaldo = value; }
        }
        /// <value>
        /// a <see cref="System.String" />
        /// </value>
        public string Disclaimer
        {
            get { return this.m_Disclaimer; }
            set { this.m_Disclaimer = value; }
        }
        /// <value>
        /// a <see cref="CardData" />
        /// </value>
        public CardData CardData
        {
            get { return this.m_CardData; }
            set { this.m_CardData = value; }
        }
        /// <value>
        /// a <see cref="PrintData" />
        /// </value>
        public PrintData PrintData
        {
            get { return this.m_PrintData; }
            set { this.m_PrintData = value; }
        }

        /// <returns>
        /// a <see cref="System.String" />
        /// </returns>
        public override string getFunctionGroup()
        {
            // Returns the same field the FunctionGroup property writes, so a value assigned
            // through the property is what this override reports.
            return this.m_FunctionGroup;
        }

        /// <returns>
        /// a <see cref="System.String" />
        /// </returns>
        public override string getFunction()
        {
            return this.m_Function;
        }

        /// <returns>
        /// a <see cref="System.Int64" />
        /// </returns>
        public override System.Nullable<long> getSequenceNumber()
        {
            return this.m_SequenceNumber;
        }

        /// <summary>
        /// Creates an <code>XmlNode</code> instance with the same content as this class instance.
        /// </summary>
        /// <returns>an instance of <code>XmlNode</code></returns>
        public override XmlNode toXmlNode()
        {
            // The element name matches other response classes, so the FunctionGroup and Function
            // attributes are what distinguish this message in the written node.
            XmlNode node = new XmlNode("galtedex:Response");
            // The namespace declaration is written unconditionally, even when every field is null.
            this.xmlSetAttribute(node, "xmlns:galtedex", "http://www.payment-terminal.example/");
            if (m_FunctionGroup != null)
                this.xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup.ToString());
            if (m_Function != null)
                this.xmlSetAttribute(node, "Function", m_Function.ToString());
            // Nullable values are written through .Value only after the null check, using the
            // default long formatting.
            if (m_SequenceNumber != null)
                this.xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            if (m_ResultCode != null)
                this.xmlSetAttribute(node, "ResultCode", m_ResultCode.Value.ToString());
            if (m_TimeStamp != null)
                this.xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
            // Child elements follow the attributes in a fixed order: TransactionInformation,
            // Amount, AmountSaldo, Disclaimer, CardData, PrintData, each added only when non-null.
            if (m_TransactionInformation != null)
                this.xmlAddChild(node, "galtedex:TransactionInformation", this.m_TransactionInformation);
            if (m_Amount != null)
                this.xmlAddChild(node, "galtedex:Amount", this.m_Amount);
            if (m_AmountSaldo != null)
                this.xmlAddChild(node, "galtedex:AmountSaldo", this.m_AmountSaldo);
            if (m_Disclaimer != null)
                this.xmlAddChild(node, "galtedex:Disclaimer", this.m_Disclaimer);
            if (m_CardData != null)
                this.xmlAddChild(node, "galtedex:CardData", this.m_CardData);
            if (m_PrintData != null)
                this.xmlAddChild(node, "galtedex:PrintData", this.m_PrintData);
            // An instance made by the parameterless constructor with nothing else set yields a
            // node holding only the namespace, FunctionGroup and Function attributes.
            return node;
        }
    }
}
