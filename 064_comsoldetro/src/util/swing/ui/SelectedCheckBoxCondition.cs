/*
 * A disable condition that holds while a given check box is selected, the mirror of
 * DeselectedCheckBoxCondition. ShouldDisable returns the box's selection state directly on each
 * call, so nothing is cached.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::IKVM.Attributes.EnclosingMethodAttribute("com.soldetro.util.swing.ui.TSUIBindings", "disableIfSelected", "(Ljavax.swing.JComponent;Ljavax.swing.JCheckBox;)V")]
	[global::IKVM.Attributes.InnerClassAttribute((string) null, global::IKVM.Attributes.Modifiers.Static)]
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] {
		"com.soldetro.util.swing.ui.TSUIBindings$a"
	})]
	internal sealed class SelectedCheckBoxCondition : object, global::com.soldetro.util.swing.ui.TSUIBindings.IDisableCondition
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::javax.swing.JCheckBox checkBox;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal SelectedCheckBoxCondition(global::javax.swing.JCheckBox checkBox)
		{
			this.checkBox = checkBox;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool ShouldDisable()
		{
			// Returns isSelected unchanged. A ticked box means the bound component should be
			// disabled, and an unticked box means it may be enabled.
			return this.checkBox.isSelected();
		}
		
		// The check box is the only trigger, because its selection is the only state ShouldDisable reads.
		public global::javax.swing.JComponent[] Triggers()
		{
			// Each call allocates a new one-element array, so a caller that modifies the result
			// does not alter what later calls return.
			return new global::javax.swing.JComponent[]{this.checkBox};
		}
	}
}

#pragma warning restore 1591
