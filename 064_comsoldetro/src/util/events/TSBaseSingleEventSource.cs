/*
 * Event-source contract giving a source plus old and new objects; implementations are Cloneable
 * and Serializable.
 */
using System;
using IKVM.Attributes;

namespace com.soldetro.util.events
{
	[Implements(new string[] { "java.io.Serializable", "java.lang.Cloneable" })]
	public interface TSBaseSingleEventSource : global::java.lang.Cloneable.__Interface, global::java.io.Serializable.__Interface
	{
		object getSource();

		object getOldObject();

		object getNewObject();
	}
}
