/*
 * Holds one amount as a whole number with optional Currency and Exponent attributes, and moves it
 * between an object and a galtedex:AmountOther element. The XML constructor reads the element text
 * and the two attributes. toXmlNode writes them back, leaving out any attribute whose field is
 * null.
 */
using System;
using System.Xml;
using SOLVEFEN.TimApi.Protocol.Constants;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
   public class AmountOther : Container
   {
    private String m_Currency;
    /// <summary>
    /// Starts at 0, so a new instance serializes as "0" unless Value is set.
    /// </summary>
    private long? m_value = 0;
    private long? m_Exponent = null;

    public AmountOther()
    {
    }


    public AmountOther(AmountOther value) : base(value)
    {

    m_value = value.m_value;
    m_Currency = value.m_Currency;
    m_Exponent = value.m_Exponent;
    }


    public AmountOther(XmlNode node)
    {
            // Empty text becomes 0, and text that is not a whole number makes Convert.ToInt64
            // throw FormatException.
            m_value = (node.getTextContent().Length > 0) ? Convert.ToInt64(node.getTextContent()) : 0;
            if (xmlHasAttribute(node, "Currency"))
            {
              m_Currency = xmlGetAttribute(node, "Currency");
            }

            if (xmlHasAttribute(node, "Exponent"))
            {
              // A present but empty Exponent becomes 0. An absent one leaves the field null, and
              // it is omitted again on output.
              m_Exponent = (xmlGetAttribute(node, "Exponent").Length > 0) ? Convert.ToInt64(xmlGetAttribute(node, "Exponent")) : 0;
            }

    }

    public long? Value
    {
      get
      {
        return m_value;
      }
      set
      {
        m_value = value;
      }
    }


    public String Currency
    {
      get
      {
        return m_Currency;
      }
      set
      {
        m_Currency = value;
      }
    }

    public long? Exponent
    {
      get
      {
        return m_Exponent;
      }
      set
      {
        m_Exponent = value;
      }
    }

    /// <summary>
    /// Value must be non-null here, because casting a null long? to long throws
    /// InvalidOperationException.
    /// </summary>
    public override XmlNode toXmlNode()
    {      
      XmlNode node = new SOLVEFEN.TimApi.Protocol.XmlNode("galtedex:AmountOther");

      // cast actual value to primitive type:
      node.setTextContent(((long)m_value).ToString());
    
      if (m_Currency != null)
      {
        xmlSetAttribute(node, "Currency", m_Currency);
      }
    
      if (m_Exponent != null)
      {
        // cast actual value to primitive type
        xmlSetAttribute(node, "Exponent", ((long)m_Exponent).ToString());
      }

      return node;
    }

   }
}
