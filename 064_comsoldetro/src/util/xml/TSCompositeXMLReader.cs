/*
 * Reads one XML document into several objects by handing parts of it to sub-readers registered
 * under string keys. setReader pairs a key with a reader and makes this reader its parent, and
 * setObjectToRead pairs the same key with the object to fill. processDOMElement later walks the
 * object keys, gives each object to the reader of that key, and passes that reader the matching
 * child element. Both tables are created by initialize, which each public constructor calls after
 * the base constructor.
 */
using System;
using com.soldetro.common;
using System.Collections.Generic;
using com.soldetro.util.evaluator;
using com.soldetro.graph;
using System.IO;
using com.soldetro.util;


namespace com.soldetro.util.xml
{
	[Serializable]
	public class TSCompositeXMLReader : TSTopLevelXMLReader
	{
		public TSCompositeXMLReader(java.io.Reader r) : base(r)
		{
			initialize();
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
		/// <param name="url"> the url where the data resides </param>
		public TSCompositeXMLReader(java.net.URL url) : base(url)
		{
			initialize();
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
		/// <param name="f"> the file to read from </param>
		public TSCompositeXMLReader(java.io.File f) : base(f)
		{
			initialize();
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
		/// <param name="str"> the string to read from </param>
		public TSCompositeXMLReader(string str) : base(str)
		{
			initialize();
		}

		public virtual void setReader(string str, TSTopLevelXMLReader tstlxmlr)
		{
			readersTable.put(str, tstlxmlr);
			tstlxmlr.setParent(this);
		}

		public virtual TSTopLevelXMLReader getReader(string str)
		{
			return (TSTopLevelXMLReader) readersTable.get(str);
		}

		public virtual void setObjectToRead(string str, object obj)
		{
			objectsToRead.put(str, obj);
		}

		public virtual object getObjectToRead(string str)
		{
			return objectsToRead.get(str);
		}

		/// <summary>
		/// Ignores the inherited single-object form; objects are paired with keys through
		/// setObjectToRead(string, object) instead.
		/// </summary>
		protected internal override void setObjectToRead(object obj)
		{
			//empty - leave this to the subclass
		}

		/// <summary>
		/// (non-Javadoc)
		/// </summary>
		/// <seealso cref= com.soldetro.util.xml.TSTopLevelXMLReader#processDOMElement(org.w3c.dom.Element) </seealso>
		public override void processDOMElement(org.w3c.dom.Element e)
		{
			// Every key given to setObjectToRead needs a reader registered under the same key,
			// because the reader is fetched and used here without a null check.
			java.util.Iterator i = objectsToRead.keyIterator();
			while (i.hasNext())
			{
				string str = (string) i.next();
				TSTopLevelXMLReader tstlxmlr = (TSTopLevelXMLReader) readersTable.get(str);
				object obj = objectsToRead.get(str);
				tstlxmlr.setObjectToRead(obj);
				org.w3c.dom.Element serviceDataElement = e;
				java.util.List childNodes = TSXMLUtilities.getChildrenByName(tstlxmlr.getTagName(), serviceDataElement);
				// When there is no child with the reader's tag name, that reader still gets its
				// object but parses nothing.
				if (!childNodes.isEmpty())
				{
					if (childNodes.size() == 1)
					{
						serviceDataElement = (org.w3c.dom.Element) childNodes.get(0);
					}
					else
					{
						// Several children share the tag, so the one whose type attribute equals
						// the reader's identifier is chosen; with children typed A and B and a
						// reader identifier of B, the second child is read.
						java.util.Iterator j = childNodes.iterator();
						while (j.hasNext())
						{
							org.w3c.dom.Element childElement = (org.w3c.dom.Element) j.next();
							string type = TSXMLUtilities.parseStringAttribute(TSXMLConstants.TYPE_ATTRIBUTE, childElement);

							if (TSSystem.equals(type, tstlxmlr.getIdentifier()))
							{
								serviceDataElement = childElement;
								break;
							}
						}
					}
					tstlxmlr.processDOMElement(serviceDataElement);
				}
			}
		}

		private java.util.Map readersTable;
		private TSOrderedHashtable objectsToRead;
		private static readonly long serialVersionUID = 5443945895064919483L;
		
		void initialize()
		{
			readersTable = new SerializableHashtable();
			objectsToRead = new TSOrderedHashtable();
		}

		protected TSCompositeXMLReader(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	} // TSCompositeXMLReader
} // com.soldetro.util.xml
