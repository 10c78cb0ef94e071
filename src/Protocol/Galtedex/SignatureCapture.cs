/*
 * Represents a SignatureCapture element with no attributes or content: parsing ignores the node,
 * and toXmlNode always yields an empty galtedex:SignatureCapture element.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
  public class SignatureCapture : Container
  {
    public SignatureCapture()
    {
    }
    public SignatureCapture(SignatureCapture value) : base(value)
    {
    }

    public SignatureCapture(XmlNode node)
    {
    }

    public override XmlNode toXmlNode()
    {
      XmlNode node = new XmlNode("galtedex:SignatureCapture");

      return node;
    }


  }
}
