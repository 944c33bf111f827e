/*
 * Stores a graph's four margins and four nested-view spacings, each paired with an original copy,
 * and tells the owning graph when a current value changes. Public setters write both the current
 * and the original value, while the Internal setters change only the current one and leave the
 * original as it was. Every change to a current value passes through fireMarginsChangedEvent.
 * Construction applies default margins of 20 and spacings of 6 on all four sides.
 */
namespace com.soldetro.drawing{
	using System;
	
	using TSDrawingChangeEvent = com.soldetro.drawing.events.TSDrawingChangeEvent;
	using TSDrawingChangeEventData = com.soldetro.drawing.events.TSDrawingChangeEventData;
	using TSObject = com.soldetro.util.TSObject;
	using TSSystem = com.soldetro.util.TSSystem;
	[System.Serializable]
	public class PrinoVanTailor:TSObject
	{
		/// <summary>
		/// Current margins. Only the Internal setters let these differ from the Original fields.
		/// </summary>
		internal double RightMargin;
		internal double LeftMargin;
		internal double TopMargin;
		internal double BottomMargin;
		/// <summary>
		/// Default margin for all four sides, applied by the constructor and by Reset.
		/// </summary>
		public const double MARGIN_SPACING = 20;
		private const long serialVersionUID = 1L;
		/// <summary>
		/// Value from the last public setter or copy. setBottomMarginInternal leaves it untouched.
		/// </summary>
		public virtual double getOriginalBottomMargin()
		{
			return this.OriginalBottomMargin;
		}
		public virtual double getOriginalLeftMargin()
		{
			return this.OriginalLeftMargin;
		}
		public virtual double getOriginalRightMargin()
		{
			return this.OriginalRightMargin;
		}
		public virtual double getOriginalTopMargin()
		{
			return this.OriginalTopMargin;
		}
		public virtual double getBottomMargin()
		{
			return BottomMargin;
		}
		public virtual double getLeftMargin()
		{
			return LeftMargin;
		}
		public virtual double getRightMargin()
		{
			return RightMargin;
		}
		public virtual double getTopMargin()
		{
			return TopMargin;
		}
		/// <summary>
		/// Changes only the current value and reports the old and new values. The same holds for
		/// the other three Internal margin setters.
		/// </summary>
		public virtual void  setBottomMarginInternal(double d)
		{
			double prevValue = this.BottomMargin;
			this.BottomMargin = d;
			fireMarginsChangedEvent(prevValue, this.BottomMargin);
		}
		public virtual void  setLeftMarginInternal(double d)
		{
			double prevValue = this.LeftMargin;
			this.LeftMargin = d;
			fireMarginsChangedEvent(prevValue, this.LeftMargin);
		}
		public virtual void  setRightMarginInternal(double d)
		{
			double prevValue = this.RightMargin;
			this.RightMargin = d;
			fireMarginsChangedEvent(prevValue, this.RightMargin);
		}
		public virtual void  setTopMarginInternal(double d)
		{
			double prevValue = this.TopMargin;
			this.TopMargin = d;
			fireMarginsChangedEvent(prevValue, this.TopMargin);
		}
		public virtual double getBottomNestedViewSpacing()
		{
			return this.BottomNestedViewSpacing;
		}
		public virtual double getLeftNestedViewSpacing()
		{
			return this.LeftNestedViewSpacing;
		}
		public virtual double getRightNestedViewSpacing()
		{
			return this.RightNestedViewSpacing;
		}
		public virtual double getTopNestedViewSpacing()
		{
			return this.TopNestedViewSpacing;
		}
		/// <summary>
		/// Default spacing for all four sides. It is static and writable, so changing it affects
		/// later constructions and resets.
		/// </summary>
		public static double NESTED_VIEW_SPACING = 6;
		/// <summary>
		/// Writes the current value, then the original, then fires the event. Unlike the spacing
		/// setters, it does not skip a value equal to the current one.
		/// </summary>
		public virtual void  setBottomMargin(double d)
		{
			double prevValue = this.BottomMargin;
			this.BottomMargin = d;
			setOriginalBottomMargin(d);
			fireMarginsChangedEvent(prevValue, this.BottomMargin);
		}
		public virtual void  setLeftMargin(double d)
		{
			double prevValue = this.LeftMargin;
			this.LeftMargin = d;
			setOriginalLeftMargin(d);
			fireMarginsChangedEvent(prevValue, this.LeftMargin);
		}
		/// <summary>
		/// Can fire up to four change events, one for each side whose value differs; all four
		/// originals end up equal to d.
		/// </summary>
		public virtual void  setMargin(double d)
		{
			setLeftMargin(d);
			setRightMargin(d);
			setTopMargin(d);
			setBottomMargin(d);
			setOriginalLeftMargin(d);
			setOriginalRightMargin(d);
			setOriginalTopMargin(d);
			setOriginalBottomMargin(d);
		}
		/// <summary>
		/// Each spacing setter ignores a value equal to the current one, so that side's original is
		/// not rewritten either, e.g. setting 6 when left spacing is already 6 does nothing for
		/// that side.
		/// </summary>
		public virtual void  setNestedViewSpacing(double d)
		{
			setLeftNestedViewSpacing(d);
			setRightNestedViewSpacing(d);
			setTopNestedViewSpacing(d);
			setBottomNestedViewSpacing(d);
		}
		public virtual void  setRightMargin(double d)
		{
			double prevValue = this.RightMargin;
			this.RightMargin = d;
			setOriginalRightMargin(d);
			fireMarginsChangedEvent(prevValue, this.RightMargin);
		}
		public virtual void  setTopMargin(double d)
		{
			double prevValue = this.TopMargin;
			this.TopMargin = d;
			setOriginalTopMargin(d);
			fireMarginsChangedEvent(prevValue, this.TopMargin);
		}
		public virtual void  setOriginalBottomMargin(double d)
		{
			this.OriginalBottomMargin = d;
		}
		public virtual void  setOriginalLeftMargin(double d)
		{
			this.OriginalLeftMargin = d;
		}
		public virtual void  setOriginalRightMargin(double d)
		{
			this.OriginalRightMargin = d;
		}
		public virtual void  setOriginalTopMargin(double d)
		{
			this.OriginalTopMargin = d;
		}
		/// <summary>
		/// Defaults are applied before the owner is attached, so OwnerGraph is still null and no
		/// events fire during construction.
		/// </summary>
		protected internal PrinoVanTailor(TSDGraph tsdg)
		{
			setMargin(MARGIN_SPACING);
			setNestedViewSpacing(NESTED_VIEW_SPACING);
			if (tsdg != null)
				SetOwnerGraph(tsdg);
		}
		/// <summary>
		/// Current and original spacings are zeroed first so that the inequality check in
		/// setNestedViewSpacing passes and both are rewritten with the default, provided the
		/// default is not 0. Original margins need no zeroing, because setMargin writes them
		/// unconditionally.
		/// </summary>
		private void  Reset()
		{
			LeftMargin = 0F;
			RightMargin = 0F;
			TopMargin = 0F;
			BottomMargin = 0F;
			LeftNestedViewSpacing = 0F;
			RightNestedViewSpacing = 0F;
			TopNestedViewSpacing = 0F;
			BottomNestedViewSpacing = 0F;
			
			OriginalLeftNestedViewSpacing = 0F;
			OriginalRightNestedViewSpacing = 0F;
			OriginalTopNestedViewSpacing = 0F;
			OriginalBottomNestedViewSpacing = 0F;
			
			setMargin(MARGIN_SPACING);
			setNestedViewSpacing(NESTED_VIEW_SPACING);
		}
		/// <summary>
		/// Only stores the reference: it fires no event and does not re-send the current values.
		/// </summary>
		internal virtual void  SetOwnerGraph(TSDGraph s)
		{
			OwnerGraph = s;
		}
		/// <summary>
		/// Graph that receives change events; while it is null, changes fire nothing.
		/// </summary>
		internal TSDGraph OwnerGraph;
		/// <summary>
		/// Fires one drawing-change event with a fixed type code, carrying the graph and the old
		/// and new values. Nothing fires without an owner, for an unchanged value, or while the
		/// graph has event firing turned off.
		/// </summary>
		protected internal virtual void  fireMarginsChangedEvent(double d1, double d2)
		{

			if (OwnerGraph != null && d1 != d2 && OwnerGraph.isFiringEvents())
			{
				OwnerGraph.fireEvent(new TSDrawingChangeEvent(
						4194304L, 
						new TSDrawingChangeEventData(
								OwnerGraph, 
								new java.lang.Double(d1), 
								new java.lang.Double(d2))));
			}
		}
		/// <summary>
		/// Returns without change when d equals the current spacing. Otherwise it updates the
		/// current value, which fires the event, and then the original.
		/// </summary>
		public virtual void  setBottomNestedViewSpacing(double d)
		{

			if (d != getBottomNestedViewSpacing())
			{
				setBottomNestedViewSpacingInternal(d);
				setOriginalBottomNestedViewSpacing(d);
			}
		}
		/// <summary>
		/// Changes only the current spacing; the original is kept, as with the other Internal
		/// spacing setters.
		/// </summary>
		public virtual void  setBottomNestedViewSpacingInternal(double d)
		{
			double prevValue = this.BottomNestedViewSpacing;
			this.BottomNestedViewSpacing = d;
			fireMarginsChangedEvent(prevValue, this.BottomNestedViewSpacing);
		}
		public virtual void  setLeftNestedViewSpacing(double d)
		{

			if (d != getLeftNestedViewSpacing())
			{
				setLeftNestedViewSpacingInternal(d);
				setOriginalLeftNestedViewSpacing(d);
			}
		}
		public virtual void  setLeftNestedViewSpacingInternal(double d)
		{
			double prevValue = this.LeftNestedViewSpacing;
			this.LeftNestedViewSpacing = d;
			fireMarginsChangedEvent(prevValue, this.LeftNestedViewSpacing);
		}
		public virtual void  setOriginalBottomNestedViewSpacing(double d)
		{
			this.OriginalBottomNestedViewSpacing = d;
		}
		public virtual void  setOriginalLeftNestedViewSpacing(double d)
		{
			this.OriginalLeftNestedViewSpacing = d;
		}
		public virtual void  setOriginalRightNestedViewSpacing(double d)
		{
			this.OriginalRightNestedViewSpacing = d;
		}
		public virtual void  setOriginalTopNestedViewSpacing(double d)
		{
			this.OriginalTopNestedViewSpacing = d;
		}
		public virtual void  setRightNestedViewSpacing(double d)
		{

			if (d != getRightNestedViewSpacing())
			{
				setRightNestedViewSpacingInternal(d);
				setOriginalRightNestedViewSpacing(d);
			}
		}
		public virtual void  setRightNestedViewSpacingInternal(double d)
		{
			double prevValue = this.RightNestedViewSpacing;
			this.RightNestedViewSpacing = d;
			fireMarginsChangedEvent(prevValue, this.RightNestedViewSpacing);
		}
		public virtual void  setTopNestedViewSpacing(double d)
		{

			if (d != getTopNestedViewSpacing())
			{
				setTopNestedViewSpacingInternal(d);
				setOriginalTopNestedViewSpacing(d);
			}
		}
		public virtual void  setTopNestedViewSpacingInternal(double d)
		{
			double prevValue = this.TopNestedViewSpacing;
			this.TopNestedViewSpacing = d;
			fireMarginsChangedEvent(prevValue, this.TopNestedViewSpacing);
		}
		internal double LeftNestedViewSpacing;

		internal double RightNestedViewSpacing;

		internal double TopNestedViewSpacing;

		internal double BottomNestedViewSpacing;

		internal double OriginalLeftNestedViewSpacing;

		internal double OriginalRightNestedViewSpacing;

		internal double OriginalTopNestedViewSpacing;

		internal double OriginalBottomNestedViewSpacing;

		internal double OriginalRightMargin;

		internal double OriginalLeftMargin;

		internal double OriginalTopMargin;

		internal double OriginalBottomMargin;

		

		/// <summary>
		/// Builds a tailor with the defaults and no owner, so changes stay silent until
		/// SetOwnerGraph is called.
		/// </summary>
		protected internal PrinoVanTailor():this(null)
		{
		}
		public virtual double getOriginalBottomNestedViewSpacing()
		{
			return this.OriginalBottomNestedViewSpacing;
		}
		public virtual double getOriginalLeftNestedViewSpacing()
		{
			return this.OriginalLeftNestedViewSpacing;
		}
		public virtual double getOriginalRightNestedViewSpacing()
		{
			return this.OriginalRightNestedViewSpacing;
		}
		public virtual double getOriginalTopNestedViewSpacing()
		{
			return this.OriginalTopNestedViewSpacing;
		}
		/// <summary>
		/// Reset runs before copy, and copy then overwrites every current and original margin and
		/// spacing with this object's values.
		/// </summary>
		public override object clone()
		{
			PrinoVanTailor t = (PrinoVanTailor) base.clone();
			t.Reset();
			t.copy(this);
			return t;
		}
		/// <summary>
		/// Assigns fields directly, so no change event fires, and OwnerGraph is not copied. An
		/// argument of another type throws ClassCastException naming that type.
		/// </summary>
		public override void  copy(object obj, bool b)
		{

			if (!(obj is PrinoVanTailor))
				throw new java.lang.ClassCastException(obj.GetType().FullName);
			PrinoVanTailor tsgt = (PrinoVanTailor) obj;
			this.LeftMargin = tsgt.LeftMargin;
			this.RightMargin = tsgt.RightMargin;
			this.BottomMargin = tsgt.BottomMargin;
			this.TopMargin = tsgt.TopMargin;
			this.LeftNestedViewSpacing = tsgt.LeftNestedViewSpacing;
			this.RightNestedViewSpacing = tsgt.RightNestedViewSpacing;
			this.BottomNestedViewSpacing = tsgt.BottomNestedViewSpacing;
			this.TopNestedViewSpacing = tsgt.TopNestedViewSpacing;
			this.OriginalLeftNestedViewSpacing = tsgt.OriginalLeftNestedViewSpacing;
			this.OriginalRightNestedViewSpacing = tsgt.OriginalRightNestedViewSpacing;
			this.OriginalBottomNestedViewSpacing = tsgt.OriginalBottomNestedViewSpacing;
			this.OriginalTopNestedViewSpacing = tsgt.OriginalTopNestedViewSpacing;
			setOriginalLeftMargin(tsgt.getOriginalLeftMargin());
			setOriginalRightMargin(tsgt.getOriginalRightMargin());
			setOriginalTopMargin(tsgt.getOriginalTopMargin());
			setOriginalBottomMargin(tsgt.getOriginalBottomMargin());
		}
		/// <summary>
		/// One tab-indented name = value pair per line, current values only. Originals are not
		/// listed.
		/// </summary>
		protected internal override System.String getAttributeString()
		{
			return new java.lang.StringBuilder().append("\trightMargin = ").append(getRightMargin()).append(TSSystem.eol).append("\tleftMargin = ").append(getLeftMargin()).append(TSSystem.eol).append("\ttopMargin = ").append(getTopMargin()).append(TSSystem.eol).append("\tbottomMargin = ").append(getBottomMargin()).append(TSSystem.eol).append("\tleftNestedViewSpacing = ").append(getLeftNestedViewSpacing()).append(TSSystem.eol).append("\trightNestedViewSpacing = ").append(getRightNestedViewSpacing()).append(TSSystem.eol).append("\ttopNestedViewSpacing = ").append(getTopNestedViewSpacing()).append(TSSystem.eol).append("\tbottomNestedViewSpacing = ").append(getBottomNestedViewSpacing()).toString();
		}
		public virtual TSDGraph getOwner()
		{
			return OwnerGraph;
		}
		/// <summary>
		/// Passes straight to the base and sets no margin or spacing field itself.
		/// </summary>
		protected PrinoVanTailor(System.Runtime.Serialization.SerializationInfo s, System.Runtime.Serialization.StreamingContext t):base(s,t)
		{
		}
	}
}
