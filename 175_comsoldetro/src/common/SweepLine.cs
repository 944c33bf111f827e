/*
 * Holds the segments that cross one x interval [lowerBound, upperBound] of a sweep and reports
 * which of them pass a vertical range at a given x. AddSegment wraps each segment with its y at
 * both ends of the interval. GroupSegments must run after all segments are added and before any
 * query; it sorts the segments by those y values and splits them into groups stored as arrays.
 * EmitVisibleSegments then walks each group and hands the matching segments to the visitor. The
 * previous, next and child links and the current bounds are only stored and returned for outside
 * code.
 */
namespace com.soldetro.common
{
	public class SweepLine : object
	{
		/// <summary>
		/// Left x of this line's interval; each added segment's startY is measured here.
		/// </summary>
		private double lowerBound;
		
		/// <summary>
		/// Right x of the interval; each added segment's endY is measured here.
		/// </summary>
		private double upperBound;
		
		/// <summary>
		/// Both current bounds start at lowerBound and change only through their setters.
		/// </summary>
		private double currentLower;
		
		private double currentUpper;
		
		private global::com.soldetro.common.SweepLine previous;
		
		private global::com.soldetro.common.SweepLine next;
		
		private global::com.soldetro.common.SweepLine upperChild;
		
		private global::com.soldetro.common.SweepLine lowerChild;
		
		/// <summary>
		/// SweepSegment items in insertion order until GroupSegments sorts them.
		/// </summary>
		private global::java.util.List segments;
		
		/// <summary>
		/// Holds lists while GroupSegments builds them, which are replaced by SweepSegment arrays
		/// at its end. The query methods cast each entry to an array.
		/// </summary>
		private global::java.util.List groups;
		
		private global::com.soldetro.common.ISegmentVisitor visitor;
		
		/// <summary>
		/// Incremented once per group visited in every EmitVisibleSegments call and never reset.
		/// </summary>
		private int passCount;
		
		private const int SmallGroupSize = 5;
		
		public virtual void SetPrevious(global::com.soldetro.common.SweepLine o)
		{
			this.previous = o;
		}
		
		/// <summary>
		/// Takes the sign of the cross product of the segment's direction with the vector from its
		/// first end to (z, aa). A negative value means the point lies below the line when x1 &lt;
		/// x2. For example, segment (0,0)-(10,10) and point (5,0) give 10*0 - 10*5 = -50, so the
		/// result is true. A point on the line gives 0 and returns false.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual bool IsBelowSegment(object o, double z, double aa)
		{
			global::com.soldetro.common.SweepSegment ab = (global::com.soldetro.common.SweepSegment)o;
			double ad = ab.GetSegment().getX2() - ab.GetSegment().getX1();
			double ae = z - ab.GetSegment().getX1();
			double ak = ab.GetSegment().getY2() - ab.GetSegment().getY1();
			double al = aa - ab.GetSegment().getY1();
			return ad * al - ak * ae < 0;
		}
		
		/// <summary>
		/// Binary search over a group in which the below-test turns from false to true once. It
		/// returns the first index where (z, aa) is below the segment, or the length if there is
		/// none. Rounding the midpoint up makes ab grow every time, so the loop ends; for example,
		/// ab 3 and ad 4 test index 3 and then move ab to 4.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int FindFirstSegmentAbove(global::com.soldetro.common.SweepSegment[] o, double z, double aa)
		{
			int ab = 0;
			int ad = o.Length;
			while (true)
			{
				if (ad <= ab)
				{
					break;
				}
				if (!this.IsBelowSegment(o[(ab + ad) / 2], z, aa))
				{
					ab = (ab + ad + 1) / 2;
				}
				else
				{
					ad = (ab + ad) / 2;
				}
			}
			return ab;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SweepLine(double d1, double d2, global::com.soldetro.common.SweepLine o, global::com.soldetro.common.ISegmentVisitor z)
			: base()
		{
			SetPrevious(o);
			this.visitor = z;
			this.segments = new global::com.soldetro.common.NodeList();
			this.groups = new global::com.soldetro.common.NodeList();
			this.lowerBound = d1;
			this.upperBound = d2;
			// Both current bounds begin at d1.
			this.currentLower = d1;
			this.currentUpper = d1;
			this.passCount = 0;
		}
		
		public virtual global::com.soldetro.common.SweepLine GetPrevious()
		{
			return this.previous;
		}
		
		public virtual global::com.soldetro.common.SweepLine GetNext()
		{
			return this.next;
		}
		
		public virtual void SetNext(global::com.soldetro.common.SweepLine o)
		{
			this.next = o;
		}
		
		public virtual global::com.soldetro.common.SweepLine GetLowerChild()
		{
			return this.lowerChild;
		}
		
		public virtual void SetLowerChild(global::com.soldetro.common.SweepLine o)
		{
			this.lowerChild = o;
		}
		
		public virtual global::com.soldetro.common.SweepLine GetUpperChild()
		{
			return this.upperChild;
		}
		
		public virtual void SetUpperChild(global::com.soldetro.common.SweepLine o)
		{
			this.upperChild = o;
		}
		
		public virtual double GetLowerBound()
		{
			return this.lowerBound;
		}
		
		public virtual double GetUpperBound()
		{
			return this.upperBound;
		}
		
		public virtual double GetCurrentLower()
		{
			return this.currentLower;
		}
		
		public virtual double GetCurrentUpper()
		{
			return this.currentUpper;
		}
		
		public virtual void SetCurrentLower(double d)
		{
			this.currentLower = d;
		}
		
		public virtual void SetCurrentUpper(double d)
		{
			this.currentUpper = d;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void AddSegment(global::com.soldetro.drawing.geometry.TSConstSegment tscs)
		{
			// Each segment is measured against this line's own bounds, so its startY and endY are
			// its heights at lowerBound and upperBound.
			this.segments.add((object)new global::com.soldetro.common.SweepSegment(tscs, this.lowerBound, this.upperBound));
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void GroupSegments()
		{
			// Sorts by start y, then by end y.
			global::com.soldetro.util.TSSort.sort(this.segments, (global::java.util.Comparator)new global::com.soldetro.common.SweepSegmentComparer(this.lowerBound, this.upperBound));
			// The tree set maps an end-y key to the group whose last segment ends there.
			// KeyComparer lets a bare Double key be compared against the stored pairs.
			global::com.soldetro.util.TSTreeSet o = new global::com.soldetro.util.TSTreeSet((global::java.util.Comparator)new global::com.soldetro.common.KeyComparer());
			global::java.util.Iterator z = this.segments.iterator();
			while (true)
			{
				if (!z.hasNext())
				{
					break;
				}
				global::com.soldetro.common.SweepSegment aa = (global::com.soldetro.common.SweepSegment)z.next();
				global::java.lang.Double ab = new global::java.lang.Double(aa.GetEndY());
				// reverse_find with the segment's end y picks an existing group to extend. If it
				// yields nothing, a new group starts.
				global::java.util.Iterator ad = o.reverse_find(ab);
				if (ad.hasNext())
				{
					global::com.soldetro.util.TSPair ae = (global::com.soldetro.util.TSPair)ad.next();
					// The pair is removed before its key changes and re-added afterwards, because
					// the set is ordered by that key and changing it in place would break the
					// ordering.
					o.remove(ae);
					((global::java.util.List)ae.getSecondObject()).add(aa);
					ae.setFirstObject(ab);
					o.add(ae);
				}
				else
				{
					global::com.soldetro.common.NodeList ak = new global::com.soldetro.common.NodeList();
					this.groups.add(ak);
					((global::java.util.List)ak).add(aa);
					o.add(new global::com.soldetro.util.TSPair(ab, ak));
				}
			}
			// Each group list is copied into an array in the same slot, keeping its order, so the
			// query code can index and binary search it.
			int al = 0;
			while (true)
			{
				if (al >= this.groups.size())
				{
					break;
				}
				global::java.util.List am = (global::java.util.List)this.groups.get(al);
				global::com.soldetro.common.SweepSegment[] ao = new global::com.soldetro.common.SweepSegment[am.size()];
				int ar = 0;
				global::java.util.Iterator bb = am.iterator();
				while (true)
				{
					if (!bb.hasNext())
					{
						break;
					}
					ao[ar] = (global::com.soldetro.common.SweepSegment)bb.next();
					ar++;
				}
				this.groups.set(al, ao);
				al++;
			}
		}
		
		/// <summary>
		/// For every group, visits a run of segments. The run starts at the first segment that (d1,
		/// d2) lies below and continues while (d1, d3) is not below the segment. Groups of fewer
		/// than five are scanned linearly and larger ones use the binary search. Before
		/// GroupSegments this does nothing, because groups is empty.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void EmitVisibleSegments(double d1, double d2, double d3)
		{
			global::java.util.Iterator o = this.groups.iterator();
			while (true)
			{
				if (!o.hasNext())
				{
					break;
				}
				global::com.soldetro.common.SweepSegment[] z = (global::com.soldetro.common.SweepSegment[])o.next();
				this.passCount++;
				if (z.Length < 5)
				{
					int aa = 0;
					int ab = 0;
					while (true)
					{
						if (ab >= z.Length)
						{
							break;
						}
						global::com.soldetro.common.SweepSegment ad = z[ab];
						if (this.IsBelowSegment(ad, d1, d2))
						{
							// The inner loop stops after the group's last segment has been visited
							// (aa is set) or at the first segment that (d1, d3) lies below. The
							// outer increment then steps past that segment.
							while (true)
							{
								if (aa != 0 || this.IsBelowSegment(ad, d1, d3))
								{
									break;
								}
								this.visitor.Visit(ad.GetSegment());
								if (ab + 1 < z.Length)
								{
									ab++;
									ad = z[ab];
								}
								else
								{
									aa = 1;
								}
							}
						}
						ab++;
					}
				}
				else
				{
					int aa = this.FindFirstSegmentAbove(z, d1, d2);
					// Here ab is a stop flag, set at the first segment that (d1, d3) lies below.
					int ab = 0;
					for (int ae = aa; ae < z.Length && ab == 0; ae++)
					{
						if (!this.IsBelowSegment(z[ae], d1, d3))
						{
							this.visitor.Visit(z[ae].GetSegment());
						}
						else
						{
							ab = 1;
						}
					}
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool IsEmpty()
		{
			// True until the first segment is added.
			return !(this.segments.size() != 0);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int SegmentCount()
		{
			return this.segments.size();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int GroupCount()
		{
			return this.groups.size();
		}
		
		/// <summary>
		/// Counts the groups that hold exactly one segment. It must run after GroupSegments, since
		/// it casts each group to an array.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int CountSingleGroups()
		{
			int o = 0;
			global::java.util.Iterator z = this.groups.iterator();
			while (true)
			{
				if (!z.hasNext())
				{
					break;
				}
				if (((global::com.soldetro.common.SweepSegment[])z.next()).Length == 1)
				{
					o++;
				}
			}
			return o;
		}
		
		public virtual int GetPassCount()
		{
			return this.passCount;
		}
	}
}
