/*
 * Listens to a text document and re-applies a disable condition to a component after every change.
 * Insert, remove and attribute changes all take the same path: each one queues an EnableUpdateTask
 * on the Swing event thread. That task reads the condition and component through this listener and
 * sets the component's enabled state. The condition is evaluated when the task runs, not when the
 * event arrives.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] {
		"javax.swing.event.DocumentListener"
	})]
	[global::IKVM.Attributes.InnerClassAttribute((string) null, global::IKVM.Attributes.Modifiers.Static)]
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	[global::IKVM.Attributes.EnclosingMethodAttribute("com.soldetro.util.swing.ui.TSUIBindings", "disableIf", "(Ljavax.swing.JComponent;Lcom.soldetro.util.swing.ui.TSUIBindings$a;)V")]
	internal sealed class DocumentConditionListener : object, global::java.util.EventListener, global::javax.swing.@event.DocumentListener
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::com.soldetro.util.swing.ui.TSUIBindings.IDisableCondition condition;
		
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::javax.swing.JComponent component;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal DocumentConditionListener(global::com.soldetro.util.swing.ui.TSUIBindings.IDisableCondition condition, global::javax.swing.JComponent component)
		{
			this.condition = condition;
			this.component = component;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void changedUpdate(global::javax.swing.@event.DocumentEvent e)
		{
			// The update is deferred with invokeLater instead of being done inline. It therefore
			// runs on the event dispatch thread after the current document notification has
			// finished. A burst of edits queues one task per event.
			global::javax.swing.SwingUtilities.invokeLater((global::java.lang.Runnable) new global::com.soldetro.util.swing.ui.EnableUpdateTask(this));
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void insertUpdate(global::javax.swing.@event.DocumentEvent e)
		{
			// Insertions and removals delegate to changedUpdate, so all three kinds of edit share
			// one update path.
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
