/*
 * A panel with a three-row GridBagLayout: a main area on top, a horizontal separator in the middle
 * and an info component at the bottom. The constructor adds the separator through init, and
 * callers supply the other rows with setTop and setInfo. The one-argument add is overridden to
 * throw. Children enter only through the add overloads that take constraints, which these methods
 * use.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	public class TSInfoPanel : global::javax.swing.JPanel
	{
		internal int gap;
		
		internal int topInset;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void EnsureInitialized()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void init()
		{
			global::javax.swing.JSeparator jSeparator = new global::javax.swing.JSeparator();
			global::java.awt.GridBagConstraints gridBagConstraints = new global::java.awt.GridBagConstraints();
			gridBagConstraints.gridx = 1;
			gridBagConstraints.gridy = 2;
			gridBagConstraints.ipadx = 0;
			gridBagConstraints.ipady = 0;
			gridBagConstraints.weightx = 1f;
			// Anchor 23 is FIRST_LINE_START and fill 2 is HORIZONTAL, so the separator stretches
			// across the row. weightx 1 lets the column take extra width.
			gridBagConstraints.anchor = 23;
			gridBagConstraints.fill = 2;
			// The separator is indented by one gap on the left and on the right.
			gridBagConstraints.insets.set(0, this.gap, 0, this.gap);
			this.add(jSeparator, gridBagConstraints);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSInfoPanel()
		{
			// gap must be assigned before init runs, because init reads it for the separator's
			// insets.
			this.gap = global::com.soldetro.util.swing.ui.TSUIFactory.getHorizontalGap();
			this.topInset = 2;
			this.setLayout((global::java.awt.LayoutManager) new global::java.awt.GridBagLayout());
			this.init();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setInfo(global::java.awt.Component info)
		{
			global::java.awt.GridBagConstraints gridBagConstraints = new global::java.awt.GridBagConstraints();
			gridBagConstraints.gridx = 1;
			gridBagConstraints.gridy = 3;
			gridBagConstraints.ipadx = 0;
			gridBagConstraints.ipady = 0;
			// The info component has topInset (2) pixels above it, twice the gap on its left and
			// one gap on its right.
			gridBagConstraints.insets.set(this.topInset, 2 * this.gap, 0, this.gap);
			gridBagConstraints.anchor = 23;
			// Fill 0 is NONE, so the info component keeps its preferred size and sits at the
			// top-left of its cell.
			gridBagConstraints.fill = 0;
			this.add(info, gridBagConstraints);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setTop(global::java.awt.Component top)
		{
			global::java.awt.GridBagConstraints gridBagConstraints = new global::java.awt.GridBagConstraints();
			gridBagConstraints.gridx = 1;
			gridBagConstraints.gridy = 1;
			gridBagConstraints.ipadx = 0;
			gridBagConstraints.ipady = 0;
			// weightx and weighty of 1 give the top row all the spare space, and fill 1 (BOTH)
			// stretches the top component to fill it.
			gridBagConstraints.weightx = 1f;
			gridBagConstraints.weighty = 1f;
			gridBagConstraints.insets.set(0, 0, 0, 0);
			gridBagConstraints.anchor = 23;
			gridBagConstraints.fill = 1;
			this.add(top, gridBagConstraints);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override global::java.awt.Component add(global::java.awt.Component component)
		{
			// Any add(Component) call throws a RuntimeException. The constraint-taking add used by
			// init, setTop and setInfo is not affected.
			string x = "Not Supported";
			throw new global::java.lang.RuntimeException(x);
		}
		
		[global::IKVM.Attributes.HideFromJava]
		protected TSInfoPanel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}

#pragma warning restore 1591
