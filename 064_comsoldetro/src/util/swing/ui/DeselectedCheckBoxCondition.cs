/*
 * A disable condition that holds while a given check box is not selected, so a component bound to
 * it is enabled only while the box is ticked. ShouldDisable reads the box's current selection on
 * every call, and nothing is cached between calls. Triggers reports the box as the only component
 * the condition depends on.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::IKVM.Attributes.InnerClassAttribute((string) null, global::IKVM.Attributes.Modifiers.Static)]
	[global::IKVM.Attributes.EnclosingMethodAttribute("com.soldetro.util.swing.ui.TSUIBindings", "disableIfDeselected", "(Ljavax.swing.JComponent;Ljavax.swing.JCheckBox;)V")]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] {
		"com.soldetro.util.swing.ui.TSUIBindings$a"
	})]
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	internal sealed class DeselectedCheckBoxCondition : object, global::com.soldetro.util.swing.ui.TSUIBindings.IDisableCondition
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::javax.swing.JCheckBox checkBox;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal DeselectedCheckBoxCondition(global::javax.swing.JCheckBox checkBox)
		{
			this.checkBox = checkBox;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool ShouldDisable()
		{
			// Inverts isSelected: a ticked box gives false (keep enabled), and an unticked box
			// gives true (disable).
			return this.checkBox.isSelected() ? false : true;
		}
		
		public global::javax.swing.JComponent[] Triggers()
		{
			// A fresh one-element array is built on each call, so a caller that changes the result
			// does not affect later calls.
			return new global::javax.swing.JComponent[]{this.checkBox};
		}
	}
}

#pragma warning restore 1591
