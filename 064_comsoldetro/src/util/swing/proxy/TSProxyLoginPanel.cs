/*
 * Shows a username and password form with a remember checkbox and OK and Cancel buttons, prefilled
 * from a Properties object. The constructor creates the widgets and lays them out inside a
 * TSDialogActionPanel. OK copies the entered values back into the same Properties object and hides
 * the enclosing dialog. Cancel only hides the dialog. Both buttons report to this panel's
 * actionPerformed, which tells them apart by action command.
 */
using System;

using IKVM.Attributes;

using System.Runtime.CompilerServices;

using javax.swing;
using javax.swing.text;
using java.awt.@event;
using com.soldetro.util.swing.ui;
using java.lang;
using java.util;
using java.awt;

namespace com.soldetro.util.swing.proxy
{
	[Serializable]
	[Implements(new string[] {"java.awt.event.ActionListener"})]
	public class TSProxyLoginPanel : TSDialogActionPanel, ActionListener
	{
		private JLabel usernameLabel;
		internal JButton okButton;
		internal JButton cancelButton;
		// Shared with the subclass, read to prefill the fields and overwritten on OK.
		internal Properties proxySettings;
		private JTextField usernameField;
		private JLabel passwordLabel;
		private JPasswordField passwordField;
		private JCheckBox rememberCheckBox;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnsureClassInitialized2()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void BuildLoginLayout()
		{
			TSGroupSetPanel localTSGroupSetPanel = new TSGroupSetPanel();
			localTSGroupSetPanel.setLayout(new BorderLayout());
			TSFieldSetPanel localTSFieldSetPanel = new TSFieldSetPanel();
			// These commands are the strings actionPerformed compares against, so the two places
			// must stay in step.
			okButton.setActionCommand("Ok");
			cancelButton.setActionCommand("Cancel");
			okButton.addActionListener(this);
			cancelButton.addActionListener(this);
			
			localTSFieldSetPanel.addSingleRowLabeledValue(null, usernameLabel, usernameField, false, null);
			localTSFieldSetPanel.addSingleRowLabeledValue(null, passwordLabel, passwordField, false, null);
			localTSFieldSetPanel.addSingleRowValue(null, rememberCheckBox, null);
			localTSFieldSetPanel.done();
			
			localTSGroupSetPanel.add(localTSFieldSetPanel);
			setTop(localTSGroupSetPanel);
			// Added in this order, OK sits to the left of Cancel in the primary action row.
			addAction(okButton);
			addAction(cancelButton);
			// Runs inside the constructor, so the fields open with any stored proxyUser and
			// proxyPassword.
			populateValues();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cancel()
		{
			// The settings object is left unchanged, so it keeps whatever values it held before.
			getParentDialog().setVisible(false);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual JDialog getParentDialog()
		{
			JDialog localDialog = null;
			Container localContainer = getParent();
			// Walks up the container chain from the direct parent until it reaches the first
			// JDialog ancestor.
			while (localDialog == null)
			{
				if (localContainer is JDialog)
				{
					localDialog = (JDialog)localContainer;
				}
				else
				{
					localContainer = localContainer.getParent();
				}
			}
			
			return localDialog;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void ok()
		{
			string str1 = ((JTextComponent)usernameField).getText();
			// The password field returns a char array, which is turned into a string here so it
			// can be stored as a property.
			string str2 = java.lang.String.newhelper(passwordField.getPassword());
			proxySettings.setProperty("proxyUser", "" + str1);
			proxySettings.setProperty("proxyPassword", "" + str2);
			// The flag is stored as "true" or "false", the form the subclass checks before saving.
			proxySettings.setProperty("rememberUserAndPassword", "" + java.lang.String.valueOf(rememberCheckBox.isSelected()));
			getParentDialog().setVisible(false);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void populateValues()
		{
			if (proxySettings != null)
			{
				string str1 = proxySettings.getProperty("proxyUser");
				string str2 = proxySettings.getProperty("proxyPassword");
				((JTextComponent)usernameField).setText(str1);
				((JTextComponent)passwordField).setText(str2);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSProxyLoginPanel(Properties paramProperties)
		{
			usernameLabel = TSUIFactory.getLabel("Username: ");
			usernameField = TSUIFactory.getTextField(12);
			passwordLabel = TSUIFactory.getLabel("Password: ");
			passwordField = TSUIFactory.getPasswordField(12);
			rememberCheckBox = TSUIFactory.getCheckBox("Remember Username And Password");
			okButton = TSUIFactory.getButton("OK");
			cancelButton = TSUIFactory.getButton("Cancel");
			proxySettings = paramProperties;
			// All widgets are created above because BuildLoginLayout places them and then fills
			// them from the properties.
			BuildLoginLayout();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void addNotify()
		{
			base.addNotify();
			// This is done here rather than in the constructor because the root pane is reachable
			// only once the panel sits in a window; it makes Enter trigger OK.
			getRootPane().setDefaultButton(okButton);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void actionPerformed(ActionEvent ae)
		{
			// Commands other than Ok and Cancel are ignored.
			if (ae.getActionCommand().Equals("Ok"))
			{
				ok();
			}
			else if (ae.getActionCommand().Equals("Cancel"))
			{
				cancel();
			}
		}
	}
}
