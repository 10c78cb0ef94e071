/*
 * Implementations build a Message from one parsed XML node.
 */
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol {
	public interface MessageFactory {

		Message createFromXml(XmlNode node);

	}
}
