/*
 * Document listener attached by TSUIBindings.bindValueIfSelected to the source field. Any insert,
 * remove or attribute change schedules a TextCopyTask on the Swing event queue and hands it this
 * listener, whose fields hold the check box, the target and the source.
 */
using System;

namespace com.soldetro.util.swing.ui
{
    internal sealed class ValueBindingListener : global::java.lang.Object, global::java.util.EventListener, global::javax.swing.@event.DocumentListener
    {
        internal global::javax.swing.JCheckBox CheckBox;

        internal global::javax.swing.JTextField Target;

        internal global::javax.swing.JTextField Source;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ValueBindingListener(global::javax.swing.JCheckBox checkBox, global::javax.swing.JTextField target, global::javax.swing.JTextField source) : base()
        {
            this.CheckBox = checkBox;
            this.Target = target;
            this.Source = source;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void changedUpdate(global::javax.swing.@event.DocumentEvent e)
        {
            // invokeLater makes the task run after this notification has finished, not inside it.
            global::javax.swing.SwingUtilities.invokeLater(new TextCopyTask(this));
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void insertUpdate(global::javax.swing.@event.DocumentEvent e)
        {
            // Inserts and removals go through changedUpdate, so all three kinds of edit schedule
            // the same task.
            this.changedUpdate(e);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void removeUpdate(global::javax.swing.@event.DocumentEvent e)
        {
            this.changedUpdate(e);
        }
    }
}
