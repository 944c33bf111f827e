/*
 * A Runnable queued by DocumentConditionListener. When it runs, it sets the listener's component
 * enabled or disabled from the listener's condition. It reaches both through the listener
 * reference, so it uses whatever the listener holds at run time.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] {
		"java.lang.Runnable"
	})]
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	[global::IKVM.Attributes.InnerClassAttribute((string) null, 0)]
	[global::IKVM.Attributes.EnclosingMethodAttribute("com.soldetro.util.swing.ui.TSUIBindings$2", "changedUpdate", "(Ljavax.swing.event.DocumentEvent;)V")]
	internal class EnableUpdateTask : object, global::java.lang.Runnable
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::com.soldetro.util.swing.ui.DocumentConditionListener listener;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal EnableUpdateTask(global::com.soldetro.util.swing.ui.DocumentConditionListener listener)
		{
			this.listener = listener;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void run()
		{
			// Enabled is the negation of ShouldDisable. If the condition returns true,
			// setEnabled(false) is called; if it returns false, the component is enabled.
			this.listener.component.setEnabled(this.listener.condition.ShouldDisable() ? false : true);
		}
	}
}

#pragma warning restore 1591
