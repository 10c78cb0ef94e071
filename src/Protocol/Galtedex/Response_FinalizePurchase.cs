using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
   ///<summary> 
   ///Finalize purchase message of the type response
   ///</summary>
   public class Response_FinalizePurchase : Message
   {
      //Fields
      private string m_FunctionGroup;
      private string m_Function;
      private long? m_SequenceNumber = null;
      private long? m_ResultCode = null;
      private DateTime? m_TimeStamp = null;

      private PrintData m_PrintData;
      private Basket m_Basket;
      private Amount m_Amount;


      /// <summary>
      /// Default constructor.
      /// </summary>
      public Response_FinalizePurchase()
      {
         // Presets the identity so a newly built response serializes as
         // FinTransaction/FinalizePurchase. The XmlNode constructor sets only what the XML
         // contains.
         FunctionGroup = "FinTransaction";
         Function = "FinalizePurchase";
      }

      /// <summary>
      /// Copy constructor.
      /// It uses the copy constructor implementations recursivly for all complex members.
      /// <param name="value">the Response_FinalizePurchase instance to copy</param>
      /// </summary>
      public Response_FinalizePurchase(Response_FinalizePurchase value)
         : base(value)
      {
         // Identity, sequence, result and timestamp are copied by value. The strings can be shared
         // because they are immutable.
         m_FunctionGroup = value.m_FunctionGroup;
         m_Function = value.m_Function;
         m_SequenceNumber = value.m_SequenceNumber;
         m_ResultCode = value.m_ResultCode;
         m_TimeStamp = value.m_TimeStamp;

         // PrintData, Basket and Amount each get a new instance from their copy constructor, so
         // the copy holds different objects from the source. A null member stays null.
         m_PrintData = value.m_PrintData != null ? new PrintData(value.m_PrintData) : null;
         m_Basket = value.m_Basket != null ? new Basket(value.m_Basket) : null;
         m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
      }

      /// <summary>
      /// Constructor by MessageFactory.
      /// </summary>
      /// <param name="node">message in xml-format to create Response_FinalizePurchase from</param>
      public Response_FinalizePurchase(XmlNode node)
      {
         // An attribute that is absent leaves its field null. Callers can therefore tell a missing
         // value (null) from an empty one.
         if (xmlHasAttribute(node, "FunctionGroup"))
         {
            m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
         }
         if (xmlHasAttribute(node, "Function"))
         {
            m_Function = xmlGetAttribute(node, "Function");
         }
         if (xmlHasAttribute(node, "SequenceNumber"))
         {
            // Empty text yields 0. Non-numeric text throws FormatException, and a value beyond the
            // long range throws OverflowException, so a malformed attribute aborts construction.
            m_SequenceNumber = Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0);
         }
         if (xmlHasAttribute(node, "ResultCode"))
         {
            m_ResultCode = Convert.ToInt64(xmlGetAttribute(node, "ResultCode").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0);
         }
         if (xmlHasAttribute(node, "TimeStamp"))
         {
            // Reads with the same pattern that toXmlNode writes with.
            m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
         }

         if (xmlHasChild(node, "galtedex:PrintData"))
         {
            m_PrintData = new PrintData(xmlGetChild(node, "galtedex:PrintData"));
         }
         if (xmlHasChild(node, "galtedex:Basket"))
         {
            m_Basket = new Basket(xmlGetChild(node, "galtedex:Basket"));
         }
         if (xmlHasChild(node, "galtedex:Amount"))
         {
            m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
         }

      }
      /// <summary>
      /// Gets or sets the value of the FunctionGroup field.
      /// </summary>
      public string FunctionGroup
      {
         get { return m_FunctionGroup; }
         set { m_FunctionGroup = value; }
      }
      /// <summary>
      /// Gets or sets the value of the Function field.
      /// </summary>
      public string Function
      {
         get { return m_Function; }
         set { m_Function = value; }
      }
      /// <summary>
      /// Gets or sets the value of the SequenceNumber field.
      /// </summary>
      public long? SequenceNumber
      {
         get { return m_SequenceNumber; }
         set { m_SequenceNumber = value; }
      }
      /// <summary>
      /// Gets or sets the value of the ResultCode field.
      /// </summary>
      public long? ResultCode
      {
         get { return m_ResultCode; }
         set { m_ResultCode = value; }
      }
      /// <summary>
      /// Gets or sets the value of the TimeStamp field.
      /// </summary>
      public DateTime? TimeStamp
      {
         get { return m_TimeStamp; }
         set { m_TimeStamp = value; }
      }
      /// <summary>
      /// Gets or sets the value of the PrintData field.
      /// </summary>
      public PrintData PrintData
      {
         get { return m_PrintData; }
         set { m_PrintData = value; }
      }
      /// <summary>
      /// Gets or sets the value of the Basket field.
      /// </summary>
      public Basket Basket
      {
         get { return m_Basket; }
         set { m_Basket = value; }
      }
      /// <summary>
      /// Gets or sets the value of the Amount field.
      /// </summary>
      public Amount Amount
      {
         get { return m_Amount; }
         set { m_Amount = value; }
      }


      /// <summary>
      /// Returns the same field as the FunctionGroup property. Assigning the property changes what
      /// the base Message reports.
      /// </summary>
      public override String getFunctionGroup()
      {
         return m_FunctionGroup;
      }

      public override String getFunction()
      {
         return m_Function;
      }

      /// <summary>
      /// Null when the XML had no SequenceNumber attribute. The value is 0 when the attribute was
      /// present but empty.
      /// </summary>
      public override Nullable<long> getSequenceNumber()
      {
         return m_SequenceNumber;
      }
      /// <summary>
      /// Returns the Response_FinalizePurchase as xml-node.
      /// </summary>
      /// <returns>the Response_FinalizePurchase as XmlNode</returns>
      public override XmlNode toXmlNode()
      {

         XmlNode node = new XmlNode("galtedex:Response");

         xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
         if (m_FunctionGroup != null)
         {
            xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
         }
         if (m_Function != null)
         {
            xmlSetAttribute(node, "Function", m_Function);
         }
         // Null values are skipped, so a round trip keeps a missing attribute missing. A 0 parsed
         // from an empty attribute comes back as "0".
         if (m_SequenceNumber.HasValue)
         {
            xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
         }
         if (m_ResultCode.HasValue)
         {
            xmlSetAttribute(node, "ResultCode", m_ResultCode.Value.ToString());
         }
         if (m_TimeStamp.HasValue)
         {
            xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
         }

         // Children are written in this fixed order, and a null member produces no element.
         if (m_PrintData != null)
         {
            xmlAddChild(node, "galtedex:PrintData", m_PrintData);
         }
         if (m_Basket != null)
         {
            xmlAddChild(node, "galtedex:Basket", m_Basket);
         }
         if (m_Amount != null)
         {
            xmlAddChild(node, "galtedex:Amount", m_Amount);
         }

         return node;
      }
   }
}
