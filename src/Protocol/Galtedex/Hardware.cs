/*
 * Holds the hardware description of one device (type, serial number, versions, security status and
 * two dates) and moves it between XmlNode attributes and typed fields. The XmlNode constructor
 * reads each attribute only when it is present, and toXmlNode writes each one only when it is set.
 * The copy constructor duplicates all seven fields. An attribute missing on input therefore stays
 * missing on output.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
  public class Hardware : Container
  {
    /// <summary>
    /// Each string field stays null when its attribute was absent, and toXmlNode relies on that
    /// null to omit the attribute.
    /// </summary>
    private string m_HardwareType;
    private string m_SerialNumber;
    private string m_ProductVersion;
    private string m_FirmwareVersion;
    private string m_SecurityStatus;
    /// <summary>
    /// Both dates are nullable, so an absent attribute can be told apart from a parsed value.
    /// </summary>
    private DateTime? m_ProductionDate = null;
    private DateTime? m_LastCleaningDate = null;

    public Hardware()
    {
    }

    /// <summary>
    /// Passes value to the Container base before copying the seven fields; strings are immutable
    /// and the nullable dates are value types, so later changes to either object do not affect the
    /// other.
    /// </summary>
    public Hardware(Hardware value) : base(value)
    {
      m_HardwareType = value.m_HardwareType;
      m_SerialNumber = value.m_SerialNumber;
      m_ProductionDate = value.m_ProductionDate;
      m_ProductVersion = value.m_ProductVersion;
      m_FirmwareVersion = value.m_FirmwareVersion;
      m_SecurityStatus = value.m_SecurityStatus;
      m_LastCleaningDate = value.m_LastCleaningDate;
    }

    /// <summary>
    /// Leaves each field at its default null when its attribute is not on node; both dates are
    /// parsed by GetDTfromString with the year-month-day pattern yyyyMMdd.
    /// </summary>
    public Hardware(XmlNode node)
    {
      if (xmlHasAttribute(node, "HardwareType"))
      {
        m_HardwareType = xmlGetAttribute(node, "HardwareType");
      }
      if (xmlHasAttribute(node, "SerialNumber"))
      {
        m_SerialNumber = xmlGetAttribute(node, "SerialNumber");
      }
      if (xmlHasAttribute(node, "ProductionDate"))
      {
        m_ProductionDate = GetDTfromString("yyyyMMdd", xmlGetAttribute(node, "ProductionDate"));
      }
      if (xmlHasAttribute(node, "ProductVersion"))
      {
        m_ProductVersion = xmlGetAttribute(node, "ProductVersion");
      }
      if (xmlHasAttribute(node, "FirmwareVersion"))
      {
        m_FirmwareVersion = xmlGetAttribute(node, "FirmwareVersion");
      }
      if (xmlHasAttribute(node, "SecurityStatus"))
      {
        m_SecurityStatus = xmlGetAttribute(node, "SecurityStatus");
      }
      if (xmlHasAttribute(node, "LastCleaningDate"))
      {
        m_LastCleaningDate = GetDTfromString("yyyyMMdd", xmlGetAttribute(node, "LastCleaningDate"));
      }
    }

    public string HardwareType
    {
      get { return m_HardwareType; }
      set { m_HardwareType = value; }
    }

    public string SerialNumber
    {
      get { return m_SerialNumber; }
      set { m_SerialNumber = value; }
    }

    public DateTime? ProductionDate
    {
      get { return m_ProductionDate; }
      set { m_ProductionDate = value; }
    }

    public string ProductVersion
    {
      get { return m_ProductVersion; }
      set { m_ProductVersion = value; }
    }

    public string FirmwareVersion
    {
      get { return m_FirmwareVersion; }
      set { m_FirmwareVersion = value; }
    }

    public string SecurityStatus
    {
      get { return m_SecurityStatus; }
      set { m_SecurityStatus = value; }
    }

    public DateTime? LastCleaningDate
    {
      get { return m_LastCleaningDate; }
      set { m_LastCleaningDate = value; }
    }

    /// <summary>
    /// Builds a galtedex:Hardware element and writes the dates back with the same yyyyMMdd pattern
    /// used when reading, so a date read from XML keeps its shape on output.
    /// </summary>
    public override XmlNode toXmlNode()
    {
      XmlNode node = new XmlNode("galtedex:Hardware");
      if (m_HardwareType != null)
      {
        xmlSetAttribute(node, "HardwareType", m_HardwareType);
      }
      if (m_SerialNumber != null)
      {
        xmlSetAttribute(node, "SerialNumber", m_SerialNumber);
      }
      if (m_ProductionDate.HasValue)
      {
        xmlSetAttribute(node, "ProductionDate", SetStringfromDT("yyyyMMdd", m_ProductionDate.Value));
      }
      if (m_ProductVersion != null)
      {
        xmlSetAttribute(node, "ProductVersion", m_ProductVersion);
      }
      if (m_FirmwareVersion != null)
      {
        xmlSetAttribute(node, "FirmwareVersion", m_FirmwareVersion);
      }
      if (m_SecurityStatus != null)
      {
        xmlSetAttribute(node, "SecurityStatus", m_SecurityStatus);
      }
      if (m_LastCleaningDate.HasValue)
      {
        xmlSetAttribute(node, "LastCleaningDate", SetStringfromDT("yyyyMMdd", m_LastCleaningDate.Value));
      }
      return node;
    }
  }
}
