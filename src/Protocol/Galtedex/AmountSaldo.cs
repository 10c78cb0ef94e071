/*
 * Holds a saldo amount as a whole number with an optional currency, and converts it to and from a
 * galtedex:AmountSaldo XML element. The amount is the element text and the currency is an
 * attribute.
 */
using System;
using SOLVEFEN.TimApi.Protocol.Constants;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
   public class AmountSaldo : Container
   {
    private String m_Currency;
    private long? m_value = 0;

    public AmountSaldo()
    {
    }


    public AmountSaldo(AmountSaldo value) : base(value)
    {

    m_value = value.m_value;
    m_Currency = value.m_Currency;
    }


    public AmountSaldo(XmlNode node)
    {
            // Empty text becomes 0; non-numeric text makes Convert.ToInt64 throw FormatException.
            m_value = (node.getTextContent().Length > 0) ? Convert.ToInt64(node.getTextContent()) : 0;
            if (xmlHasAttribute(node, "Currency"))
            {
              m_Currency = xmlGetAttribute(node, "Currency");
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

    public override XmlNode toXmlNode()
    {      
      // Value must be non-null here, because casting a null long? throws
      // InvalidOperationException. Currency is written only when it is set.
      XmlNode node = new XmlNode("galtedex:AmountSaldo");

      // cast actual value to primitive type:
      node.setTextContent(((long)m_value).ToString());
    
      if (m_Currency != null)
      {
        xmlSetAttribute(node, "Currency", m_Currency);
      }

      return node;
    }

   }
}
