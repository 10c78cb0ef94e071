using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
   ///<summary> 
   ///Start reader cleaning message of the type response
   ///</summary>
   public class Response_StartReaderCleaning : Message
   {
      //Fields
      private string m_FunctionGroup;
      private string m_Function;
      private long? m_SequenceNumber = null;
      private long? m_ResultCode = null;
      private DateTime? m_TimeStamp = null;


      /// <summary>
      /// Default constructor.
      /// </summary>
      public Response_StartReaderCleaning()
      {
         FunctionGroup = "Admin";
         Function = "StartReaderCleaning";
      }

      /// <summary>
      /// Copy constructor.
      /// It uses the copy constructor implementations recursivly for all complex members.
      /// <param name="value">the Response_StartReaderCleaning instance to copy</param>
      /// </summary>
      public Response_StartReaderCleaning(Response_StartReaderCleaning value)
         : base(value)
      {
         m_FunctionGroup = value.m_FunctionGroup;
         m_Function = value.m_Function;
         m_SequenceNumber = value.m_SequenceNumber;
         m_ResultCode = value.m_ResultCode;
         m_TimeStamp = value.m_TimeStamp;

      }

      /// <summary>
      /// Constructor by MessageFactory.
      /// </summary>
      /// <param name="node">message in xml-format to create Response_StartReaderCleaning from</param>
      public Response_StartReaderCleaning(XmlNode node)
      {
         // Every attribute is optional. A missing one leaves its field null, including
         // FunctionGroup and Function, because this constructor does not apply the
         // Admin/StartReaderCleaning defaults.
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
            // A present but empty SequenceNumber becomes 0, not null. A non-numeric value throws
            // FormatException and one outside the long range throws OverflowException. For
            // example, SequenceNumber="" reads as 0 and toXmlNode later writes it as "0".
            m_SequenceNumber = Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0);
         }
         if (xmlHasAttribute(node, "ResultCode"))
         {
            m_ResultCode = Convert.ToInt64(xmlGetAttribute(node, "ResultCode").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0);
         }
         if (xmlHasAttribute(node, "TimeStamp"))
         {
            // The same pattern string is used by toXmlNode. Change both together or the timestamp
            // will not read back as it was written.
            m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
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
      /// These return the same fields the properties set, so assigning FunctionGroup or Function
      /// changes what Message-level callers see.
      /// </summary>
      public override String getFunctionGroup()
      {
         return m_FunctionGroup;
      }

      public override String getFunction()
      {
         return m_Function;
      }

      public override Nullable<long> getSequenceNumber()
      {
         return m_SequenceNumber;
      }
      /// <summary>
      /// Returns the Response_StartReaderCleaning as xml-node.
      /// </summary>
      /// <returns>the Response_StartReaderCleaning as XmlNode</returns>
      public override XmlNode toXmlNode()
      {

         XmlNode node = new XmlNode("galtedex:Response");

         // The galtedex prefix in the element name needs this declaration, so it is written on
         // every message whatever the other fields hold.
         xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
         if (m_FunctionGroup != null)
         {
            xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
         }
         if (m_Function != null)
         {
            xmlSetAttribute(node, "Function", m_Function);
         }
         // A null field is left out rather than written as an empty attribute, which the XmlNode
         // constructor would read back as 0.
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


         return node;
      }
   }
}
