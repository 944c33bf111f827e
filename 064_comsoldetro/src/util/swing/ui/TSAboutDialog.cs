/*
 * Builds a modal dialog that shows an icon, a multi-line message and an OK button, stacked
 * vertically and centred. The constructor stores the icon and message in fields and then calls
 * initGUI, which reads those fields, so they must be set first. initGUI splits the message at
 * newline characters into one label per line and stacks the pieces in a vertical BoxLayout. It
 * then packs the dialog and fixes its width at 310 pixels. The OK button closes the dialog through
 * CloseDialogAction.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	public class TSAboutDialog : global::javax.swing.JDialog
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void EnsureInitialized()
		{
		}
		
		internal string message;
		
		internal global::javax.swing.ImageIcon icon;
		
		/// <summary>
		/// This method is virtual, so a subclass can replace the layout. It is invoked from the
		/// constructor once icon and message are assigned.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void initGUI()
		{
			global::javax.swing.JLabel iconLabel = new global::javax.swing.JLabel((global::javax.swing.Icon) this.icon);
			iconLabel.setBorder((global::javax.swing.border.Border) new global::javax.swing.border.EmptyBorder(10, 10, 10, 10));
			global::javax.swing.JPanel textPanel = new global::javax.swing.JPanel();
			// Axis value 1 is BoxLayout.Y_AXIS, so the line labels stack top to bottom.
			textPanel.setLayout((global::java.awt.LayoutManager) new global::javax.swing.BoxLayout((global::java.awt.Container) textPanel, 1));
			// start marks the first character of the next unread line. lineEnd is the index of the
			// newline that ends that line, or -1 when no newline remains.
			int start = 0;
			global::java.awt.Font font = new global::java.awt.Font("Dialog", global::java.awt.Font.PLAIN, 11);
			for(;;)
			{
				// For "A\nB", the first pass finds lineEnd 1 and takes "A"; start becomes 2, no
				// newline is found, so "B" is taken and the loop stops. A trailing newline yields
				// a final empty label, and an empty message yields one empty label.
				int lineEnd = global::java.lang.String.instancehelper_indexOf(this.message, "\n", start);
				string line;
				if (lineEnd < 0)
				{
					line = global::java.lang.String.instancehelper_substring(this.message, start);
				}
				else
				{
					line = global::java.lang.String.instancehelper_substring(this.message, start, lineEnd);
				}
				global::javax.swing.JLabel lineLabel = new global::javax.swing.JLabel(line);
				lineLabel.setFont(font);
				lineLabel.setForeground(global::java.awt.Color.black);
				// An alignment of 0.5 centres each line horizontally within the vertical
				// BoxLayout.
				lineLabel.setAlignmentX(0.5f);
				textPanel.add((global::java.awt.Component) lineLabel);
				if (lineEnd < 0)
				{
					break;
				}
				start = lineEnd + 1;
			}
			textPanel.setBorder((global::javax.swing.border.Border) global::javax.swing.BorderFactory.createCompoundBorder(global::javax.swing.BorderFactory.createEtchedBorder(), global::javax.swing.BorderFactory.createEmptyBorder(12, 20, 12, 20)));
			global::javax.swing.JPanel buttonPanel = new global::javax.swing.JPanel();
			global::javax.swing.JButton okButton = new global::javax.swing.JButton("OK");
			okButton.addActionListener((global::java.awt.@event.ActionListener) new global::com.soldetro.util.swing.ui.CloseDialogAction(this));
			buttonPanel.add((global::java.awt.Component) okButton, (object) "Center");
			global::javax.swing.JPanel contentPane = (global::javax.swing.JPanel) this.getContentPane();
			contentPane.setLayout((global::java.awt.LayoutManager) new global::javax.swing.BoxLayout((global::java.awt.Container) contentPane, 1));
			iconLabel.setAlignmentX(0.5f);
			textPanel.setAlignmentX(0.5f);
			buttonPanel.setAlignmentX(0.5f);
			contentPane.add((global::java.awt.Component) iconLabel);
			// Rigid areas of height 6 keep a fixed vertical space between the icon, the text panel
			// and the button row.
			contentPane.add(global::javax.swing.Box.createRigidArea(new global::java.awt.Dimension(0, 6)));
			contentPane.add((global::java.awt.Component) textPanel);
			contentPane.add(global::javax.swing.Box.createRigidArea(new global::java.awt.Dimension(0, 6)));
			contentPane.add((global::java.awt.Component) buttonPanel);
			contentPane.setBorder(global::javax.swing.BorderFactory.createEmptyBorder(12, 12, 12, 12));
			// pack sizes the dialog to its contents first. The later setSize keeps that packed
			// height but forces the width to 310.
			this.pack();
			this.setLocationRelativeTo((global::java.awt.Component) this);
			this.setSize(310, this.getHeight());
			this.setResizable(false);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSAboutDialog(global::java.awt.Frame f, global::javax.swing.ImageIcon ii, string title, string message) : base(f, title, true)
		{
			this.icon = ii;
			this.message = message;
			// Must come after both assignments, because initGUI reads icon and message directly.
			this.initGUI();
		}
		
		/// <summary>
		/// Serialization constructor; it restores base state only and does not call initGUI.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		protected TSAboutDialog(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}

#pragma warning restore 1591
