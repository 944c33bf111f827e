/*
 * A Runnable that copies the owner's Source text into its Target while the owner's CheckBox is
 * selected. It reads all three through the owner when it runs, so it uses their state at that
 * moment rather than when it was queued.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] {
		"java.lang.Runnable"
	})]
	[global::IKVM.Attributes.InnerClassAttribute((string) null, 0)]
	[global::IKVM.Attributes.EnclosingMethodAttribute("com.soldetro.util.swing.ui.TSUIBindings$1", "changedUpdate", "(Ljavax.swing.event.DocumentEvent;)V")]
	internal class TextCopyTask : object, global::java.lang.Runnable
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::com.soldetro.util.swing.ui.ValueBindingListener owner;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal TextCopyTask(global::com.soldetro.util.swing.ui.ValueBindingListener owner)
		{
			this.owner = owner;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void run()
		{
			// When the box is not ticked, the task does nothing and Target keeps its current text.
			if (this.owner.CheckBox.isSelected())
			{
				// The whole text is replaced, not appended, so an empty Source clears Target.
				this.owner.Target.setText(this.owner.Source.getText());
			}
		}
	}
}

#pragma warning restore 1591
