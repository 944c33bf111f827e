/*
 * Static helpers that keep one Swing component's enabled state, or its text, in step with other
 * controls. disableIf is the core: it registers a listener on each trigger of an IDisableCondition
 * and applies the condition once straight away. The check-box variants wrap a check box in a
 * selected or deselected condition. bindValueIfSelected and disableIfEmpty attach document
 * listeners to a text field and apply their rule once at call time.
 */
using System;

namespace com.soldetro.util.swing.ui
{
    public class TSUIBindings : global::java.lang.Object
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void disableIf(global::javax.swing.JComponent jc, TSUIBindings.IDisableCondition tsuib)
        {
            int i = 0;
            while (true)
            {
                if (i >= tsuib.Triggers().Length)
                {
                    break;
                }
                global::javax.swing.JComponent jcomponent = tsuib.Triggers()[i];
                // Buttons, including check boxes, get a change listener and text components a
                // document listener; a trigger of any other type gets neither.
                if (jcomponent is global::javax.swing.AbstractButton)
                {
                    global::javax.swing.AbstractButton abstractbutton = (global::javax.swing.AbstractButton)jcomponent;
                    abstractbutton.addChangeListener(new ToggleBindingContext(jc, tsuib));
                }
                else if (jcomponent is global::javax.swing.text.JTextComponent)
                {
                    global::javax.swing.text.JTextComponent jtextcomponent = (global::javax.swing.text.JTextComponent)jcomponent;
                    jtextcomponent.getDocument().addDocumentListener(new DocumentConditionListener(tsuib, jc));
                }
                i++;
            }
            // Applies the rule once now, so jc is right before any trigger changes: e.g. with
            // ProxyAuthDisableCondition and the use-proxy box unticked, ShouldDisable is true and
            // jc is disabled.
            jc.setEnabled((tsuib.ShouldDisable() ? 0 : 1) != 0);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void disableIfDeselected(global::javax.swing.JComponent jc, global::javax.swing.JCheckBox jcb)
        {
            disableIf(jc, new DeselectedCheckBoxCondition(jcb));
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSUIBindings() : base()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void disableIfSelected(global::javax.swing.JComponent jc, global::javax.swing.JCheckBox jcb)
        {
            disableIf(jc, new SelectedCheckBoxCondition(jcb));
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void bindValueIfSelected(global::javax.swing.JTextField jtf1, global::javax.swing.JTextField jtf2, global::javax.swing.JCheckBox jcb)
        {
            // The listener is registered on jtf1, with jtf1 as source and jtf2 as target; the text
            // is copied once here only while jcb is ticked.
            jtf1.getDocument().addDocumentListener(new ValueBindingListener(jcb, jtf2, jtf1));
            if (jcb.isSelected())
            {
                jtf2.setText(jtf1.getText());
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void disableIfEmpty(global::javax.swing.JTextField jtf, global::javax.swing.JComponent jc)
        {
            jtf.getDocument().addDocumentListener(new TextBindingContext(jtf, jc));
            // i is 1 when the field has text and 0 when its text is null or empty; jc is changed
            // only when this differs from its enabled state, e.g. empty text with jc enabled
            // disables it.
            int i = jtf.getText() == null || global::java.lang.String.instancehelper_length(jtf.getText()) == 0 ? 0 : 1;
            if (i != (jc.isEnabled() ? 1 : 0))
            {
                jc.setEnabled((jtf.getText() == null || global::java.lang.String.instancehelper_length(jtf.getText()) == 0 ? 0 : 1) != 0);
            }
        }

        /// <summary>
        /// Rule for disableIf: ShouldDisable gives the current verdict, and Triggers lists the
        /// controls whose changes re-evaluate it.
        /// </summary>
        public interface IDisableCondition
        {
            bool ShouldDisable();

            global::javax.swing.JComponent[] Triggers();
        }
    }
}
