/*
 * Keeps directed spans along the four sides of QuadEdge cells, each side holding a doubly linked
 * chain of ports whose head has no Next and whose tail has no Previous. Previous always continues
 * past a port's end. Each port can carry a Twin, built by CreateReversed, that mirrors it on the
 * opposite orientation with negated values. SplitAt, SpliceOpposite and MergeWithPrevious cut and
 * join spans while keeping chain links, twins and the side's head and tail consistent. Each port
 * caches RangeNode intervals for one layer at a time, tagged by Epoch. Neighbor queries search the
 * primary network, the secondary network or both, and keep the lower Weight.
 */
namespace com.soldetro.common
{
	public sealed class Port : OrientedSpan
	{
		/// <summary>
		/// Set by AssignAttribute from the attribute's order, negated for orientations 2 and 3;
		/// every neighbor search keeps the candidate with the smaller value.
		/// </summary>
		public int Weight = 0;
		/// <summary>
		/// The piece that continues past this port's end: SplitAt places the new upper piece here
		/// and MergeWithPrevious absorbs it; null means this port is the tail of its side.
		/// </summary>
		public Port Previous;
		/// <summary>
		/// The constructor sets 1; CreateReversed gives the twin 3 minus this value, so 1 and 2
		/// swap.
		/// </summary>
		public int Direction;
		/// <summary>
		/// Set and cleared by PairWith and UnpairPartner, always together with the matching link
		/// between the two twins.
		/// </summary>
		public Port Partner;
		/// <summary>
		/// Order values at the span's start (BaseLevel) and end (Sequence). AttachTo chains a port
		/// in front of the head only when the head's BaseLevel equals this Sequence, and behind the
		/// tail only when the tail's Sequence equals this BaseLevel.
		/// </summary>
		public int BaseLevel = 0;
		public int Sequence = 0;
		public Port Next;
		/// <summary>
		/// Mirror port on the opposite orientation; SpliceOpposite and SwapWithPrevious re-pair
		/// twins after cutting or joining.
		/// </summary>
		public Port Twin;
		/// <summary>
		/// AttachTo sets this on the twin of the port it chains into a network, so it names the
		/// network where the twin is chained.
		/// </summary>
		public QuadEdge SecondaryNetwork;
		/// <summary>
		/// First cached node, walked through RangeNode.previous in ascending group order;
		/// LastInterval is the node whose previous is null.
		/// </summary>
		public RangeNode Intervals;
		public RangeNode LastInterval;
		/// <summary>
		/// Network whose Sides[orientation] chain holds this port, set by AttachTo.
		/// </summary>
		public QuadEdge PrimaryNetwork;
		/// <summary>
		/// Layer index that the cached intervals belong to; -1 until ClearIntervals adopts a layer.
		/// </summary>
		public int Epoch = -1;
		public bool IsMarked = false;
		private bool boundary = false;
		/// <summary>
		/// Segment giving the cross position y2 and Weight; the left segment sets startX and
		/// BaseLevel, and the right one sets endX and Sequence.
		/// </summary>
		private OrientedSegment attribute = null;
		private OrientedSegment leftAttribute = null;
		private OrientedSegment rightAttribute = null;
		/// <summary>
		/// Joins this port with its Previous, joins that Previous's twin with the twin's own
		/// Previous, then pairs the two survivors as twins. Returns null and changes nothing when
		/// there is no Previous, when this port is partnered with something other than Previous, or
		/// when the two differ in orientation or networks.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port SwapWithPrevious()
		{
			Port result;
			if (this.Previous == null)
			{
				result = null;
				return result;
			}
			// Read now, while Previous still points at the port about to be absorbed; after the
			// merge, this.Previous is the port beyond it.
			Port previousTwin = this.Previous.Twin;
			if (this.Partner != null && this.Partner != this.Previous)
			{
				result = null;
				return result;
			}
			Port merged = this.MergeWithPrevious();
			if (merged == null)
			{
				result = null;
				return result;
			}
			previousTwin.MergeWithPrevious();
			// Pairs the two surviving ports as twins of each other.
			previousTwin.Twin = this;
			this.Twin = previousTwin;
			result = merged;
			return result;
		}
		public OrientedSegment GetAttribute()
		{
			return this.attribute;
		}
		/// <summary>
		/// Flags 3 search both the primary and the secondary network; FindNext does the same.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port FindPrevious()
		{
			return this.FindClosestPrevious(3);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port FindNext()
		{
			return this.FindClosestNext(3);
		}
		public bool HasBoundary()
		{
			return this.boundary;
		}
		/// <summary>
		/// Returns hcost only when hitems is null or hcost has a strictly smaller Weight, so a tie
		/// or a null hcost keeps hitems. For example, Weights 4 and 2 give hcost.
		/// </summary>
		public static Port SmallerByWeight(Port hitems, Port hcost)
		{
			return (hitems == null || (hcost != null && hitems.Weight > hcost.Weight)) ? hcost : hitems;
		}
		/// <summary>
		/// A null Partner falls to the else branch and yields null as well.
		/// </summary>
		public Port GetPartnerIfSameAttribute()
		{
			Port result;
			if (this.Partner != null && this.Partner.attribute != this.attribute)
			{
				result = null;
			}
			else
			{
				result = this.Partner;
			}
			return result;
		}
		/// <summary>
		/// A boundary port resolves to itself. Other ports take the nearest port from the secondary
		/// network's side for this orientation, or null when there is no secondary network.
		/// </summary>
		public Port ResolveBoundary()
		{
			Port result;
			if (this.boundary)
			{
				result = this;
			}
			else
			{
				if (this.SecondaryNetwork != null)
				{
					result = this.SecondaryNetwork.Sides[this.orientation].nearest;
				}
				else
				{
					result = null;
				}
			}
			return result;
		}
		/// <summary>
		/// Starts a detached port with an empty span, no twin, no networks, Direction 1 and Epoch
		/// -1.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port(int tside)
		{
			this.orientation = tside;
			this.PrimaryNetwork = null;
			this.SecondaryNetwork = null;
			this.startX = 0;
			this.endX = 0;
			this.y2 = 0;
			this.Previous = null;
			this.Next = null;
			this.Twin = null;
			this.Epoch = -1;
			this.Intervals = null;
			this.LastInterval = null;
			this.Partner = null;
			this.Direction = 1;
			this.BaseLevel = 0;
			this.Sequence = 0;
			this.Weight = 0;
			this.boundary = false;
			this.attribute = null;
			this.leftAttribute = null;
			this.rightAttribute = null;
			this.IsMarked = false;
		}
		/// <summary>
		/// Keeps the sign for orientations 0 and 1 and negates it for 2 and 3; a cross coordinate
		/// of 5 becomes -5 on orientation 2.
		/// </summary>
		private double OrientPrimary(double unscalledValue)
		{
			return (double)((this.orientation == 0 || this.orientation == 1) ? unscalledValue : (-unscalledValue));
		}
		/// <summary>
		/// Bit 1 of flags asks the primary network and bit 2 the secondary network. With both bits
		/// set, the secondary result replaces the primary one when the primary found nothing or the
		/// secondary Weight is strictly smaller. The network for each set bit must be non-null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port FindClosestPrevious(int flags)
		{
			Port hitem = null;
			if ((flags & 1) != 0)
			{
				hitem = this.PrimaryNetwork.GetRotatedPrevEdge(this.orientation);
			}
			if ((flags & 2) != 0)
			{
				Port hitemd = this.SecondaryNetwork.GetRotatedPrevEdge(this.orientation);
				if (hitem == null || (hitemd != null && hitem.Weight > hitemd.Weight))
				{
					hitem = hitemd;
				}
			}
			return hitem;
		}
		/// <summary>
		/// Returns the first cached node with group segIndex, inserting one in sorted place if none
		/// exists; a different layerIndex first drops the whole cache. Example: with groups 1, 3
		/// and 5 and segIndex 4, the walk stops at 5 with cselPrev at 3, and the new node goes
		/// between them.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RangeNode FindInterval(int layerIndex, int segIndex)
		{
			if (this.Epoch != layerIndex)
			{
				this.ClearIntervals(layerIndex);
			}
			RangeNode cselPrev = null;
			RangeNode seg = this.Intervals;
			while (seg != null && seg.group < segIndex)
			{
				cselPrev = seg;
				seg = seg.previous;
			}
			if (seg == null || seg.group != segIndex)
			{
				seg = this.InsertInterval(cselPrev, segIndex);
			}
			return seg;
		}
		/// <summary>
		/// Links a pooled node after cselPrev in walking order, or at the front when cselPrev is
		/// null, and sets LastInterval when the node lands at the end. The node copies this port's
		/// current bounds and orders and starts with no container. SecondaryNetwork must be set,
		/// because the pool comes from its subdivision.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RangeNode InsertInterval(RangeNode cselPrev, int segIndex)
		{
			RangeNode ch = this.GetNodeStore().faceRegistry.Acquire();
			ch.owner = this;
			ch.next = cselPrev;
			if (cselPrev == null)
			{
				ch.previous = this.Intervals;
				this.Intervals = ch;
			}
			else
			{
				ch.previous = cselPrev.previous;
				// cselPrev now walks to the new node instead of to its old successor.
				ch.next.previous = ch;
			}
			if (ch.previous == null)
			{
				this.LastInterval = ch;
			}
			else
			{
				ch.previous.next = ch;
			}
			ch.lowerBound = this.startX;
			ch.lowerOrder = this.BaseLevel;
			ch.upperBound = this.endX;
			ch.upperOrder = this.Sequence;
			ch.SetContainer(null, true);
			ch.group = segIndex;
			return ch;
		}
		/// <summary>
		/// Keeps the sign for orientations 0 and 3 and negates it for 1 and 2. Orientations two
		/// apart always get opposite signs, so a cut at 4 reads 4 on orientation 0 and -4 on
		/// orientation 2.
		/// </summary>
		private double OrientSecondary(double unscalledValue)
		{
			return (double)((this.orientation == 0 || this.orientation == 3) ? unscalledValue : (-unscalledValue));
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port FindClosestNext(int flags)
		{
			Port hitem = null;
			if ((flags & 1) != 0)
			{
				hitem = this.PrimaryNetwork.GetRotatedNextEdge(this.orientation);
			}
			if ((flags & 2) != 0)
			{
				Port hitemd = this.SecondaryNetwork.GetRotatedNextEdge(this.orientation);
				if (hitem == null || (hitemd != null && hitem.Weight > hitemd.Weight))
				{
					hitem = hitemd;
				}
			}
			return hitem;
		}
		/// <summary>
		/// Sets the span start and its order from pos, using the secondary sign.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AssignLeftAttribute(OrientedSegment pos)
		{
			this.leftAttribute = pos;
			this.startX = (double)this.OrientSecondary((double)pos.GetCrossCoord());
			this.BaseLevel = (int)this.OrientSecondary((double)pos.GetOrder());
		}
		/// <summary>
		/// The secondary network is asked from the reverse orientation, (orientation + 2) % 4, as
		/// seen from the twin's side; results are combined by Weight as in FindClosestPrevious.
		/// FindRotatedNeighbor does the same with left and right swapped.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port FindOppositeNeighbor(int flags)
		{
			Port hitem = null;
			if ((flags & 1) != 0)
			{
				hitem = this.PrimaryNetwork.GetLeftNeighborEdge(this.orientation, false);
			}
			if ((flags & 2) != 0)
			{
				Port hitemd = this.SecondaryNetwork.GetRightNeighborEdge((this.orientation + 2) % 4, true);
				if (hitem == null || (hitemd != null && hitem.Weight > hitemd.Weight))
				{
					hitem = hitemd;
				}
			}
			return hitem;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AssignRightAttribute(OrientedSegment pos)
		{
			this.rightAttribute = pos;
			this.endX = (double)this.OrientSecondary((double)pos.GetCrossCoord());
			this.Sequence = (int)this.OrientSecondary((double)pos.GetOrder());
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port FindRotatedNeighbor(int flags)
		{
			Port hitem = null;
			if ((flags & 1) != 0)
			{
				hitem = this.PrimaryNetwork.GetRightNeighborEdge(this.orientation, false);
			}
			if ((flags & 2) != 0)
			{
				Port hitemd = this.SecondaryNetwork.GetLeftNeighborEdge((this.orientation + 2) % 4, true);
				if (hitem == null || (hitemd != null && hitem.Weight > hitemd.Weight))
				{
					hitem = hitemd;
				}
			}
			return hitem;
		}
		/// <summary>
		/// Acts only when layerIndex differs from Epoch. Each node's container is cleared before
		/// the node is removed, and the loop ends only once Remove advances Intervals. Always
		/// returns 0.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int ClearIntervals(int layerIndex)
		{
			if (layerIndex != this.Epoch)
			{
				while (this.Intervals != null)
				{
					this.Intervals.ClearContainer();
					this.Intervals.Remove();
				}
				this.Intervals = null;
				this.LastInterval = null;
				this.Epoch = layerIndex;
			}
			return 0;
		}
		/// <summary>
		/// Cuts this port at pos. This port keeps start to pos, and a new port placed as its
		/// Previous takes pos to the old end, copying networks, attributes, weight, direction and
		/// partner. Example: a span from 0 to 10 cut at 4 leaves this port at 0 to 4 and the new
		/// port at 4 to 10.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Port SplitAt(OrientedSegment pos)
		{
			Port gh = new Port(this.orientation);
			gh.PrimaryNetwork = this.PrimaryNetwork;
			gh.SecondaryNetwork = this.SecondaryNetwork;
			gh.y2 = this.y2;
			gh.Weight = this.Weight;
			gh.attribute = this.attribute;
			gh.leftAttribute = this.leftAttribute;
			gh.rightAttribute = this.rightAttribute;
			gh.boundary = this.boundary;
			gh.Direction = this.Direction;
			gh.Partner = this.Partner;
			// A boundary port takes the new piece as its Partner.
			if (this.boundary)
			{
				this.Partner = gh;
			}
			gh.Previous = this.Previous;
			// When this port was the tail, the new piece becomes the tail.
			if (gh.Previous == null)
			{
				this.PrimaryNetwork.Sides[this.orientation].tail = gh;
			}
			else
			{
				gh.Previous.Next = gh;
			}
			this.Previous = gh;
			gh.Next = this;
			// Copied before AssignRightAttribute moves this port's end to pos.
			gh.endX = this.endX;
			gh.Sequence = this.Sequence;
			this.AssignRightAttribute(pos);
			gh.AssignLeftAttribute(pos);
			return gh;
		}
		internal PlanarSubdivision GetNodeStore()
		{
			PlanarSubdivision result;
			if (this.SecondaryNetwork != null)
			{
				result = this.SecondaryNetwork.Vertex;
			}
			else
			{
				result = null;
			}
			return result;
		}
		/// <summary>
		/// Unlinks the port from its chain. When the port was the side's tail or head, that end
		/// moves to its neighbor. Networks and twin stay set.
		/// </summary>
		public void Detach()
		{
			if (this.Previous != null)
			{
				this.Previous.Next = this.Next;
			}
			else if (this.PrimaryNetwork != null && this.PrimaryNetwork.Sides[this.orientation].tail == this)
			{
				this.PrimaryNetwork.Sides[this.orientation].tail = this.Next;
			}
			if (this.Next != null)
			{
				this.Next.Previous = this.Previous;
			}
			else if (this.PrimaryNetwork != null && this.PrimaryNetwork.Sides[this.orientation].head == this)
			{
				this.PrimaryNetwork.Sides[this.orientation].head = this.Previous;
			}
			this.Next = null;
			this.Previous = null;
		}
		/// <summary>
		/// Absorbs Previous. This port's end, end order and right attribute extend to those of
		/// Previous, the cached intervals of Previous are appended after this port's last node and
		/// re-owned, and the chain skips over Previous. Previous is left with no links, networks,
		/// intervals or attributes. Returns null and changes nothing when there is no Previous or
		/// when the orientation or either network differs.
		/// </summary>
		public Port MergeWithPrevious()
		{
			Port previous = this.Previous;
			Port result;
			if (previous == null || this.orientation != previous.orientation || this.PrimaryNetwork != previous.PrimaryNetwork || this.SecondaryNetwork != previous.SecondaryNetwork)
			{
				result = null;
			}
			else
			{
				this.endX = previous.endX;
				this.Sequence = previous.Sequence;
				this.rightAttribute = previous.rightAttribute;
				RangeNode cells = previous.Intervals;
				RangeNode cselPrev = this.LastInterval;
				// Walks the chain of Previous from its first node and appends each node after
				// cselPrev, so the combined chain ends at the last node of Previous.
				while (cells != null)
				{
					if (cselPrev == null)
					{
						this.Intervals = cells;
					}
					else
					{
						cselPrev.previous = cells;
					}
					cells.next = cselPrev;
					cells.owner = this;
					cselPrev = cells;
					cells = cells.previous;
				}
				if (cselPrev != null)
				{
					cselPrev.previous = null;
					this.LastInterval = cselPrev;
				}
				if (previous.Previous != null)
				{
					this.Previous = previous.Previous;
					previous.Previous.Next = this;
				}
				else
				{
					// Previous was the tail, so this port becomes the tail.
					this.Previous = null;
					this.PrimaryNetwork.Sides[this.orientation].tail = this;
				}
				// Only a port that already has a partner takes over the partner of Previous.
				if (this.Partner != null)
				{
					this.Partner = previous.Partner;
				}
				previous.Intervals = null;
				previous.LastInterval = null;
				previous.PrimaryNetwork = null;
				previous.SecondaryNetwork = null;
				previous.Previous = null;
				previous.Next = null;
				previous.attribute = null;
				previous.leftAttribute = null;
				previous.rightAttribute = null;
				previous.boundary = false;
				previous.Partner = null;
				result = this;
			}
			return result;
		}
		/// <summary>
		/// Returns Previous. At the tail of a side, it scans the following sides from (orientation
		/// + 1) % 4 and returns the head of the first non-empty one. The scan wraps back to this
		/// port's own side at worst, which ends it when this port is chained there.
		/// </summary>
		public Port FindFirstOccupiedBucket()
		{
			Port gcnext;
			if (this.Previous != null)
			{
				gcnext = this.Previous;
			}
			else
			{
				int tside = (this.orientation + 1) % 4;
				while (this.PrimaryNetwork.Sides[tside].head == null)
				{
					tside = (tside + 1) % 4;
				}
				gcnext = this.PrimaryNetwork.Sides[tside].head;
			}
			return gcnext;
		}
		/// <summary>
		/// Mirrors FindFirstOccupiedBucket by returning Next, or the tail of the first non-empty
		/// side going the other way; adding 3 mod 4 steps back one side.
		/// </summary>
		public Port FindLastOccupiedBucket()
		{
			Port gcprev;
			if (this.Next != null)
			{
				gcprev = this.Next;
			}
			else
			{
				int tside = (this.orientation + 3) % 4;
				while (this.PrimaryNetwork.Sides[tside].tail == null)
				{
					tside = (tside + 3) % 4;
				}
				gcprev = this.PrimaryNetwork.Sides[tside].tail;
			}
			return gcprev;
		}
		/// <summary>
		/// ClearIntervals(-1) drops the cache unless Epoch is already -1. The method then unlinks
		/// the port from its chain, clears the partner and attributes, and breaks the twin link on
		/// both sides.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Reset()
		{
			this.ClearIntervals(-1);
			this.Detach();
			this.LastInterval = null;
			this.Partner = null;
			if (this.Twin != null)
			{
				this.Twin.Twin = null;
				this.Twin = null;
			}
			this.attribute = null;
			this.leftAttribute = null;
			this.rightAttribute = null;
		}
		/// <summary>
		/// Sets the cross position y2 and Weight from pos, using the primary sign.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AssignAttribute(OrientedSegment pos)
		{
			this.attribute = pos;
			this.y2 = (double)this.OrientPrimary(pos.GetCrossCoord());
			this.Weight = (int)this.OrientPrimary((double)pos.GetOrder());
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port FindAnyOpposite()
		{
			return this.FindOppositeNeighbor(3);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port FindAnyAdjacent()
		{
			return this.FindRotatedNeighbor(3);
		}
		/// <summary>
		/// At the tail, the next port is the following side's head. Otherwise it is the twin's
		/// Next, or the tail of the previous side when the twin is a head, so a Twin is needed.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port FindNextInRing()
		{
			Port gcNxt;
			if (this.Previous == null)
			{
				gcNxt = this.FindFirstOccupiedBucket();
			}
			else
			{
				gcNxt = this.Twin.FindLastOccupiedBucket();
			}
			return gcNxt;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port FindOppositeNextInRing()
		{
			Port gcPrv;
			if (this.Next == null)
			{
				gcPrv = this.FindFirstOccupiedBucket().Twin;
			}
			else
			{
				gcPrv = this.Twin.FindLastOccupiedBucket().Twin;
			}
			return gcPrv;
		}
		/// <summary>
		/// Returns 2 when the attribute's orientation includes the next orientation, (orientation +
		/// 1) % 4, and 1 otherwise; an attribute must be set.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int GetDegree()
		{
			int result;
			if (this.attribute.GetOrientation().HasOrdinal((this.orientation + 1) % 4))
			{
				result = 2;
			}
			else
			{
				result = 1;
			}
			return result;
		}
		/// <summary>
		/// Finds or creates the first node of group segIndex for the layer, then scans consecutive
		/// nodes of that group and keeps the lowest total cost among those with a container.
		/// Returns 1E+200 when none has a container, as with a node that FindInterval has just
		/// inserted.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public double MinimumWeight(int layerIndex, int segIndex)
		{
			RangeNode cell = this.FindInterval(layerIndex, segIndex);
			double minsize = 1E+200;
			while (cell != null && cell.group == segIndex)
			{
				if (cell.GetContainer() != null)
				{
					minsize = global::java.lang.Math.min(minsize, cell.GetContainer().GetTotalCost());
				}
				cell = cell.previous;
			}
			return minsize;
		}
		/// <summary>
		/// Cuts this port and its twin at the same position and re-pairs the four pieces as
		/// mirrors. Example: this port spans 0 to 10 on orientation 0 and its twin spans -10 to 0;
		/// a cut at 4 gives 0 to 4 plus a new piece 4 to 10, and -10 to -4 plus a new piece -4 to
		/// 0. The piece 4 to 10 pairs with -10 to -4, and 0 to 4 pairs with -4 to 0.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port SpliceOpposite(OrientedSegment pos)
		{
			Port rSnLow = this.Twin;
			Port gNewHighSN = this.SplitAt(pos);
			Port gNewLwSN = rSnLow.SplitAt(pos);
			Port result;
			if (gNewHighSN == null || gNewLwSN == null)
			{
				result = null;
			}
			else
			{
				gNewHighSN.Twin = rSnLow;
				rSnLow.Twin = gNewHighSN;
				gNewLwSN.Twin = this;
				this.Twin = gNewLwSN;
				result = gNewHighSN;
			}
			return result;
		}
		/// <summary>
		/// Links this port to rSN and rSN's twin to this port's twin, so UnpairPartner can undo
		/// both. Returns -1 without change if this port or rSN's twin already has a partner, and 0
		/// otherwise.
		/// </summary>
		public int PairWith(Port rSN)
		{
			int result;
			if (rSN.Twin.Partner != null || this.Partner != null)
			{
				result = -1;
			}
			else
			{
				rSN.Twin.Partner = this.Twin;
				this.Partner = rSN;
				result = 0;
			}
			return result;
		}
		/// <summary>
		/// Clears both links set by PairWith and returns the old partner, or null when there was
		/// none.
		/// </summary>
		public Port UnpairPartner()
		{
			Port gSNTmp = this.Partner;
			if (this.Partner != null)
			{
				this.Partner.Twin.Partner = null;
				this.Partner = null;
			}
			return gSNTmp;
		}
		/// <summary>
		/// Detaches the port and then chains it into l's side for its orientation. It becomes the
		/// only entry on an empty side, goes in front of the head when the head starts at this
		/// port's end order, or goes behind the tail when the tail ends at its start order. A port
		/// that fits neither end stays unlinked but still records l. The twin gets l as its
		/// SecondaryNetwork, so a Twin is required; a null l does nothing.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AttachTo(QuadEdge l)
		{
			if (l == null)
			{
				return;
			}
			this.Detach();
			SweepState tside = l.Sides[this.orientation];
			if (tside.head == null)
			{
				tside.head = this;
				tside.tail = this;
			}
			else if (tside.head.BaseLevel == this.Sequence)
			{
				this.Previous = tside.head;
				tside.head.Next = this;
				tside.head = this;
			}
			else if (tside.tail.Sequence == this.BaseLevel)
			{
				this.Next = tside.tail;
				this.Next.Previous = this;
				tside.tail = this;
			}
			this.PrimaryNetwork = l;
			this.Twin.SecondaryNetwork = l;
		}
		/// <summary>
		/// True when the twin is the tail of its side and the head of the secondary network's side
		/// one step back, (orientation + 3) % 4, is a boundary port. IsRightmostBoundary checks the
		/// twin as head against the tail one step forward.
		/// </summary>
		public bool IsLeftmostBoundary()
		{
			SweepState[] bsi = this.SecondaryNetwork.Sides;
			int tsHigh = (this.orientation + 3) % 4;
			Port highitem = bsi[tsHigh].head;
			return this.Twin.Previous == null && highitem != null && highitem.boundary;
		}
		public bool IsRightmostBoundary()
		{
			SweepState[] bsi = this.SecondaryNetwork.Sides;
			int tsLow = (this.orientation + 1) % 4;
			Port lowitem = bsi[tsLow].tail;
			return this.Twin.Next == null && lowitem != null && lowitem.boundary;
		}
		/// <summary>
		/// Builds and links a twin on the opposite orientation. The span is negated with its ends
		/// swapped, so 2 to 7 becomes -7 to -2. The orders trade places with flipped signs, left
		/// and right attributes swap, Direction 1 and 2 swap, and the two networks trade roles.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Port CreateReversed()
		{
			Port gti = new Port((this.orientation + 2) % 4);
			gti.startX = -this.endX;
			gti.endX = -this.startX;
			gti.y2 = -this.y2;
			gti.BaseLevel = -this.Sequence;
			gti.Sequence = -this.BaseLevel;
			gti.Weight = -this.Weight;
			gti.Twin = this;
			this.Twin = gti;
			gti.attribute = this.attribute;
			gti.leftAttribute = this.rightAttribute;
			gti.rightAttribute = this.leftAttribute;
			gti.boundary = this.boundary;
			gti.Direction = 3 - this.Direction;
			gti.PrimaryNetwork = this.SecondaryNetwork;
			gti.SecondaryNetwork = this.PrimaryNetwork;
			return gti;
		}
		/// <summary>
		/// Keeps the flag equal on both twins.
		/// </summary>
		public void SetBoundary(bool special)
		{
			this.boundary = special;
			if (this.Twin != null)
			{
				this.Twin.boundary = special;
			}
		}
		public OrientedSegment GetLeftAttribute()
		{
			return this.leftAttribute;
		}
		public OrientedSegment GetRightAttribute()
		{
			return this.rightAttribute;
		}
	}
}
