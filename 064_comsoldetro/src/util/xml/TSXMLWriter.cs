/*
 * Abstract base for writers that fill a DOM element through populateDOMElement and are chained to
 * a parent. getID and getIDReference are passed up the chain and return null at a writer with no
 * parent. NextId hands out a per-writer counter as decimal strings.
 */
using java.lang;

namespace com.soldetro.util.xml
{

	public abstract class TSXMLWriter : java.lang.Object
	{

		internal TSXMLWriter parent;
		internal string tagName;
		internal long idCounter;

		public TSXMLWriter()
		{
            tagName = "tagName";
            idCounter = 0;
        }

		public virtual string getID(object obj)
		{
			string id = null;
			if (getParent() != null)
			{
				id = getParent().getID(obj);
			}
			return id;
		}

		public virtual string getIDReference(object obj)
		{
			string id = null;
			if (getParent() != null)
			{
				id = getParent().getIDReference(obj);
			}
			return id;
		}

		public virtual TSXMLWriter getParent()
		{
			return parent;
		}

		internal virtual string NextId()
		{
			// Post-increment means the first call returns "0" and the second returns "1".
			return String.valueOf(idCounter++);
		}

		public abstract void populateDOMElement(org.w3c.dom.Element elem);

		public virtual string getTagName()
		{
			return tagName;
		}

		protected internal virtual void setTagName(string tagName)
		{
			this.tagName = tagName;
		}

		public virtual void setParent(TSXMLWriter parent)
		{
			this.parent = parent;
		}
	}

}
