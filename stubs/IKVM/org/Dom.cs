// Stand-in for org.w3c.dom, org.xml.sax, javax.xml.parsers and javax.xml.transform (DOM parse, build and write)
// carried by System.Xml. One wrapper per XmlNode, so the same node always gives the same object.
using System;
using System.Runtime.CompilerServices;
using System.Xml;

namespace org.w3c.dom
{
    public interface Node
    {
        string getNodeName();
        string getNodeValue();
        void setNodeValue(string v);
        short getNodeType();
        Node getParentNode();
        NodeList getChildNodes();
        Node getFirstChild();
        Node getLastChild();
        Node getPreviousSibling();
        Node getNextSibling();
        NamedNodeMap getAttributes();
        Document getOwnerDocument();
        Node insertBefore(Node newChild, Node refChild);
        Node replaceChild(Node newChild, Node oldChild);
        Node removeChild(Node oldChild);
        Node appendChild(Node newChild);
        bool hasChildNodes();
        bool hasAttributes();
        Node cloneNode(bool deep);
        string getLocalName();
        string getNamespaceURI();
        string getTextContent();
        void setTextContent(string s);
    }

    /// <summary>The constants of org.w3c.dom.Node, where IKVM puts interface fields.</summary>
    public static class Node__Fields
    {
        public const short ELEMENT_NODE = 1, ATTRIBUTE_NODE = 2, TEXT_NODE = 3, CDATA_SECTION_NODE = 4, ENTITY_REFERENCE_NODE = 5,
            ENTITY_NODE = 6, PROCESSING_INSTRUCTION_NODE = 7, COMMENT_NODE = 8, DOCUMENT_NODE = 9, DOCUMENT_TYPE_NODE = 10,
            DOCUMENT_FRAGMENT_NODE = 11, NOTATION_NODE = 12;
    }

    public interface NodeList { Node item(int index); int getLength(); }
    public interface NamedNodeMap { Node getNamedItem(string name); Node item(int index); int getLength(); Node removeNamedItem(string name); }
    public interface CharacterData : Node { string getData(); void setData(string data); int getLength(); }
    public interface Text : CharacterData { }
    public interface CDATASection : Text { }
    public interface Comment : CharacterData { }
    public interface Attr : Node { string getName(); string getValue(); void setValue(string v); Element getOwnerElement(); }

    public interface Element : Node
    {
        string getTagName();
        string getAttribute(string name);
        void setAttribute(string name, string value);
        void removeAttribute(string name);
        bool hasAttribute(string name);
        Attr getAttributeNode(string name);
        NodeList getElementsByTagName(string name);
    }

    public interface Document : Node
    {
        Element getDocumentElement();
        Element createElement(string tagName);
        Text createTextNode(string data);
        CDATASection createCDATASection(string data);
        Comment createComment(string data);
        Attr createAttribute(string name);
        NodeList getElementsByTagName(string name);
        Node importNode(Node node, bool deep);
    }

    [Serializable]
    public class DOMException : java.lang.RuntimeException
    {
        public short code;
        public DOMException(short code, string message) : base(message) { this.code = code; }
    }
}

namespace org.xml.sax
{
    public interface ErrorHandler
    {
        void warning(SAXParseException e);
        void error(SAXParseException e);
        void fatalError(SAXParseException e);
    }

    [Serializable]
    public class SAXException : java.lang.Exception
    {
        private readonly System.Exception exception;
        public SAXException() { }
        public SAXException(string m) : base(m) { }
        public SAXException(System.Exception e) : base(e) { exception = e; }
        public SAXException(string m, System.Exception e) : base(m, e) { exception = e; }
        public virtual System.Exception getException() => exception;
    }

    [Serializable]
    public class SAXParseException : SAXException
    {
        private readonly string publicId, systemId;
        private readonly int line, column;
        public SAXParseException(string m, string publicId, string systemId, int line, int column) : base(m)
        { this.publicId = publicId; this.systemId = systemId; this.line = line; this.column = column; }
        public int getLineNumber() => line;
        public int getColumnNumber() => column;
        public string getSystemId() => systemId;
        public string getPublicId() => publicId;
    }

    public class InputSource : java.lang.Object
    {
        private java.io.Reader reader;
        private java.io.InputStream stream;
        private string systemId, encoding;
        public InputSource() { }
        public InputSource(java.io.Reader r) { reader = r; }
        public InputSource(java.io.InputStream s) { stream = s; }
        public InputSource(string systemId) { this.systemId = systemId; }
        public java.io.Reader getCharacterStream() => reader;
        public void setCharacterStream(java.io.Reader r) { reader = r; }
        public java.io.InputStream getByteStream() => stream;
        public void setByteStream(java.io.InputStream s) { stream = s; }
        public string getSystemId() => systemId;
        public void setSystemId(string id) { systemId = id; }
        public string getEncoding() => encoding;
        public void setEncoding(string e) { encoding = e; }
    }
}

namespace javax.xml.parsers
{
    using org.w3c.dom;
    using org.xml.sax;

    public class DocumentBuilderFactory : java.lang.Object
    {
        /// <summary>
        /// validating, namespaceAware and coalescing are stored but parse never reads them, so no
        /// DTD validation happens and CDATA sections stay separate nodes, unlike a Java parser set
        /// that way.
        /// </summary>
        internal bool validating, namespaceAware, ignoringComments, ignoringWhitespace, coalescing;
        protected DocumentBuilderFactory() { }
        public static DocumentBuilderFactory newInstance() => new DocumentBuilderFactory();
        public void setValidating(bool v) { validating = v; }
        public void setNamespaceAware(bool v) { namespaceAware = v; }
        public void setIgnoringComments(bool v) { ignoringComments = v; }
        /// <summary>
        /// This drops whitespace-only text everywhere. In Java, ignorable whitespace is dropped
        /// only when a DTD is validated against.
        /// </summary>
        public void setIgnoringElementContentWhitespace(bool v) { ignoringWhitespace = v; }
        public void setCoalescing(bool v) { coalescing = v; }
        public void setExpandEntityReferences(bool v) { }
        /// <summary>External entities are never resolved here, so the features that turn them off are accepted.</summary>
        public void setFeature(string name, bool value) { }
        public bool isValidating() => validating;
        public bool isNamespaceAware() => namespaceAware;
        public DocumentBuilder newDocumentBuilder() => new DocumentBuilder(this);
    }

    public class DocumentBuilder : java.lang.Object
    {
        private readonly DocumentBuilderFactory factory;
        private ErrorHandler handler;
        internal DocumentBuilder(DocumentBuilderFactory f) { factory = f; }
        public void setErrorHandler(ErrorHandler h) { handler = h; }
        public bool isValidating() => factory.validating;
        public Document newDocument() => (Document)global::org.w3c.dom.impl.DomNode.Wrap(new XmlDocument());
        public Document parse(java.io.InputStream s) => parse(new InputSource(s));
        public Document parse(java.io.File f) { var s = new java.io.FileInputStream(f); try { var i = new InputSource(s); i.setSystemId(f.getPath()); return parse(i); } finally { s.close(); } }
        /// <summary>
        /// The string is read as a file path or a "file:" URI only. Other URI schemes fail in the
        /// file read, unlike Java, which fetches any URI it supports.
        /// </summary>
        public Document parse(string uri) => parse(new InputSource(uri));
        public Document parse(InputSource source)
        {
            // The DTD, including internal subset defaults and entity declarations, is skipped. A
            // Java parser reads the internal subset.
            var settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null,
                IgnoreComments = factory.ignoringComments,
                IgnoreWhitespace = factory.ignoringWhitespace,
            };
            var doc = new XmlDocument { PreserveWhitespace = !factory.ignoringWhitespace, XmlResolver = null };
            System.IO.TextReader text = null;
            System.IO.Stream stream = null;
            if (source.getCharacterStream() != null) text = new ReaderText(source.getCharacterStream());
            else if (source.getByteStream() != null) stream = java.io.JavaStreams.Of(source.getByteStream());
            else if (source.getSystemId() != null)
            {
                string id = source.getSystemId();
                stream = new java.io.InputStreamWrapper(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(id.StartsWith("file:") ? new Uri(id).LocalPath : id))).stream;
            }
            else throw new java.lang.IllegalArgumentException("InputSource has no source");
            try
            {
                using (XmlReader reader = text != null ? XmlReader.Create(text, settings) : XmlReader.Create(stream, settings))
                    doc.Load(reader);
            }
            catch (XmlException x)
            {
                var e = new SAXParseException(x.Message, null, source.getSystemId(), x.LineNumber, x.LinePosition);
                // With no handler the error is only thrown. Java's default handler also prints it
                // to the error stream.
                handler?.fatalError(e);
                throw e;
            }
            return (Document)global::org.w3c.dom.impl.DomNode.Wrap(doc);
        }

        /// <summary>A .NET TextReader over a Java Reader.</summary>
        private sealed class ReaderText : System.IO.TextReader
        {
            private readonly java.io.Reader reader;
            private int peeked = -2;
            public ReaderText(java.io.Reader r) { reader = r; }
            public override int Peek() { if (peeked == -2) peeked = reader.read(); return peeked; }
            public override int Read() { if (peeked != -2) { int c = peeked; peeked = -2; return c; } return reader.read(); }
        }
    }

    [Serializable]
    public class FactoryConfigurationError : java.lang.Error
    {
        public FactoryConfigurationError(string m) : base(m) { }
    }

    [Serializable]
    public class ParserConfigurationException : java.lang.Exception
    {
        public ParserConfigurationException() { }
        public ParserConfigurationException(string m) : base(m) { }
    }
}

namespace javax.xml.transform
{
    public interface Source { }
    public interface Result { }

    public static class OutputKeys
    {
        public const string ENCODING = "encoding", INDENT = "indent", METHOD = "method", OMIT_XML_DECLARATION = "omit-xml-declaration", STANDALONE = "standalone";
    }

    public class TransformerFactory : java.lang.Object
    {
        protected TransformerFactory() { }
        public static TransformerFactory newInstance() => new TransformerFactory();
        public Transformer newTransformer() => new Transformer();
        /// <summary>
        /// Every attribute is ignored. Java throws IllegalArgumentException for one it does not
        /// know.
        /// </summary>
        public void setAttribute(string name, object value) { }
    }

    /// <summary>The identity transform: writes a DOM tree as XML text with the output properties asked for.</summary>
    public class Transformer : java.lang.Object
    {
        private readonly java.util.Properties props = new java.util.Properties();
        internal Transformer() { }
        public void setOutputProperty(string name, string value) => props.setProperty(name, value);
        public string getOutputProperty(string name) => props.getProperty(name);
        public void transform(Source source, Result result)
        {
            // Only a DOMSource and a StreamResult are handled. Any other Source, such as
            // StreamSource, or Result throws InvalidCastException, not TransformerException.
            var dom = (dom.DOMSource)source;
            var stream = (stream.StreamResult)result;
            XmlNode node = global::org.w3c.dom.impl.DomNode.Unwrap(dom.getNode());
            string encoding = props.getProperty("encoding", "UTF-8");
            var settings = new XmlWriterSettings
            {
                Indent = "yes" == props.getProperty("indent"),
                OmitXmlDeclaration = "yes" == props.getProperty("omit-xml-declaration"),
                Encoding = java.io.InputStreamReader.Charset(encoding),
            };
            string amount = props.getProperty("{http://xml.apache.org/xslt}indent-amount");
            if (amount != null && int.TryParse(amount, out int n)) settings.IndentChars = new string(' ', n);
            try
            {
                if (stream.getWriter() != null)
                {
                    var sw = new System.IO.StringWriter();
                    using (XmlWriter w = XmlWriter.Create(sw, settings)) node.WriteTo(w);
                    string text = sw.ToString();
                    if (!settings.OmitXmlDeclaration) text = System.Text.RegularExpressions.Regex.Replace(text, "encoding=\"utf-16\"", "encoding=\"" + encoding + "\"");
                    stream.getWriter().write(text);
                    stream.getWriter().flush();
                }
                else
                {
                    java.io.OutputStream o = stream.getOutputStream() ?? new java.io.FileOutputStream(stream.getSystemId());
                    var ms = new System.IO.MemoryStream();
                    using (XmlWriter w = XmlWriter.Create(ms, settings)) node.WriteTo(w);
                    byte[] b = ms.ToArray();
                    o.write(b, 0, b.Length);
                    o.flush();
                    if (stream.getOutputStream() == null) o.close();
                }
            }
            catch (XmlException x) { throw new TransformerException(x.Message); }
        }
    }

    [Serializable]
    public class TransformerException : java.lang.Exception
    {
        public TransformerException(string m) : base(m) { }
        public TransformerException(System.Exception e) : base(e) { }
    }

    [Serializable]
    public class TransformerConfigurationException : TransformerException
    {
        public TransformerConfigurationException(string m) : base(m) { }
    }
}

namespace javax.xml.transform.dom
{
    public class DOMSource : java.lang.Object, javax.xml.transform.Source
    {
        private readonly org.w3c.dom.Node node;
        public DOMSource(org.w3c.dom.Node node) { this.node = node; }
        public org.w3c.dom.Node getNode() => node;
    }
}

namespace javax.xml.transform.stream
{
    public class StreamResult : java.lang.Object, javax.xml.transform.Result
    {
        private readonly java.io.Writer writer;
        private readonly java.io.OutputStream output;
        private readonly string systemId;
        public StreamResult(java.io.Writer w) { writer = w; }
        public StreamResult(java.io.OutputStream o) { output = o; }
        public StreamResult(java.io.File f) { systemId = f.getPath(); }
        public StreamResult(string systemId) { this.systemId = systemId; }
        public java.io.Writer getWriter() => writer;
        public java.io.OutputStream getOutputStream() => output;
        public string getSystemId() => systemId;
    }

    public class StreamSource : java.lang.Object, javax.xml.transform.Source
    {
        /// <summary>
        /// The reader is dropped and the source holds nothing.
        /// </summary>
        public StreamSource(java.io.Reader r) { }
    }
}

namespace org.w3c.dom.impl
{
    /// <summary>The DOM node objects over System.Xml nodes, one class per node kind.</summary>
    public class DomNode : java.lang.Object, Node
    {
        private static readonly ConditionalWeakTable<XmlNode, DomNode> wrappers = new ConditionalWeakTable<XmlNode, DomNode>();
        internal readonly XmlNode node;
        protected DomNode(XmlNode node) { this.node = node; }

        public static Node Wrap(XmlNode n) => n == null ? null : wrappers.GetValue(n, Create);
        private static DomNode Create(XmlNode x)
        {
            switch (x)
            {
                case XmlElement _: return new DomElement(x);
                case XmlDocument _: return new DomDocument(x);
                case XmlCDataSection _: return new DomCData(x);
                case XmlText _: case XmlWhitespace _: case XmlSignificantWhitespace _: return new DomText(x);
                case XmlComment _: return new DomComment(x);
                case XmlAttribute _: return new DomAttr(x);
                default: return new DomNode(x);
            }
        }
        public static XmlNode Unwrap(Node n) => ((DomNode)n).node;
        protected XmlDocument Doc => node as XmlDocument ?? node.OwnerDocument;

        public string getNodeName() => node.Name;
        public string getNodeValue() => node is XmlElement || node is XmlDocument ? null : node.Value;
        public void setNodeValue(string v) { if (!(node is XmlElement) && !(node is XmlDocument)) node.Value = v; }
        public short getNodeType()
        {
            switch (node.NodeType)
            {
                case XmlNodeType.Element: return Node__Fields.ELEMENT_NODE;
                case XmlNodeType.Attribute: return Node__Fields.ATTRIBUTE_NODE;
                case XmlNodeType.Text: case XmlNodeType.Whitespace: case XmlNodeType.SignificantWhitespace: return Node__Fields.TEXT_NODE;
                case XmlNodeType.CDATA: return Node__Fields.CDATA_SECTION_NODE;
                case XmlNodeType.EntityReference: return Node__Fields.ENTITY_REFERENCE_NODE;
                case XmlNodeType.ProcessingInstruction: return Node__Fields.PROCESSING_INSTRUCTION_NODE;
                case XmlNodeType.Comment: return Node__Fields.COMMENT_NODE;
                case XmlNodeType.Document: return Node__Fields.DOCUMENT_NODE;
                case XmlNodeType.DocumentType: return Node__Fields.DOCUMENT_TYPE_NODE;
                case XmlNodeType.DocumentFragment: return Node__Fields.DOCUMENT_FRAGMENT_NODE;
                // Any other .NET node kind, such as the XML declaration, is reported as
                // NOTATION_NODE. A loaded document keeps its declaration as a child node, which a
                // Java DOM does not have.
                default: return Node__Fields.NOTATION_NODE;
            }
        }
        public Node getParentNode() => Wrap(node is XmlAttribute ? null : node.ParentNode);
        public NodeList getChildNodes() => new List(node.ChildNodes);
        public Node getFirstChild() => Wrap(node.FirstChild);
        public Node getLastChild() => Wrap(node.LastChild);
        public Node getPreviousSibling() => Wrap(node.PreviousSibling);
        public Node getNextSibling() => Wrap(node.NextSibling);
        public NamedNodeMap getAttributes() => node.Attributes == null ? null : new Attributes(node.Attributes);
        public Document getOwnerDocument() => node is XmlDocument ? null : (Document)Wrap(node.OwnerDocument);
        /// <summary>
        /// Failures here surface as .NET exceptions rather than DOMException, the same for
        /// replaceChild.
        /// </summary>
        public Node insertBefore(Node newChild, Node refChild) => Wrap(node.InsertBefore(Unwrap(newChild), refChild == null ? null : Unwrap(refChild)));
        public Node replaceChild(Node newChild, Node oldChild) => Wrap(node.ReplaceChild(Unwrap(newChild), Unwrap(oldChild)));
        public Node removeChild(Node oldChild)
        {
            try { return Wrap(node.RemoveChild(Unwrap(oldChild))); }
            catch (ArgumentException x) { throw new DOMException(8, "NOT_FOUND_ERR: " + x.Message); }
        }
        public Node appendChild(Node newChild)
        {
            try { return Wrap(node.AppendChild(Unwrap(newChild))); }
            catch (InvalidOperationException x) { throw new DOMException(3, "HIERARCHY_REQUEST_ERR: " + x.Message); }
            catch (ArgumentException x) { throw new DOMException(4, "WRONG_DOCUMENT_ERR: " + x.Message); }
        }
        public bool hasChildNodes() => node.HasChildNodes;
        public bool hasAttributes() => node.Attributes != null && node.Attributes.Count > 0;
        public Node cloneNode(bool deep) => Wrap(node.CloneNode(deep));
        /// <summary>
        /// A .NET node always has a local name. Java gives null for nodes made by createElement or
        /// by a parser that is not namespace-aware.
        /// </summary>
        public string getLocalName() => node.LocalName;
        public string getNamespaceURI() => string.IsNullOrEmpty(node.NamespaceURI) ? null : node.NamespaceURI;
        /// <summary>
        /// A document node gives all of its text here. Java's getTextContent gives null for a
        /// document.
        /// </summary>
        public string getTextContent() => node.InnerText;
        public void setTextContent(string s) { node.InnerText = s; }
        public override string toString() => "[" + node.Name + ": " + getNodeValue() + "]";

        private sealed class List : java.lang.Object, NodeList
        {
            private readonly XmlNodeList list;
            public List(XmlNodeList l) { list = l; }
            public Node item(int i) => i < 0 || i >= list.Count ? null : Wrap(list[i]);
            public int getLength() => list.Count;
        }

        private sealed class Attributes : java.lang.Object, NamedNodeMap
        {
            private readonly XmlAttributeCollection attrs;
            public Attributes(XmlAttributeCollection a) { attrs = a; }
            public Node getNamedItem(string name) => Wrap(attrs[name]);
            public Node item(int i) => i < 0 || i >= attrs.Count ? null : Wrap(attrs[i]);
            public int getLength() => attrs.Count;
            public Node removeNamedItem(string name) => Wrap(attrs.RemoveNamedItem(name));
        }

        internal static NodeList Of(XmlNodeList l) => new List(l);
    }

    public sealed class DomElement : DomNode, Element
    {
        internal DomElement(XmlNode n) : base(n) { }
        private XmlElement El => (XmlElement)node;
        public string getTagName() => El.Name;
        public string getAttribute(string name) => El.GetAttribute(name);
        public void setAttribute(string name, string value)
        {
            try { El.SetAttribute(name, value); }
            catch (XmlException x) { throw new DOMException(5, "INVALID_CHARACTER_ERR: " + x.Message); }
        }
        public void removeAttribute(string name) => El.RemoveAttribute(name);
        public bool hasAttribute(string name) => El.HasAttribute(name);
        public Attr getAttributeNode(string name) => (Attr)Wrap(El.GetAttributeNode(name));
        public NodeList getElementsByTagName(string name) => Of(El.GetElementsByTagName(name));
    }

    public sealed class DomDocument : DomNode, Document
    {
        internal DomDocument(XmlNode n) : base(n) { }
        public Element getDocumentElement() => (Element)Wrap(((XmlDocument)node).DocumentElement);
        public Element createElement(string tagName)
        {
            try { return (Element)Wrap(Doc.CreateElement(tagName)); }
            catch (XmlException x) { throw new DOMException(5, "INVALID_CHARACTER_ERR: " + x.Message); }
        }
        public Text createTextNode(string data) => (Text)Wrap(Doc.CreateTextNode(data));
        public CDATASection createCDATASection(string data) => (CDATASection)Wrap(Doc.CreateCDataSection(data));
        public Comment createComment(string data) => (Comment)Wrap(Doc.CreateComment(data));
        public Attr createAttribute(string name) => (Attr)Wrap(Doc.CreateAttribute(name));
        public NodeList getElementsByTagName(string name) => Of(((XmlDocument)node).GetElementsByTagName(name));
        public Node importNode(Node n, bool deep) => Wrap(Doc.ImportNode(Unwrap(n), deep));
    }

    public class DomText : DomNode, Text
    {
        internal DomText(XmlNode n) : base(n) { }
        public string getData() => node.Value;
        public void setData(string data) { node.Value = data; }
        public int getLength() => node.Value?.Length ?? 0;
    }

    public sealed class DomCData : DomText, CDATASection
    {
        internal DomCData(XmlNode n) : base(n) { }
    }

    public sealed class DomComment : DomNode, Comment
    {
        internal DomComment(XmlNode n) : base(n) { }
        public string getData() => node.Value;
        public void setData(string data) { node.Value = data; }
        public int getLength() => node.Value?.Length ?? 0;
    }

    public sealed class DomAttr : DomNode, Attr
    {
        internal DomAttr(XmlNode n) : base(n) { }
        public string getName() => node.Name;
        public string getValue() => node.Value;
        public void setValue(string v) { node.Value = v; }
        public Element getOwnerElement() => (Element)Wrap(((XmlAttribute)node).OwnerElement);
    }
}
