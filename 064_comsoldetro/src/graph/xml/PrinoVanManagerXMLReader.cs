using System;
using System.Runtime.Serialization;
using com.soldetro.licensing;
using IKVM.Attributes;
using java.io;
using java.net;
using java.util;
using org.w3c.dom;

namespace com.soldetro.graph.xml
{
    /// <summary>
    /// Converts a <tt>PrinoVanManager</tt> XMLnode to a <tt>PrinoVanManager</tt>
    /// object.
    /// 
    /// @since 9.0
    /// </summary>
    [Serializable]
    public class PrinoVanManagerXMLReader : com.soldetro.util.xml.TSTopLevelXMLReader
    {
        internal TSAttributeXMLReader AttributeReader;

        private com.soldetro.graph.PrinoVanManager graphManager;

        private PrinoVanXMLReader graphReader;

        private TSEdgeXMLReader edgeReader;

        [NonSerialized]
        private com.soldetro.common.TemplateRegistry templateRegistry;

        private const long SerialVersion = -3539378277491788082L;

        /// <summary>
        /// Initializes the tag name and the child readers.
        /// 
        /// @since 7.5.0
        /// </summary>
        private void Initialize()
        {
            this.setTagName("graphManager");
            this.setGraphReader(this.newGraphXMLReader());
            this.setEdgeReader(this.newEdgeXMLReader());
            this.setAttributeReader(this.newAttributeXMLReader());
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
        /// Gets the edge reader currently used by this reader.
        /// 
        /// @return The edge reader currently used by this reader.
        /// @since 7.5.0
        /// </summary>
        public virtual TSEdgeXMLReader getEdgeReader()
        {
            return this.edgeReader;
        }

        /// <summary>
        /// Gets the graph manager into which the XML data will be placed during the
        /// conversion.
        /// 
        /// @return The graph manager into which the XML data will be placed during
        /// the conversion.
        /// @since 2.0
        /// </summary>
        public virtual com.soldetro.graph.PrinoVanManager getGraphManager()
        {
            return this.graphManager;
        }

        /// <summary>
        /// Gets the graph reader currently used by this reader.
        /// 
        /// @return The graph reader currently used by this reader.
        /// @since 7.5.0
        /// </summary>
        public virtual PrinoVanXMLReader getGraphReader()
        {
            return this.graphReader;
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
        /// Creates a new edge reader.
        /// 
        /// @return A newly created edge reader.
        /// @since 7.5.0
        /// </summary>
        protected internal virtual TSEdgeXMLReader newEdgeXMLReader()
        {
            return new TSEdgeXMLReader();
        }

        /// <summary>
        /// Creates a new graph XML reader that will read graph elements in the
        /// graph manager's DOM element.
        /// 
        /// @return A newly created graph XML reader.
        /// @since 7.5.0
        /// </summary>
        protected internal virtual PrinoVanXMLReader newGraphXMLReader()
        {
            return new PrinoVanXMLReader();
        }

        /// <summary>
        /// Set the attribute reader to use for this reader.
        /// 
        /// @param tsaxmlr The attribute reader.
        /// @since 7.5.0
        /// </summary>
        public virtual void setAttributeReader(TSAttributeXMLReader tsaxmlr)
        {
            this.AttributeReader = tsaxmlr;
            this.AttributeReader.setParent(this);
        }

        /// <summary>
        /// Set the edge reader to use for this reader.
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
        /// Sets the graph manager into which the XML data will be placed during the
        /// conversion to the new graph manager.
        /// 
        /// @param tsgm <tt>PrinoVanManager</tt> to be populated.
        /// @since 2.0
        /// </summary>
        public virtual void setGraphManager(com.soldetro.graph.PrinoVanManager tsgm)
        {
            this.graphManager = tsgm;
        }

        /// <summary>
        /// Set the graph reader to use for this reader.
        /// 
        /// @param tsgxmlr The graph reader.
        /// @since 7.5.0
        /// </summary>
        public virtual void setGraphReader(PrinoVanXMLReader tsgxmlr)
        {
            this.graphReader = tsgxmlr;
            this.graphReader.setParent(this);
        }

        /// <summary>
        /// Constructs a new <tt>PrinoVanManagerXMLReader</tt>. This is the default
        /// constructor.
        /// </summary>
        public PrinoVanManagerXMLReader()
        {
            this.Initialize();
        }

        /// <summary>
        /// Constructs a new <tt>PrinoVanManagerXMLReader</tt> with the specified
        /// Reader.
        /// 
        /// @param r The Reader to read XML from.
        /// @since 2.0
        /// </summary>
        public PrinoVanManagerXMLReader(Reader r) : base(r)
        {
            this.Initialize();
        }

        /// <summary>
        /// Constructs a new <tt>PrinoVanManagerXMLReader</tt> with the specified
        /// File.
        /// 
        /// @param f The File to read XML from.
        /// @since 2.0
        /// </summary>
        public PrinoVanManagerXMLReader(File f) : base(f)
        {
            this.Initialize();
        }

        /// <summary>
        /// Constructs a new <tt>PrinoVanManagerXMLReader</tt> with the specified
        /// String.
        /// 
        /// @param str The String to read XML from.
        /// @since 2.0
        /// </summary>
        public PrinoVanManagerXMLReader(String str) : base(str)
        {
            this.Initialize();
        }

        /// <summary>
        /// Constructs a new <tt>PrinoVanManagerXMLReader</tt> with the specified
        /// URL.
        /// 
        /// @param url The URL to read XML from.
        /// @since 2.0
        /// </summary>
        public PrinoVanManagerXMLReader(URL url) : base(url)
        {
            this.Initialize();
        }

        /// <summary>
        /// Restores a reader from serialized data.
        /// </summary>
        [HideFromJava]
        protected PrinoVanManagerXMLReader(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Examines the object, and if it is an instance of
        /// <tt>PrinoVanManager</tt>, then it sets the graph manager value.
        /// 
        /// @param obj Object to be examined.
        /// @since 6.1.2
        /// </summary>
        protected internal override void setObjectToRead(object obj)
        {
            if (obj is com.soldetro.graph.PrinoVanManager)
                this.setGraphManager((com.soldetro.graph.PrinoVanManager) obj);
        }

        /// <summary>
        /// Deserializes the <tt>org.w3c.dom.Element</tt> from the XML file. This
        /// method converts the element into the <tt>PrinoVanManager</tt> object to
        /// which this reader refers.
        /// 
        /// @param e DOM Element.
        /// 
        /// @throws com.soldetro.util.xml.TSObjectNotFoundException
        /// If the referenced object was not found.
        /// @since 7.5.0
        /// </summary>
        [ThrowsAttribute(typeof(com.soldetro.util.xml.TSObjectNotFoundException))]
        public override void processDOMElement(Element e)
        {
            // The license is checked before anything is created, so a file with nested graphs
            // fails before the graph manager is partly filled.
            this.checkLicense(e);
            // The template registry is rebuilt from each processed element, so getTemplateReader
            // returns the one for the most recent document.
            this.templateRegistry = new com.soldetro.common.TemplateRegistry(e);
            // The manager registers itself under its saved ID first, so later elements can
            // reference it through the shared table.
            this.setID(TSXMLHelper.parseID(e), this.getGraphManager());
            TSXMLHelper.parseAttributes((com.soldetro.util.TSAttributedObject) this.getGraphManager(), this.getAttributeReader(), e, this);
            // Without an instances element only the manager's ID and attributes are read, and no
            // graphs or edges are created.
            Element element = com.soldetro.util.xml.TSXMLUtilities.findElement(e, "instances");
            if (element != null)
            {
                // Graphs are read first because nodes are created inside them, and edges and
                // relations look nodes up by ID.
                Element element2 = com.soldetro.util.xml.TSXMLUtilities.findElement(element, "graphs");
                this.ReadGraphs(element2);
                Element element3 = com.soldetro.util.xml.TSXMLUtilities.findElement(element, "childGraphRelations");
                // The first pass creates only relations whose parent already exists, meaning nodes
                // or graphs read in the graph pass, and it skips the rest without failing.
                this.ReadChildGraphRelations(element3, false);
                Element element4 = com.soldetro.util.xml.TSXMLUtilities.findElement(element, "edges");
                // Manager-level edges are read after the first relation pass, so edges that attach
                // to a nested graph's nodes can be resolved.
                this.ReadEdges(element4);
                // The second pass picks up relations whose parent is a manager-level edge created
                // just above, and it now throws if a parent is still missing. Relations already
                // created in the first pass are skipped because their IDs are registered.
                this.ReadChildGraphRelations(element3, true);
            }
        }

        /// <summary>
        /// Returns the template reader capable of reading the template used to
        /// produce the data file.
        /// 
        /// @return The template reader capable of reading the template used to
        /// produce the data file.
        /// @since 9.0.0
        /// </summary>
        public override com.soldetro.common.TemplateRegistry getTemplateReader()
        {
            return this.templateRegistry;
        }

        /// <summary>
        /// Reads the graph elements from the graph manager's DOM elements.
        /// 
        /// @param element DOM Element representing a graph.
        /// 
        /// @throws TSObjectNotFoundException
        /// If the referenced object was not found.
        /// @since 2.0
        /// </summary>
        private void ReadGraphs(Element element)
        {
            // A missing graphs element is treated as empty.
            if (element != null)
            {
                // Only direct "graph" children are read, in document order.
                Iterator iterator = com.soldetro.util.xml.TSXMLUtilities.getChildrenByName("graph", element).iterator();
                while (iterator.hasNext())
                {
                    var element2 = (Element) iterator.next();
                    this.ReadGraph(element2);
                }
            }
        }

        /// <summary>
        /// Reads the child graph relations from the graph manager's DOM elements.
        /// 
        /// @param element DOM Element representing a child graph relation.
        /// @param readAll Whether to read all child graph relation or else read all
        /// but not the edge represented by the param element. Set to
        /// false to filter out the edge representing a
        /// child-parent relation, and set to true to read all
        /// child graph relations.
        /// @throws TSObjectNotFoundException
        /// If the referenced object was not found.
        /// @since 2.0
        /// </summary>
        private void ReadChildGraphRelations(Element element, bool readAll)
        {
            if (element != null)
            {
                Iterator iterator = com.soldetro.util.xml.TSXMLUtilities.getChildrenByName("childGraphRelation", element).iterator();
                while (iterator.hasNext())
                {
                    var relation = (Element) iterator.next();
                    this.ReadChildGraphRelation(relation, readAll);
                }
            }
        }

        /// <summary>
        /// Read a graph element.
        /// 
        /// @param element DOM Element representing a graph.
        /// 
        /// @throws com.soldetro.util.xml.TSObjectNotFoundException
        /// If the referenced object was not found.
        /// @since 2.0
        /// </summary>
        private void ReadGraph(Element element)
        {
            String id = TSXMLHelper.parseID(element);
            // If the ID is already registered, the existing graph is reused and only its content
            // is re-read, so a duplicate graph element does not create a second graph.
            var tsg = (com.soldetro.graph.PrinoVan) this.getObject(id);
            // Type 0 is the default and selects the untyped addGraph overload.
            int type = TSXMLHelper.parseType(element, 0);
            if (tsg == null)
            {
                tsg = type != 0 ? this.getGraphManager().addGraph(type) : this.getGraphManager().addGraph();
                // The ID is registered here rather than in the graph reader, because
                // PrinoVanXMLReader skips setID when its parent is this class.
                this.setID(id, tsg);
            }
            // One graph reader is shared by all graphs, so it is pointed at the current graph
            // before each element.
            this.getGraphReader().setGraph(tsg);
            this.getGraphReader().processDOMElement(element);
        }

        /// <summary>
        /// Read a child graph relation.
        /// 
        /// @param element DOM Element representing a child graph relation.
        /// @param readAll Whether to read all child graph relation or else read all
        /// but not the edge represented by the param element. Set to
        /// false to filter out the edge representing a
        /// child-parent relation, and set to true to read all
        /// child graph relations.
        /// @throws com.soldetro.util.xml.TSObjectNotFoundException
        /// If the referenced object was not found.
        /// @since 2.0
        /// </summary>
        private void ReadChildGraphRelation(Element element, bool readAll)
        {
            String id = TSXMLHelper.parseID(element);
            String parentId = com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("parent", element);
            var tsgm = (com.soldetro.graph.PrinoVanMember) this.getObject(parentId);
            // With readAll false, an unresolved parent is silently deferred to the second pass.
            // With readAll true, it is an error.
            if (tsgm == null && readAll)
            {
                throw new com.soldetro.util.xml.TSObjectNotFoundException(parentId);
            }
            if (tsgm != null)
            {
                String graphId = com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("graph", element);
                var tsg = (com.soldetro.graph.PrinoVan) this.getObject(graphId);
                // The child graph must already exist from ReadGraphs. Otherwise the relation fails
                // in both passes.
                if (tsg == null)
                {
                    throw new com.soldetro.util.xml.TSObjectNotFoundException(graphId);
                }
                var tse = (com.soldetro.graph.TSEdge) this.getObject(id);
                // Relations whose ID is already registered are skipped, which keeps the second
                // pass from attaching the same child graph twice.
                if (tse == null)
                {
                    // A license failure here is ignored, and the edge ID is still registered with
                    // whatever getChildGraphForestEdge returns. checkLicense has already refused
                    // files with relations when the feature is absent.
                    try
                    {
                        tsgm.setChildGraph(tsg);
                    }
                    catch (TSLicenseRuntimeException)
                    {
                    }
                    
                    this.setID(id, tsgm.getChildGraphForestEdge());
                }
            }
        }

        /// <summary>
        /// Reads all edges.
        /// 
        /// @param element The DOM Element that contains all edge XML nodes.
        /// 
        /// @throws com.soldetro.util.xml.TSObjectNotFoundException
        /// If the referenced object was not found.
        /// @since 2.0
        /// </summary>
        private void ReadEdges(Element element)
        {
            // A missing edges element is treated as empty.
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
        /// Checks if the PrinoVanManager - PrinoVan - TSEdge - constructs are likely
        /// nested and thus require DRILL_DOWN license feature support. If so, we
        /// throw an exception outlining the issue.
        /// 
        /// @param e the element we will inspect for whether DRILL_DOWN is needed
        /// for the given XML file.
        /// @since 7.5.4
        /// </summary>
        [ThrowsAttribute(typeof(TSLicenseRuntimeException))]
        protected internal virtual void checkLicense(Element e)
        {
            TSLicenseRuntimeException licenseException;
            try
            {
                // If the drill-down feature is licensed, any file is accepted and nothing is
                // inspected.
                TSILicenseManager.checkLicenseException(com.soldetro.util.TSInternalFeatures.DRILL_DOWN);
                return;
            }
            catch (TSLicenseRuntimeException ex)
            {
                licenseException = ex;
            }
            // Without the feature, the file is rejected only if it holds child graph relations.
            // Flat files still load.
            Element element = com.soldetro.util.xml.TSXMLUtilities.findElement(e, "instances");
            if (element != null)
            {
                Element element2 = com.soldetro.util.xml.TSXMLUtilities.findElement(element, "childGraphRelations");
                // hasChildNodes counts any child node, so whitespace text inside an otherwise
                // empty childGraphRelations element also triggers the exception.
                if (element2 != null && element2.hasChildNodes())
                {
                    throw licenseException;
                }
            }
        }

        /// <summary>
        /// Read an edge from a DOM Element representing an edge.
        /// 
        /// @param element The DOM Element that represents an edge.
        /// 
        /// @throws com.soldetro.util.xml.TSObjectNotFoundException
        /// If the referenced object was not found.
        /// @since 2.0
        /// </summary>
        private void ReadEdge(Element element)
        {
            String id = TSXMLHelper.parseID(element);
            int type = TSXMLHelper.parseType(element, 0);
            String sourceId = com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("source", element);
            // Both endpoints must already be registered, from graphs or from earlier parts of the
            // file. An unknown ID fails before any edge is created.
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
            // An existing edge with this ID is reused and only its details are re-read.
            var tse = (com.soldetro.graph.TSEdge) this.getObject(id);
            if (tse == null)
            {
                // Manager-level edges are added through the graph manager rather than a single
                // graph. Type 0 selects the untyped overload.
                tse = type != 0
                    ? this.getGraphManager().addEdge(type, sourceNode, targetNode)
                    : this.getGraphManager().addEdge(sourceNode, targetNode);
                this.setID(id, tse);
            }
            // The shared edge reader is retargeted for each element before it parses the details.
            this.getEdgeReader().setEdge(tse);
            this.getEdgeReader().processDOMElement(element);
        }
    }
}
