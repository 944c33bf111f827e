/*
 * Shows four gradient variants of one shading style in a two-by-two grid of picture boxes and lets
 * the user pick one for the shape being formatted. Each cell's Paint handler reads the shared
 * style and the two colours, fills its client area with brushes built for that cell, then outlines
 * itself when its index (0 top-left, 1 top-right, 2 bottom-left, 3 bottom-right) equals the
 * selected index. A click checks that FormatShapeForm.Init has a shape, enables its apply button
 * and sets SelectedPreview. That setter writes the direction and centring flags into the form's
 * active style, refreshes the form's matching preview and repaints this control. Setting the style
 * or the colours only stores them, so a repaint is needed before the cells show the change.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DxAPI;

namespace SoldaLin
{
	public partial class GradientPreviewControl : UserControl
	{
		/// <summary>
		/// Selects which drawing branch every Paint handler takes. A value not listed in a switch
		/// falls to its default branch, which draws a plain vertical gradient.
		/// </summary>
		private ShadingStyles m_ShadingStyle;
		/// <summary>
		/// The two gradient end colours are shared by all four cells; the cells differ only in the
		/// order and direction in which they apply them.
		/// </summary>
		private Color m_Color_1 = Color.White;
		private Color m_Color_2 = Color.Black;
		/// <summary>
		/// Index of the framed cell, 0 to 3. The constructor sets -1 so no cell is framed until one
		/// is clicked, and any other value likewise frames none.
		/// </summary>
		private int m_SelectedPos;

		/// <summary>
		/// Paints cell 0. Each simple style draws a single gradient from Color_1 to Color_2, except
		/// diagonal-down, which passes the colours reversed with a backward diagonal. The two
		/// compound styles are drawn from triangles.
		/// </summary>
		private void pictureBox1_1_Paint(object sender, PaintEventArgs e)
		{
			// A disabled control paints nothing itself, which also hides any selection frame.
			if (!Enabled) return;
			Rectangle rect = pictureBox1_1.ClientRectangle;
			LinearGradientBrush tetxtureBrush = null;
			switch (m_ShadingStyle)
			{
				// The style name describes the bands, not the gradient direction: Horizontal bands
				// come from Vertical gradient mode (colour changes top to bottom), and Vertical
				// bands come from Horizontal mode.
				case ShadingStyles.Horizontal:
					tetxtureBrush = new LinearGradientBrush(rect, m_Color_1, m_Color_2, LinearGradientMode.Vertical);
					e.Graphics.FillRectangle(tetxtureBrush, rect);
					break;
				case ShadingStyles.Vertical:
					tetxtureBrush = new LinearGradientBrush(rect, m_Color_1, m_Color_2, LinearGradientMode.Horizontal);
					e.Graphics.FillRectangle(tetxtureBrush, rect);
					break;
				case ShadingStyles.DiagonalUp:
					tetxtureBrush = new LinearGradientBrush(rect, m_Color_1, m_Color_2, LinearGradientMode.ForwardDiagonal);
					e.Graphics.FillRectangle(tetxtureBrush, rect);
					break;
				case ShadingStyles.DiagonalDown:
					tetxtureBrush = new LinearGradientBrush(rect, m_Color_2, m_Color_1, LinearGradientMode.BackwardDiagonal);
					e.Graphics.FillRectangle(tetxtureBrush, rect);
					break;
				// Splits the cell along the top-left to bottom-right diagonal. The lower-left
				// triangle gets a top-to-bottom gradient and the upper-right one a left-to-right
				// gradient, so both are Color_1 at the top-left corner and Color_2 at the
				// bottom-right corner.
				case ShadingStyles.FromCorner:
					{
						tetxtureBrush = new LinearGradientBrush(rect, m_Color_1, m_Color_2, LinearGradientMode.Vertical);
						LinearGradientBrush tetxtureBrush2 = new LinearGradientBrush(rect, m_Color_1, m_Color_2, LinearGradientMode.Horizontal);
						e.Graphics.FillPolygon(tetxtureBrush, new[] { rect.Location, new Point(rect.Location.X, rect.Location.Y + rect.Height), new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height) });
						e.Graphics.FillPolygon(tetxtureBrush2, new[] { rect.Location, new Point(rect.Location.X + rect.Width, rect.Location.Y), new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height) });
						// Only the second brush is disposed here; the first is held in
						// tetxtureBrush and disposed after the switch, together with every other
						// branch's brush.
						tetxtureBrush2.Dispose();
					}
					break;
				// Four triangles meet at the centre. The brushes are built on a half-height and a
				// half-width rectangle at the origin, and a gradient brush tiles by default, so
				// each gradient repeats once per half. With these colour orders every triangle
				// shows Color_1 at the centre and Color_2 at its outer edge.
				case ShadingStyles.FromCenter:
					{
						Rectangle leftRect = new Rectangle();
						leftRect.Width = rect.Width/2;
						leftRect.Height = rect.Height;

						Rectangle topRect = new Rectangle();
						topRect.Width = rect.Width;
						topRect.Height = rect.Height/2;

						tetxtureBrush = new LinearGradientBrush(topRect, m_Color_1, m_Color_2, LinearGradientMode.Vertical);
						LinearGradientBrush tetxtureBrushBottom = new LinearGradientBrush(topRect, m_Color_2, m_Color_1, LinearGradientMode.Vertical);
						LinearGradientBrush tetxtureBrushLeft = new LinearGradientBrush(leftRect, m_Color_2, m_Color_1, LinearGradientMode.Horizontal);
						LinearGradientBrush tetxtureBrushRight = new LinearGradientBrush(leftRect, m_Color_1, m_Color_2, LinearGradientMode.Horizontal);

						// Fills the bottom, top, right and left triangles in that order. The
						// centre vertex is nudged by one pixel in the first, second and fourth
						// triangles so that neighbouring triangles overlap along the diagonals.
						// For a 95 by 89 cell the bottom apex is (47, 43) and the top apex is (46,
						// 45).
						e.Graphics.FillPolygon(tetxtureBrush, new[] { new Point(rect.Location.X + rect.Width / 2, rect.Location.Y + rect.Height / 2 - 1), new Point(rect.Location.X, rect.Location.Y + rect.Height), new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height) });
						e.Graphics.FillPolygon(tetxtureBrushBottom, new[] { rect.Location, new Point(rect.Location.X + rect.Width, rect.Location.Y), new Point(rect.Location.X + rect.Width / 2 - 1, rect.Location.Y + rect.Height / 2 + 1) });
						e.Graphics.FillPolygon(tetxtureBrushRight, new[] { new Point(rect.Location.X + rect.Width / 2, rect.Location.Y + rect.Height / 2), new Point(rect.Location.X + rect.Width, rect.Location.Y), new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height) });
						e.Graphics.FillPolygon(tetxtureBrushLeft, new[] { rect.Location, new Point(rect.Location.X, rect.Location.Y + rect.Height), new Point(rect.Location.X + rect.Width / 2 + 1, rect.Location.Y + rect.Height / 2) });

						tetxtureBrushBottom.Dispose();
						tetxtureBrushLeft.Dispose();
						tetxtureBrushRight.Dispose();
					}
					break;
				default:
					tetxtureBrush = new LinearGradientBrush(rect, m_Color_1, m_Color_2, LinearGradientMode.Vertical);
					e.Graphics.FillRectangle(tetxtureBrush, rect);
					break;
			}

			if (tetxtureBrush != null) tetxtureBrush.Dispose();
			// The frame is drawn after the fill so it stays visible on top of the gradient.
			if (m_SelectedPos == 0)
				DrawFrame(rect, e.Graphics);
		}

		/// <summary>
		/// Paints cell 1 as the mirror of cell 0: the simple styles swap Color_1 and Color_2, so
		/// the same direction runs from Color_2 to Color_1.
		/// </summary>
		private void pictureBox1_2_Paint(object sender, PaintEventArgs e)
		{
			if (!Enabled) return;
			Rectangle rect = pictureBox1_2.ClientRectangle;
			LinearGradientBrush tetxtureBrush = null;
			switch (m_ShadingStyle)
			{
				case ShadingStyles.Horizontal:
					tetxtureBrush = new LinearGradientBrush(rect, m_Color_2, m_Color_1, LinearGradientMode.Vertical);
					e.Graphics.FillRectangle(tetxtureBrush, rect);
					break;
				case ShadingStyles.Vertical:
					tetxtureBrush = new LinearGradientBrush(rect, m_Color_2, m_Color_1, LinearGradientMode.Horizontal);
					e.Graphics.FillRectangle(tetxtureBrush, rect);
					break;
				case ShadingStyles.DiagonalUp:
					tetxtureBrush = new LinearGradientBrush(rect, m_Color_2, m_Color_1, LinearGradientMode.ForwardDiagonal);
					e.Graphics.FillRectangle(tetxtureBrush, rect);
					break;
				case ShadingStyles.DiagonalDown:
					tetxtureBrush = new LinearGradientBrush(rect, m_Color_1, m_Color_2, LinearGradientMode.BackwardDiagonal);
					e.Graphics.FillRectangle(tetxtureBrush, rect);
					break;
				// Splits the cell along the top-right to bottom-left diagonal instead. The
				// lower-right triangle runs top to bottom from Color_1 to Color_2, and the
				// upper-left one runs left to right from Color_2 to Color_1. Both are therefore
				// Color_1 at the top-right corner and Color_2 at the bottom-left corner.
				case ShadingStyles.FromCorner:
					{
						tetxtureBrush = new LinearGradientBrush(rect, m_Color_1, m_Color_2, LinearGradientMode.Vertical);
						LinearGradientBrush tetxtureBrush2 = new LinearGradientBrush(rect, m_Color_2, m_Color_1, LinearGradientMode.Horizontal);
						e.Graphics.FillPolygon(tetxtureBrush, new[] { new Point(rect.Location.X + rect.Width, rect.Location.Y), new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height), new Point(rect.Location.X, rect.Location.Y + rect.Height) });
						e.Graphics.FillPolygon(tetxtureBrush2, new[] { rect.Location, new Point(rect.Location.X + rect.Width, rect.Location.Y), new Point(rect.Location.X, rect.Location.Y + rect.Height) });
						tetxtureBrush2.Dispose();
					}
					break;
				// Uses the same four-triangle layout as cell 0 with every colour order swapped, so
				// the centre shows Color_2 and the edges show Color_1.
				case ShadingStyles.FromCenter:
					{
						Rectangle leftRect = new Rectangle();
						leftRect.Width = rect.Width / 2;
						leftRect.Height = rect.Height;

						Rectangle topRect = new Rectangle();
						topRect.Width = rect.Width;
						topRect.Height = rect.Height / 2;

						tetxtureBrush = new LinearGradientBrush(topRect, m_Color_2, m_Color_1, LinearGradientMode.Vertical);
						LinearGradientBrush tetxtureBrushBottom = new LinearGradientBrush(topRect, m_Color_1, m_Color_2, LinearGradientMode.Vertical);
						LinearGradientBrush tetxtureBrushLeft = new LinearGradientBrush(leftRect, m_Color_1, m_Color_2, LinearGradientMode.Horizontal);
						LinearGradientBrush tetxtureBrushRight = new LinearGradientBrush(leftRect, m_Color_2, m_Color_1, LinearGradientMode.Horizontal);

						e.Graphics.FillPolygon(tetxtureBrush, new[] { new Point(rect.Location.X + rect.Width / 2, rect.Location.Y + rect.Height / 2 - 1), new Point(rect.Location.X, rect.Location.Y + rect.Height), new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height) });
						e.Graphics.FillPolygon(tetxtureBrushBottom, new[] { rect.Location, new Point(rect.Location.X + rect.Width, rect.Location.Y), new Point(rect.Location.X + rect.Width / 2 - 1, rect.Location.Y + rect.Height / 2 + 1) });
						e.Graphics.FillPolygon(tetxtureBrushRight, new[] { new Point(rect.Location.X + rect.Width / 2, rect.Location.Y + rect.Height / 2), new Point(rect.Location.X + rect.Width, rect.Location.Y), new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height) });
						e.Graphics.FillPolygon(tetxtureBrushLeft, new[] { rect.Location, new Point(rect.Location.X, rect.Location.Y + rect.Height), new Point(rect.Location.X + rect.Width / 2 + 1, rect.Location.Y + rect.Height / 2) });

						tetxtureBrushBottom.Dispose();
						tetxtureBrushLeft.Dispose();
						tetxtureBrushRight.Dispose();
					}
					break;
				default:
					tetxtureBrush = new LinearGradientBrush(rect, m_Color_2, m_Color_1, LinearGradientMode.Vertical);
					e.Graphics.FillRectangle(tetxtureBrush, rect);
					break;
			}
			if (tetxtureBrush != null) tetxtureBrush.Dispose();
			if (m_SelectedPos == 1)
				DrawFrame(rect, e.Graphics);
		}

		/// <summary>
		/// Paints cell 2, which mirrors the gradient about the cell's middle. The horizontal and
		/// vertical styles draw two halves whose gradients meet in Color_2 along the middle, with
		/// Color_1 at both outer edges.
		/// </summary>
		private void pictureBox2_1_Paint(object sender, PaintEventArgs e)
		{
			if (!Enabled) return;
			Rectangle rect = pictureBox2_1.ClientRectangle;
			LinearGradientBrush tetxtureBrush = null;
			// Second brush for the styles drawn in two parts. It stays null for the single-fill
			// default branch, which is why the disposal checks it.
			LinearGradientBrush linerTetxtureBrush = null;
			switch (m_ShadingStyle)
			{
				case ShadingStyles.Horizontal:
					// The halves use integer division, so for a 95 by 89 cell each half is 44
					// pixels high and the lower one starts at y 44.
					Rectangle rrect1 = new Rectangle(), rect2 = new Rectangle();
					rrect1.Width = rect.Width;
					rrect1.Height = rect.Height / 2;
					rrect1.Location = rect.Location;

					rect2.Width = rect.Width;
					rect2.Height = rect.Height / 2;
					rect2.Location = new Point(rect.Location.X, rect.Location.Y + rect.Height / 2);
					tetxtureBrush = new LinearGradientBrush(rrect1, m_Color_1, m_Color_2, LinearGradientMode.Vertical);
					linerTetxtureBrush = new LinearGradientBrush(rect2, m_Color_2, m_Color_1, LinearGradientMode.Vertical);
					e.Graphics.FillRectangle(tetxtureBrush, rrect1);
					e.Graphics.FillRectangle(linerTetxtureBrush, rect2);
					break;
				case ShadingStyles.Vertical:
					// Each half is one pixel wider than half the cell, so the two fills overlap in
					// the middle column. For a width of 95 the left fill covers x 0 to 47 and the
					// right fill x 47 to 94. The right brush's rectangle starts one pixel further
					// left, at 46, which shifts where its gradient begins.
					Rectangle lrect1 = new Rectangle(), rect3 = new Rectangle();
					lrect1.Width = (rect.Width / 2) + 1;
					lrect1.Height = rect.Height;
					lrect1.Location = rect.Location;

					rect3.Width = (rect.Width / 2) + 1;
					rect3.Height = rect.Height;
					rect3.Location = new Point(rect.Location.X + rect.Width / 2 - 1, rect.Location.Y);


					tetxtureBrush = new LinearGradientBrush(lrect1, m_Color_1, m_Color_2, LinearGradientMode.Horizontal);
					linerTetxtureBrush = new LinearGradientBrush(rect3, m_Color_2, m_Color_1, LinearGradientMode.Horizontal);
					e.Graphics.FillRectangle(tetxtureBrush, rect.Location.X, rect.Location.Y, lrect1.Width, lrect1.Height);
					e.Graphics.FillRectangle(linerTetxtureBrush, rect.Location.X + rect.Width / 2, rect.Location.Y, rect3.Width, rect3.Height);
					break;
				// Splits the cell along the top-right to bottom-left diagonal with 45-degree
				// brushes: Color_1 to Color_2 in the upper-left triangle and the reverse in the
				// lower-right one. The brushes are anchored to the top and bottom halves, although
				// each triangle spans the full cell.
				case ShadingStyles.DiagonalUp:
					Rectangle diaUp1 = new Rectangle(), diaUp2 = new Rectangle();
					diaUp1.Width = rect.Width;
					diaUp1.Height = rect.Height / 2;
					diaUp1.Location = rect.Location;

					diaUp2.Width = rect.Width;
					diaUp2.Height = rect.Height / 2;
					diaUp2.Location = new Point(rect.Location.X, rect.Location.Y + rect.Height / 2);

					tetxtureBrush = new LinearGradientBrush(diaUp1, m_Color_1, m_Color_2, 45.0f);
					linerTetxtureBrush = new LinearGradientBrush(diaUp2, m_Color_2, m_Color_1, 45.0f);

					e.Graphics.FillPolygon(tetxtureBrush,
										   new[]{rect.Location, new Point(rect.Location.X + rect.Width, rect.Location.Y),  new Point(rect.Location.X, rect.Location.Y + rect.Height)});
					e.Graphics.FillPolygon(linerTetxtureBrush,
										   new[]
												{
													new Point(rect.Location.X + rect.Width, rect.Location.Y),
													new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height),
													new Point(rect.Location.X, rect.Location.Y + rect.Height)
												});
					break;
					// Splits the cell along the top-left to bottom-right diagonal with -45-degree
					// brushes. The upper-right triangle runs from Color_2 to Color_1 and the
					// lower-left one the reverse, again anchored to the top and bottom halves.
					case ShadingStyles.DiagonalDown:
					Rectangle diaDown1 = new Rectangle(), diaDown2 = new Rectangle();
					diaDown1.Width = rect.Width;
					diaDown1.Height = rect.Height / 2;
					diaDown1.Location = rect.Location;

					diaDown2.Width = rect.Width;
					diaDown2.Height = rect.Height / 2;
					diaDown2.Location = new Point(rect.Location.X, rect.Location.Y + rect.Height / 2);

					tetxtureBrush = new LinearGradientBrush(diaDown1,m_Color_2, m_Color_1, -45.0f);
					linerTetxtureBrush = new LinearGradientBrush(diaDown2,m_Color_1,  m_Color_2, -45.0f);

					e.Graphics.FillPolygon(tetxtureBrush,
										   new[]
												{
													rect.Location,
													new Point(rect.Location.X + rect.Width, rect.Location.Y),
													new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height)
												});
					e.Graphics.FillPolygon(linerTetxtureBrush,
										   new[]
												{
													rect.Location,
													new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height),
													new Point(rect.Location.X, rect.Location.Y + rect.Height)
												});
					break;
				// Splits the cell along the top-right to bottom-left diagonal. The upper-left
				// triangle gets a top-to-bottom gradient from Color_2 to Color_1, and the
				// lower-right one a left-to-right gradient from Color_1 to Color_2.
				case ShadingStyles.FromCorner:
						tetxtureBrush = new LinearGradientBrush(rect, m_Color_2, m_Color_1, LinearGradientMode.Vertical);
						linerTetxtureBrush = new LinearGradientBrush(rect, m_Color_1, m_Color_2, LinearGradientMode.Horizontal);
						e.Graphics.FillPolygon(tetxtureBrush, new[] { rect.Location, new Point(rect.Location.X + rect.Width, rect.Location.Y), new Point(rect.Location.X, rect.Location.Y + rect.Height) });
						e.Graphics.FillPolygon(linerTetxtureBrush, new[] { new Point(rect.Location.X + rect.Width, rect.Location.Y), new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height), new Point(rect.Location.X, rect.Location.Y + rect.Height) });
					break;
				// The centre style has only two variants, so this cell stays blank. Returning
				// before any brush is created leaves nothing to dispose, and it also skips the
				// frame even when m_SelectedPos is 2; the click handler ignores this cell for the
				// same style.
				case ShadingStyles.FromCenter:
						return;
				default:
					tetxtureBrush = new LinearGradientBrush(rect, m_Color_2, m_Color_1, LinearGradientMode.Vertical);
					e.Graphics.FillRectangle(tetxtureBrush, rect);
					break;
			}

			// Both brushes are released in every branch that reaches this point; the null checks
			// cover branches that created fewer brushes.
			if (linerTetxtureBrush != null) linerTetxtureBrush.Dispose();
			if (tetxtureBrush != null) tetxtureBrush.Dispose();
			if (m_SelectedPos == 2)
				DrawFrame(rect, e.Graphics);
		}

		/// <summary>
		/// Paints cell 3 as cell 2 with the colours swapped for the simple styles, so the halves
		/// meet in Color_1 and Color_2 lies at the outer edges.
		/// </summary>
		private void pictureBox2_2_Paint(object sender, PaintEventArgs e)
		{
			if (!Enabled) return;
			Rectangle rect = pictureBox2_2.ClientRectangle;
			LinearGradientBrush tetxtureBrush = null;
			LinearGradientBrush linerTetxtureBrush = null;
			switch (m_ShadingStyle)
			{
				case ShadingStyles.Horizontal:
					Rectangle rrect1 = new Rectangle(), rect2 = new Rectangle();
					rrect1.Width = rect.Width;
					rrect1.Height = rect.Height / 2;
					rrect1.Location = rect.Location;

					rect2.Width = rect.Width;
					rect2.Height = rect.Height / 2;
					rect2.Location = new Point(rect.Location.X, rect.Location.Y + rect.Height / 2);
					tetxtureBrush = new LinearGradientBrush(rrect1, m_Color_2, m_Color_1, LinearGradientMode.Vertical);
					linerTetxtureBrush = new LinearGradientBrush(rect2, m_Color_1, m_Color_2, LinearGradientMode.Vertical);
					e.Graphics.FillRectangle(tetxtureBrush, rrect1);
					e.Graphics.FillRectangle(linerTetxtureBrush, rect2);
					break;
				case ShadingStyles.Vertical:
					Rectangle lrect1 = new Rectangle(), rect3 = new Rectangle();
					lrect1.Width = (rect.Width / 2) + 1;
					lrect1.Height = rect.Height;
					lrect1.Location = rect.Location;

					rect3.Width = (rect.Width / 2) + 1;
					rect3.Height = rect.Height;
					rect3.Location = new Point(rect.Location.X + rect.Width / 2 - 1, rect.Location.Y);


					tetxtureBrush = new LinearGradientBrush(lrect1, m_Color_2, m_Color_1, LinearGradientMode.Horizontal);
					linerTetxtureBrush = new LinearGradientBrush(rect3, m_Color_1, m_Color_2, LinearGradientMode.Horizontal);
					e.Graphics.FillRectangle(tetxtureBrush, rect.Location.X, rect.Location.Y, lrect1.Width, lrect1.Height);
					e.Graphics.FillRectangle(linerTetxtureBrush, rect.Location.X + rect.Width / 2, rect.Location.Y, rect3.Width, rect3.Height);
					break;
				case ShadingStyles.DiagonalUp:
					Rectangle diaUp1 = new Rectangle(), diaUp2 = new Rectangle();
					diaUp1.Width = rect.Width;
					diaUp1.Height = rect.Height / 2;
					diaUp1.Location = rect.Location;

					diaUp2.Width = rect.Width;
					diaUp2.Height = rect.Height / 2;
					diaUp2.Location = new Point(rect.Location.X, rect.Location.Y + rect.Height / 2);

					tetxtureBrush = new LinearGradientBrush(diaUp1, m_Color_2, m_Color_1, 45.0f);
					linerTetxtureBrush = new LinearGradientBrush(diaUp2, m_Color_1, m_Color_2, 45.0f);

					e.Graphics.FillPolygon(tetxtureBrush,
										   new[] { rect.Location, new Point(rect.Location.X + rect.Width, rect.Location.Y), new Point(rect.Location.X, rect.Location.Y + rect.Height) });
					e.Graphics.FillPolygon(linerTetxtureBrush,
										   new[]
												{
													new Point(rect.Location.X + rect.Width, rect.Location.Y),
													new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height),
													new Point(rect.Location.X, rect.Location.Y + rect.Height)
												});
					break;
				case ShadingStyles.DiagonalDown:
					Rectangle diaDown1 = new Rectangle(), diaDown2 = new Rectangle();
					diaDown1.Width = rect.Width;
					diaDown1.Height = rect.Height / 2;
					diaDown1.Location = rect.Location;

					diaDown2.Width = rect.Width;
					diaDown2.Height = rect.Height / 2;
					diaDown2.Location = new Point(rect.Location.X, rect.Location.Y + rect.Height / 2);

					tetxtureBrush = new LinearGradientBrush(diaDown1, m_Color_1, m_Color_2, -45.0f);
					linerTetxtureBrush = new LinearGradientBrush(diaDown2, m_Color_2, m_Color_1, -45.0f);

					e.Graphics.FillPolygon(tetxtureBrush,
										   new[]
												{
													rect.Location,
													new Point(rect.Location.X + rect.Width, rect.Location.Y),
													new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height)
												});
					e.Graphics.FillPolygon(linerTetxtureBrush,
										   new[]
												{
													rect.Location,
													new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height),
													new Point(rect.Location.X, rect.Location.Y + rect.Height)
												});
					break;
				// Both triangle brushes run from Color_2 to Color_1: left to right in the
				// lower-left triangle and top to bottom in the upper-right one. The top-left
				// corner is therefore Color_2 and the bottom-right corner Color_1.
				case ShadingStyles.FromCorner:
					tetxtureBrush = new LinearGradientBrush(rect, m_Color_2, m_Color_1, LinearGradientMode.Horizontal);
					linerTetxtureBrush = new LinearGradientBrush(rect, m_Color_2, m_Color_1, LinearGradientMode.Vertical);
					e.Graphics.FillPolygon(tetxtureBrush, new[] { rect.Location, new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height), new Point(rect.Location.X, rect.Location.Y + rect.Height) });
					e.Graphics.FillPolygon(linerTetxtureBrush, new[] { rect.Location, new Point(rect.Location.X + rect.Width, rect.Location.Y), new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height) });
					break;
				case ShadingStyles.FromCenter:
					return;
				default:
					tetxtureBrush = new LinearGradientBrush(rect, m_Color_2, m_Color_1, LinearGradientMode.Vertical);
					e.Graphics.FillRectangle(tetxtureBrush, rect);
					break;
			}

			if (linerTetxtureBrush != null) linerTetxtureBrush.Dispose();
			if (tetxtureBrush != null) tetxtureBrush.Dispose();
			if (m_SelectedPos == 3)
				DrawFrame(rect, e.Graphics);
		}

		/// <summary>
		/// Outlines the selected cell. A solid white pen is drawn first and a black dotted pen with
		/// a one-on, one-off pattern over it, so the outline alternates black and white. Both pens
		/// are created on each call and disposed before returning.
		/// </summary>
		private void DrawFrame(Rectangle rect, Graphics graphix)
		{
			Pen frameColor = new Pen(Color.Black, 2f);
			frameColor.DashStyle = DashStyle.Dot;
			frameColor.DashPattern = new[]{1f, 1f};
			Pen borderShadow = new Pen(Color.White, 2f);
			borderShadow.DashStyle = DashStyle.Solid;
			graphix.DrawRectangle(borderShadow, rect);
			graphix.DrawRectangle(frameColor, rect);
			frameColor.Dispose();
			borderShadow.Dispose();
		}

		/// <summary>
		/// Setting the style only stores it. The cells change at their next paint, and the shape
		/// changes only when SelectedPreview is next set.
		/// </summary>
		public ShadingStyles ShadingStyle
		{
			get
			{
				return m_ShadingStyle;
			}
			set
			{
				m_ShadingStyle = value;
			}
		}

		/// <summary>
		/// The colour setters store the value without repainting; the cells show the new colours at
		/// their next paint.
		/// </summary>
		public Color Color_1
		{
			get
			{
				return m_Color_1;
			}
			set
			{
				m_Color_1 = value;
			}
		}

		public Color Color_2
		{
			get
			{
				return m_Color_2;
			}
			set
			{
				m_Color_2 = value;
			}
		}

		/// <summary>
		/// The setter stores the index before SetGradientStyle, which reads it back through this
		/// getter, and calls Refresh last so the cells repaint with the new frame. Setting the same
		/// index again still rewrites the shape's flags and repaints.
		/// </summary>
		public int SelectedPreview
		{
			get
			{
				return m_SelectedPos;
			}
			set
			{
				m_SelectedPos = value; 
				SetGradientStyle(); 
				Refresh();
			}
		}

		public GradientPreviewControl()
		{
			InitializeComponent();
			// Starts with no cell framed. This goes through the setter, so SetGradientStyle runs
			// too and, if the form already has a shape, resets its forward and centred flags to
			// false.
			SelectedPreview = -1;
		}

		/// <summary>
		/// Ignored when the form or its shape is missing, so nothing is selected or framed;
		/// otherwise the apply button is enabled before the selection changes.
		/// </summary>
		private void pictureBox1_1_Click(object sender, EventArgs e)
		{
			var shape = FormatShapeForm.Init;
			if ((shape == null) || (shape.Shape == null))
				return;

			shape.ApplyButtonEnabled = true;
			SelectedPreview = 0;
		}

		private void pictureBox1_2_Click( object sender, EventArgs e )
		{
			var shape = FormatShapeForm.Init;
			if ((shape == null) || (shape.Shape == null))
				return;

			shape.ApplyButtonEnabled = true;
			SelectedPreview = 1;
		}

		private void pictureBox2_1_Click( object sender, EventArgs e )
		{
			// Returns first for the centre style because this cell is left blank for it.
			if (m_ShadingStyle == ShadingStyles.FromCenter)
				return;

			var shape = FormatShapeForm.Init;
			if ((shape == null) || (shape.Shape == null))
				return;

			shape.ApplyButtonEnabled = true;
			SelectedPreview = 2;
		}

		private void pictureBox2_2_Click( object sender, EventArgs e )
		{
			if (m_ShadingStyle == ShadingStyles.FromCenter)
				return;

			var shape = FormatShapeForm.Init;
			if ((shape == null) || (shape.Shape == null))
				return;

			shape.ApplyButtonEnabled = true;
			SelectedPreview = 3;
		}

		/// <summary>
		/// Copies the chosen cell into the active style of the form's shape: the shading style
		/// picks the gradient type, and the cell index picks two flags. Does nothing when there is
		/// no form or shape.
		/// </summary>
		private void SetGradientStyle()
		{
			var shape = FormatShapeForm.Init;
			if ((shape == null) || (shape.Shape == null))
				return;

			var gradientType = shape.GActiveStyle.FillGradientType;
			// The type is rewritten only when the current type already lies between Vertical
			// and DiagonalDown. This relies on those enum values being consecutive. Other types
			// keep their type but still get the flags set below.
			if ((gradientType >= DxAPIGradientType.Vertical) && (gradientType <= DxAPIGradientType.DiagonalDown))
			{
				// FromCorner, FromCenter and unlisted styles match no case and leave the type
				// unchanged.
				switch (m_ShadingStyle)
				{
					case ShadingStyles.Vertical:
						shape.GActiveStyle.FillGradientType = DxAPIGradientType.Vertical;
						break;
					case ShadingStyles.Horizontal:
						shape.GActiveStyle.FillGradientType = DxAPIGradientType.Horizontal;
						break;
					case ShadingStyles.DiagonalUp:
						shape.GActiveStyle.FillGradientType = DxAPIGradientType.DiagonalUp;
						break;
					case ShadingStyles.DiagonalDown:
						shape.GActiveStyle.FillGradientType = DxAPIGradientType.DiagonalDown;
						break;
				}
			}


			// Cells 1 and 3 set the forward flag, and cells 2 and 3 set the centred flag. The
			// default branch covers -1 and any out-of-range index and behaves like cell 0.
			switch (SelectedPreview)
			{
				case 0:
					shape.GActiveStyle.FillGradientForward = false;
					shape.GActiveStyle.FillGradientCentered = false;
					break;
				case 1:
					shape.GActiveStyle.FillGradientForward = true;
					shape.GActiveStyle.FillGradientCentered = false;
					break;
				case 2:
					shape.GActiveStyle.FillGradientForward = false;
					shape.GActiveStyle.FillGradientCentered = true;
					break;
				case 3:
					shape.GActiveStyle.FillGradientForward = true;
					shape.GActiveStyle.FillGradientCentered = true;
					break;
				default:
					shape.GActiveStyle.FillGradientForward = false;
					shape.GActiveStyle.FillGradientCentered = false;
					break;
			}
			// Refreshes the fill preview when the active style is GStyle, otherwise the
			// shadow-fill preview.
			if (shape.GActiveStyle == shape.GStyle)
				shape.FillShape.Preview.Refresh();
			else
				shape.ShadowFill.Preview.Refresh();
		}
	}
}
