using System;
using com.soldetro.common;
using com.soldetro.util;
using com.soldetro.util.option;
using com.soldetro.util.xml;
using org.w3c.dom;
using java.lang;
using java.util;

namespace com.soldetro.service.xml
{
    public partial class TSServiceOutputDataXMLWriter : TSTopLevelXMLWriter
    {

        internal TSServiceOutputData OutputData;


        /// <summary>
        /// Creates a writer which writes to a java.io.Writer.
        /// </summary>
        /// <param name="w">  output java stream. </param>
        public TSServiceOutputDataXMLWriter(java.io.Writer w) : base(w)
        {
            initialize();
        }

        /// <summary>
        /// Creates a writer without an output.
        /// <para>
        /// This method also calls the <code>initialize()</code> method to perform
        /// any initialization necessary.
        /// </para>
        /// </summary>
        public TSServiceOutputDataXMLWriter()
            : base()
        {
            initialize();
        }

        /// <summary>
        /// Creates a writer which writes to a file.
        /// </summary>
        /// <param name="f">  the file. </param>
        /// <exception cref="java.io.FileNotFoundException">  if unable to create file. </exception>
        public TSServiceOutputDataXMLWriter(java.io.File f)
            : base(f)
        {
            initialize();
        }

        /// <summary>
        /// Creates a writer which writes to a file, in Unicode and compressed as requested.
        /// </summary>
        public TSServiceOutputDataXMLWriter(string str, bool unicode, bool compressed)
            : base(str, unicode, compressed)
        {
            initialize();
        }

        /// <summary>
        /// Creates a writer which writes to a file.
        /// </summary>
        /// <param name="str">  the file name.
        /// 
        ///  </param>
        /// <exception cref="java.io.FileNotFoundException">  if unable to create file. </exception>
        public TSServiceOutputDataXMLWriter(string str)
            : this(str, false, false)
        {
        }

        /// <summary>
        /// Sets the tag name of the top level element.
        /// </summary>
        private void initialize()
        {
            setTagName("serviceOutput");
        }

        /// <summary>
        /// Sets the object for writer.
        /// 
        /// Subclass should implement this method if it is able to take in any
        /// objects to write.
        /// </summary>
        /// <param name="obj"> object to be written. </param>
        protected internal override void setObjectToWrite(object obj)
        {
            if (obj is TSServiceOutputData)
            {
                setServiceOutputData((TSServiceOutputData)obj);
            }
        }

	   /// <summary>
	   /// Sets the service output data.
	   /// 
	   /// </summary>
	   /// <param name="tssod">  the service output data. </param>
	   public virtual void setServiceOutputData(TSServiceOutputData tssod)
	   {
		  OutputData = tssod;
	   }

	   /// <summary>
	   /// Returns the service output data.
	   /// </summary>
	   /// <returns> the service output data. </returns>
	   public virtual TSServiceOutputData getServiceOutputData()
	   {
		  return OutputData;
	   }

	   /// <summary>
	   /// Populates the DOM element.
	   /// 
	   /// @param e  <code>Element</code> to populate. </summary>
	   public override void populateDOMElement(Element e)
	   {
		  Element element;

		  Iterator iter = getServiceOutputData().getAllValueList().iterator();
		  while (iter.hasNext())
		  {
			 TSItemWrapper wrapper = (TSItemWrapper) iter.next();
			 object value = wrapper.getValue();
			 // Null values are skipped entirely, so on reading such an entry is absent rather than
			 // null.
			 if (value != null)
			 {
				element = TSXMLUtilities.createElement("option", e);
				string name = wrapper.getName();
				TSXMLUtilities.writeStringAttribute("name", name, element);
				// Every stored name must exist in the output description; a missing item makes sio
				// null and the context check below fails.
				TSServiceResultDescription sio = (TSServiceResultDescription) getServiceOutputData().getServiceName().getServiceDescription().getOutputDescription().getItem(name);
				TSXMLUtilities.writeStringAttribute("value", convertValueToString(value, sio), element);
				object item_context = wrapper.getContext();
                string context;
				// An edge context must be a List of at least two objects with IDs; it is written
				// as "id1 id2", the shape the reader splits on a single space.
				if (java.lang.String.instancehelper_equals("<TSNode, TSNode>", sio.getContext()))
				{
				   List edgeEndNodes = (List) item_context;
				   context = new StringBuilder().append(getID(edgeEndNodes.get(0))).append(" ").append(getID(edgeEndNodes.get(1))).toString();
				}
				else if (item_context != null)
				{
				   context = getID(item_context);
				}
				else
				{
                    // A null context is written as the literal "none", which the reader maps back
                    // to null; an object whose ID is "none" would read back as no context.
                    context = "none";
				}
				TSXMLUtilities.writeStringAttribute("context", context, element);
			 }
		  }
	   }


	   /// <summary>
	   /// Gets a string representation of the given object.
	   /// <para>
	   /// Objects can be of type String, Boolean, Integer, Double, TSEdge,
	   /// TSNode, PrinoVan, or TSBend
	   ///
	   /// </para>
	   /// </summary>
	   /// <param name="value">  the value to convert </param>
	   /// <param name="item">   the information of item. </param>
	   /// <returns> the converted string. </returns>
	   private string convertValueToString(object value, TSServiceResultDescription item)
	   {
		  string valueString = null;
		  string type = item.getType();

		  TSServiceName serviceName = getServiceOutputData().getServiceName();
		  if (serviceName != null)
		  {
			 // When there is no service name the value attribute gets a null string.
			 valueString = serviceName.convertValueToString(type, value, this);
		  }

		  return valueString;
	   }

    }
}
