/*
 * Lays out a container's visible children in top-to-bottom columns. A new column starts at each
 * column-break marker, or when the next child would pass the bottom inset. preferredLayoutSize
 * first gives every JButton found under the container the same preferred size, then sums the
 * column widths and takes the tallest column; minimumLayoutSize returns the same value.
 * layoutContainer places each child at its preferred height, then widens every child of a finished
 * column to that column's widest preferred width. The marker is created once in the constructor by
 * getColumnBreak.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] {
		"java.awt.LayoutManager"
	})]
	public class TSGroupSetLayoutManager : object, global::java.awt.LayoutManager
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final)]
		internal global::java.awt.Component columnBreak;
		
		private int gap;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual bool IsColumnBreak(global::java.awt.Component component)
		{
			// A break is matched by class and sizes, not by identity. With the default marker, every
			// horizontal glue component in the container starts a new column.
			return global::java.lang.Object.instancehelper_getClass(this.columnBreak).isInstance(component)
				&& this.columnBreak.getMinimumSize().Equals(component.getMinimumSize())
				&& this.columnBreak.getPreferredSize().Equals(component.getPreferredSize())
				&& this.columnBreak.getMaximumSize().Equals(component.getMaximumSize());
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void adjustDecendants(global::java.awt.Container parent)
		{
			// Running maxima of preferred width and height over every JButton under parent, nested
			// ones included.
			double maxWidth = (double) 0f;
			double maxHeight = (double) 0f;
			global::java.util.List buttons = global::com.soldetro.util.swing.ui.TSUIUtils.getAll(parent, global::ikvm.@internal.ClassLiteral<global::javax.swing.JButton>.Value);
			global::java.util.Iterator iterator = buttons.iterator();
			while (iterator.hasNext())
			{
				global::javax.swing.JButton button = (global::javax.swing.JButton) iterator.next();
				maxWidth = (double) global::java.lang.Math.max(maxWidth, button.getPreferredSize().getWidth());
				maxHeight = (double) global::java.lang.Math.max(maxHeight, button.getPreferredSize().getHeight());
			}
			// Second pass: every button gets the same preferred size. Once set, that size is what
			// getPreferredSize returns, so later calls can keep or grow the common size but never
			// shrink it. For example, buttons of 80x25 and 120x30 both become 120x30.
			iterator = buttons.iterator();
			while (iterator.hasNext())
			{
				global::javax.swing.JButton button = (global::javax.swing.JButton) iterator.next();
				button.setPreferredSize(new global::java.awt.Dimension(global::IKVM.Runtime.ByteCodeHelper.d2i(maxWidth), global::IKVM.Runtime.ByteCodeHelper.d2i(maxHeight)));
			}
		}
		
		// Called once from the constructor to create the marker kept in columnBreak. An override
		// can supply a different marker, whose class and three sizes then become the matching key.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.awt.Component getColumnBreak()
		{
			return global::javax.swing.Box.createHorizontalGlue();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.awt.Dimension preferredLayoutSize(global::java.awt.Container parent)
		{
			// Buttons are equalised before measuring, so the reported size already includes their
			// widened preferred sizes. layoutContainer does not equalise buttons itself.
			this.adjustDecendants(parent);
			int componentCount = parent.getComponentCount();
			double columnWidth = (double) 0f;
			double columnHeight = (double) 0f;
			double totalWidth = (double) 0f;
			double totalHeight = (double) 0f;
			for (int i = 0; i < componentCount; i++)
			{
				global::java.awt.Component component = parent.getComponent(i);
				if (component.isVisible())
				{
					// A break closes the current column. Its width and one gap are added to the total, and its
					// height competes for the tallest column.
					if (this.IsColumnBreak(component))
					{
						totalWidth += columnWidth + this.gap;
						totalHeight = (double) global::java.lang.Math.max(totalHeight, columnHeight);
						columnWidth = (double) 0f;
						columnHeight = (double) 0f;
					}
					else
					{
						global::java.awt.Dimension preferredSize = component.getPreferredSize();
						columnWidth = (double) global::java.lang.Math.max(preferredSize.getWidth(), columnWidth);
						// Every child adds its height plus one gap. The trailing gap is removed
						// once at the end.
						columnHeight += (double) (preferredSize.getHeight() + this.gap);
					}
				}
			}
			// The last column has no closing break, so its width is added here without a gap.
			totalWidth += columnWidth;
			// Worked example with gap 5: column A holds children 50x20 and 60x30, then a break,
			// then column B holds one child 70x40. Column A gives width 60 and height 60, so
			// totalWidth becomes 65. Column B gives width 70 and height 45. The result is width
			// 135 and height max(60,45)-5 = 55. Only break markers start columns here; the height
			// wrap done in layoutContainer is not counted. An empty container yields a height of
			// minus one gap.
			totalHeight = (double) global::java.lang.Math.max(totalHeight, columnHeight) - (double) this.gap;
			global::java.awt.Insets insets = parent.getInsets();
			return new global::java.awt.Dimension(global::IKVM.Runtime.ByteCodeHelper.d2i(totalWidth) + insets.left + insets.right, global::IKVM.Runtime.ByteCodeHelper.d2i(totalHeight) + insets.top + insets.bottom);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSGroupSetLayoutManager()
		{
			this.gap = global::com.soldetro.util.swing.ui.TSUIFactory.getHorizontalGap();
			// The marker instance is created once and kept. IsColumnBreak always compares against
			// this stored instance.
			this.columnBreak = this.getColumnBreak();
		}
		
		// Children are not tracked by name; both layout passes read the container's child list
		// directly. Both methods are therefore no-ops.
		public virtual void addLayoutComponent(string name, global::java.awt.Component component)
		{
		}
		
		public virtual void removeLayoutComponent(global::java.awt.Component component)
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.awt.Dimension minimumLayoutSize(global::java.awt.Container parent)
		{
			// The minimum size equals the preferred size, so a minimum-size query also equalises
			// button sizes.
			return this.preferredLayoutSize(parent);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void layoutContainer(global::java.awt.Container parent)
		{
			global::java.awt.Insets insets = parent.getInsets();
			// maxY is the lowest y a child may reach before the column wraps.
			int maxY = parent.getHeight() - insets.bottom;
			int componentCount = parent.getComponentCount();
			int left = insets.left;
			int top = insets.top;
			int columnStart = 0;
			int columnWidth = 0;
			for (int i = 0; i < componentCount; i++)
			{
				global::java.awt.Component component = parent.getComponent(i);
				if (component.isVisible())
				{
					global::java.awt.Dimension preferredSize = component.getPreferredSize();
					// A column closes at a break marker, or when this child would extend past maxY
					// and the column already has content (columnWidth > 0). For example, with top
					// inset 0, maxY 100 and gap 5, children 40 tall sit at y 0 and 45. The third
					// child has 40+90 = 130 > 100, so it opens a new column. A single child taller
					// than the area still stays in an empty column.
					if (this.IsColumnBreak(component) || (columnWidth > 0 && preferredSize.height + top > maxY))
					{
						// Every child of the finished column, from columnStart to i-1, is re-set
						// to the column's final width while keeping its position and preferred
						// height. Invisible children in that range get the same bounds change.
						for (int j = columnStart; j < i; j++)
						{
							global::java.awt.Component columnComponent = parent.getComponent(j);
							global::java.awt.Dimension columnSize = columnComponent.getPreferredSize();
							columnComponent.setBounds(columnComponent.getX(), columnComponent.getY(), columnWidth, columnSize.height);
						}
						// The break marker or overflowing child becomes the first member of the
						// next column. left moves past the finished column plus one gap.
						columnStart = i;
						left += columnWidth + this.gap;
						top = insets.top;
						columnWidth = 0;
					}
					columnWidth = global::java.lang.Math.max(columnWidth, preferredSize.width);
					// The child is placed at once with the widest width seen so far in its column.
					// It may be widened again when the column is closed.
					component.setBounds(left, top, columnWidth, preferredSize.height);
					// A break marker takes no vertical space, so top advances only for ordinary
					// children, by their height plus one gap.
					if (!this.IsColumnBreak(component))
					{
						top += preferredSize.height + this.gap;
					}
				}
			}
			// The last column never meets a closing break, so its members from columnStart to the
			// end are widened here by the same rule.
			for (int k = columnStart; k < componentCount; k++)
			{
				global::java.awt.Component columnComponent = parent.getComponent(k);
				global::java.awt.Dimension columnSize = columnComponent.getPreferredSize();
				columnComponent.setBounds(columnComponent.getX(), columnComponent.getY(), columnWidth, columnSize.height);
			}
		}
	}
}

#pragma warning restore 1591
