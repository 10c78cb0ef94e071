/*
 * Holds a resource reference, its display settings and an optional list of placeholder items, and
 * reads them from or writes them to an XML node. The id, timeout and theme travel as attributes of
 * a ResourceData element. Language is the text of a child element, and the placeholder list is a
 * nested child container that does its own conversion through its node constructor and copy
 * constructor. Unlike the message classes, the element written here carries no namespace
 * declaration of its own.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
    using XmlNode = SOLVEFEN.TimApi.Protocol.XmlNode;

    using Container = SOLVEFEN.TimApi.Protocol.Container;
    
    
    public class ResourceData : Container {
        
        /// <summary>
        /// Nullable so that an absent attribute stays distinct from an explicit 0, and toXmlNode
        /// writes the attribute only when a value is held.
        /// </summary>
        private System.Nullable<int> m_ResourceId = null;
        
        private System.Nullable<long> m_Timeout = null;
        
        private string m_Theme;
        
        private string m_Language;
        
        private PlaceholderItemList m_PlaceholderItemList;
        
        /// <summary>
        /// Leaves every field null, so toXmlNode on a fresh instance gives a bare ResourceData
        /// element with no attributes or children.
        /// </summary>
        public ResourceData() {
        }
        
        public ResourceData(ResourceData value) 
                : base(value) {
            this.m_ResourceId = value.m_ResourceId;
            this.m_Timeout = value.m_Timeout;
            this.m_Theme = value.m_Theme;
            this.m_Language = value.m_Language;
            // The list is rebuilt through its own copy constructor instead of being shared, so
            // edits to the copy's list do not reach the source. The strings can be shared because
            // .NET strings are immutable.
            this.m_PlaceholderItemList = value.m_PlaceholderItemList != null ? new PlaceholderItemList(value.m_PlaceholderItemList) : null;
        }
        
        public ResourceData(XmlNode node) {
            if (xmlHasAttribute(node, "ResourceId")) {
                // This field is parsed in Int32 range, unlike the long Timeout: "3000000000" makes
                // Convert.ToInt32 throw OverflowException. An empty attribute gives 0, and a
                // missing attribute leaves the field null.
                this.m_ResourceId = ((xmlGetAttribute(node, "ResourceId").Length > 0) 
                            ? System.Convert.ToInt32(xmlGetAttribute(node, "ResourceId")) 
                            : 0);
            }
            if (xmlHasAttribute(node, "Timeout")) {
                this.m_Timeout = ((xmlGetAttribute(node, "Timeout").Length > 0) 
                            ? System.Convert.ToInt64(xmlGetAttribute(node, "Timeout")) 
                            : 0);
            }
            if (xmlHasAttribute(node, "Theme")) {
                this.m_Theme = xmlGetAttribute(node, "Theme");
            }
            // Language is read from the text of a child element rather than an attribute, which
            // matches how toXmlNode writes it back.
            if (xmlHasChild(node, "galtedex:Language")) {
                this.m_Language = xmlGetChild(node, "galtedex:Language").getTextContent();
            }
            // The child node is handed whole to the list's node constructor, which parses its own
            // contents.
            if (xmlHasChild(node, "galtedex:PlaceholderItemList")) {
                this.m_PlaceholderItemList = new PlaceholderItemList(xmlGetChild(node, "galtedex:PlaceholderItemList"));
            }
        }
        
        public System.Nullable<int> ResourceId {
            get {
                return this.m_ResourceId;
            }
            set {
                this.m_ResourceId = value;
            }
        }
        
        public System.Nullable<long> Timeout {
            get {
                return this.m_Timeout;
            }
            set {
                this.m_Timeout = value;
            }
        }
        
        public string Theme {
            get {
                return this.m_Theme;
            }
            set {
                this.m_Theme = value;
            }
        }
        
        public string Language {
            get {
                return this.m_Language;
            }
            set {
                this.m_Language = value;
            }
        }
        
        public PlaceholderItemList PlaceholderItemList {
            get {
                return this.m_PlaceholderItemList;
            }
            set {
                this.m_PlaceholderItemList = value;
            }
        }
        
        public override global::SOLVEFEN.TimApi.Protocol.XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:ResourceData");
            // Attributes are written only for set fields, so a field parsed from an empty numeric
            // attribute comes back as "0", not empty.
            if (this.m_ResourceId.HasValue) {
                xmlSetAttribute(node, "ResourceId", this.m_ResourceId.Value.ToString());
            }
            if (this.m_Timeout.HasValue) {
                xmlSetAttribute(node, "Timeout", this.m_Timeout.Value.ToString());
            }
            if ((this.m_Theme != null)) {
                xmlSetAttribute(node, "Theme", this.m_Theme);
            }
            // The order of these calls fixes the output order: Language is written before
            // PlaceholderItemList, whatever order they had in a parsed node.
            if ((this.m_Language != null)) {
                xmlAddChild(node, "galtedex:Language", this.m_Language);
            }
            if ((this.m_PlaceholderItemList != null)) {
                xmlAddChild(node, "galtedex:PlaceholderItemList", this.m_PlaceholderItemList);
            }
            return node;
        }
    }
}
