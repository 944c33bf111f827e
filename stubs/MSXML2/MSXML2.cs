// Stand-in for MSXML2 (Microsoft XML 6.0): DOMDocument60, IXMLDOMNode, IXMLDOMAttribute with the members the
// NIF tools call (loadXML, selectSingleNode, attributes.getNamedItem, nodeValue), done by System.Xml.
using System.Xml;

namespace MSXML2
{
    public partial interface IXMLDOMNode
    {
        IXMLDOMNamedNodeMap attributes { get; }
        object nodeValue { get; set; }
    }

    public partial interface IXMLDOMAttribute : IXMLDOMNode { }

    public partial interface IXMLDOMNamedNodeMap
    {
        IXMLDOMNode getNamedItem(string name);
    }

    public partial class DOMDocument60
    {
        private readonly XmlDocument doc = new XmlDocument();

        // MSXML answers a parse error with false instead of throwing.
        public bool loadXML(string bstrXML)
        {
            try { doc.LoadXml(bstrXML ?? ""); return true; }
            catch (XmlException) { doc.RemoveAll(); return false; }
        }

        public IXMLDOMNode selectSingleNode(string queryString)
        {
            return DomNode.Wrap(doc.SelectSingleNode(queryString));
        }
    }

    internal partial class DomNode : IXMLDOMAttribute, IXMLDOMNamedNodeMap
    {
        private readonly XmlNode node;
        private DomNode(XmlNode node) { this.node = node; }

        internal static DomNode Wrap(XmlNode node) { return node == null ? null : new DomNode(node); }

        public IXMLDOMNamedNodeMap attributes { get { return node.Attributes == null ? null : this; } }

        public object nodeValue { get { return node.Value; } set { node.Value = (string)value; } }

        public IXMLDOMNode getNamedItem(string name) { return Wrap(node.Attributes.GetNamedItem(name)); }
    }
}
