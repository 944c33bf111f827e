/*
 * Serializable constraint manager that adds nothing to its base except getEventManager, which
 * returns null.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	[Serializable]
	public class DefaultConstraintManager : com.soldetro.service.TSConstraintManager
	{
		private const long serialVersionUID = 6709556437310507073L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DefaultConstraintManager()
		{
		}

		/// <summary>
		/// Returns null, so any caller that asks this manager for an event manager receives none
		/// and must allow for that.
		/// </summary>
		public override com.soldetro.graph.events.TSEventManager getEventManager()
		{
			return null;
		}

		protected DefaultConstraintManager(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
