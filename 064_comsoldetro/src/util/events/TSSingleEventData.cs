/*
 * Base class for events that carry one source object plus an old and a new value. Subclasses pass
 * all three to the constructor. The setters are protected internal, so only subclasses and code in
 * the same assembly can change the values later. toString appends the full event type and the
 * three values to the base description, and clone copies the three references onto the base copy.
 */
using ikvm.runtime;
using java.io;
using java.lang;
using Object = System.Object;

namespace com.soldetro.util.events
{
	[global::IKVM.Attributes.Implements(new string[] {"com.soldetro.util.events.TSBaseSingleEventSource"})]
	[global::IKVM.Attributes.SourceFile(null)]
	[System.Serializable]
	public abstract class TSSingleEventData : TSEventData, Cloneable.__Interface, Serializable.__Interface, TSBaseSingleEventSource
	{
		// Has no body. Calling it from a subclass's static constructor forces this class's static
		// constructor, and through it TSEventData's, to run first.
		protected internal static void EnsureInitialized4()
		{
		}
		
		public virtual object getSource()
		{
			return source;
		}
		
		public virtual object getNewObject()
		{
			return newObject;
		}
		
		public virtual object getOldObject()
		{
			return oldObject;
		}
		
		protected internal virtual void setNewObject(object obj)
		{
			newObject = obj;
		}
		
		protected internal virtual void setOldObject(object obj)
		{
			oldObject = obj;
		}
		
		protected internal virtual void setSource(object obj)
		{
			source = obj;
		}
		
		private object source;
		protected internal object newObject;
		protected internal object oldObject;
		private const long serialVersionUID = (long) 1;
		
		public TSSingleEventData(object source, object oldObject, object newObject) : base()
		{
			this.source = source;
			this.oldObject = oldObject;
			this.newObject = newObject;
		}
		
		public override string toString()
		{
			string str = base.toString();
			// Presizes the builder to 128 characters beyond the base text, or to 128 alone when
			// the base returns null.
			java.lang.StringBuilder stringbuilder = new java.lang.StringBuilder(str == null?128:java.lang.String.instancehelper_length(str) + 128);
			stringbuilder.append(str);
			stringbuilder.append(TSSystem.eol);
			stringbuilder.append("\ttype = ");
			// The type label combines the owning event's class with this data's type code through
			// the event manager.
			stringbuilder.append(TSBaseEventManager.getFullType(java.lang.Object.instancehelper_getClass((object) this.getOwnerEvent()), this.getType()));
			stringbuilder.append(TSSystem.eol);
			stringbuilder.append("\tsource = ");
			stringbuilder.append(this.getSource());
			stringbuilder.append(TSSystem.eol);
			stringbuilder.append("\toldObject = ");
			stringbuilder.append(this.getOldObject());
			stringbuilder.append(TSSystem.eol);
			stringbuilder.append("\tnewObject = ");
			stringbuilder.append(this.getNewObject());
			return stringbuilder.toString();
		}
		
		public override object clone()
		{
			// After the base copy, the setters assign this instance's own references, so the clone
			// and the original refer to the same source, old and new objects.
			TSSingleEventData tssingleeventdata = (TSSingleEventData) (object) base.clone();
			tssingleeventdata.setSource(this.getSource());
			tssingleeventdata.setOldObject(this.getOldObject());
			tssingleeventdata.setNewObject(this.getNewObject());
			return tssingleeventdata;
		}
		
		[global::IKVM.Attributes.HideFromJava]
		static TSSingleEventData()
		{
			// Ensures TSEventData's static setup runs before this class is used.
			TSEventData.EnsureInitialized();
		}
		
		[global::IKVM.Attributes.HideFromJava]
		protected TSSingleEventData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
