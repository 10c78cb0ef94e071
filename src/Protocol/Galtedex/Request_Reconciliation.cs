/*
 * Models one request message with a fixed function group and function, and converts it to and from
 * the XML node form used by the protocol layer. An instance can be built empty with those two
 * defaults, copied from another instance, or read back from a parsed node. toXmlNode then writes a
 * request root element that carries a namespace declaration plus one attribute for each field that
 * is set. The three get overrides return the same fields that the properties write, so the base
 * Message sees any later property change.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
    using XmlNode = SOLVEFEN.TimApi.Protocol.XmlNode;

    using Container = SOLVEFEN.TimApi.Protocol.Container;
    using Message = SOLVEFEN.TimApi.Protocol.Message;
    
    
    public class Request_Reconciliation : Message {
        
        private string m_FunctionGroup;
        
        private string m_Function;
        
        /// <summary>
        /// Null means no SequenceNumber attribute, and toXmlNode leaves it out. A stored 0 is a
        /// real value, and it is also what an empty attribute parses to.
        /// </summary>
        private System.Nullable<long> m_SequenceNumber = null;
        
        /// <summary>
        /// Sets the fields through the property setters. The node constructor does not set these
        /// defaults, so a message read from a root without these attributes keeps them null.
        /// </summary>
        public Request_Reconciliation() {
            this.FunctionGroup = "Admin";
            this.Function = "Reconciliation";
        }
        
        public Request_Reconciliation(Request_Reconciliation value) 
                : base(value) {
            this.m_FunctionGroup = value.m_FunctionGroup;
            this.m_Function = value.m_Function;
            this.m_SequenceNumber = value.m_SequenceNumber;
        }
        
        public Request_Reconciliation(XmlNode node) {
            if (xmlHasAttribute(node, "FunctionGroup")) {
                this.m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
            if (xmlHasAttribute(node, "Function")) {
                this.m_Function = xmlGetAttribute(node, "Function");
            }
            if (xmlHasAttribute(node, "SequenceNumber")) {
                // An empty attribute becomes 0, not null. Other text goes through Convert.ToInt64:
                // "42" gives 42, non-digit text throws FormatException, and text beyond the long
                // range throws OverflowException.
                this.m_SequenceNumber = ((xmlGetAttribute(node, "SequenceNumber").Length > 0) 
                            ? System.Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) 
                            : 0);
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
        
        public System.Nullable<long> SequenceNumber {
            get {
                return this.m_SequenceNumber;
            }
            set {
                this.m_SequenceNumber = value;
            }
        }
        
        public override string getFunctionGroup() {
            return this.m_FunctionGroup;
        }
        
        public override string getFunction() {
            return this.m_Function;
        }
        
        public override System.Nullable<long> getSequenceNumber() {
            return this.m_SequenceNumber;
        }
        
        public override global::SOLVEFEN.TimApi.Protocol.XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:Request");
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if ((this.m_FunctionGroup != null)) {
                xmlSetAttribute(node, "FunctionGroup", this.m_FunctionGroup);
            }
            if ((this.m_Function != null)) {
                xmlSetAttribute(node, "Function", this.m_Function);
            }
            // Tests HasValue rather than non-zero, so a stored 0 is written as "0" and still
            // appears in the output.
            if (this.m_SequenceNumber.HasValue) {
                xmlSetAttribute(node, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
            }
            return node;
        }
    }
}
