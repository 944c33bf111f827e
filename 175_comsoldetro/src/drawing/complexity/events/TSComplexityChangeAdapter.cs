/*
 * Passes complexity-change notifications to a per-item handler.
 * complexityChanged(TSComplexityChangeEvent) unpacks the event's data, splitting a group event
 * into its items, and calls the data overload once for each item. That overload does nothing here
 * and is meant to be overridden. The class serializes through the IKVM runtime's Serialization
 * helpers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.util;

namespace com.soldetro.drawing.complexity.events
{
	[Implements(new string[]
	{
		"com.soldetro.drawing.complexity.events.TSComplexityChangeListener",
		"java.io.Serializable"
	})]
	[SourceFile(null)]
	[Serializable]
	public class TSComplexityChangeAdapter : java.lang.Object, ISerializable, java.io.Serializable.__Interface, TSBaseComplexityChangeListener, TSComplexityChangeListener, EventListener
	{
		// Empty by default; a subclass overrides this to react to each single change.
		public virtual void complexityChanged(TSComplexityChangeEventData tscced)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void complexityChanged(TSComplexityChangeEvent tscce)
		{
			// A group event's data is a TSGroupEventData whose list is cast item by item to
			// TSComplexityChangeEventData; an empty list makes no calls.
			if (tscce.isGroupEvent())
			{
				Iterator iterator = ((com.soldetro.util.events.TSGroupEventData)(object)tscce.getData()).getDataList().iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					TSComplexityChangeEventData tscce2 = (TSComplexityChangeEventData)iterator.next();
					complexityChanged(tscce2);
				}
			}
			else
			{
				complexityChanged((TSComplexityChangeEventData)(object)tscce.getData());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSComplexityChangeAdapter()
		{
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo b, StreamingContext c)
		{
			Serialization.writeObject(this, b);
		}

		// Forwards the interface call to the protected virtual method so that a subclass override
		// is used.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected TSComplexityChangeAdapter(SerializationInfo b, StreamingContext c)
		{
			Serialization.readObject(this, b);
		}

		private const long serialVersion = 1L;
	}
}
