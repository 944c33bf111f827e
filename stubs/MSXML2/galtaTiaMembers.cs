// Stand-in for MSXML2 (Microsoft XML 6.0), more of it: the DOM members the Excel report engine (142 galtaTia)
// calls - node lists, child and parent nodes, cloning, replacing and appending, element and attribute creation,
// the node's xml text - done by System.Xml.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace MSXML2
{
    /// <summary>The DOM node types, numbered as MSXML numbers them.</summary>
    public enum tagDOMNodeType
    {
        NODE_INVALID = 0, NODE_ELEMENT = 1, NODE_ATTRIBUTE = 2, NODE_TEXT = 3, NODE_CDATA_SECTION = 4,
        NODE_ENTITY_REFERENCE = 5, NODE_ENTITY = 6, NODE_PROCESSING_INSTRUCTION = 7, NODE_COMMENT = 8,
        NODE_DOCUMENT = 9, NODE_DOCUMENT_TYPE = 10, NODE_DOCUMENT_FRAGMENT = 11, NODE_NOTATION = 12
    }

    public partial interface IXMLDOMNode
    {
        IXMLDOMNode parentNode { get; }
        IXMLDOMNodeList childNodes { get; }
        IXMLDOMNode nextSibling { get; }
        IXMLDOMNode replaceChild(IXMLDOMNode newChild, IXMLDOMNode oldChild);
        IXMLDOMNode appendChild(IXMLDOMNode newChild);
        bool hasChildNodes();
        IXMLDOMNode cloneNode(bool deep);
        object nodeTypedValue { get; set; }
        string xml { get; }
        string baseName { get; }
    }

    public partial interface IXMLDOMAttribute
    {
        object value { get; set; }
    }

    public interface IXMLDOMElement : IXMLDOMNode { }

    public partial interface IXMLDOMNamedNodeMap : IEnumerable
    {
        IXMLDOMNode setNamedItem(IXMLDOMNode newItem);
        IXMLDOMNode this[int index] { get; }
        int length { get; }
    }

    public interface IXMLDOMNodeList : IEnumerable
    {
        IXMLDOMNode this[int index] { get; }
        int length { get; }
    }

    public partial class DOMDocument60
    {
        private DomNode Root => DomNode.Wrap(doc);

        /// <summary>Kept for the callers that set them; System.Xml resolves no externals and loads at once.</summary>
        public bool async { get; set; }
        public bool resolveExternals { get; set; }

        public IXMLDOMNodeList selectNodes(string queryString) => new DomNodeList(doc.SelectNodes(queryString));
        public IXMLDOMNodeList childNodes => Root.childNodes;
        public IXMLDOMNode appendChild(IXMLDOMNode newChild) => Root.appendChild(newChild);
        public string xml => Root.xml;

        public IXMLDOMElement createElement(string tagName) => DomNode.Wrap(doc.CreateElement(tagName));

        public IXMLDOMNode createNode(object type, string name, string namespaceURI)
        {
            // The type must convert to a number here, so a name such as "element", which MSXML
            // also takes, throws FormatException. Types other than element, attribute and text
            // throw NotSupportedException, where MSXML creates them.
            switch ((tagDOMNodeType)Convert.ToInt32(type, CultureInfo.InvariantCulture))
            {
                case tagDOMNodeType.NODE_ELEMENT: return DomNode.Wrap(doc.CreateElement(name, namespaceURI));
                case tagDOMNodeType.NODE_ATTRIBUTE: return DomNode.Wrap(doc.CreateAttribute(name, namespaceURI));
                case tagDOMNodeType.NODE_TEXT: return DomNode.Wrap(doc.CreateTextNode(name));
                default: throw new NotSupportedException("The stand-in creates element, attribute and text nodes only.");
            }
        }
    }

    internal partial class DomNode : IXMLDOMElement
    {
        internal XmlNode Node => node;

        /// <summary>
        /// For an attribute this gives its owner element, unlike MSXML, where an attribute's
        /// parentNode is null.
        /// </summary>
        public IXMLDOMNode parentNode => Wrap(node is XmlAttribute a ? a.OwnerElement : node.ParentNode);
        public IXMLDOMNodeList childNodes => new DomNodeList(node.ChildNodes);
        public IXMLDOMNode nextSibling => Wrap(node.NextSibling);
        public bool hasChildNodes() => node.HasChildNodes;
        public IXMLDOMNode cloneNode(bool deep) => Wrap(node.CloneNode(deep));
        public string xml => node.OuterXml;
        public string baseName => node.LocalName;

        public IXMLDOMNode replaceChild(IXMLDOMNode newChild, IXMLDOMNode oldChild)
        {
            return Wrap(node.ReplaceChild(((DomNode)newChild).node, ((DomNode)oldChild).node));
        }

        public IXMLDOMNode appendChild(IXMLDOMNode newChild)
        {
            return Wrap(node.AppendChild(((DomNode)newChild).node));
        }

        /// <summary>Without a schema the typed value is the node's text.</summary>
        public object nodeTypedValue
        {
            get { return node is XmlElement ? node.InnerText : node.Value; }
            set { if (node is XmlElement) node.InnerText = Convert.ToString(value, CultureInfo.InvariantCulture); else node.Value = Convert.ToString(value, CultureInfo.InvariantCulture); }
        }

        public object value { get { return nodeValue; } set { nodeValue = value; } }

        // As the node's own attribute map.
        public IXMLDOMNode setNamedItem(IXMLDOMNode newItem) => Wrap(node.Attributes.SetNamedItem(((DomNode)newItem).node));
        /// <summary>
        /// Out of range, XmlAttributeCollection throws IndexOutOfRangeException, where MSXML's item
        /// gives null.
        /// </summary>
        public IXMLDOMNode this[int index] => Wrap(node.Attributes[index]);
        public int length => node.Attributes.Count;
        public IEnumerator GetEnumerator() => node.Attributes.Cast<XmlNode>().Select(Wrap).ToList().GetEnumerator();
    }

    internal class DomNodeList : IXMLDOMNodeList
    {
        private readonly XmlNodeList nodes;
        internal DomNodeList(XmlNodeList nodes) { this.nodes = nodes; }

        public IXMLDOMNode this[int index] => DomNode.Wrap(nodes[index]);
        public int length => nodes.Count;
        public IEnumerator GetEnumerator() => nodes.Cast<XmlNode>().Select(DomNode.Wrap).ToList().GetEnumerator();
    }
}
