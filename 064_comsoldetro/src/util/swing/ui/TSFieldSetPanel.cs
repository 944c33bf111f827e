/*
 * Lays out labeled form rows on a GridBagLayout, one call per row. RowIndex names the next free
 * grid row, and each add method advances it by the number of rows it fills. The columns are fixed:
 * 0 holds an optional text label, 1 the leading component, 2 stretch glue, 3 the value component
 * and 4 an optional trailing component. Insets come from TSUIFactory measurements so that the
 * visible edges and text baselines of mixed widgets line up. An indent level, turned into pixels
 * by getIndentSpacing, shifts only the first cell of each row, and done adds vertical glue below
 * the last row.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using javax.swing;
using javax.swing.border;

namespace com.soldetro.util.swing.@ui
{
	[Serializable]
	public class TSFieldSetPanel : JPanel
	{
		/// <summary>
		/// Read from TSUIFactory in the constructor and used in the insets of every cell.
		/// </summary>
		internal int HorizontalGap;

		internal int VerticalGap;

		/// <summary>
		/// Grid row that the next added row will occupy; starts at 0.
		/// </summary>
		internal int RowIndex;

		/// <summary>
		/// Indent level, not pixels; getIndentSpacing multiplies it by TSUIFactory.getIndent.
		/// </summary>
		private int indent;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSFieldSetPanel()
			: base((LayoutManager)new GridBagLayout())
		{
			this.HorizontalGap = TSUIFactory.getHorizontalGap();
			this.VerticalGap = TSUIFactory.getVerticalGap();
			this.RowIndex = 0;
			// Left and right border widths are the horizontal gap minus the widest invisible
			// margin a widget has, so drawn edges sit one gap in; e.g. a gap of 7 and a max
			// visible left of 5 give a left border of 2. The bottom border is the vertical gap and
			// the top border is 0.
			setBorder(BorderFactory.createEmptyBorder(0, TSUIFactory.getHorizontalGap() - TSUIFactory.getMaxVisibleLeft(), this.VerticalGap, TSUIFactory.getHorizontalGap() - TSUIFactory.getMaxVisibleRight()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addSingleRowLabeledValue(string str, JComponent jc1, JComponent jc2, bool b, JComponent jc3)
		{
			// When b is true, jc2 stretches across spare width; when false, jc2 keeps its
			// preferred size and spare width goes to glue in column 2.
			int fillRow = (b ? 1 : 0);
			// One constraints object serves every cell, and GridBagLayout keeps its own copy on
			// each add. Fields set for an earlier cell therefore carry into the next unless they
			// are reset.
			GridBagConstraints gridBagConstraints = new GridBagConstraints();
			gridBagConstraints.gridy = this.RowIndex;
			gridBagConstraints.ipadx = 0;
			gridBagConstraints.ipady = 0;
			// Indent pixels go only to the first cell added in the row; each add then zeroes
			// leftIndent.
			int leftIndent = getIndentSpacing();
			if (str != null)
			{
				gridBagConstraints.insets.set(0, leftIndent, 0, 0);
				gridBagConstraints.gridx = 0;
				gridBagConstraints.anchor = GridBagConstraints.PAGE_START;
				Container container = this;
				Component comp = (Component)(object)new JLabel(str);
				container.add(comp, (object)gridBagConstraints);
				leftIndent = 0;
			}
			// Tallest baseline of the three components. Each cell's top inset adds the difference
			// from its own baseline so the text lines share one baseline; e.g. a max of 15 and a
			// jc1 baseline of 12 push jc1 down 3 pixels.
			int maxBaseline = TSUIFactory.getMaxBaseline(jc1, jc2, jc3);
			int buttonBaseline = maxBaseline;
			// Only a button in the trailing slot gets a baseline shift; any other jc3 keeps
			// buttonBaseline equal to maxBaseline and so gets no extra offset.
			if (jc3 != null && (object)jc3 is JButton)
			{
				buttonBaseline = TSUIFactory.getBaseline(jc3);
			}
			gridBagConstraints.gridx = 1;
			gridBagConstraints.anchor = GridBagConstraints.FIRST_LINE_START;
			gridBagConstraints.fill = GridBagConstraints.NONE;
			// The left inset adds the difference between the widest invisible left margin and
			// jc1's own, so visible left edges line up across rows.
			gridBagConstraints.insets.set(this.VerticalGap + (maxBaseline - TSUIFactory.getBaseline(jc1)), leftIndent + getAdjustedLeftSpacing(jc1), this.HorizontalGap - this.VerticalGap, 0);
			Container container2 = this;
			Component comp2 = jc1;
			container2.add(comp2, (object)gridBagConstraints);
			leftIndent = 0;
			// Ties the label to jc2, so the label's mnemonic moves focus to jc2.
			if ((object)jc1 is JLabel)
			{
				((JLabel)(object)jc1).setLabelFor((Component)jc2);
			}
			if (fillRow == 0)
			{
				gridBagConstraints.gridx = 2;
				gridBagConstraints.anchor = GridBagConstraints.FIRST_LINE_START;
				gridBagConstraints.fill = GridBagConstraints.HORIZONTAL;
				// The glue takes all extra width here; weightx is reset afterwards so that jc2
				// does not also claim it.
				gridBagConstraints.weightx = 1.0;
				gridBagConstraints.insets.set(0, leftIndent, 0, 0);
				Component component = Box.createHorizontalGlue();
				component.setBackground(Color.red);
				Container container3 = this;
				Component comp3 = (Component)(object)component;
				container3.add(comp3, (object)gridBagConstraints);
				leftIndent = 0;
				gridBagConstraints.weightx = 0.0;
			}
			if (fillRow != 0)
			{
				gridBagConstraints.fill = GridBagConstraints.HORIZONTAL;
				gridBagConstraints.weightx = 1.0;
			}
			else
			{
				gridBagConstraints.fill = GridBagConstraints.NONE;
			}
			gridBagConstraints.gridx = 3;
			gridBagConstraints.gridwidth = 1;
			// When jc2 does not fill, FIRST_LINE_END right-aligns it within column 3, which is as
			// wide as the widest column-3 component of any row.
			gridBagConstraints.anchor = GridBagConstraints.FIRST_LINE_END;
			gridBagConstraints.insets.set(this.VerticalGap + maxBaseline - TSUIFactory.getBaseline(jc2), leftIndent + this.VerticalGap, this.HorizontalGap - this.VerticalGap, getAdjustedRightSpacing(jc2));
			Container container4 = this;
			Component comp4 = jc2;
			container4.add(comp4, (object)gridBagConstraints);
			leftIndent = 0;
			if (jc3 != null)
			{
				gridBagConstraints.gridx = 4;
				gridBagConstraints.gridwidth = 1;
				gridBagConstraints.fill = GridBagConstraints.NONE;
				gridBagConstraints.anchor = GridBagConstraints.FIRST_LINE_START;
				gridBagConstraints.weightx = 0.0;
				// jc2's right inset plus its own invisible right margin always totals
				// getMaxVisibleRight. A left inset of HorizontalGap minus that amount therefore
				// leaves one gap between jc2's visible edge and this cell.
				gridBagConstraints.insets.set(this.VerticalGap + (maxBaseline - buttonBaseline), leftIndent + this.HorizontalGap - TSUIFactory.getMaxVisibleRight(), this.HorizontalGap - this.VerticalGap, TSUIFactory.getMaxVisibleRight());
				Container container5 = this;
				Component comp5 = jc3;
				container5.add(comp5, (object)gridBagConstraints);
			}
			// Advances by one grid row.
			this.RowIndex++;
		}

		/// <summary>
		/// Adds one row: an optional component (not text) in column 0 and jc2 spanning columns 1 to
		/// 3. Unlike addSingleRowLabeledValue, no baseline offsets are applied; the top inset is
		/// just VerticalGap.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addSingleRowValue(JComponent jc1, JComponent jc2, JComponent jc3)
		{
			GridBagConstraints gridBagConstraints = new GridBagConstraints();
			gridBagConstraints.gridy = this.RowIndex;
			gridBagConstraints.ipadx = 0;
			gridBagConstraints.ipady = 0;
			int leftIndent = getIndentSpacing();
			if (jc1 != null)
			{
				// Fixed top and bottom insets of 2 and 3 pixels for the column-0 component,
				// independent of the gap settings.
				gridBagConstraints.insets.set(2, leftIndent, 3, 0);
				gridBagConstraints.gridx = 0;
				gridBagConstraints.anchor = GridBagConstraints.PAGE_START;
				Container container = this;
				Component comp = jc1;
				container.add(comp, (object)gridBagConstraints);
				leftIndent = 0;
			}
			gridBagConstraints.gridx = 1;
			gridBagConstraints.anchor = GridBagConstraints.FIRST_LINE_START;
			gridBagConstraints.fill = GridBagConstraints.NONE;
			gridBagConstraints.weightx = 0.0;
			gridBagConstraints.gridwidth = 3;
			gridBagConstraints.insets.set(this.VerticalGap, leftIndent + getAdjustedLeftSpacing(jc2), this.HorizontalGap - this.VerticalGap, getAdjustedRightSpacing(jc2));
			Container container2 = this;
			Component comp2 = jc2;
			container2.add(comp2, (object)gridBagConstraints);
			leftIndent = 0;
			gridBagConstraints.gridx = 3;
			gridBagConstraints.gridwidth = 1;
			gridBagConstraints.anchor = GridBagConstraints.FIRST_LINE_START;
			gridBagConstraints.fill = GridBagConstraints.HORIZONTAL;
			// Glue in column 3 with weightx 0.1 absorbs spare width, so jc2, which does not fill,
			// keeps its preferred width.
			gridBagConstraints.weightx = 0.1;
			gridBagConstraints.insets.set(0, leftIndent, 0, 0);
			Component component = Box.createHorizontalGlue();
			component.setBackground(Color.red);
			Container container3 = this;
			Component comp3 = (Component)(object)component;
			container3.add(comp3, (object)gridBagConstraints);
			leftIndent = 0;
			gridBagConstraints.weightx = 0.0;
			if (jc3 != null)
			{
				gridBagConstraints.gridx = 4;
				gridBagConstraints.gridwidth = 1;
				gridBagConstraints.fill = GridBagConstraints.NONE;
				gridBagConstraints.anchor = GridBagConstraints.FIRST_LINE_START;
				gridBagConstraints.weightx = 0.0;
				// Same left-inset rule as the trailing component in addSingleRowLabeledValue, but
				// with a right inset of 0.
				gridBagConstraints.insets.set(this.VerticalGap, leftIndent + this.HorizontalGap - TSUIFactory.getMaxVisibleRight(), this.HorizontalGap - this.VerticalGap, 0);
				Container container4 = this;
				Component comp4 = jc3;
				container4.add(comp4, (object)gridBagConstraints);
			}
			this.RowIndex++;
		}

		/// <summary>
		/// Adds vertical glue with weighty 1 in the row after the last one, taking all spare height
		/// so the rows stay packed at the top. RowIndex is not advanced, so a row added afterwards
		/// would share that grid row.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void done()
		{
			GridBagConstraints gridBagConstraints = new GridBagConstraints();
			gridBagConstraints.gridx = 3;
			gridBagConstraints.gridy = this.RowIndex;
			gridBagConstraints.gridwidth = 1;
			gridBagConstraints.fill = GridBagConstraints.VERTICAL;
			gridBagConstraints.anchor = GridBagConstraints.FIRST_LINE_START;
			gridBagConstraints.weighty = 1.0;
			Component comp = Box.createVerticalGlue();
			Container container = this;
			Component comp2 = comp;
			container.add(comp2, (object)gridBagConstraints);
		}

		/// <summary>
		/// Places the label and jc1 in row RowIndex, and jc2 and jc3 in the row below. jc2 starts
		/// under jc1, spans three columns and stretches, and RowIndex advances by two.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addTwoRowsLabeledValue(string str, JComponent jc1, JComponent jc2, JComponent jc3)
		{
			GridBagConstraints gridBagConstraints = new GridBagConstraints();
			gridBagConstraints.gridy = this.RowIndex;
			gridBagConstraints.ipadx = 0;
			gridBagConstraints.ipady = 0;
			int leftIndent = getIndentSpacing();
			// Baselines of all three components are compared, including jc1, which sits on a
			// different row.
			int maxBaseline = TSUIFactory.getMaxBaseline(jc1, jc2, jc3);
			int buttonBaseline = maxBaseline;
			if (jc3 != null && (object)jc3 is JButton)
			{
				buttonBaseline = TSUIFactory.getBaseline(jc3);
			}
			if (str != null)
			{
				gridBagConstraints.gridx = 0;
				gridBagConstraints.anchor = GridBagConstraints.PAGE_START;
				gridBagConstraints.insets.set(this.VerticalGap, leftIndent, this.HorizontalGap - this.VerticalGap, 0);
				Container container = this;
				Component comp = (Component)(object)new JLabel(str);
				container.add(comp, (object)gridBagConstraints);
				leftIndent = 0;
			}
			gridBagConstraints.gridx = 1;
			gridBagConstraints.gridy = this.RowIndex;
			gridBagConstraints.anchor = GridBagConstraints.FIRST_LINE_START;
			gridBagConstraints.fill = GridBagConstraints.NONE;
			gridBagConstraints.insets.set(this.VerticalGap, leftIndent + getAdjustedLeftSpacing(jc1), 0, getAdjustedRightSpacing(jc1));
			Container container2 = this;
			Component comp2 = jc1;
			container2.add(comp2, (object)gridBagConstraints);
			if ((object)jc1 is JLabel)
			{
				((JLabel)(object)jc1).setLabelFor((Component)jc2);
			}
			// leftIndent is not cleared after jc1, so when str is null jc2 gets the same indent
			// and starts directly under jc1.
			gridBagConstraints.gridx = 1;
			gridBagConstraints.gridy = this.RowIndex + 1;
			gridBagConstraints.gridwidth = 3;
			gridBagConstraints.weightx = 1.0;
			gridBagConstraints.anchor = GridBagConstraints.FIRST_LINE_START;
			gridBagConstraints.fill = GridBagConstraints.HORIZONTAL;
			// The top inset starts from the adjusted top spacing instead of VerticalGap, so
			// visible top edges align, and then adds the baseline offset.
			gridBagConstraints.insets.set(getAdjustedTopSpacing(jc2) + (maxBaseline - TSUIFactory.getBaseline(jc2)), leftIndent + getAdjustedLeftSpacing(jc2), this.HorizontalGap - this.VerticalGap, getAdjustedRightSpacing(jc2));
			Container container3 = this;
			Component comp3 = jc2;
			container3.add(comp3, (object)gridBagConstraints);
			leftIndent = 0;
			if (jc3 != null)
			{
				gridBagConstraints.gridx = 4;
				gridBagConstraints.gridy = this.RowIndex + 1;
				gridBagConstraints.gridheight = 1;
				gridBagConstraints.insets.set(getAdjustedTopSpacing(jc2) + (maxBaseline - buttonBaseline), leftIndent + this.HorizontalGap - TSUIFactory.getMaxVisibleRight(), this.HorizontalGap - this.VerticalGap, TSUIFactory.getMaxVisibleRight());
				gridBagConstraints.fill = GridBagConstraints.NONE;
				gridBagConstraints.anchor = GridBagConstraints.FIRST_LINE_START;
				gridBagConstraints.weightx = 0.0;
				Container container4 = this;
				Component comp4 = jc3;
				container4.add(comp4, (object)gridBagConstraints);
			}
			this.RowIndex += 2;
		}

		/// <summary>
		/// Sets the indent level used by rows added afterwards; rows already added keep their
		/// insets.
		/// </summary>
		public virtual void setIndent(int i)
		{
			indent = i;
		}

		/// <summary>
		/// Extra left inset that puts jc's visible left edge where the widget with the widest
		/// invisible left margin would put it; e.g. a max of 5 and a text-field margin of 1 give 4.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getAdjustedLeftSpacing(JComponent jc)
		{
			return TSUIFactory.getMaxVisibleLeft() - TSUIFactory.getVisibleLeft(jc);
		}

		/// <summary>
		/// Same as getAdjustedLeftSpacing, applied to the right margin.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getAdjustedRightSpacing(JComponent jc)
		{
			return TSUIFactory.getMaxVisibleRight() - TSUIFactory.getVisibleRight(jc);
		}

		/// <summary>
		/// Same as getAdjustedLeftSpacing, applied to the top margin.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getAdjustedTopSpacing(JComponent jc)
		{
			return TSUIFactory.getMaxVisibleTop() - TSUIFactory.getVisibleTop(jc);
		}

		public virtual int getIndent()
		{
			return indent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getIndentSpacing()
		{
			return getIndent() * TSUIFactory.getIndent();
		}

		/// <summary>
		/// Overload that passes true for b, so jc2 stretches.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addSingleRowLabeledValue(string str, JComponent jc1, JComponent jc2, JComponent jc3)
		{
			addSingleRowLabeledValue(str, jc1, jc2, true, jc3);
		}

		[HideFromJava]
		protected TSFieldSetPanel(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
