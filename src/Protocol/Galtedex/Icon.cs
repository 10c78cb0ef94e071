/*
 * Represents an empty galtedex:Icon element: it stores no data, ignores the content of a parsed
 * node and serializes to a bare element.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /**
     * Icon
     * 
     * Purpose: Icon data container
     * 
     * Tag name: galtedex:Icon
     */

    public class Icon : Container
    {
        public Icon()
        {
        }

        public Icon(Icon value) : base(value)
        {
        }

        public Icon(XmlNode node)
        {
        }

        public override XmlNode toXmlNode()

        {
            XmlNode node = new XmlNode("galtedex:Icon");
            return node;
        }
    }
}
