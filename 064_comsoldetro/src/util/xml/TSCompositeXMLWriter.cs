/*
 * Writes several objects into one XML element by handing them to sub-writers registered under
 * string keys. Each key needs both a writer from setWriter and an object from setObjectToWrite.
 * populateDOMElement then walks the object keys, gives each writer its object, and lets it fill a
 * new child element named by its tag.
 */
using com.soldetro.common;
using com.soldetro.util.evaluator;
using com.soldetro.graph;
using System.IO;
using com.soldetro.util;
using java.util;

namespace com.soldetro.util.xml
{
	public class TSCompositeXMLWriter : TSTopLevelXMLWriter
	{
		private void initialize()
		{
			writers = new SerializableHashtable();
			objectsToWrite = new TSOrderedHashtable();
		}
		/// <summary>
		/// Public constructor.
		/// </summary>
		public TSCompositeXMLWriter(java.io.Writer w) : base(w)
		{
			initialize();
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
		public TSCompositeXMLWriter(string str) : base(str)
		{
			initialize();
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
		public TSCompositeXMLWriter(java.io.File f) : base(f)
		{
			initialize();
		}

		/// <summary>
		/// (non-Javadoc)
		/// </summary>
		/// <seealso cref= com.soldetro.util.xml.TSTopLevelXMLWriter#populateDOMElement(org.w3c.dom.Element) </seealso>
		public override void populateDOMElement(org.w3c.dom.Element e)
		{
			// Children are created in the iteration order of objectsToWrite. Each key with an
			// object needs a writer under the same key, because the writer is used without a null
			// check.
			java.util.Iterator i = objectsToWrite.keyIterator();
			while (i.hasNext())
			{
				object key = i.next();
				object obj = objectsToWrite.get(key);
				TSTopLevelXMLWriter tstlxmlw = (TSTopLevelXMLWriter) writers.get(key);
				tstlxmlw.setObjectToWrite(obj);
				org.w3c.dom.Element serviceDataElement = TSXMLUtilities.createElement(tstlxmlw.getTagName(), e);
				tstlxmlw.populateDOMElement(serviceDataElement);
			}
		}


		public virtual void setWriter(string str, TSTopLevelXMLWriter tstlxmlw)
		{
			writers.put(str, tstlxmlw);
			tstlxmlw.setParent(this);
		}

		public virtual TSTopLevelXMLWriter getWriter(string str)
		{
			return (TSTopLevelXMLWriter) writers.get(str);
		}

		public virtual void setObjectToWrite(string str, object obj)
		{
			objectsToWrite.put(str, obj);
		}

		public virtual object getObjectToWrite(string str)
		{
			return objectsToWrite.get(str);
		}

		protected internal override void setObjectToWrite(object obj)
		{
			//empty - leave this to the subclass
		}

		/// <summary>
		/// Reports to the base writer that this writer has no root of its own.
		/// </summary>
		protected internal override bool hasOwnRoot()
		{
			return false;
		}

		protected internal TSOrderedHashtable objectsToWrite;
		protected internal Map writers;

	} // TSCompositeXMLWriter
} // com.soldetro.util.xml
