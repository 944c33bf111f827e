using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.io;
using java.net;
using java.util;
using org.w3c.dom;

namespace com.soldetro.graph.xml
{
    /// <summary>
    /// Converts a <tt>PrinoVan</tt> XMLnode to a <tt>PrinoVan</tt>.
    /// 
    /// @since 9.0
    /// </summary>
    [Serializable]
    public class PrinoVanXMLReader : com.soldetro.util.xml.TSTopLevelXMLReader
    {
        internal TSAttributeXMLReader AttributeReader;

        private com.soldetro.graph.PrinoVan graph;

        private TSNodeXMLReader nodeReader;

        private TSEdgeXMLReader edgeReader;

        private const long SerialVersion = -6006971029604789582L;

        /// <summary>
        /// Constructs a new <tt>PrinoVanXMLReader</tt>. This is the default
        /// constructor.
        /// </summary>
        public PrinoVanXMLReader()
        {
            this.Initialize();
        }


        /// <summary>
        /// Constructs a new <tt>PrinoVanXMLReader</tt> with the specified Reader.
        /// 
        /// @param r The Reader to read XML from.
        /// @since 2.0
        /// </summary>
        public PrinoVanXMLReader(Reader r) : base(r)
        {
            this.Initialize();
        }

        /// <summary>
        /// Constructs a new <tt>PrinoVanXMLReader</tt> with the specified File.
        /// 
        /// @param f The File to read XML from.
        /// @since 2.0
        /// </summary>
        public PrinoVanXMLReader(File f) : base(f)
        {
            this.Initialize();
        }

        /// <summary>
        /// Constructs a new <tt>PrinoVanXMLReader</tt> with the specified String.
        /// 
        /// @param str The String to read XML from.
        /// @since 2.0
        /// </summary>
        public PrinoVanXMLReader(String str) : base(str)
        {
            this.Initialize();
        }

        /// <summary>
        /// Constructs a new <tt>PrinoVanXMLReader</tt> with the specified URL.
        /// 
        /// @param url The URL to read XML from.
        /// @since 2.0
        /// </summary>
        public PrinoVanXMLReader(URL url) : base(url)
        {
            this.Initialize();
        }

        /// <summary>
        /// Restores a reader from serialized data.
        /// </summary>
        [HideFromJava]
        protected PrinoVanXMLReader(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Examines the object, and if it is an instance of PrinoVan, then it sets
        /// the graph value.
        /// 
        /// @param obj Object to be examined.
        /// @since 6.1.2
        /// </summary>
        protected internal override void setObjectToRead(object obj)
        {
            if (obj is com.soldetro.graph.PrinoVan)
                this.setGraph((com.soldetro.graph.PrinoVan) obj);
        }
        /// <summary>
        /// Deserializes the <tt>org.w3c.dom.Element</tt> from the XML file. This
        /// method converts the element into the <tt>PrinoVan</tt> object to
        /// which this reader refers.
        /// 
        /// @param e DOM Element.
        /// 
        /// @throws com.soldetro.util.xml.TSObjectNotFoundException
        /// If the referenced object was not found.
        /// @since 2.0
        /// </summary>
        [ThrowsAttribute(typeof(com.soldetro.util.xml.TSObjectNotFoundException))]
        public override void processDOMElement(Element e)
        {
            // Under a graph manager reader the parent has already registered this graph's ID.
            // Standalone, the graph registers itself here.
            if (!(this.getParent() is PrinoVanManagerXMLReader))
            {
                this.setID(TSXMLHelper.parseID(e), this.getGraph());
            }
            TSXMLHelper.parseName(this.getGraph(), e, this);
            TSXMLHelper.parseAttributes(this.getGraph(), this.getAttributeReader(), e, this);
            // Nodes must be read before edges, because ReadEdge resolves source and target through
            // node IDs registered in ReadNode.
            Element element = com.soldetro.util.xml.TSXMLUtilities.findElement(e, "nodes");
            this.ReadNodes(element);
            Element element2 = com.soldetro.util.xml.TSXMLUtilities.findElement(e, "edges");
            this.ReadEdges(element2);
        }

        public virtual void setGraph(com.soldetro.graph.PrinoVan tsg)
        {
            this.graph = tsg;
        }

        /// <summary>
        /// Initializes the tag name and the child readers.
        /// 
        /// @since 7.5.0
        /// </summary>
        private void Initialize()
        {
            this.setTagName("graph");
            this.setNodeReader(this.newNodeXMLReader());
            this.setEdgeReader(this.newEdgeXMLReader());
            this.setAttributeReader(this.newAttributeXMLReader());
        }

        /// <summary>
        /// Reads all edges.
        /// 
        /// @param element DOM Element containing the edges.
        /// @throws com.soldetro.util.xml.TSObjectNotFoundException
        /// If the referenced object was not found.
        /// @since 2.0
        /// </summary>
        private void ReadEdges(Element element)
        {
            // A missing edges element means the graph has no intra-graph edges.
            if (element != null)
            {
                Iterator iterator = com.soldetro.util.xml.TSXMLUtilities.getChildrenByName("edge", element).iterator();
                while (iterator.hasNext())
                {
                    var element2 = (Element) iterator.next();
                    this.ReadEdge(element2);
                }
            }
        }

        /// <summary>
        /// Reads an edge.
        /// 
        /// @param element DOM Element representing the edge.
        /// @throws com.soldetro.util.xml.TSObjectNotFoundException
        /// If the referenced object was not found.
        /// @since 2.0
        /// </summary>
        private void ReadEdge(Element element)
        {
            String id = TSXMLHelper.parseID(element);
            // The edge is looked up before its endpoints are checked, but a missing endpoint still
            // throws even when the edge already exists.
            var tse = (com.soldetro.graph.TSEdge) this.getObject(id);
            int type = TSXMLHelper.parseType(element, 0);
            String sourceId = com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("source", element);
            var sourceNode = (com.soldetro.graph.TSNode) this.getObject(sourceId);
            if (sourceNode == null)
            {
                throw new com.soldetro.util.xml.TSObjectNotFoundException(sourceId);
            }
            String targetId = com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("target", element);
            var targetNode = (com.soldetro.graph.TSNode) this.getObject(targetId);
            if (targetNode == null)
            {
                throw new com.soldetro.util.xml.TSObjectNotFoundException(targetId);
            }
            // Only a new edge is created and registered. A known ID reuses the existing edge.
            if (tse == null)
            {
                // These edges are added to this graph, unlike the manager-level edges in
                // PrinoVanManagerXMLReader. Type 0 selects the untyped overload.
                tse = type != 0
                    ? this.getGraph().addEdge(type, sourceNode, targetNode)
                    : this.getGraph().addEdge(sourceNode, targetNode);
                this.setID(id, tse);
            }
            // getEdgeReader may return the manager's edge reader, so a customised edge reader on
            // the manager also applies to edges inside graphs.
            this.getEdgeReader().setEdge(tse);
            this.getEdgeReader().processDOMElement(element);
        }

        /// <summary>
        /// Reads all nodes.
        /// 
        /// @param element DOM Element that contains all nodes.
        /// @throws com.soldetro.util.xml.TSObjectNotFoundException
        /// If the referenced object was not found.
        /// @since 2.0
        /// </summary>
        private void ReadNodes(Element element)
        {
            if (element != null)
            {
                Iterator iterator = com.soldetro.util.xml.TSXMLUtilities.getChildrenByName("node", element).iterator();
                while (iterator.hasNext())
                {
                    var element2 = (Element) iterator.next();
                    this.ReadNode(element2);
                }
            }
        }

        /// <summary>
        /// Reads a node.
        /// 
        /// @param element DOM Element representing the node.
        /// @throws com.soldetro.util.xml.TSObjectNotFoundException
        /// If the referenced object was not found.
        /// @since 2.0
        /// </summary>
        private void ReadNode(Element element)
        {
            String id = TSXMLHelper.parseID(element);
            // Type 0 is the default and selects the untyped addNode overload.
            int type = TSXMLHelper.parseType(element, 0);
            // An already registered node is reused, and its details are read again onto the same
            // node.
            var tsn = (com.soldetro.graph.TSNode) this.getObject(id);
            if (tsn == null)
            {
                tsn = type != 0 ? this.getGraph().addNode(type) : this.getGraph().addNode();
                this.setID(id, tsn);
            }
            // The single node reader is retargeted for each node before parsing.
            this.getNodeReader().setNode(tsn);
            this.getNodeReader().processDOMElement(element);
        }

        /// <summary>
        /// Gets the attribute reader currently used by this reader.
        /// 
        /// @return The attribute reader currently used by this reader.
        /// @since 7.5.0
        /// </summary>
        public virtual TSAttributeXMLReader getAttributeReader()
        {
            return this.AttributeReader;
        }

        /// <summary>
        /// Gets the applicable edge reader currently used by this reader.
        /// 
        /// @return The edge reader currently used by this reader.
        /// @since 7.5.0
        /// </summary>
        public virtual TSEdgeXMLReader getEdgeReader()
        {
            var reader = this.edgeReader;
            // When this reader belongs to a graph manager reader, the manager's edge reader
            // replaces this reader's own edge reader, so setEdgeReader on this reader has no
            // effect in that case.
            if (this.getParent() != null && this.getParent() is PrinoVanManagerXMLReader)
                reader = ((PrinoVanManagerXMLReader) this.getParent()).getEdgeReader();
            return reader;
        }

        /// <summary>
        /// Gets the graph being converted to the XML representation.
        /// 
        /// @return The graph being converted to the XML representation.
        /// @since 2.0
        /// </summary>
        public virtual com.soldetro.graph.PrinoVan getGraph()
        {
            return this.graph;
        }

        /// <summary>
        /// Gets the node reader currently used by this reader.
        /// 
        /// @return The node reader currently used by this reader.
        /// @since 7.5.0
        /// </summary>
        public virtual TSNodeXMLReader getNodeReader()
        {
            return this.nodeReader;
        }

        /// <summary>
        /// Creates a new instance of <tt>TSAttributeXMLReader</tt>.
        /// @return A newly created instance of <tt>TSAttributeXMLReader</tt>.
        /// @since 7.5.0
        /// </summary>
        protected internal virtual TSAttributeXMLReader newAttributeXMLReader()
        {
            return new TSAttributeXMLReader();
        }

        /// <summary>
        /// Create a new edge reader.
        /// 
        /// @return A newly created edge reader.
        /// @since 7.5.0
        /// </summary>
        protected internal virtual TSEdgeXMLReader newEdgeXMLReader()
        {
            return new TSEdgeXMLReader();
        }

        /// <summary>
        /// Creates a new node XML reader that will read nodes in the graph's DOM
        /// element.
        /// @return A newly created node XML reader.
        /// @since 7.5.0
        /// </summary>
        protected internal virtual TSNodeXMLReader newNodeXMLReader()
        {
            return new TSNodeXMLReader();
        }

        /// <summary>
        /// Sets the attribute reader for this reader.
        /// 
        /// @param tsaxmlr The attribute reader.
        /// @since 7.5.0
        /// </summary>
        public virtual void setAttributeReader(TSAttributeXMLReader tsaxmlr)
        {
            this.AttributeReader = tsaxmlr;
            // setParent is called on the argument, so passing null throws here. The same holds for
            // the other reader setters.
            this.AttributeReader.setParent(this);
        }

        /// <summary>
        /// Sets the edge reader for this reader.
        /// 
        /// @param tsexmlr The edge reader.
        /// @since 7.5.0
        /// </summary>
        public virtual void setEdgeReader(TSEdgeXMLReader tsexmlr)
        {
            this.edgeReader = tsexmlr;
            this.edgeReader.setParent(this);
        }

        /// <summary>
        /// Sets the node reader for this reader.
        /// 
        /// @param tsnxmlr The node reader.
        /// @since 7.5.0
        /// </summary>
        public virtual void setNodeReader(TSNodeXMLReader tsnxmlr)
        {
            this.nodeReader = tsnxmlr;
            this.nodeReader.setParent(this);
        }
    }
}
