/*
 * Holds a transaction's details (entry mode, Cvm, AuthCode, reference and sequence numbers,
 * timestamp, signature data) and converts them to and from the galtedex XML form. The XML
 * constructor fills only the fields whose attribute or child element is present. toXmlNode writes
 * back only the fields that are non-null, so an absent attribute stays absent after a round trip.
 * The copy constructor gives an independent instance. The properties read and write the fields
 * directly, with no checks.
 */
using System;

using SOLVEFEN.TimApi;
using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi.Protocol.Galtedex;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
  public class TransactionInformation : Container 
  {
    // m_PosEntryMode 
    private int?   m_PosEntryMode = null;

    // m_Cvm 
    private String m_Cvm;

    // m_MerchantAction 
    private String m_MerchantAction;

    // m_AuthCode 
    private String m_AuthCode;

    // m_TimeStamp 
    private DateTime? m_TimeStamp  = null;

    // m_TransRef 
    private long?  m_TransRef  = null;

    // m_TransSeq 
    private long?  m_TransSeq  = null;

    // m_AcqId 
    private long?  m_AcqId  = null;

    // m_TrmTransRef 
    private String m_TrmTransRef;

    // m_AcqTransRef 
    private String m_AcqTransRef;

    // Ecr Sequence Counter
    private long?  m_EcrSeqCounter  = null;

    // m_SignatureInformation 
    private SignatureInformation m_SignatureInformation;



    #region Constructoen

    /// \brief Constructor 
    /// \param none 
    public TransactionInformation() 
      : base() {
    }

    /// \brief Copy Constructor Copy Constructor
    /// \param value value  
    public TransactionInformation(TransactionInformation value) 
    : base(value) {
      // Nullable numbers are copied as values and strings are immutable, so sharing them with the
      // source does no harm.
      m_PosEntryMode =  value.m_PosEntryMode ;
      m_Cvm = value.m_Cvm ;
      m_MerchantAction = value.m_MerchantAction ;
      m_AuthCode = value.m_AuthCode;
      m_TimeStamp =  value.m_TimeStamp ;
      m_TransRef =  value.m_TransRef ;
      m_TransSeq =  value.m_TransSeq ;
      m_AcqId =  value.m_AcqId ;
      m_TrmTransRef = value.m_TrmTransRef;
      m_AcqTransRef = value.m_AcqTransRef;
      m_EcrSeqCounter =  value.m_EcrSeqCounter ;
      // SignatureInformation is cloned through its own copy constructor, so changing the copy's
      // signature data leaves the source unchanged.
      m_SignatureInformation = value.m_SignatureInformation != null ? new SignatureInformation(value.m_SignatureInformation) : null;
    }

    /// \brief Constructor from XML node
    public TransactionInformation(XmlNode node) : base() {
      // Read PosEntryMode
      if(xmlHasAttribute(node, "PosEntryMode")) {
        // An attribute that is present but empty yields 0 rather than null, so toXmlNode later
        // writes it back as "0". A non-numeric value makes Convert.ToInt32 throw FormatException,
        // and a value outside the Int32 range throws OverflowException; either one aborts
        // construction.
        m_PosEntryMode = 
          xmlGetAttribute(node, "PosEntryMode").Length > 0 ? 
            Convert.ToInt32(xmlGetAttribute(node, "PosEntryMode")) : 0;
      }

      // Read Cvm
      if(xmlHasAttribute(node, "Cvm")) {
        // Kept as the raw protocol string; nothing here checks it against the known Cvm values.
        m_Cvm = xmlGetAttribute(node, "Cvm");
      }

      // Read MerchantAction
      if(xmlHasAttribute(node, "MerchantAction")) {
        m_MerchantAction = xmlGetAttribute(node, "MerchantAction");
      }

      // Read AuthCode
      if(xmlHasAttribute(node, "AuthCode")) {
        m_AuthCode = xmlGetAttribute(node, "AuthCode");
      }

      // Read TimeStamp
      if(xmlHasAttribute(node, "TimeStamp")) {
        // toXmlNode uses the same pattern string to write this attribute, so the pattern must be
        // changed in both places together.
        m_TimeStamp = 
          GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
      }

      // Read TransRef
      if(xmlHasAttribute(node, "TransRef")) {
        // The same empty-to-0 rule as PosEntryMode applies, but the value is parsed as Int64, so
        // values up to Int64.MaxValue are accepted.
        m_TransRef = 
          xmlGetAttribute(node, "TransRef").Length > 0 ? 
            Convert.ToInt64(xmlGetAttribute(node, "TransRef")) : 0;
      }

      // Read TransSeq
      if(xmlHasAttribute(node, "TransSeq")) {
        m_TransSeq = 
          xmlGetAttribute(node, "TransSeq").Length > 0 ? 
            Convert.ToInt64(xmlGetAttribute(node, "TransSeq")) : 0;
      }

      // Read AcqId
      if(xmlHasAttribute(node, "AcqId")) {
        m_AcqId = 
          xmlGetAttribute(node, "AcqId").Length > 0 ? 
            Convert.ToInt64(xmlGetAttribute(node, "AcqId")) : 0;
      }

      // Read TrmTransRef
      if(xmlHasAttribute(node, "TrmTransRef")) {
        // TrmTransRef and AcqTransRef stay strings, unlike TransRef, so any characters and leading
        // zeros are kept as sent.
        m_TrmTransRef = xmlGetAttribute(node, "TrmTransRef");
      }

      // Read AcqTransRef
      if(xmlHasAttribute(node, "AcqTransRef")) {
        m_AcqTransRef = xmlGetAttribute(node, "AcqTransRef");
      }

      // Read EcrSeqCounter
      if(xmlHasAttribute(node, "EcrSeqCounter")) {
        // Read and written under the attribute name EcrSeqCounter; an empty value becomes 0, as
        // with the other numbers.
        m_EcrSeqCounter = 
          xmlGetAttribute(node, "EcrSeqCounter").Length > 0 ? 
            Convert.ToInt64(xmlGetAttribute(node, "EcrSeqCounter")) : 0;
      }

      // Read SignatureInformation
      if(xmlHasChild(node, "galtedex:SignatureInformation")) {
        // The child element name here must match the one used in toXmlNode, or the signature data
        // would be lost on a round trip.
        m_SignatureInformation = new SignatureInformation(
          xmlGetChild(node, "galtedex:SignatureInformation")
        );
      }

    }

    #endregion

    #region Propertys
    /// <summary>
    /// The properties assign the fields directly with no validation; a null value means the
    /// attribute is left out of the XML.
    /// </summary>
    public int? PosEntryMode {
      get {
        return m_PosEntryMode;
      }
      set {
        m_PosEntryMode = value;
      }
    }

    // Property to set the Cvm 
    public String Cvm {
      get {
        return m_Cvm;
      }
      set {
        m_Cvm = value;
      }
    }

    // Property to set the MerchantAction 
    public String MerchantAction {
      get {
        return m_MerchantAction;
      }
      set {
        m_MerchantAction = value;
      }
    }

    // Property to set the AuthCode 
    public String AuthCode {
      get {
        return m_AuthCode;
      }
      set {
        m_AuthCode = value;
      }
    }

    // Property to set the TimeStamp 
    public DateTime? TimeStamp {
      get {
        return m_TimeStamp;
      }
      set {
        m_TimeStamp = value;
      }
    }

    // Property to set the TransRef 
    public long? TransRef {
      get {
        return m_TransRef;
      }
      set {
        m_TransRef = value;
      }
    }

    // Property to set the TransSeq 
    public long? TransSeq {
      get {
        return m_TransSeq;
      }
      set {
        m_TransSeq = value;
      }
    }

    // Property to set the AcqId 
    public long? AcqId {
      get {
        return m_AcqId;
      }
      set {
        m_AcqId = value;
      }
    }

    // Property to set the TrmTransRef 
    public String TrmTransRef {
      get {
        return m_TrmTransRef;
      }
      set {
        m_TrmTransRef = value;
      }
    }

    // Property to set the AcqTransRef 
    public String AcqTransRef {
      get {
        return m_AcqTransRef;
      }
      set {
        m_AcqTransRef = value;
      }
    }

    // Property to set the EcrSeqCounter 
    public long? EcrSeqCounter {
      get {
        return m_EcrSeqCounter;
      }
      set {
        m_EcrSeqCounter = value;
      }
    }

    // Property to set the SignatureInformation 
    public SignatureInformation SignatureInformation {
      get {
        return m_SignatureInformation;
      }
      set {
        // Stores the given reference as it is; unlike the copy constructor, the setter does not
        // clone SignatureInformation, so the caller and this instance share the object.
        m_SignatureInformation = value;
      }
    }

    #endregion Properties

    // Method for ToXmlNode
    public override XmlNode toXmlNode() {
      // Create the XmlNode
      XmlNode node = new XmlNode("galtedex:TransactionInformation");

      // Add PosEntryMode
      if(m_PosEntryMode != null) {
        // Each attribute is written only when its field is non-null, so fields that were never set
        // or never read stay out of the output.
        xmlSetAttribute(node, "PosEntryMode", m_PosEntryMode.ToString());
      }

      // Add Cvm
      if(m_Cvm != null) {
        xmlSetAttribute(node, "Cvm", m_Cvm);
      }

      // Add MerchantAction
      if(m_MerchantAction != null) {
        xmlSetAttribute(node, "MerchantAction", m_MerchantAction);
      }

      // Add AuthCode
      if(m_AuthCode != null) {
        xmlSetAttribute(node, "AuthCode", m_AuthCode);
      }

      // Add TimeStamp
      if(m_TimeStamp != null) {
        xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
      }

      // Add TransRef
      if(m_TransRef != null) {
        // A long? that holds a value prints its plain decimal form, so 42 becomes "42".
        xmlSetAttribute(node, "TransRef", m_TransRef.ToString());
      }

      // Add TransSeq
      if(m_TransSeq != null) {
        xmlSetAttribute(node, "TransSeq", m_TransSeq.ToString());
      }

      // Add AcqId
      if(m_AcqId != null) {
        xmlSetAttribute(node, "AcqId", m_AcqId.ToString());
      }

      // Add TrmTransRef
      if(m_TrmTransRef != null) {
        xmlSetAttribute(node, "TrmTransRef", m_TrmTransRef);
      }

      // Add AcqTransRef
      if(m_AcqTransRef != null) {
        xmlSetAttribute(node, "AcqTransRef", m_AcqTransRef);
      }

      // Add Ecr Sequence Counter
      if(m_EcrSeqCounter != null) {
        xmlSetAttribute(node, "EcrSeqCounter", m_EcrSeqCounter.ToString());
      }

      // Add SignatureInformation
      if(m_SignatureInformation != null) {
        // SignatureInformation is nested as a child element built by xmlAddChild, not written as
        // an attribute.
        xmlAddChild(node, "galtedex:SignatureInformation", m_SignatureInformation);
      }

      // Return the resulting node
      return node;
    }


  }
}
