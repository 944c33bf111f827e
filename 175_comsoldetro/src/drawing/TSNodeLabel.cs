/*
 * Label that belongs to a drawn node. It places itself in a named direction from the node and
 * works out where a line from the node toward the label meets the node's outline. It also forwards
 * its owner's move and resize notices to that node together with its own bounds, and reports
 * attribute changes to the owner graph as drawing change events. Several methods cast the owner to
 * TSDNode, so they expect a node owner.
 */
namespace com.soldetro.drawing
{
	[global::System.Serializable]
	public class TSNodeLabel : TSRectangularObjectLabel
	{
		private const long e = 1L;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void EnsureInitialized()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal TSNodeLabel()
		{
			global::System.GC.KeepAlive(this);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void setDefaultOffset()
		{
			// Reads the owner node's default direction and distance and passes them through the
			// string overload below.
			setLocalOffset(((global::com.soldetro.drawing.TSDNode)(object)getOwner()).getDefaultLabelDirection(), ((global::com.soldetro.drawing.TSDNode)(object)getOwner()).getDefaultLabelDistance());
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void setLocalOffset(string str, double d)
		{
			// The direction is lowercased with the English locale before it is compared with the
			// node's direction constants, so matching does not depend on the current culture. For
			// example, a direction equal to NODE_RIGHT with distance 4 sets unit direction (1, 0)
			// and offset (4, 0).
			string f = java.lang.String.instancehelper_toLowerCase(str, java.util.Locale.ENGLISH);
			if (java.lang.String.instancehelper_equals((object)f, (object)global::com.soldetro.drawing.TSDNode.NODE_BOTTOM))
			{
				setLocalOffset(0.0, -1.0, 0.0, -d);
			}
			else if (java.lang.String.instancehelper_equals((object)f, (object)global::com.soldetro.drawing.TSDNode.NODE_LEFT))
			{
				setLocalOffset(-1.0, 0.0, -d, 0.0);
			}
			else if (java.lang.String.instancehelper_equals((object)f, (object)global::com.soldetro.drawing.TSDNode.NODE_RIGHT))
			{
				setLocalOffset(1.0, 0.0, d, 0.0);
			}
			else if (java.lang.String.instancehelper_equals((object)f, (object)global::com.soldetro.drawing.TSDNode.NODE_TOP))
			{
				setLocalOffset(0.0, 1.0, 0.0, d);
			}
			else
			{
				// Any other direction falls back to the owner's defaults.
				setDefaultOffset();
			}
		}
		
		/// <summary>
		/// Runs the parameterless constructor first, then attaches the owner.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal TSNodeLabel(global::com.soldetro.graph.PrinoVanObject tsgo)
			 : this()
		{
			setOwner(tsgo);
			global::System.GC.KeepAlive(this);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void setOffset(string str, double d)
		{
			base.setOffset(str, (double)d);
		}
		
		/// <summary>
		/// If the node's shape contains the label center, this returns the center of the node's
		/// bounds. Otherwise, when the node has zero width or height, it clamps the label center
		/// into the node's extent on each axis, using the node center on a zero-size axis. In all
		/// remaining cases it intersects the node shape with the line from the node center to the
		/// label center.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override global::com.soldetro.drawing.geometry.TSConstPoint getLocalAttachmentPoint()
		{
			global::com.soldetro.drawing.TSDNode f = (global::com.soldetro.drawing.TSDNode)(object)getOwner();
			global::com.soldetro.drawing.geometry.TSConstPoint g;
			if (f.getShape().contains(this.getLocalCenter(), f.getLocalCenterX(), f.getLocalCenterY(), f.getLocalWidth(), f.getLocalHeight()))
			{
				g = f.getLocalBounds().getCenter();
			}
			else
			{
				// Example: node left 0, right 10, height 0, center y 5, and label center (12, 8).
				// This gives x 10, because the label is past the right edge, and y 5, so the point
				// is (10, 5).
				if (f.getLocalWidth() == 0 || f.getLocalHeight() == 0)
				{
					double h;
					if (f.getLocalWidth() == 0)
					{
						h = f.getLocalCenterX();
					}
					else
					{
						if ((double)this.getLocalCenterX() - f.getLocalLeft() <= 0)
						{
							h = f.getLocalLeft();
						}
						else if ((double)this.getLocalCenterX() - f.getLocalRight() >= 0)
						{
							h = f.getLocalRight();
						}
						else
						{
							h = this.getLocalCenterX();
						}
					}
					double i;
					if (f.getLocalHeight() == 0)
					{
						i = f.getLocalCenterY();
					}
					else
					{
						// In this clamp, bottom is the lower y limit and top is the upper one.
						if ((double)this.getLocalCenterY() - f.getLocalBottom() <= 0)
						{
							i = f.getLocalBottom();
						}
						else if ((double)this.getLocalCenterY() - f.getLocalTop() >= 0)
						{
							i = f.getLocalTop();
						}
						else
						{
							i = this.getLocalCenterY();
						}
					}
					g = new global::com.soldetro.drawing.geometry.TSConstPoint(h, i);
				}
				else
				{
					g = f.getShape().intersection(f.getLocalCenterX(), f.getLocalCenterY(), this.getLocalCenterX(), this.getLocalCenterY(), f.getLocalCenterX(), f.getLocalCenterY(), f.getLocalWidth(), f.getLocalHeight());
				}
			}
			return g;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void NotifyOwnerMoved(global::com.soldetro.drawing.geometry.TSConstRect f)
		{
			// Only an owned label forwards the notice. The old bounds f and the label's current
			// bounds go to the node.
			if (isOwned())
			{
				global::com.soldetro.drawing.TSDNode g = (global::com.soldetro.drawing.TSDNode)(object)getOwner();
				g.NotifyGraphOnMoveWithBounds(f, this.getLocalBounds());
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void NotifyOwnerResized(global::com.soldetro.drawing.geometry.TSConstRect f)
		{
			if (isOwned())
			{
				global::com.soldetro.drawing.TSDNode g = (global::com.soldetro.drawing.TSDNode)(object)getOwner();
				g.NotifyGraphOnResizeWithBounds(f, this.getLocalBounds());
			}
		}
		
		/// <summary>
		/// A value is stored and reported only if it differs from the current one by
		/// TSSystem.equals. The event carries the old and new name/value pairs, and it fires only
		/// when the label has an owner that sits in a graph.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void setAttribute(string str, object obj)
		{
			object f = base.getAttributeValue(str);
			if (!global::com.soldetro.util.TSSystem.equals(f, obj))
			{
				base.setAttribute(str, obj);
				if (getOwner() != null && getOwner().getOwnerGraph() != null)
				{
					global::com.soldetro.graph.PrinoVan g = getOwner().getOwnerGraph();
					global::com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
					// h is the event type code passed to the change event.
					long h = 33554432L;
					global::com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
					g.fireEvent((global::com.soldetro.util.events.TSEvent)new global::com.soldetro.drawing.events.TSDrawingChangeEvent(h, new global::com.soldetro.drawing.events.TSDrawingChangeEventData(this, new global::com.soldetro.graph.events.TSNameValuePair(str, f), new global::com.soldetro.graph.events.TSNameValuePair(str, obj))));
				}
			}
		}
		
		/// <summary>
		/// A removal is reported only when the owner graph exists, is firing events, and a non-null
		/// value was actually removed; the event's new value is null. In every other case the
		/// attribute is simply removed.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override object removeAttribute(string str)
		{
			global::com.soldetro.graph.PrinoVan f = getOwner() == null ? null : getOwner().getOwnerGraph();
			if (f != null && f.isFiringEvents())
			{
				object g = base.removeAttribute(str);
				if (g != null)
				{
					global::com.soldetro.graph.PrinoVan i = f;
					global::com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
					long j = 33554432L;
					global::com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
					i.fireEvent((global::com.soldetro.util.events.TSEvent)new global::com.soldetro.drawing.events.TSDrawingChangeEvent(j, new global::com.soldetro.drawing.events.TSDrawingChangeEventData(this, new global::com.soldetro.graph.events.TSNameValuePair(str, g), new global::com.soldetro.graph.events.TSNameValuePair(str, null))));
				}
				return g;
			}
			else
			{
				return base.removeAttribute(str);
			}
		}
		
		public override string getTypeObjectKey()
		{
			return "nodeLabel";
		}
		
		/// <summary>
		/// Makes sure the base label class's statics are set up before this class is used.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static TSNodeLabel()
		{
			global::com.soldetro.drawing.TSRectangularObjectLabel.InitializeStatics();
		}
		
		/// <summary>
		/// Restores serialized state through the base class.
		/// </summary>
		protected TSNodeLabel(global::System.Runtime.Serialization.SerializationInfo f, global::System.Runtime.Serialization.StreamingContext g)
			 : base(f, g)
		{
		}
	}
}
