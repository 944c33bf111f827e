using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace DxAPI
{
	/// <summary>
	/// The style a shape is drawn with, its kind, and drawing it into a rectangle. A shape of a
	/// drawing keeps its style with its host object; a shape made here (the format dialog's
	/// preview) keeps its own.
	/// </summary>
	public partial class Shape
	{
		private GraphicStyle m_OwnStyle;
		private DxAPIShapeType m_OwnType = DxAPIShapeType.Rect;

		public unsafe GraphicStyle GStyle
		{
			get
			{
				GObj* source = GetSource(null);
				if (source == null)
				{
					return m_OwnStyle ?? (m_OwnStyle = new GraphicStyle());
				}
				GNXGraphicStyle* style = Module1.GObj_GetStyle(source);
				GC.KeepAlive(this);
				return style == null ? null : new GraphicStyle(style);
			}
			set
			{
				GObj* source = GetSource(null);
				if (source == null)
				{
					m_OwnStyle = value;
					return;
				}
				if (value != null)
				{
					Module1.GObj_SetStyle(source, value.pGNXStyle);
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>The kind of shape: a drawing's shape by its class, a shape made here as it was set.</summary>
		public unsafe DxAPIShapeType Type
		{
			get
			{
				if (GetSource(null) == null)
				{
					return m_OwnType;
				}
				if (this is LinkShape)
				{
					return DxAPIShapeType.Link;
				}
				return this is PolyShape ? DxAPIShapeType.Polyline : DxAPIShapeType.Rect;
			}
			set { m_OwnType = value; }
		}

		/// <summary>
		/// Draws the shape with its style into the rectangle: a line or link across it from the
		/// bottom left to the top right, anything else as a filled and outlined box (a symbol as its
		/// picture fitted in).
		/// </summary>
		public void Draw(Graphics g, Rectangle rect)
		{
			if (g == null || rect.Width <= 0 || rect.Height <= 0)
			{
				return;
			}
			GraphicStyle style = GStyle ?? new GraphicStyle();
			DxAPIShapeType type = Type;
			using (Pen pen = new Pen(style.LineColor, Math.Max(1, (int)style.LineWidth)))
			{
				pen.DashStyle = style.LineStyle;
				if (type == DxAPIShapeType.Polyline || type == DxAPIShapeType.Link)
				{
					if (style.GetLineArrowStyle(DxAPILineSide.Left) != DxAPIArrowStyle.NoArrow)
					{
						pen.CustomStartCap = new AdjustableArrowCap(4, 4);
					}
					if (style.GetLineArrowStyle(DxAPILineSide.Right) != DxAPIArrowStyle.NoArrow)
					{
						pen.CustomEndCap = new AdjustableArrowCap(4, 4);
					}
					g.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Top);
					return;
				}
				Image picture = ShapeFormatMembers.PictureOf(this);
				if (picture != null)
				{
					Size fit = ShapeFormatMembers.Fit(picture.Size, rect.Width, rect.Height);
					g.DrawImage(picture, rect.Left + (rect.Width - fit.Width) / 2, rect.Top + (rect.Height - fit.Height) / 2, fit.Width, fit.Height);
					return;
				}
				using (Brush brush = FillBrush(style, rect))
				{
					if (brush != null)
					{
						g.FillRectangle(brush, rect);
					}
				}
				if (style.HasOutLine)
				{
					g.DrawRectangle(pen, rect);
				}
			}
		}

		private static Brush FillBrush(GraphicStyle style, Rectangle rect)
		{
			int alpha = style.FillAlphaBlend;
			switch (style.FillType)
			{
				case DxAPIFillType.FillNone:
					return null;
				case DxAPIFillType.FillPattern:
					HatchStyle[] hatches = (HatchStyle[])Enum.GetValues(typeof(HatchStyle));
					return new HatchBrush(hatches[style.FillPatternResourceID % (uint)hatches.Length],
						Color.FromArgb(alpha, style.FillPatternForeColor), Color.FromArgb(alpha, style.FillPatternBackColor));
				case DxAPIFillType.FillGradient:
					LinearGradientMode mode = style.FillGradientType == DxAPIGradientType.Vertical ? LinearGradientMode.Vertical
						: style.FillGradientType == DxAPIGradientType.DiagonalUp ? LinearGradientMode.BackwardDiagonal
						: style.FillGradientType == DxAPIGradientType.DiagonalDown ? LinearGradientMode.ForwardDiagonal
						: LinearGradientMode.Horizontal;
					return new LinearGradientBrush(rect, Color.FromArgb(alpha, style.FillGradientColor1), Color.FromArgb(alpha, style.FillGradientColor2), mode);
				default:
					return new SolidBrush(Color.FromArgb(alpha, style.FillColor));
			}
		}
	}

	public partial class LinkShape
	{
		/// <summary>
		/// Lays a link made here from one point to another, running as the connector type says.
		/// </summary>
		public void ConnectPoints(Point start, Point end, DxAPILinkConnType connection)
		{
			this.SetPoints(new ArrayList { start, end });
			this.GStyle.LinkConnType = connection;
		}
	}

	/// <summary>
	/// The points of a polyline and the picture of a symbol made here (PolyShape and SymbolShape
	/// are not partial classes, so these are extension members).
	/// </summary>
	public static class ShapeFormatMembers
	{
		private static readonly ConditionalWeakTable<Shape, List<Point>> s_Points = new ConditionalWeakTable<Shape, List<Point>>();
		private static readonly ConditionalWeakTable<Shape, Image> s_Pictures = new ConditionalWeakTable<Shape, Image>();

		internal static Image PictureOf(Shape shape)
		{
			Image picture;
			return s_Pictures.TryGetValue(shape, out picture) ? picture : null;
		}

		/// <summary>The size of a picture scaled to fit a width and height, keeping its proportions.</summary>
		internal static Size Fit(Size picture, int width, int height)
		{
			if (picture.Width <= 0 || picture.Height <= 0 || width <= 0 || height <= 0)
			{
				return new Size(Math.Max(0, width), Math.Max(0, height));
			}
			double scale = Math.Min((double)width / picture.Width, (double)height / picture.Height);
			return new Size((int)(picture.Width * scale), (int)(picture.Height * scale));
		}

		extension(PolyShape shape)
		{
			/// <summary>The points the polyline runs through (System.Drawing.Point items).</summary>
			public void SetPoints(ArrayList points)
			{
				List<Point> list = s_Points.GetValue(shape, s => new List<Point>());
				list.Clear();
				if (points != null)
				{
					foreach (object point in points)
					{
						if (point is Point)
						{
							list.Add((Point)point);
						}
					}
				}
			}

			public List<Point> GetPoints()
			{
				List<Point> list;
				return s_Points.TryGetValue(shape, out list) ? new List<Point>(list) : new List<Point>();
			}
		}

		extension(SymbolShape shape)
		{
			/// <summary>Gives the symbol the picture (of another symbol); null clears it.</summary>
			public void CopySymbol(Image picture)
			{
				s_Pictures.Remove(shape);
				if (picture != null)
				{
					s_Pictures.Add(shape, picture);
				}
			}

			/// <summary>The size the symbol's picture takes scaled into a width and height.</summary>
			public Size CalcFitSize(int width, int height)
			{
				Image picture = PictureOf(shape);
				return picture == null ? new Size(width, height) : Fit(picture.Size, width, height);
			}
		}
	}
}
