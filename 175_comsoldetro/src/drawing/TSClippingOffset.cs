/*
 * Stores an edge clipping point as offsets from a rectangle's center, each scaled by the
 * rectangle's width or height, together with calculated and upToDate flags. setOffsets turns an
 * absolute point into these offsets, and getPoint turns them back into a point for any rectangle,
 * so the point follows a node when it moves or resizes. The copy constructor takes all four
 * fields, which lets EdgeReverser keep clippings through an endpoint swap.
 */
namespace com.soldetro.drawing
{
	[global::System.Serializable()]
	public class TSClippingOffset : com.soldetro.util.TSObject
	{
		private double xOffset;

		private double yOffset;

		private bool calculated;

		private bool upToDate;

		/// <summary>
		/// All four fields are copied, so later changes to the source object do not affect this
		/// one.
		/// </summary>
		public TSClippingOffset(com.soldetro.drawing.TSClippingOffset tsco) : base()
		{
			xOffset = tsco.xOffset;
			yOffset = tsco.yOffset;
			calculated = tsco.isCalculated();
			upToDate = tsco.isUpToDate();
		}

		public virtual double getXOffset()
		{
			return xOffset;
		}

		public virtual double getYOffset()
		{
			return yOffset;
		}

		public virtual bool isCalculated()
		{
			return calculated;
		}

		public virtual bool isUpToDate()
		{
			return upToDate;
		}

		public virtual void setXOffset(double d)
		{
			xOffset = d;
		}

		public virtual void setYOffset(double d)
		{
			yOffset = d;
		}

		public TSClippingOffset() : base()
		{
			xOffset = 0.0;
			yOffset = 0.0;
			calculated = false;
			upToDate = false;
		}

		public TSClippingOffset(double d1, double d2, bool b1, bool b2) : base()
		{
			xOffset = d1;
			yOffset = d2;
			calculated = b1;
			upToDate = b2;
		}

		public TSClippingOffset(double d1, double d2) : base()
		{
			xOffset = d1;
			yOffset = d2;
			calculated = false;
			upToDate = false;
		}

		/// <summary>
		/// The fields are copied only when obj is a TSClippingOffset; for any other object only the
		/// base copy runs.
		/// </summary>
		public override void copy(object obj)
		{
			base.copy(obj);
			if (obj is com.soldetro.drawing.TSClippingOffset)
			{
				com.soldetro.drawing.TSClippingOffset tSClippingOffset = (com.soldetro.drawing.TSClippingOffset)obj;
				xOffset = tSClippingOffset.xOffset;
				yOffset = tSClippingOffset.yOffset;
				calculated = tSClippingOffset.calculated;
				upToDate = tSClippingOffset.upToDate;
			}
		}

		/// <summary>
		/// Changes only the offsets; the two flags keep their values.
		/// </summary>
		public virtual void setOffsets(double d1, double d2)
		{
			xOffset = d1;
			yOffset = d2;
		}

		/// <summary>
		/// Trace: with center (10,20), width 4, height 8 and point (12,16), dx = 2 gives x offset
		/// 0.5 and dy = -4 gives y offset -0.5. If the width or height is zero, that offset is set
		/// to 0 so the point maps to the center on that axis. If either argument is null, nothing
		/// changes.
		/// </summary>
		public virtual void setOffsets(com.soldetro.drawing.geometry.TSConstPoint tscp, com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			if (tscr != null && tscp != null)
			{
				double dx = tscp.getX() - tscr.getCenterX();
				double dy = tscp.getY() - tscr.getCenterY();
				if (tscr.getWidth() != 0)
				{
					setXOffset(dx / tscr.getWidth());
				}
				else
				{
					setXOffset(0.0);
				}
				if (tscr.getHeight() != 0)
				{
					setYOffset(dy / tscr.getHeight());
				}
				else
				{
					setYOffset(0.0);
				}
			}
		}

		/// <summary>
		/// This reverses setOffsets: 10 + 0.5*4 = 12 and 20 + (-0.5)*8 = 16 restore (12,16). A null
		/// rectangle returns null.
		/// </summary>
		public virtual com.soldetro.drawing.geometry.TSConstPoint getPoint(com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			com.soldetro.drawing.geometry.TSConstPoint tscp = null;
			if (tscr != null)
			{
				tscp = new com.soldetro.drawing.geometry.TSConstPoint(tscr.getCenterX() + xOffset * tscr.getWidth(), tscr.getCenterY() + yOffset * tscr.getHeight());
			}
			return tscp;
		}

		/// <summary>
		/// This writes the same result into tsp instead of allocating a point; if either argument
		/// is null, tsp is left unchanged.
		/// </summary>
		public virtual void getPoint(com.soldetro.drawing.geometry.TSConstRect tscr, com.soldetro.drawing.geometry.TSPoint tsp)
		{
			if (tscr != null && tsp != null)
			{
				tsp.setLocation(tscr.getCenterX() + xOffset * tscr.getWidth(), tscr.getCenterY() + yOffset * tscr.getHeight());
			}
		}

		public virtual void setCalculated(bool b)
		{
			calculated = b;
		}

		public virtual void setUpToDate(bool b)
		{
			upToDate = b;
		}

		protected internal override string getAttributeString()
		{
			// Writes one tab-indented name = value line for each field, each ending with
			// TSSystem.eol.
			return new java.lang.StringBuilder().append("\txOffset = ").append(getXOffset()).append(com.soldetro.util.TSSystem.eol).append("\tyOffset = ").append(getYOffset()).append(com.soldetro.util.TSSystem.eol).append("\tcalculated = ").append(isCalculated()).append(com.soldetro.util.TSSystem.eol).append("\tupToDate = ").append(isUpToDate()).append(com.soldetro.util.TSSystem.eol).toString();
		}

		/// <summary>
		/// This constructor itself sets none of the four fields.
		/// </summary>
		protected TSClippingOffset(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
