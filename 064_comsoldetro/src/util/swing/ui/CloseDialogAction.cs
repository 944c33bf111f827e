/*
 * Closes a TSAboutDialog when an action fires. The dialog passes itself in when it wires its OK
 * button, and each action event disposes that dialog. The listener keeps no other state and
 * ignores the event argument.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::IKVM.Attributes.EnclosingMethodAttribute("com.soldetro.util.swing.ui.TSAboutDialog", "initGUI", "()V")]
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] {
		"java.awt.event.ActionListener"
	})]
	[global::IKVM.Attributes.InnerClassAttribute((string) null, 0)]
	internal class CloseDialogAction : object, global::java.util.EventListener, global::java.awt.@event.ActionListener
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::com.soldetro.util.swing.ui.TSAboutDialog dialog;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal CloseDialogAction(global::com.soldetro.util.swing.ui.TSAboutDialog dialog)
		{
			this.dialog = dialog;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void actionPerformed(global::java.awt.@event.ActionEvent e)
		{
			// dispose hides the dialog and releases its window resources. TSAboutDialog is built
			// as modal, so this also returns control to the code that showed it.
			this.dialog.dispose();
		}
	}
}

#pragma warning restore 1591
