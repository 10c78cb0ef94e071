/*
 * Carries no data: it serializes to an empty galtedex:ScreenshotOptions element, and its XML
 * constructor ignores the node's content.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class ScreenshotOptions : Container
    {
        public ScreenshotOptions()
        {

        }

        public ScreenshotOptions(ScreenshotOptions value) : base(value)
        {
        }

        public ScreenshotOptions(XmlNode node) 
        {

        }

        public override XmlNode toXmlNode()
        {
            XmlNode root = new XmlNode("galtedex:ScreenshotOptions");
            return root;
        }
    }
}
