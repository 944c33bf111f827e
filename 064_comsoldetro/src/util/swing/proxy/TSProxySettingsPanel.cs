/*
 * Form for proxy settings backed by a java.util.Properties object. The constructor creates the
 * controls, stores the properties and calls init, which lays the controls out, wires the buttons
 * to this panel, binds dependent controls' enabled state to the check boxes and loads the current
 * values. OK and Cancel reach actionPerformed by action command. ok writes every control back into
 * the same properties under fixed keys and hides the enclosing dialog, while cancel only hides it.
 * Subclasses extend ok, calling the base first, or extend the layout through
 * populateFieldSetPanel.
 */
using System;
using System.ComponentModel;

namespace com.soldetro.util.swing.proxy
{
    [Serializable]
    public class TSProxySettingsPanel : global::com.soldetro.util.swing.ui.TSDialogActionPanel, global::java.util.EventListener, global::java.awt.@event.ActionListener
    {
        internal global::javax.swing.JButton OkButton;

        internal global::javax.swing.JButton CancelButton;

        /// <summary>
        /// The caller's own object, not a copy: ok writes into it, so the caller sees the edits
        /// through its reference. populateValues skips loading when it is null.
        /// </summary>
        internal global::java.util.Properties ProxySettings;

        private global::javax.swing.JLabel serverLabel;

        private global::javax.swing.JTextField serverField;

        private global::javax.swing.JLabel portLabel;

        private global::javax.swing.JTextField portField;

        private global::javax.swing.JLabel userLabel;

        private global::javax.swing.JTextField userField;

        private global::javax.swing.JLabel passwordLabel;

        private global::javax.swing.JPasswordField passwordField;

        /// <summary>
        /// Protected so ProxyAuthDisableCondition and subclasses can read the selection.
        /// </summary>
        protected internal global::javax.swing.JCheckBox passwordCheckBox;

        protected internal global::javax.swing.JCheckBox useProxyCheckBox;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void InitializeStatics()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cancel()
        {
            // Nothing is written back, so ProxySettings keeps what it held before the dialog
            // opened.
            this.getParentDialog().setVisible(false);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::javax.swing.JDialog getParentDialog()
        {
            // Walks up from the direct parent until a JDialog ancestor is found; the loop ends
            // only on finding one, so the panel has to sit inside a dialog when OK or Cancel is
            // handled.
            global::javax.swing.JDialog jdialog = null;
            global::java.awt.Container container = this.getParent();
            while (true)
            {
                if (jdialog != null)
                {
                    break;
                }
                if (container is global::javax.swing.JDialog)
                {
                    jdialog = (global::javax.swing.JDialog)container;
                }
                else
                {
                    container = container.getParent();
                }
            }

            return jdialog;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual void init()
        {
            // Layout: a BorderLayout group panel holding one field-set panel, which
            // populateFieldSetPanel fills and done finalises before it is added.
            global::com.soldetro.util.swing.ui.TSGroupSetPanel tsgspa = new global::com.soldetro.util.swing.ui.TSGroupSetPanel();
            tsgspa.setLayout(new global::java.awt.BorderLayout());
            global::com.soldetro.util.swing.ui.TSFieldSetPanel tsfspa = new global::com.soldetro.util.swing.ui.TSFieldSetPanel();
            // These command strings have to match the literals compared in actionPerformed.
            this.OkButton.setActionCommand("Ok");
            this.CancelButton.setActionCommand("Cancel");
            this.OkButton.addActionListener(this);
            this.CancelButton.addActionListener(this);
            this.useProxyCheckBox.requestFocusInWindow();
            this.populateFieldSetPanel(tsfspa);
            tsfspa.done();
            tsgspa.add(tsfspa);
            this.setTop(tsgspa);
            this.addAction(this.OkButton);
            this.addAction(this.CancelButton);
            // disableIf sets each control's starting enabled state from the box as it is now,
            // before populateValues has loaded the saved selection.
            global::com.soldetro.util.swing.ui.TSUIBindings.disableIfDeselected(this.serverLabel, this.useProxyCheckBox);
            global::com.soldetro.util.swing.ui.TSUIBindings.disableIfDeselected(this.serverField, this.useProxyCheckBox);
            global::com.soldetro.util.swing.ui.TSUIBindings.disableIfDeselected(this.portLabel, this.useProxyCheckBox);
            global::com.soldetro.util.swing.ui.TSUIBindings.disableIfDeselected(this.portField, this.useProxyCheckBox);
            global::com.soldetro.util.swing.ui.TSUIBindings.disableIfDeselected(this.passwordCheckBox, this.useProxyCheckBox);
            // User and password controls depend on both check boxes, so they share one condition
            // that lists both boxes as triggers.
            ProxyAuthDisableCondition tsuiba = new ProxyAuthDisableCondition(this);
            global::com.soldetro.util.swing.ui.TSUIBindings.disableIf(this.userLabel, tsuiba);
            global::com.soldetro.util.swing.ui.TSUIBindings.disableIf(this.userField, tsuiba);
            global::com.soldetro.util.swing.ui.TSUIBindings.disableIf(this.passwordLabel, tsuiba);
            global::com.soldetro.util.swing.ui.TSUIBindings.disableIf(this.passwordField, tsuiba);
            // Values are loaded only after the bindings exist, so setting the boxes here goes
            // through the change listeners registered above.
            this.populateValues();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual void ok()
        {
            // Reads every control whatever the check boxes say, so disabled fields are saved with
            // their current text.
            bool flag = this.useProxyCheckBox.isSelected();
            string u = this.serverField.getText();
            string v = this.portField.getText();
            bool flag2 = this.passwordCheckBox.isSelected();
            string w = this.userField.getText();
            // getPassword returns a char array, which is turned into a string for storage.
            string s = global::java.lang.String.newhelper(this.passwordField.getPassword());
            // Booleans are stored as the text "true" or "false"; populateValues treats only the
            // exact string "true" as selected.
            this.ProxySettings.setProperty("useProxy", global::java.lang.String.valueOf(flag));
            this.ProxySettings.setProperty("proxyServerName", u);
            this.ProxySettings.setProperty("proxyServerPort", v);
            this.ProxySettings.setProperty("proxyUseAuthentication", global::java.lang.String.valueOf(flag2));
            this.ProxySettings.setProperty("proxyUser", global::java.lang.String.valueOf((object)w));
            this.ProxySettings.setProperty("proxyPassword", global::java.lang.String.valueOf((object)s));
            this.getParentDialog().setVisible(false);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual void populateFieldSetPanel(global::com.soldetro.util.swing.ui.TSFieldSetPanel tsfsp)
        {
            // Rows in order: the use-proxy box; then, at indent 1, a labelled two-row entry for
            // server and port and the authentication box; then, at indent 2, the user and password
            // rows.
            tsfsp.addSingleRowValue(null, this.useProxyCheckBox, null);
            tsfsp.setIndent(1);
            ServerFieldsPanel jpanel = new ServerFieldsPanel(this);
            jpanel.setLayout(new global::java.awt.GridBagLayout());
            jpanel.setBorder(null);
            // One GridBag row: the server field in column 1 takes all extra width (weightx 1,
            // horizontal fill), while the colon and the port field in columns 2 and 3 keep their
            // preferred size.
            global::java.awt.GridBagConstraints gbc = new global::java.awt.GridBagConstraints();
            gbc.gridx = 1;
            gbc.gridy = 1;
            gbc.ipadx = 0;
            gbc.ipady = 0;
            gbc.fill = global::java.awt.GridBagConstraints.HORIZONTAL;
            gbc.weightx = 1.0f;
            jpanel.add(this.serverField, gbc);
            gbc.gridx = 2;
            gbc.gridy = 1;
            gbc.fill = global::java.awt.GridBagConstraints.NONE;
            gbc.weightx = 0.0f;
            jpanel.add(new global::javax.swing.JLabel(":"), gbc);
            gbc.gridx = 3;
            gbc.gridy = 1;
            gbc.fill = global::java.awt.GridBagConstraints.NONE;
            gbc.weightx = 0.0f;
            jpanel.add(this.portField, gbc);
            tsfsp.addTwoRowsLabeledValue(null, this.serverLabel, jpanel, null);
            // The label is placed beside the combined panel, so it is linked explicitly to the
            // server field itself.
            this.serverLabel.setLabelFor(this.serverField);
            tsfsp.addSingleRowValue(null, this.passwordCheckBox, null);
            tsfsp.setIndent(2);
            tsfsp.addSingleRowLabeledValue(null, this.userLabel, this.userField, false, null);
            tsfsp.addSingleRowLabeledValue(null, this.passwordLabel, this.passwordField, false, null);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void populateValues()
        {
            // With null settings the controls keep their defaults.
            if (this.ProxySettings != null)
            {
                // Putting the literal first means a missing key (null) gives false; "TRUE" also
                // gives false, because the test is case-sensitive.
                bool flag = global::java.lang.String.instancehelper_equals("true", this.ProxySettings.getProperty("useProxy"));
                string u = this.ProxySettings.getProperty("proxyServerName");
                string v = this.ProxySettings.getProperty("proxyServerPort");
                bool flag2 = global::java.lang.String.instancehelper_equals("true", this.ProxySettings.getProperty("proxyUseAuthentication"));
                string w = this.ProxySettings.getProperty("proxyUser");
                string s = this.ProxySettings.getProperty("proxyPassword");
                this.useProxyCheckBox.setSelected(flag);
                this.serverField.setText(u);
                this.portField.setText(v);
                this.passwordCheckBox.setSelected(flag2);
                this.userField.setText(w);
                this.passwordField.setText(s);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSProxySettingsPanel(global::java.util.Properties p) : base()
        {
            // Every control exists before ProxySettings is set and init runs, because init and
            // populateValues use all of them.
            this.useProxyCheckBox = global::com.soldetro.util.swing.ui.TSUIFactory.getCheckBox("Use Web Proxy Server");
            this.serverLabel = global::com.soldetro.util.swing.ui.TSUIFactory.getLabel("Proxy Server: ");
            this.serverField = global::com.soldetro.util.swing.ui.TSUIFactory.getTextField(20);
            this.portLabel = global::com.soldetro.util.swing.ui.TSUIFactory.getLabel("Port: ");
            this.portField = global::com.soldetro.util.swing.ui.TSUIFactory.getTextField(6);
            this.passwordCheckBox = global::com.soldetro.util.swing.ui.TSUIFactory.getCheckBox("Proxy Server Requires Authentication");
            this.userLabel = global::com.soldetro.util.swing.ui.TSUIFactory.getLabel("Username: ");
            this.userField = global::com.soldetro.util.swing.ui.TSUIFactory.getTextField(12);
            this.passwordLabel = global::com.soldetro.util.swing.ui.TSUIFactory.getLabel("Password: ");
            this.passwordField = global::com.soldetro.util.swing.ui.TSUIFactory.getPasswordField(12);
            this.OkButton = global::com.soldetro.util.swing.ui.TSUIFactory.getButton("OK");
            this.CancelButton = global::com.soldetro.util.swing.ui.TSUIFactory.getButton("Cancel");
            this.ProxySettings = p;
            this.init();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void addNotify()
        {
            // The root pane is only reachable once the panel sits in a displayable window, so the
            // default button is set here rather than in the constructor; Enter then triggers OK.
            base.addNotify();
            this.getRootPane().setDefaultButton(this.OkButton);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void actionPerformed(global::java.awt.@event.ActionEvent ae)
        {
            // Any other command is ignored.
            if (global::java.lang.String.instancehelper_equals(ae.getActionCommand(), "Ok"))
            {
                this.ok();
            }
            else if (global::java.lang.String.instancehelper_equals(ae.getActionCommand(), "Cancel"))
            {
                this.cancel();
            }
        }

        static TSProxySettingsPanel()
        {
            global::com.soldetro.util.swing.ui.TSDialogActionPanel.EnsureClassInitialized();
        }

        protected TSProxySettingsPanel(global::System.Runtime.Serialization.SerializationInfo A_1, global::System.Runtime.Serialization.StreamingContext A_2) : base(A_1, A_2)
        {
        }
    }
}
