/*
 * Event data for a constraint change, carrying the source and the old and new objects entirely
 * through the base single-event class.
 */
using System;
using System.Runtime.Serialization;
using com.soldetro.util.events;
using IKVM.Attributes;

namespace com.soldetro.service.events
{
	[Serializable]
	[SourceFile(null)]
	public class TSConstraintChangeEventData : TSSingleEventData
	{
		public static void InitializeConstraintData()
		{
		}
		
		public TSConstraintChangeEventData(object source, object oldObject, object newObject) : base(source, oldObject, newObject)
		{
		}
		
		private const long serialVersionUID = 7590085511617573120L;
		
		[HideFromJava]
		static TSConstraintChangeEventData()
		{
			// Calling a static member of the base class makes the runtime run that class's static
			// constructor first.
			TSSingleEventData.EnsureInitialized4();
		}
		
		[HideFromJava]
		protected TSConstraintChangeEventData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
