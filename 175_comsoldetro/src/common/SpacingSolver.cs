/*
 * Places the route segments of one path and turns them into drawable geometry. The constructor
 * indexes each layout slot to its segment and reference pair and chains consecutive segments.
 * Relax aligns overlapping runs of same-direction segments to shared positions. SolveBetween walks
 * from one slot's segment to another's and emits one oriented segment per route segment into a
 * RoutedPath. Spans can be read as copies or merged back into a segment.
 */
using com.soldetro.util;


namespace com.soldetro.common
{
	
	public class SpacingSolver:java.lang.Object
	{
		/// <summary>
		/// The order of this list is the order used for next-segment links and for relaxation.
		/// </summary>
		private EdgeList segments;
		private java.util.Map referenceBySlot;
		private java.util.Map segmentBySlot;

        private java.util.Map nextSegment;
		
		/// <summary>
		/// Copies each range from e's segment through f's segment. If f's segment is never reached,
		/// the walk runs to the last segment. If e has no segment, the result is empty.
		/// </summary>
		public EdgeList BuildSegmentPath(LayoutSlot e, LayoutSlot f)
		{
            NodeList h = new NodeList();
			RouteSegment l = this.GetSegment(e);
			RouteSegment m = this.GetSegment(f);
			RouteSegment o = l;
			while (o != null)
			{
                ((EdgeList)h).add(new LimitRange((LimitRange)o));
				if (o == m)
				{
					o = null;
				}
				else
				{
					o = this.NextSegment(o);
				}
			}
			return h;
		}
		
		/// <summary>
		/// If a slot appears in more than one reference pair, the later pair overwrites the earlier
		/// one in both maps.
		/// </summary>
		internal SpacingSolver(EdgeList e)
		{
			segments = e;
            segmentBySlot = new TSHashMap();
            nextSegment = new TSHashMap();
			referenceBySlot = new TSHashMap();
			RouteSegment h = null;
			java.util.Iterator l = segments.iterator();
			while (l.hasNext())
			{
				
				RouteSegment m = (RouteSegment) l.next();
				if (h != null)
				{
					nextSegment.put(h, m);
				}
				java.util.Iterator o = m.Path.iterator();
				while (o.hasNext())
				{
					
					ReferencePair z = (ReferencePair) o.next();
					segmentBySlot.put((object) z.First, m);
					referenceBySlot.put((object) z.First, z);
				}
				h = m;
			}
		}
		
		private RouteSegment NextSegment(RouteSegment e)
		{
			return (RouteSegment) nextSegment.get((object) e);
		}
		
		/// <summary>
		/// Needs at least one segment, and the first and last segments' paths must be non-empty.
		/// </summary>
		virtual public void  Solve(RoutedPath e)
		{
			ReferencePair f = (ReferencePair) ((RouteSegment) segments.getFirst()).Path.getFirst();
			ReferencePair h = (ReferencePair) ((RouteSegment) segments.getLast()).Path.getLast();
			this.SolveBetween(e, f.First, h.First);
		}
		
		/// <summary>
		/// Keeps a sliding window of three cross coordinates (al, aa, ab), starting from the start
		/// reference. Each route segment yields one edge at its own position, spanning from the
		/// previous coordinate to the next. Example: start cross 5, positions 10 and 20, end cross
		/// 30 give (dir1, 5, 10, 20) inside the loop and (dir2, 10, 20, 30) afterwards.
		/// </summary>
		virtual public void  SolveBetween(RoutedPath e, LayoutSlot f, LayoutSlot h)
		{
			RouteSegment l = this.GetSegment(f);
			RouteSegment m = this.GetSegment(h);
			OrientedSegment o = this.GetReference(f).Second;
			OrientedSegment z = this.GetReference(h).Second;
			double aa = 0.0F;
			double ab = (double)o.GetCrossCoord();
			Direction ad = o.GetOrientation();
			RouteSegment ae = l;
			for (int ak = 1; ae != null; ak++)
			{
				double al = aa;
				aa = ab;
				ab = (double)ae.GetPosition();
				Direction am = ad;
				ad = ae.GetDirection();
				if (ak > 1)
				{
					EditableSegment ao = LayoutMath.MakeOrientedSegment(am, al, aa, ab);
					e.TryAppend(ao);
				}
				if (ae == m)
				{
					ae = null;
				}
				else
				{
					ae = NextSegment(ae);
				}
			}
			double al2 = aa;
			aa = ab;
			ab = (double)z.GetCrossCoord();
			Direction am2 = ad;
			z.GetOrientation();
			EditableSegment ao2 = LayoutMath.MakeOrientedSegment(am2, al2, aa, ab);
			e.TryAppend(ao2);
			e.SetStartPort(o);
			e.SetEndPort(z);
			e.IsClosedPath();
		}
		
		/// <summary>
		/// Skips at most one segment whose backward flag differs from f. The result is null when
		/// the list ends or two segments in a row do not match.
		/// </summary>
		private RouteSegment NextMatching(java.util.Iterator e, bool f)
		{
            int h = f?1:0;
			RouteSegment l = null;
			if (e != null && e.hasNext())
			{
				l = (RouteSegment) e.next();
				if ((l.HasBackwardDirection()?1:0) != h)
				{
					if (e.hasNext())
					{
						l = (RouteSegment) e.next();
						if ((l.HasBackwardDirection()?1:0) != h)
						{
							l = null;
						}
					}
					else
					{
						l = null;
					}
				}
			}
			return l;
		}
		
		/// <summary>
		/// Iterator l scouts a run of matching segments while their ranges still share an interval
		/// [ab, ad]. Iterator m then sets every segment of that run to one position. A following
		/// run that lies above the interval pulls the position up, and one that lies below pulls it
		/// down. The previous run's result is negated so its pull counts from this run's view.
		/// Pulls from both sides give the midpoint, and a sum of ±2 is halved.
		/// </summary>
		private void  AlignSegments(java.util.List e, bool f)
		{
            int h = f?1:0;
			if (e != null && e.size() > 0)
			{
				
				java.util.Iterator l = e.iterator();
				java.util.Iterator m = e.iterator();
				RouteSegment o = this.NextMatching(l, h != 0);
				RouteSegment z = this.NextMatching(m, h != 0);
				for (int aa = 0; o != null; )
				{
					
					double ab = System.Double.NegativeInfinity;
					double ad = System.Double.PositiveInfinity;
					while (o != null && ab < o.GetHighValue() && o.GetLowValue() < ad)
					{
						ab = (double)System.Math.Max(ab, o.GetLowValue());
						ad = (double)System.Math.Min(ad, o.GetHighValue());
						o = this.NextMatching(l, h != 0);
					}
					int ae = - aa;
					aa = 0;
					if (o != null)
					{
						if (ab >= o.GetHighValue())
						{
							aa = - 1;
						}
						else if (ad <= o.GetLowValue())
						{
							aa = 1;
						}
					}
					int ak = ae + aa;
					if (System.Math.Abs(ak) == 2)
					{
						ak /= 2;
					}
					double al = 1E+200;
					switch (ak)
					{
						
						case - 1: 
							al = ab;
							break;
						
						// The 1E+100 checks catch an unbounded side, in which case the finite
						// bound is used instead of an infinite midpoint.
						case 0: 
							if (ab < - 1E+100)
							{
								al = ad;
							}
							else if (ad > 1E+100)
							{
								al = ab;
							}
							else
							{
								al = (double)((ab + ad) / 2);
							}
							break;
						
						case 1: 
							al = ad;
							break;
						
					}
					while (z != o)
					{
						z.SetPosition(al);
						z = this.NextMatching(m, h != 0);
					}
				}
			}
		}
		
		private RouteSegment GetSegment(LayoutSlot e)
		{
			return (RouteSegment) segmentBySlot.get((object) e);
		}
		
		private ReferencePair GetReference(LayoutSlot e)
		{
			return (ReferencePair) referenceBySlot.get((object) e);
		}
		
		/// <summary>
		/// Aligns the forward runs first and the backward runs second, then sets every segment's
		/// offset to -1.
		/// </summary>
		virtual public void  Relax()
		{
			this.AlignSegments((java.util.List) segments, false);
			this.AlignSegments((java.util.List) segments, true);
			java.util.Iterator e = segments.iterator();
			while (e.hasNext())
			{
                
				RouteSegment f = (RouteSegment) e.next();
				f.SetOffset(- 1);
			}
		}
		
		virtual public RoutedPath CreateResult()
		{
			RoutedPath e = new RoutedPath();
			this.Solve(e);
			return e;
		}
		
		virtual public LimitRange GetSpan(LayoutSlot e)
		{
			RouteSegment f = this.GetSegment(e);
			LimitRange h = null;
			if (f != null)
			{
                h = new LimitRange((LimitRange)f);
			}
			return h;
		}
		
		/// <summary>
		/// The slot must have a segment. The copy is flipped to the segment's direction before
		/// merging, so the caller's range is left unchanged.
		/// </summary>
		virtual public void  SetSpan(LayoutSlot e, LimitRange f)
		{
			RouteSegment h = this.GetSegment(e);
            LimitRange l = new LimitRange(f);
			if (h.Direction != l.Direction)
			{
                l.Flip();
			}
			h.MergeRange(l);
		}
		
		public EdgeList GetSegments()
		{
			return segments;
		}
	}
}
