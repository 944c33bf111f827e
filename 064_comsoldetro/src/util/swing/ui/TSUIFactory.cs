/*
 * Static helpers that build Swing widgets whose text is looked up by key through
 * TSMessage.getString. Other helpers measure, per look and feel, how far each kind of widget's
 * drawn edges sit inside its bounds and where its text baseline lies. TSFieldSetPanel turns these
 * measurements into grid insets so mixed widgets line up. The gap, margin and field-height helpers
 * build fresh sample components on each call, so results follow the look and feel current at that
 * moment. main assembles a sample window from these pieces.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.soldetro.util.swing.locale;
using java.awt;
using java.lang;
using javax.swing;

namespace com.soldetro.util.swing.@ui
{
	public class TSUIFactory : global::java.lang.Object
	{
		/// <summary>
		/// Returns the text baseline in pixels from the top of jc, or 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getBaseline(JComponent jc)
		{
			int result = 0;
			// Compares the third character of the java.version property with '6'; for "1.6.0" that
			// character is '6'. Below that, 0 is returned without asking the component.
			if (global::java.lang.String.instancehelper_charAt(global::java.lang.System.getProperty("java.version"), 2) >= '6')
			{
				Container c = (Container)(object)jc;
				// A non-empty panel reports its first child's baseline plus the panel's top inset,
				// recursing through nested panels.
				if ((object)c is JPanel && ((JPanel)c).getComponentCount() > 0)
				{
					JComponent jComponent = (JComponent)((Container)c).getComponent(0);
					Insets insets = ((JPanel)c).getInsets();
					return getBaseline((JComponent)(object)jComponent) + insets.top;
				}
				// Baseline is measured at preferred size; JComponent.getBaseline returns -1 for
				// components that have none.
				result = jc.getBaseline((int)jc.getPreferredSize().getWidth(), (int)jc.getPreferredSize().getHeight());
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getHorizontalGap()
		{
			// At least 7 pixels and never less than the widest invisible left or right margin, so
			// border widths derived by subtracting those margins stay non-negative.
			return global::java.lang.Math.max(7, global::java.lang.Math.max(getMaxVisibleLeft(), getMaxVisibleRight()));
		}

		/// <summary>
		/// The button label is the message looked up for key str.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JButton getButton(string str)
		{
			return new JButton(TSMessage.getString(str));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JCheckBox getCheckBox(string str)
		{
			return new JCheckBox(TSMessage.getString(str));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JLabel getLabel(string str)
		{
			return new JLabel(TSMessage.getString(str));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JPasswordField getPasswordField(int i)
		{
			// The column count sets the width, and the height is forced to the shared field height
			// so fields, combo boxes and buttons in one row match.
			JPasswordField jPasswordField = new JPasswordField(i);
			((JTextField)jPasswordField).setPreferredSize(new Dimension((int)((JTextField)jPasswordField).getPreferredSize().getWidth(), getMaxPreferredHeightForFieldValues()));
			return jPasswordField;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JTextField getTextField(int i)
		{
			JTextField jTextField = new JTextField(i);
			((JTextField)jTextField).setPreferredSize(new Dimension((int)((JTextField)jTextField).getPreferredSize().getWidth(), getMaxPreferredHeightForFieldValues()));
			return jTextField;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void showErrorMessage(global::java.awt.Component c, string messageKey, string titleKey)
		{
			// Shows a modal error dialog whose message and title are both looked up by key.
			JOptionPane.showMessageDialog(c, TSMessage.getString(messageKey), TSMessage.getString(titleKey), JOptionPane.ERROR_MESSAGE);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getIndent()
		{
			// Indent unit in pixels: 21 when the look-and-feel class name contains the Aqua name,
			// 17 otherwise.
			string lookAndFeel = global::java.lang.Object.instancehelper_getClass(UIManager.getLookAndFeel()).getName();
			if (lookAndFeel.Contains("apple.laf.AquaLookAndFeel"))
			{
				return 21;
			}
			return 17;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getMaxBaseline(JComponent jc1, JComponent jc2, JComponent jc3)
		{
			// Null components are skipped; if all three are null or none reports a positive
			// baseline, the result is 0.
			int maxBaseline = 0;
			if (jc1 != null)
			{
				maxBaseline = global::java.lang.Math.max(maxBaseline, getBaseline(jc1));
			}
			if (jc2 != null)
			{
				maxBaseline = global::java.lang.Math.max(maxBaseline, getBaseline(jc2));
			}
			if (jc3 != null)
			{
				maxBaseline = global::java.lang.Math.max(maxBaseline, getBaseline(jc3));
			}
			return maxBaseline;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getMaxVisibleLeft()
		{
			// Largest invisible left margin among a check box, a text field and a combo box, all
			// built anew on each call.
			int maxLeft = 0;
			maxLeft = global::java.lang.Math.max(maxLeft, getVisibleLeft(new JCheckBox("Dummy")));
			maxLeft = global::java.lang.Math.max(maxLeft, getVisibleLeft(new JTextField("Dummy")));
			maxLeft = global::java.lang.Math.max(maxLeft, getVisibleLeft(new JComboBox(new object[1]
			{
				"Dummy"
			})));
			return maxLeft;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getMaxVisibleRight()
		{
			// Right-margin counterpart of getMaxVisibleLeft, measured on the same three kinds of
			// widget.
			int maxRight = 0;
			maxRight = global::java.lang.Math.max(maxRight, getVisibleRight(new JCheckBox("Dummy")));
			maxRight = global::java.lang.Math.max(maxRight, getVisibleRight(new JTextField("Dummy")));
			maxRight = global::java.lang.Math.max(maxRight, getVisibleRight(new JComboBox(new object[1]
			{
				"Dummy"
			})));
			return maxRight;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getMaxVisibleTop()
		{
			// Top-margin counterpart of getMaxVisibleLeft, measured on the same three kinds of
			// widget.
			int maxTop = 0;
			maxTop = global::java.lang.Math.max(maxTop, getVisibleTop(new JCheckBox("Dummy")));
			maxTop = global::java.lang.Math.max(maxTop, getVisibleTop(new JTextField("Dummy")));
			maxTop = global::java.lang.Math.max(maxTop, getVisibleTop(new JComboBox(new object[1]
			{
				"Dummy"
			})));
			return maxTop;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getVerticalGap()
		{
			// Never less than 2 pixels.
			return global::java.lang.Math.max(2, getMaxVisibleTop());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getVisibleLeft(JComponent jc)
		{
			// Returns fixed margins per widget type and look and feel. Under the Windows look and
			// feel only check boxes and radio buttons have an entry, and types with no entry fall
			// through to the panel case below.
			string lookAndFeel = global::java.lang.Object.instancehelper_getClass(UIManager.getLookAndFeel()).getName();
			if (lookAndFeel.Contains("apple.laf.AquaLookAndFeel"))
			{
				if ((object)jc is JCheckBox || (object)jc is JRadioButton)
				{
					return 7;
				}
				if ((object)jc is JTextField || (object)jc is JComboBox)
				{
					return 3;
				}
				if ((object)jc is JLabel)
				{
					return 1;
				}
			}
			else if (global::java.lang.String.instancehelper_equals(global::java.lang.Object.instancehelper_getClass(UIManager.getLookAndFeel()).getName(), "com.sun.java.swing.plaf.windows.WindowsLookAndFeel"))
			{
				if ((object)jc is JCheckBox || (object)jc is JRadioButton)
				{
					return 4;
				}
			}
			else
			{
				if ((object)jc is JCheckBox || (object)jc is JRadioButton)
				{
					return 5;
				}
				if ((object)jc is JTextField || (object)jc is JComboBox)
				{
					return 1;
				}
				if ((object)jc is JLabel)
				{
					return 1;
				}
			}
			// A non-empty panel's left margin is its first child's margin plus the panel's left
			// inset, recursively; every other case gives 0.
			if ((object)jc is JPanel)
			{
				JPanel jPanel = (JPanel)(object)jc;
				if (((Container)jPanel).getComponentCount() > 0)
				{
					JComponent jComponent = (JComponent)((Container)jPanel).getComponent(0);
					Insets insets = ((JPanel)jPanel).getInsets();
					return getVisibleLeft((JComponent)(object)jComponent) + insets.left;
				}
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getVisibleRight(JComponent jc)
		{
			string lookAndFeel = global::java.lang.Object.instancehelper_getClass(UIManager.getLookAndFeel()).getName();
			// Only text fields and combo boxes under Aqua report a right margin before the panel
			// case.
			if (lookAndFeel.Contains("apple.laf.AquaLookAndFeel") && ((object)jc is JTextField || (object)jc is JComboBox))
			{
				return 2;
			}
			if ((object)jc is JPanel)
			{
				JPanel jPanel = (JPanel)(object)jc;
				if (((Container)jPanel).getComponentCount() > 0)
				{
					// Unlike the left and top cases, the last child is measured here, plus the
					// panel's right inset.
					JComponent jComponent = (JComponent)((Container)jPanel).getComponent(((Container)jPanel).getComponentCount() - 1);
					Insets insets = ((JPanel)jPanel).getInsets();
					return getVisibleRight((JComponent)(object)jComponent) + insets.right;
				}
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getVisibleTop(JComponent jc)
		{
			string lookAndFeel = global::java.lang.Object.instancehelper_getClass(UIManager.getLookAndFeel()).getName();
			// Under Aqua only text fields and combo boxes have a top margin; panels recurse
			// through their first child.
			if (lookAndFeel.Contains("apple.laf.AquaLookAndFeel"))
			{
				if ((object)jc is JTextField)
				{
					return 3;
				}
				if ((object)jc is JComboBox)
				{
					return 4;
				}
			}
			if ((object)jc is JPanel)
			{
				JPanel jPanel = (JPanel)(object)jc;
				if (((Container)jPanel).getComponentCount() > 0)
				{
					JComponent jComponent = (JComponent)((Container)jPanel).getComponent(0);
					Insets insets = ((JPanel)jPanel).getInsets();
					return getVisibleTop((JComponent)(object)jComponent) + insets.top;
				}
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getMaxPreferredHeightForFieldValues()
		{
			// Tallest preferred height among a text field, a combo box and a button.
			double height = 0.0;
			height = global::java.lang.Math.max(height, new JTextField("Dummy").getPreferredSize().getHeight());
			height = global::java.lang.Math.max(height, ((JComponent)new JComboBox(new object[1]
			{
				"Dummy"
			})).getPreferredSize().getHeight());
			height = global::java.lang.Math.max(height, ((JComponent)new JButton("Dummy")).getPreferredSize().getHeight());
			// Rounds up to the next even number strictly above. For example, 23 gives 11 + 1 = 12,
			// times 2 = 24, and 24 gives 26.
			height = (double)((int)height / 2 + 1) * 2.0;
			return (int)height;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSUIFactory()
		{
		}

		/// <summary>
		/// The radio button label is the message looked up for key str.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JRadioButton getRadioButton(string str)
		{
			return new JRadioButton(TSMessage.getString(str));
		}

		/// <summary>
		/// Icon-only button; no message lookup.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JButton getButton(ImageIcon ii)
		{
			return new JButton((Icon)ii);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JTextField getTextField(string str)
		{
			// Here str is a message key whose text becomes the field's initial content, so the
			// width follows that text.
			JTextField jTextField = new JTextField(TSMessage.getString(str));
			((JTextField)jTextField).setPreferredSize(new Dimension((int)jTextField.getPreferredSize().getWidth(), getMaxPreferredHeightForFieldValues()));
			return (JTextField)(object)jTextField;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JComboBox getComboBox()
		{
			// Starts empty, with its height forced to the shared field height.
			JComboBox jComboBox = new JComboBox();
			((JComponent)jComboBox).setPreferredSize(new Dimension((int)((JComponent)jComboBox).getPreferredSize().getWidth(), getMaxPreferredHeightForFieldValues()));
			return jComboBox;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.ClassNotFoundException", "javax.swing.UnsupportedLookAndFeelException", "java.lang.IllegalAccessException", "java.lang.InstantiationException" })]
		public static void main(string[] strarr)
		{
			// The look and feel is set before any widget is built, since every margin and gap
			// measurement depends on it.
			UIManager.setLookAndFeel(UIManager.getCrossPlatformLookAndFeelClassName());
			JFrame frame = new JFrame();
			// Three bordered groups go into one group set, each holding a field-set panel that
			// receives its rows.
			TSGroupSetPanel groupSet = new TSGroupSetPanel();
			TSBorderedGroupPanel componentsGroup = new TSBorderedGroupPanel("Components");
			((Container)groupSet).add((Component)(object)componentsGroup);
			// A check box row spans the field columns, then come labeled five-column text fields
			// held at preferred width, the last with a trailing button.
			TSFieldSetPanel componentsFields = new TSFieldSetPanel();
			((Container)componentsGroup).add((Component)(object)componentsFields);
			((TSFieldSetPanel)componentsFields).addSingleRowValue(null, getCheckBox("Detect Components"), null);
			((TSFieldSetPanel)componentsFields).addSingleRowLabeledValue(null, (JComponent)(object)getLabel("Constant Spacing: "), (JComponent)new JTextField(5), false, null);
			((TSFieldSetPanel)componentsFields).addSingleRowLabeledValue(null, (JComponent)(object)getLabel("Proportional Spacing: "), (JComponent)new JTextField(5), false, (JComponent)new JButton("test"));
			TSBorderedGroupPanel disconnectedNodesGroup = new TSBorderedGroupPanel("Disconnected Nodes");
			((Container)groupSet).add((Component)(object)disconnectedNodesGroup);
			// The four-argument calls let these text fields stretch across spare width.
			TSFieldSetPanel disconnectedNodesFields = new TSFieldSetPanel();
			((Container)disconnectedNodesGroup).add((Component)(object)disconnectedNodesFields);
			((TSFieldSetPanel)disconnectedNodesFields).addSingleRowValue(null, getCheckBox("Detect Disconnected Nodes"), null);
			((TSFieldSetPanel)disconnectedNodesFields).addSingleRowLabeledValue(null, (JComponent)(object)getLabel("Constant Spacing: "), (JComponent)new JTextField(5), null);
			((TSFieldSetPanel)disconnectedNodesFields).addSingleRowLabeledValue(null, (JComponent)(object)getLabel("Proportional Spacing: "), (JComponent)new JTextField(5), null);
			TSBorderedGroupPanel marginGroup = new TSBorderedGroupPanel("Margin Spacing");
			((Container)groupSet).add((Component)(object)marginGroup);
			// Four labeled margin rows, each text field held at preferred width.
			TSFieldSetPanel marginFields = new TSFieldSetPanel();
			((Container)marginGroup).add((Component)(object)marginFields);
			((TSFieldSetPanel)marginFields).addSingleRowLabeledValue(null, (JComponent)(object)getLabel("Left: "), (JComponent)new JTextField(5), false, null);
			((TSFieldSetPanel)marginFields).addSingleRowLabeledValue(null, (JComponent)(object)getLabel("Top: "), (JComponent)new JTextField(5), false, null);
			((TSFieldSetPanel)marginFields).addSingleRowLabeledValue(null, (JComponent)(object)getLabel("Right: "), (JComponent)new JTextField(5), false, null);
			((TSFieldSetPanel)marginFields).addSingleRowLabeledValue(null, (JComponent)(object)getLabel("Bottom: "), (JComponent)new JTextField(5), false, null);
			((Container)frame).add((Component)(object)groupSet);
			((Window)frame).pack();
			((Window)frame).setVisible(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void showWarningMessage(global::java.awt.Component c, string messageKey, string titleKey)
		{
			// Warning counterpart of showErrorMessage, with both strings looked up by key.
			JOptionPane.showMessageDialog(c, TSMessage.getString(messageKey), TSMessage.getString(titleKey), JOptionPane.WARNING_MESSAGE);
		}

		public static void center(JDialog jd)
		{
		}
	}
}
