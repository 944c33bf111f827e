/*
 * Abstract base for readers that turn a DOM element into objects through processDOMElement.
 * Readers form a parent chain. Object lookup by ID, ID registration and the template registry are
 * passed up the chain until a reader that overrides them answers. A reader with no parent returns
 * null or does nothing. findElement looks at the element's own children first and falls back to
 * the template registry. Serialization goes through the IKVM helpers in both directions.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.util.xml
{

    [Serializable]
	public abstract class TSXMLReader : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{

		/// <summary>
		/// Until setParent is called, getObject and getTemplateReader return null and setID does
		/// nothing.
		/// </summary>
		private TSXMLReader parent;
		internal string tagName;
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getObject(string id)
		{
			if (getParent() != null)
			{
				return getParent().getObject(id);
			}
			else
			{
				return null;
			}
		}

		public virtual TSXMLReader getParent()
		{
			return parent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.common.TemplateRegistry getTemplateReader()
		{
			if (getParent() != null)
			{
				return getParent().getTemplateReader();
			}
			else
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setID(string id, object obj)
		{
			if (getParent() != null)
			{
				getParent().setID(id, obj);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSXMLReader()
		{
        }

		public virtual void setParent(TSXMLReader parent)
		{
			this.parent = parent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public org.w3c.dom.Element findElement(org.w3c.dom.Element elem, string tagName)
		{
			org.w3c.dom.Element res = TSXMLUtilities.findElement(elem, tagName);
			// The template is consulted only when the direct search finds nothing, so the
			// element's own child takes priority over a template.
			if (res == null)
			{
				com.soldetro.common.TemplateRegistry tr = getTemplateReader();
				if (tr != null)
				{
					return tr.ResolveElement(elem, tagName);
				}
			}
			return res;
		}

		public abstract void processDOMElement(org.w3c.dom.Element elem);

		public virtual string getTagName()
		{
			return tagName;
		}

		protected internal virtual void setTagName(string tagName)
		{
			this.tagName = tagName;
		}

		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		/// <summary>
		/// The interface method forwards to the protected virtual method so that subclasses can
		/// override serialization.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}

	    protected TSXMLReader(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	    {
            ikvm.@internal.Serialization.readObject(this, info);
	    }
	}

}
