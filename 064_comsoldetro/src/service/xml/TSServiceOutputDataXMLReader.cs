using System;
using System.Runtime.Serialization;
using com.soldetro.common;
using com.soldetro.util;
using com.soldetro.util.option;
using com.soldetro.util.xml;
using org.w3c.dom;
using java.lang;
using java.util;

namespace com.soldetro.service.xml
{
    [Serializable]
    public class TSServiceOutputDataXMLReader : TSTopLevelXMLReader
    {
        private const long serialVersionUID = 907383990654299877L;

        internal TSServiceOutputData OutputData;

        /// <summary>
        /// Creates a reader which reads from the given <code>java.io.Reader</code>.
        /// </summary>
        /// <param name="r"> Java Stream to read the XML string </param>
        public TSServiceOutputDataXMLReader(java.io.Reader r) : base(r)
        {
            initialize();
        }

        /// <summary>
        /// Creates a "blank" resource.
        /// <para>
        /// This method also calls the <code>initialize()</code> method to perform
        /// any initialization necessary.
        /// </para>
        /// </summary>
        public TSServiceOutputDataXMLReader() : base()
        {
            initialize();
        }

        /// <summary>
        /// Creates a reader which reads from the given file.
        /// </summary>
        /// <param name="f"> name of a java XML file. </param>
        /// <exception cref="java.io.FileNotFoundException">
        /// if the specified file does not exist,
        /// is a directory rather than a regular file,
        /// or for some other reason cannot be opened for
        /// reading. </exception>
        public TSServiceOutputDataXMLReader(java.io.File f) : base(f)
        {
            initialize();
        }

        /// <summary>
        /// Creates a reader which reads from the given file.
        /// </summary>
        /// <param name="str"> name of a java XML file. </param>
        /// <exception cref="java.io.FileNotFoundException">
        /// if the specified file does not exist,
        /// is a directory rather than a regular file,
        /// or for some other reason cannot be opened for
        /// reading. </exception>
        public TSServiceOutputDataXMLReader(string str) : base(str)
        {
            initialize();
        }

        /// <summary>
        /// Creates a reader which reads from the given file.
        /// </summary>
        /// <param name="url"> URL of a java XML file.
        /// </param>
        /// <exception cref="java.io.FileNotFoundException">
        /// if the specified file does not exist,
        /// is a directory rather than a regular file,
        /// or for some other reason cannot be opened for
        /// reading. </exception>
        public TSServiceOutputDataXMLReader(java.net.URL url) : base(url)
        {
            initialize();
        }

        /// <summary>
        /// Creates a reader from serialized data.
        /// </summary>
        protected TSServiceOutputDataXMLReader(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Sets the tag name of the top level element.
        /// </summary>
        private void initialize()
        {
            // Both reader and writer use "serviceOutput", so a file written here reads back with
            // this class.
            setTagName("serviceOutput");
        }

        /// <summary>
        /// Sets the object for the reader.
        /// 
        /// Subclass should implement this method if it is able to take in any
        /// objects to read.
        /// </summary>
        /// <param name="obj"> object to be read. </param>
        protected internal override void setObjectToRead(object obj)
        {
            // Objects of any other type are ignored and the current output data is kept.
            if (obj is TSServiceOutputData)
            {
                setServiceOutputData((TSServiceOutputData)obj);
            }
        }

        /// <summary>
        /// Sets the service output data.
        /// 
        /// </summary>
        /// <param name="tssod">   the service output data </param>
        public virtual void setServiceOutputData(TSServiceOutputData tssod)
        {
            OutputData = tssod;
        }

        /// <summary>
        /// Returns the service output data.
        /// </summary>
        /// <returns> the service output data </returns>
        public virtual TSServiceOutputData getServiceOutputData()
        {
            return OutputData;
        }


        /// <summary>
        /// Processes the given <code>Element</code>.
        /// 
        /// </summary>
        /// <param name="e">  <code>Element</code> to process.
        /// </param>
        /// <exception cref="TSObjectNotFoundException"> if object cannot be found. </exception>
        public override void processDOMElement(Element e)
        {
            // Only direct "option" children are read, in document order; a later option with the
            // same name and context is processed after an earlier one.
            Iterator iter = TSXMLUtilities.getChildrenByName("option", e).iterator();
            while (iter.hasNext())
            {
                Element e2 = (Element)iter.next();

                processOption(e2);
            }
        }

        /// <summary>
        /// Processes service output element. </summary>
        /// <param name="e">  the output element. </param>
        /// <exception cref="TSObjectNotFoundException"> if object cannot be found. </exception>
        private void processOption(Element e)
        {
            string name = TSXMLUtilities.parseStringAttribute("name", e);
            string svalue = TSXMLUtilities.parseStringAttribute("value", e);

            // get outputDescription
            TSServiceResultDescription item = (TSServiceResultDescription) getServiceOutputData().getServiceName().getServiceDescription().getOutputDescription().getItem(name);

            // Options whose name is not in the service's output description are ignored silently,
            // including their context.
            if (item != null)
            {
                string item_context = TSXMLUtilities.parseStringAttribute("context", e);
                object context = null;
                // Edges are matched by the context type string in the output description, which
                // must be exactly "<TSNode, TSNode>"; any other spelling falls through to the
                // single-object branch.
                if (java.lang.String.instancehelper_equals("<TSNode, TSNode>", item.getContext()))
                {
                    // edge
                    List edgeEndNodes = new ObjectLinkedList();
                    // The edge context holds two node IDs separated by one space, as the writer
                    // emits them; a missing second token makes nextToken throw rather than report
                    // an unknown object.
                    StringTokenizer tokenizer = new StringTokenizer(item_context, " ");
                    string node1 = tokenizer.nextToken();
                    string node2 = tokenizer.nextToken();
                    object node1Obj = getObject(node1);
                    object node2Obj = getObject(node2);
                    if (node1Obj == null)
                    {
                        TSObjectNotFoundException ex = new TSObjectNotFoundException(node1);
                        throw ex;
                    }

                    if (node2Obj == null)
                    {
                        TSObjectNotFoundException ex = new TSObjectNotFoundException(node2);
                        throw ex;
                    }

                    // Order matters: the first node added is the one written first, and the writer
                    // reads them back by index 0 and 1.
                    edgeEndNodes.add(node1Obj);
                    edgeEndNodes.add(node2Obj);
                    context = edgeEndNodes;
                }
                else if (!java.lang.String.instancehelper_equals(item_context, "none"))
                {
                    // An ID that resolves to no object is an error rather than a skipped option,
                    // so one stale reference stops the whole read.
                    if (null == (context = getObject(item_context)))
                    {
                        TSObjectNotFoundException ex = new TSObjectNotFoundException(item_context);
                        throw ex;
                    }
                }

                /*
                * Convert the String to a String, Integer, Double, Boolean, TSNode,
                * TSEdge, PrinoVan, X point, Y point, or TSBend depending on the data
                * type in the service description.
                */
                if (svalue != null)
                {
                    object value = convertStringToValue(svalue, item);
                    getServiceOutputData().setValue(context, name, value);
                }
            }
        }

        /// <summary>
        /// Converts the String to a Integer, Double, Boolean, TSNode, TSEdge,
        /// PrinoVan, X point, Y point, or TSBend depending on the data type in the
        /// service description.
        /// 
        /// </summary>
        /// <param name="str"> String to convert </param>
        /// <param name="item"> the item information </param>
        /// <returns> a converted value. </returns>
        private object convertStringToValue(string str, TSServiceResultDescription item)
        {
            object value = null;
            string type = item.getType();

            TSServiceName serviceName = getServiceOutputData().getServiceName();
            if (serviceName != null)
            {
                // Without a service name the value stays null and null is stored; the reader is
                // passed so the converter can resolve IDs to graph objects.
                value = serviceName.convertStringToValue(type, str, this);
            }

            return value;
        }
    }
}
