/*
 * A document listener that holds a text field and a component whose state depends on it, and is
 * created by TSUIBindings.disableIfEmpty. Every insert, remove or attribute change queues a
 * TextFieldEnabledUpdater built from this object on the Swing event thread. Both fields stay
 * available for that task to read when it runs.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::IKVM.Attributes.InnerClassAttribute((string) null, global::IKVM.Attributes.Modifiers.Static)]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] {
		"javax.swing.event.DocumentListener"
	})]
	[global::IKVM.Attributes.EnclosingMethodAttribute("com.soldetro.util.swing.ui.TSUIBindings", "disableIfEmpty", "(Ljavax.swing.JTextField;Ljavax.swing.JComponent;)V")]
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	internal sealed class TextBindingContext : object, global::java.util.EventListener, global::javax.swing.@event.DocumentListener
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::javax.swing.JTextField textField;
		
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::javax.swing.JComponent component;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal TextBindingContext(global::javax.swing.JTextField textField, global::javax.swing.JComponent component)
		{
			this.textField = textField;
			this.component = component;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void changedUpdate(global::javax.swing.@event.DocumentEvent e)
		{
			// invokeLater defers the update so that it runs on the event dispatch thread after the
			// current document event has finished. One task is queued per edit.
			global::javax.swing.SwingUtilities.invokeLater((global::java.lang.Runnable) new global::com.soldetro.util.swing.ui.TextFieldEnabledUpdater(this));
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void insertUpdate(global::javax.swing.@event.DocumentEvent e)
		{
			// Insertions and removals reuse changedUpdate, so every kind of edit takes the same
			// path.
			this.changedUpdate(e);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void removeUpdate(global::javax.swing.@event.DocumentEvent e)
		{
			this.changedUpdate(e);
		}
	}
}

#pragma warning restore 1591
