/*
 * Holds per-node layout state for one PathShape in a FlowRouter. It keeps one ContourSide per
 * segment level, both in an array indexed by level and in a singly linked list headed by
 * FirstSlot. The router's RouteProfile supplies the spacing costs. ComputeMaxLength first takes
 * the widest side, then rebuilds each side's extent, using the optional linked slot when one is
 * set. Draw asks every registered side to compute its cost against an accumulator.
 */
using com.soldetro.drawing.geometry;

namespace com.soldetro.common
{
	
	public sealed class LayoutSlot:java.lang.Object
	{
		public TSConstRect Bounds;
		
		public double Extent;
		
		internal LayoutSlot LinkedSlot;
		
		internal readonly FlowRouter Context;
		
		/// <summary>
		/// Indexed by segment level; length equals the node's child count, and unused levels stay
		/// null.
		/// </summary>
		internal ContourSide[] Slots;

		internal ContourSide FirstSlot;

		internal readonly PathShape Node;
		
		internal bool IsSettled;
		
		public readonly int Mode;
		
		internal double MaxLength;
		
		internal bool IsEnabled;
		
		internal RectangularShape Style = null;
		
		internal int Index;
		
		public void  SetStyle(RectangularShape o)
		{
			Style = o;
		}
		
		public void  SetActive(bool b)
		{
			bool o = b?true:false;
            this.IsEnabled = o;
		}
		
        /// <summary>
        /// The cost depends on MaxLength, so ComputeMaxLength sets MaxLength before it calls this.
        /// </summary>
        internal double ComputeSpacing(double o, int z)
		{
			return GetSpacingModel().secondaryCost.Evaluate(o, this.MaxLength, Direction.FromOrdinal(z).GetAxis());
		}
        
		internal ContourSide GetSlot(int o)
		{
			return Slots[o];
		}
		
        /// <summary>
        /// Returns null when the segment does not belong to this node. New sides are stored both in
        /// the level array and at the head of the linked list, so the list runs newest first.
        /// </summary>
        internal ContourSide GetOrCreateSlot(EditableSegment o, Port z)
        {
            ContourSide aa = null;
            if (o.GetEndpointPair() == Node)
            {
                aa = FindSlot(o);
                if (aa == null)
                {
                    aa = new ContourSide(o, z, Mode);
                    RegisterSlot(aa);
                    aa.Next = FirstSlot;
                    FirstSlot = aa;
                }
            }
            return aa;
        }
		
        internal ContourSide GetSlotFor(Port o)
        {
            return FindSlot(o.GetAttribute());
        }
		
        internal void RegisterSlot(ContourSide o)
        {
            Slots[(int) o.Segment.GetLevel()] = o;
        }
		
		/// <summary>
		/// Yields null for a segment of another node; otherwise it returns whatever the array holds
		/// at the segment's level, which may also be null.
		/// </summary>
		public ContourSide FindSlot(OrientedSegment o)
		{
			return (this.GetNode() != o.GetEndpointPair())?null:GetSlot(o.GetLevel());
		}
		
		/// <summary>
		/// Walks the node's port chain from its anchor through Partner links and stops at the first
		/// port whose segment is z, or at null.
		/// </summary>
		private Port FindPort(PathShape o, EditableSegment z)
		{
			Port aa = o.Anchor;
            while (aa != null && aa.GetAttribute() != z)
			{
				aa = aa.Partner;
			}
			return aa;
		}
		
		internal int GetSlotCount()
		{
			return this.GetNode().GetChildCount();
		}
		
		internal RouteProfile GetSpacingModel()
		{
			return Context.Layout;
		}
		
		public PathShape GetNode()
		{
			return Node;
		}
		
		/// <summary>
		/// Extent comes from the owner's total offset, except in mode 2 on a polygon node, where
		/// the node's own offset is used.
		/// </summary>
		internal LayoutSlot(PathShape o, FlowRouter z, int aa)
		{
			Context = z;
            Node = o;
            Mode = aa;
            Slots = new ContourSide[this.GetSlotCount()];
            TBox ad = (TBox)(object) Node.GetOwner();
            if (Mode == 2 && this.GetNode().IsPolygon())
                ad = (TBox)(object) Node;
            Extent = (double)ad.GetTotalOffset();
			for (int ae = 0; ae < this.GetSlotCount(); ae++)
			{
                Slots[ae] = null;
			}
			FirstSlot = null;
			LinkedSlot = null;
            IsSettled = false;
            MaxLength = 0.0F;
            IsEnabled = true;
		}
		
		/// <summary>
		/// Unlinks every list node so none keeps a reference to the next. Slots ends up null, so
		/// indexing methods such as GetSlot and Draw must not run after this.
		/// </summary>
		internal void Clear()
		{
			for (int o = 0; o < this.GetSlotCount(); o++)
			{
                Slots[o] = null;
			}
            Slots = null;
			ContourSide z = FirstSlot;
			while (z != null)
			{
				
				ContourSide aa = z.Next;
				z.ClearNext();
				z = aa;
			}
            FirstSlot = null;
			LinkedSlot = null;
		}
		
		public RectangularShape GetStyle()
		{
			return Style;
		}
		
		/// <summary>
		/// Connector nodes always resolve to their owner. Otherwise mode 1 picks the owner here and
		/// the node itself in GetSecondaryElement, and mode 2 does the reverse.
		/// </summary>
		internal TBox GetPrimaryElement()
		{
			TBox o;
			if (this.GetNode().IsConnector())
			{
				o = (TBox)(object) Node.GetOwner();
			}
			else if (Mode == 1)
			{
				o = (TBox)(object) Node.GetOwner();
			}
			else
			{
				o = (TBox)(object) Node;
			}
			return o;
		}
		
		internal TBox GetSecondaryElement()
		{
			TBox o;
			if (this.GetNode().IsConnector())
			{
				o = (TBox)(object) Node.GetOwner();
			}
			else if (Mode == 2)
			{
				o = (TBox)(object) Node.GetOwner();
			}
			else
			{
				o = (TBox)(object) Node;
			}
			return o;
		}
		
		/// <summary>
		/// Relies on the port's segment already having a registered side here, because its Cost is
		/// added directly.
		/// </summary>
		internal double GetLinkSpan(Port o)
		{
			double z = (double) (o.FindNext().y2 + o.FindPrevious().y2);
			double aa = (double) this.ComputeSpacing(z, o.orientation);
			OrientedSegment ab = o.GetAttribute();
			ContourSide ad = FindSlot(ab);
            aa += (double)ad.Cost;
			return aa;
		}
		
		internal ContourSide GetSlotForPort(EditableSegment o)
		{
			return this.GetOrCreateSlot(o, this.FindPort(Node, o));
		}
		
		public bool IsActive()
		{
			return this.IsEnabled;
		}
		
		/// <summary>
		/// The bit test passes only when every bit of the side's Index is also set in the port's
		/// Direction. Example: Index 2 with Direction 3 gives 3 == 3 and passes; Index 4 with
		/// Direction 3 gives 7 and fails. An Index of 0 always passes.
		/// </summary>
		internal bool HasSlotFor(Port o)
		{
			int z = 0;
			ContourSide aa = this.GetSlotFor(o);
            if (aa != null && (aa.Index | o.Direction) == o.Direction)
            {
                z = 1;
            }
            return (z != 0);
		}
		
		/// <summary>
		/// Uses the same bit-subset test as HasSlotFor and returns the linked slot only when that
		/// test passes.
		/// </summary>
		internal LayoutSlot GetLinkedSlot(Port o)
		{
			LayoutSlot z = null;
			ContourSide aa = this.GetSlotFor(o);
            if (aa != null && (aa.Index | o.Direction) == o.Direction)
            {
                z = LinkedSlot;
            }
			return z;
		}
		
		internal bool SetLinkedSlot(LayoutSlot o)
		{
            LinkedSlot = o;
			return true;
		}
		
		/// <summary>
		/// There are two passes. MaxLength must be final before the second pass, because
		/// ComputeSpacing reads it. Each side's extent is then reset and either visited against the
		/// linked slot or zeroed. After that it gets the side's cost plus spacing measured along
		/// the direction before the segment's own orientation.
		/// </summary>
		internal void  ComputeMaxLength()
		{
			ContourSide o = FirstSlot;
			double z = 0.0F;
			while (o != null)
			{
                z = (double)System.Math.Max(z, o.TotalWidth());
				o = o.Next;
			}
            MaxLength = (double)z;
            for (o = FirstSlot; o != null; o = o.Next)
            {
                if (LinkedSlot != null)
                {
                    o.Extent.Reset();
                    o.Visit(LinkedSlot, GetSpacingModel());
                }
                else
                {
                    o.Extent.ClearToZero();
                }
                o.Extent.AddX(o.Cost);
                int aa = o.Segment.GetOrientation().GetOrdinal();
                aa = (int)LayoutMath.PreviousDirection(aa);
                o.Extent.AddX((double)ComputeSpacing(o.TotalWidth(), aa));
            }
		}
		
		/// <summary>
		/// Skips levels that have no side and passes the slot's Extent to each side's cost
		/// calculation.
		/// </summary>
		internal void  Draw(OrientedPoint o, ExtentAccumulator z)
		{
			for (int aa = 0; aa < this.GetSlotCount(); aa++)
			{
				
				ContourSide ab = this.GetSlot(aa);
				if (ab != null)
				{
					ab.ComputeCost(o, z, this.GetSpacingModel(), (double) Extent);
				}
			}
		}
	}
}
