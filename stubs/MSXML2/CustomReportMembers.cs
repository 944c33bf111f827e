// Stand-in for MSXML2 (Microsoft XML 6.0), more of it: the DOM members the custom report wizard (133) calls - the
// node's name, removing and inserting children, queries from a node, the document element - done by System.Xml.
using System.Xml;

namespace MSXML2
{
    public partial interface IXMLDOMNode
    {
        string nodeName { get; }
        IXMLDOMNode removeChild(IXMLDOMNode childNode);
        IXMLDOMNode insertBefore(IXMLDOMNode newChild, object refChild);
        IXMLDOMNode selectSingleNode(string queryString);
        IXMLDOMNodeList selectNodes(string queryString);
    }

    public partial class DOMDocument60
    {
        public IXMLDOMElement documentElement => DomNode.Wrap(doc.DocumentElement);
    }

    internal partial class DomNode
    {
        public string nodeName => node.Name;
        public IXMLDOMNode removeChild(IXMLDOMNode childNode) => Wrap(node.RemoveChild(((DomNode)childNode).node));
        public IXMLDOMNode selectSingleNode(string queryString) => Wrap(node.SelectSingleNode(queryString));
        public IXMLDOMNodeList selectNodes(string queryString) => new DomNodeList(node.SelectNodes(queryString));

        /// <summary>Inserts before the reference child; without one (null) the new child goes last.</summary>
        public IXMLDOMNode insertBefore(IXMLDOMNode newChild, object refChild)
        {
            return Wrap(node.InsertBefore(((DomNode)newChild).node, (refChild as DomNode)?.node));
        }
    }
}
