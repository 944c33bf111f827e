/*
 * A change listener that pairs a component with a disable condition. On each stateChanged it
 * queues an EnabledStateUpdater built from this object on the Swing event thread. The component
 * and condition fields are kept for that updater to reach when it runs.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::IKVM.Attributes.InnerClassAttribute((string) null, global::IKVM.Attributes.Modifiers.Static)]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] {
		"javax.swing.event.ChangeListener"
	})]
	[global::IKVM.Attributes.EnclosingMethodAttribute("com.soldetro.util.swing.ui.TSUIBindings", "disableIf", "(Ljavax.swing.JComponent;Lcom.soldetro.util.swing.ui.TSUIBindings$a;)V")]
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	internal sealed class ToggleBindingContext : object, global::java.util.EventListener, global::javax.swing.@event.ChangeListener
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::javax.swing.JComponent component;
		
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::com.soldetro.util.swing.ui.TSUIBindings.IDisableCondition condition;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ToggleBindingContext(global::javax.swing.JComponent component, global::com.soldetro.util.swing.ui.TSUIBindings.IDisableCondition condition)
		{
			this.component = component;
			this.condition = condition;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void stateChanged(global::javax.swing.@event.ChangeEvent e)
		{
			// The event itself is not inspected; each change only prompts a re-check. invokeLater
			// defers that re-check until after the current notification, and one task is queued
			// per event.
			global::javax.swing.SwingUtilities.invokeLater((global::java.lang.Runnable) new global::com.soldetro.util.swing.ui.EnabledStateUpdater(this));
		}
	}
}

#pragma warning restore 1591
