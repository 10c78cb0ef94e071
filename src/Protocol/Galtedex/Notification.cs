/*
 * Represents a notification message that carries only a FunctionGroup and Function pair, both as
 * optional attributes. It derives from Message rather than Container. Its getFunctionGroup and
 * getFunction overrides return those same two fields to code that handles messages in general.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	using Constants = SOLVEFEN.TimApi.Protocol.Constants;

	public class Notification : Message {
		private string m_FunctionGroup;
		private string m_Function;
		public Notification() : base() {
		}

		public Notification(Notification value) : base(value) {
			this.m_FunctionGroup = value.m_FunctionGroup;
			this.m_Function = value.m_Function;
		}

		public Notification(XmlNode node) : base() {
			if (xmlHasAttribute(node, "FunctionGroup")) {
				this.m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
			}
			if (xmlHasAttribute(node, "Function")) {
				this.m_Function = xmlGetAttribute(node, "Function");
			}
		}

		public string FunctionGroup {
			get {
				return this.m_FunctionGroup;
			}
			set {
				this.m_FunctionGroup = value;
			}
		}

		public string Function {
			get {
				return this.m_Function;
			}
			set {
				this.m_Function = value;
			}
		}

		public override string getFunctionGroup() {
			return this.m_FunctionGroup;
		}

		public override string getFunction() {
			return this.m_Function;
		}

		public override XmlNode toXmlNode() {
			var node = new XmlNode("galtedex:Notification");
			// Declares the galtedex namespace prefix on this element, which the Container-based
			// classes do not do; the XML constructor does not read the declaration back.
			xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");
			if (this.m_FunctionGroup != null) {
				xmlSetAttribute(node, "FunctionGroup", this.m_FunctionGroup);
			}
			if (this.m_Function != null) {
				xmlSetAttribute(node, "Function", this.m_Function);
			}
			return node;
		}


	}
}
