/*
 * Holds one text value with an optional ResourceParameterType attribute, read from and written to
 * a galtedex:ResourceParameter element.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
  public class ResourceParameter: Container {

    private string m_ResourceParameterType;
    /// <summary>
    /// Starts as an empty string, so toXmlNode always has text to write even when no value was set.
    /// </summary>
    private string m_value = "";

    // -------------------------------------------------------------------------

    public ResourceParameter() {}

    public ResourceParameter(ResourceParameter value): base(value) {
      m_value = value.m_value;
      m_ResourceParameterType = value.m_ResourceParameterType;
    }

    /// <summary>
    /// The type stays null when the attribute is absent, which later keeps toXmlNode from writing
    /// it.
    /// </summary>
    public ResourceParameter(XmlNode node) {
      m_value = node.getTextContent();
      if (xmlHasAttribute(node, "ResourceParameterType")) {
        m_ResourceParameterType = xmlGetAttribute(node, "ResourceParameterType");
      }
    }

    // -------------------------------------------------------------------------

    public string Value {
      get { return m_value; }
      set { m_value = value; }
    }

    public string ResourceParameterType {
      get { return m_ResourceParameterType; }
      set { m_ResourceParameterType = value; }
    }

    // -------------------------------------------------------------------------

    public override XmlNode toXmlNode() {
      XmlNode node = new XmlNode("galtedex:ResourceParameter");
      node.setTextContent(m_value);
      // Only a non-null type is written, so a parsed element without the attribute round-trips
      // without it.
      if (m_ResourceParameterType != null) {
        xmlSetAttribute(node, "ResourceParameterType", m_ResourceParameterType);
      }
      
      return node;
    }

  } // class ResourceParameter

} // namespace SOLVEFEN.TimApi.Protocol.Galtedex
