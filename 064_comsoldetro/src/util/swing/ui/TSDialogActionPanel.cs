/*
 * Builds a dialog body on a GridBagLayout with four columns. Row 1 holds caller-supplied content
 * across all columns, and row 2 holds a separator. Row 3 holds a status label, a stretching glue
 * cell, a secondary action row and a primary action row. The constructor builds rows 2 and 3,
 * setTop fills row 1, and addAction and addSecondaryAction append buttons to the right-hand rows.
 */
using System;

using IKVM.Attributes;

using System.Runtime.CompilerServices;

using javax.swing;
using java.lang;
using java.util;
using java.awt;

namespace com.soldetro.util.swing.ui
{
	[Serializable]
	public class TSDialogActionPanel : JPanel
	{
		/// <summary>
		/// Set in the constructor before buildLayout runs, because the insets there are derived
		/// from it.
		/// </summary>
		internal int horizontalGap;
		internal int topInset;
		internal TSActionRowPanel primaryActionRow;
		internal TSActionRowPanel secondaryActionRow;
		internal JLabel statusLabel;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnsureClassInitialized()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void buildLayout()
		{
			JSeparator separator = new JSeparator();
			GridBagConstraints localGridBagConstraints = new GridBagConstraints();
			localGridBagConstraints.gridx = 1;
			localGridBagConstraints.gridy = 2;
			localGridBagConstraints.ipadx = 0;
			localGridBagConstraints.ipady = 0;
			localGridBagConstraints.gridwidth = 4;
			localGridBagConstraints.weightx = 0.0F;
			localGridBagConstraints.anchor = 23;
			// Anchor 23 is FIRST_LINE_START and fill 2 is HORIZONTAL, so the separator stretches
			// across all four columns.
			localGridBagConstraints.fill = 2;
			localGridBagConstraints.insets.set(0, horizontalGap, 0, horizontalGap);
			add(separator, localGridBagConstraints);
			
			statusLabel = new JLabel("");
			TSActionRowPanel localTSActionRowPanel = new TSActionRowPanel();
			localTSActionRowPanel.add(statusLabel);
			
			localGridBagConstraints.gridx = 1;
			localGridBagConstraints.gridy = 3;
			localGridBagConstraints.ipadx = 0;
			localGridBagConstraints.ipady = 0;
			localGridBagConstraints.gridwidth = 1;
			localGridBagConstraints.weightx = 0.0F;
			// The top inset adds the button baseline minus the label baseline so the status text
			// lines up with the button text. For instance, a gap of 5, a button baseline of 16 and
			// a label baseline of 12 give a top inset of 9.
			localGridBagConstraints.insets.set(horizontalGap + TSUIFactory.getBaseline(new JButton("Dummy")) - TSUIFactory.getBaseline(new JLabel("Dummy")), 2 * horizontalGap, horizontalGap, horizontalGap);
			localGridBagConstraints.anchor = 23;
			localGridBagConstraints.fill = 0;
			add(localTSActionRowPanel, localGridBagConstraints);
			localGridBagConstraints.gridx = 2;
			localGridBagConstraints.gridy = 3;
			localGridBagConstraints.ipadx = 0;
			localGridBagConstraints.ipady = 0;
			localGridBagConstraints.gridwidth = 1;
			// The glue is the only row-3 cell with weight, so it takes all spare width and pushes
			// both action rows to the right edge.
			localGridBagConstraints.weightx = 1.0F;
			localGridBagConstraints.insets.set(horizontalGap, horizontalGap, horizontalGap, horizontalGap);
			localGridBagConstraints.anchor = 24;
			localGridBagConstraints.fill = 2;
			add(Box.createGlue(), localGridBagConstraints);
			secondaryActionRow = new TSActionRowPanel();
			localGridBagConstraints.gridx = 3;
			localGridBagConstraints.gridy = 3;
			localGridBagConstraints.ipadx = 0;
			localGridBagConstraints.ipady = 0;
			localGridBagConstraints.weightx = 0.0F;
			localGridBagConstraints.gridwidth = 1;
			// A right inset of five gaps keeps the secondary buttons apart from the primary row,
			// which ends two gaps from the edge.
			localGridBagConstraints.insets.set(horizontalGap, horizontalGap, horizontalGap, 5 * horizontalGap);
			localGridBagConstraints.anchor = 24;
			localGridBagConstraints.fill = 0;
			add(secondaryActionRow, localGridBagConstraints);
			primaryActionRow = new TSActionRowPanel();
			localGridBagConstraints.gridx = 4;
			localGridBagConstraints.gridy = 3;
			localGridBagConstraints.ipadx = 0;
			localGridBagConstraints.ipady = 0;
			localGridBagConstraints.gridwidth = 1;
			localGridBagConstraints.insets.set(horizontalGap, horizontalGap, horizontalGap, 2 * horizontalGap);
			localGridBagConstraints.anchor = 24;
			localGridBagConstraints.fill = 0;
			add(primaryActionRow, localGridBagConstraints);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected TSDialogActionPanel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public TSDialogActionPanel()
		{
			horizontalGap = TSUIFactory.getHorizontalGap();
			// This is the space left above the content that setTop places.
			topInset = 2;
			setLayout(new java.awt.GridBagLayout());
			buildLayout();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setTop(Component paramComponent)
		{
			GridBagConstraints localGridBagConstraints = new GridBagConstraints();
			localGridBagConstraints.gridx = 1;
			localGridBagConstraints.gridy = 1;
			localGridBagConstraints.ipadx = 0;
			localGridBagConstraints.ipady = 0;
			localGridBagConstraints.gridwidth = 4;
			localGridBagConstraints.weightx = 1.0F;
			localGridBagConstraints.weighty = 1.0F;
			localGridBagConstraints.insets.set(topInset, 0, 0, 0);
			localGridBagConstraints.anchor = 23;
			// Weights of 1 in both directions with fill 1, which is BOTH, let the content take all
			// extra space when the dialog grows.
			localGridBagConstraints.fill = 1;
			add(paramComponent, localGridBagConstraints);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setStatus(string paramString)
		{
			// Shows whatever TSMessage.getString returns for the argument, not the argument
			// itself.
			statusLabel.setText(com.soldetro.util.swing.locale.TSMessage.getString(paramString));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addAction(Component paramComponent)
		{
			// Each call appends to the right end of the primary row, where every button gets the
			// same width.
			primaryActionRow.add(paramComponent);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addSecondaryAction(Component paramComponent)
		{
			secondaryActionRow.add(paramComponent);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Component add(Component paramComponent)
		{
			// Only this one-argument overload throws, so content must be added through setTop,
			// addAction or addSecondaryAction. The two-argument add used by buildLayout and setTop
			// is not affected.
			string str = "Not Supported";
			throw new RuntimeException(str);
		}
	}
}
