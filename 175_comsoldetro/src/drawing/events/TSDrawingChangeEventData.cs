/*
 * Gives typed access to the old and new objects held by a single drawing-change event. Each getter
 * tests the event type from getType, either against a bit mask or for one exact value, and checks
 * the runtime class of oldObject or newObject. It returns null unless both tests pass. Mask tests
 * accept any type that shares a bit with the mask, while exact tests fail as soon as any other bit
 * is also set. The class keeps no state of its own; the type and both objects come from the base
 * event data.
 */
namespace com.soldetro.drawing.events
{
	[global::System.Serializable]
	public class TSDrawingChangeEventData : com.soldetro.util.events.TSSingleEventData
	{
		private const long serialVersionUID = 1L;

		/// <summary>
		/// The body is empty, so calling it does no work of its own.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void InitializeType()
		{
		}

		/// <summary>
		/// The three arguments go to the base constructor unchanged; the getters below read the
		/// oldObject and newObject that it keeps.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSDrawingChangeEventData(object obj1, object obj2, object obj3)
			: base(obj1, obj2, obj3)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.TSNode getOldOwnerNode()
		{
			// Accepts a type with any bit in 112 or 896. Example: type 128 gives 128 & 112 = 0 but
			// 128 & 896 = 128, so a TSNode in oldObject is returned; if oldObject is an edge
			// instead, only getOldOwnerEdge returns it.
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 112L) != 0 || (((com.soldetro.util.events.TSEventData)this).getType() & 896L) != 0)
			{
				if (oldObject is com.soldetro.graph.TSNode)
				{
					return (com.soldetro.graph.TSNode)oldObject;
				}
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.TSNode getNewOwnerNode()
		{
			// The new owner uses mask 14, not the old-owner masks. With type 16, 16 & 112 = 16 can
			// yield an old owner, while 16 & 14 = 0 makes this getter return null.
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 14L) != 0 && newObject is com.soldetro.graph.TSNode)
			{
				return (com.soldetro.graph.TSNode)newObject;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.TSEdge getOldOwnerEdge()
		{
			// Same type test as getOldOwnerNode; only the class check differs.
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 112L) != 0 || (((com.soldetro.util.events.TSEventData)this).getType() & 896L) != 0)
			{
				if (oldObject is com.soldetro.graph.TSEdge)
				{
					return (com.soldetro.graph.TSEdge)oldObject;
				}
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.TSEdge getNewOwnerEdge()
		{
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 14L) != 0 && newObject is com.soldetro.graph.TSEdge)
			{
				return (com.soldetro.graph.TSEdge)newObject;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.TSConnector getOldOwnerConnector()
		{
			// Same type test as the other old-owner getters, matching a connector.
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 112L) != 0 || (((com.soldetro.util.events.TSEventData)this).getType() & 896L) != 0)
			{
				if (oldObject is global::com.soldetro.drawing.TSConnector)
				{
					return (global::com.soldetro.drawing.TSConnector)oldObject;
				}
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.TSConnector getNewOwnerConnector()
		{
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 14L) != 0 && newObject is global::com.soldetro.drawing.TSConnector)
			{
				return (global::com.soldetro.drawing.TSConnector)newObject;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual object getOldName()
		{
			// Returns oldObject with no class check, so the caller gets whatever object the event
			// holds, or null.
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 3072L) != 0)
			{
				return oldObject;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual object getNewName()
		{
			// Uses the same mask as getOldName, so both names are offered together for any type
			// with bit 1024 or 2048 set.
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 3072L) != 0)
			{
				return newObject;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.TSConnector getOldEndConnector()
		{
			// Requires the type to equal 2097152 exactly; a type with that bit plus any other bit
			// returns null.
			if (((com.soldetro.util.events.TSEventData)this).getType() == 2097152L && oldObject is global::com.soldetro.drawing.TSConnector)
			{
				return (global::com.soldetro.drawing.TSConnector)oldObject;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.TSConnector getNewEndConnector()
		{
			if (((com.soldetro.util.events.TSEventData)this).getType() == 2097152L && newObject is global::com.soldetro.drawing.TSConnector)
			{
				return (global::com.soldetro.drawing.TSConnector)newObject;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.PrinoVan getOldMainDisplayGraph()
		{
			// Exact match on type 1, so a combined type gives null.
			if (((com.soldetro.util.events.TSEventData)this).getType() == 1L && oldObject is com.soldetro.graph.PrinoVan)
			{
				return (com.soldetro.graph.PrinoVan)oldObject;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.PrinoVan getNewMainDisplayGraph()
		{
			if (((com.soldetro.util.events.TSEventData)this).getType() == 1L && newObject is com.soldetro.graph.PrinoVan)
			{
				return (com.soldetro.graph.PrinoVan)newObject;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSShape getOldShape()
		{
			// Accepts exactly two type values, not a mask.
			if (oldObject is com.soldetro.drawing.geometry.TSShape && (((com.soldetro.util.events.TSEventData)this).getType() == 524288L || ((com.soldetro.util.events.TSEventData)this).getType() == 1048576L))
			{
				return (com.soldetro.drawing.geometry.TSShape)oldObject;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSShape getNewShape()
		{
			// Uses the same two exact values as getOldShape, but each side is checked on its own,
			// so one may be null while the other is not.
			if (newObject is com.soldetro.drawing.geometry.TSShape && (((com.soldetro.util.events.TSEventData)this).getType() == 524288L || ((com.soldetro.util.events.TSEventData)this).getType() == 1048576L))
			{
				return (com.soldetro.drawing.geometry.TSShape)newObject;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstPoint getOldCenter()
		{
			// Returns the center computed from the stored rectangle rather than a stored point; an
			// oldObject that is not a rectangle gives null.
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 61440L) != 0 && oldObject is com.soldetro.drawing.geometry.TSConstRect)
			{
				return ((com.soldetro.drawing.geometry.TSConstRect)oldObject).getCenter();
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstPoint getNewCenter()
		{
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 61440L) != 0 && newObject is com.soldetro.drawing.geometry.TSConstRect)
			{
				return ((com.soldetro.drawing.geometry.TSConstRect)newObject).getCenter();
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstSize getOldSize()
		{
			// Size uses only mask 8847360, while the bounds getters also accept mask 61440.
			// Example: type 4096 gives 4096 & 61440 = 4096, so center and bounds are returned, but
			// 4096 & 8847360 = 0, so size is null.
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 8847360L) != 0 && oldObject is com.soldetro.drawing.geometry.TSConstRect)
			{
				return ((com.soldetro.drawing.geometry.TSConstRect)oldObject).getSize();
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstSize getNewSize()
		{
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 8847360L) != 0 && newObject is com.soldetro.drawing.geometry.TSConstRect)
			{
				return ((com.soldetro.drawing.geometry.TSConstRect)newObject).getSize();
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstRect getOldBounds()
		{
			// Returns the stored rectangle itself when the type matches either the size mask or
			// the center mask.
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 8847360L) != 0 || (((com.soldetro.util.events.TSEventData)this).getType() & 61440L) != 0)
			{
				if (oldObject is com.soldetro.drawing.geometry.TSConstRect)
				{
					return (com.soldetro.drawing.geometry.TSConstRect)oldObject;
				}
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstRect getNewBounds()
		{
			// Mirrors getOldBounds on newObject.
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 8847360L) != 0 || (((com.soldetro.util.events.TSEventData)this).getType() & 61440L) != 0)
			{
				if (newObject is com.soldetro.drawing.geometry.TSConstRect)
				{
					return (com.soldetro.drawing.geometry.TSConstRect)newObject;
				}
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual string getChangedAttributeName()
		{
			// Reads the name only from the pair in newObject; no getter reads a name from
			// oldObject.
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 100663296L) != 0 && newObject is com.soldetro.graph.events.TSNameValuePair)
			{
				return ((com.soldetro.graph.events.TSNameValuePair)newObject).getName();
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual object getChangedAttributeValue()
		{
			// The value of the same new pair whose name getChangedAttributeName returns.
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 100663296L) != 0 && newObject is com.soldetro.graph.events.TSNameValuePair)
			{
				return ((com.soldetro.graph.events.TSNameValuePair)newObject).getValue();
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual object getOldAttributeValue()
		{
			// Reads the old value from the pair in oldObject under the same mask. It can be
			// non-null while getChangedAttributeValue is null, when newObject is not a pair.
			if ((((com.soldetro.util.events.TSEventData)this).getType() & 100663296L) != 0 && oldObject is com.soldetro.graph.events.TSNameValuePair)
			{
				return ((com.soldetro.graph.events.TSNameValuePair)oldObject).getValue();
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSExpTransform getOldTransform()
		{
			// Exact match on 134217728 together with the class check.
			if (oldObject is com.soldetro.drawing.geometry.TSExpTransform && ((com.soldetro.util.events.TSEventData)this).getType() == 134217728L)
			{
				return (com.soldetro.drawing.geometry.TSExpTransform)oldObject;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSExpTransform getNewTransform()
		{
			if (newObject is com.soldetro.drawing.geometry.TSExpTransform && ((com.soldetro.util.events.TSEventData)this).getType() == 134217728L)
			{
				return (com.soldetro.drawing.geometry.TSExpTransform)newObject;
			}
			return null;
		}

		/// <summary>
		/// Deserialization constructor; restoring the type and both objects is left to the base.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		protected TSDrawingChangeEventData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
