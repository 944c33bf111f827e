/*
 * Collects components of a given class from a component tree and assigns keyboard mnemonics to
 * buttons and labels. getAll walks a container recursively, including a frame's menu bar when it
 * lies outside the frame's tree and every window owned by a window. It returns matches with
 * descendants before their parent. applyMnemonic gathers buttons, then labels, and gives each one
 * the first character of its text not already claimed in the static usedMnemonics map. That map is
 * shared by all callers and cleared at the start of each call.
 */
#pragma warning disable 1591

namespace com.soldetro.util.swing.ui
{
	[global::IKVM.Attributes.SourceFileAttribute((string) null)]
	public class TSUIUtils : object
	{
		internal static global::java.util.Map usedMnemonics;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void EnsureInitialized()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::java.util.List getAll(global::java.awt.Container container, global::java.lang.Class type)
		{
			global::java.util.Vector result = new global::java.util.Vector();
			if (container != null)
			{
				if (container is global::javax.swing.JFrame)
				{
					global::javax.swing.JFrame frame = (global::javax.swing.JFrame) container;
					// The menu bar is searched separately only when it is not already a descendant
					// of the frame. Otherwise the child walk below reaches it, and its items would
					// be collected twice.
					if (frame.getJMenuBar() != null && !global::javax.swing.SwingUtilities.isDescendingFrom(frame.getJMenuBar(), frame))
					{
						result.addAll(global::com.soldetro.util.swing.ui.TSUIUtils.getAll((global::java.awt.Container) frame.getJMenuBar(), type));
					}
				}
				if (container is global::java.awt.Window)
				{
					global::java.awt.Window window = (global::java.awt.Window) container;
					// Owned windows such as dialogs are searched recursively, so a call on a frame
					// also returns matches from the windows it owns.
					for (int i = 0; i < window.getOwnedWindows().Length; i++)
					{
						global::java.awt.Window ownedWindow = window.getOwnedWindows()[i];
						result.addAll(global::com.soldetro.util.swing.ui.TSUIUtils.getAll((global::java.awt.Container) ownedWindow, type));
					}
				}
				// Children of combo boxes and scroll bars are not searched, so their internal
				// buttons are not returned. The combo box or scroll bar itself can still match.
				if (!global::com.soldetro.util.swing.ui.TSUIUtils.IsComboOrScrollBar(container))
				{
					for (int j = 0; j < container.getComponentCount(); j++)
					{
						global::java.awt.Component component = container.getComponent(j);
						// Only children that are Containers are visited, so a plain AWT component
						// that is not a Container is never tested against type.
						if (component is global::java.awt.Container)
						{
							result.addAll(global::com.soldetro.util.swing.ui.TSUIUtils.getAll((global::java.awt.Container) component, type));
						}
					}
				}
				// The container is added after its descendants, so results come in post-order.
				if (type.isInstance(container))
				{
					result.add(container);
				}
			}
			return (global::java.util.List) result;
		}
		
		internal static bool IsComboOrScrollBar(global::java.awt.Container container)
		{
			return (container is global::javax.swing.JComboBox || container is global::javax.swing.JScrollBar) ? true : false;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static char PickMnemonic(string text)
		{
			// The starting value of 63 is returned when text is null or empty, or when none of its
			// characters is still free.
			int mnemonic = 63;
			if (text != null)
			{
				for (int i = 0; i < global::java.lang.String.instancehelper_length(text); i++)
				{
					int ch = (int) global::java.lang.String.instancehelper_charAt(text, i);
					if (ch != 32)
					{
						// Keys are lower-cased single characters, so upper and lower case count as
						// one mnemonic. For "Save" then "Search": "Save" claims s, and "Search"
						// finds s taken and takes e.
						string key = global::java.lang.String.instancehelper_toLowerCase(new global::java.lang.StringBuilder().append("").append((char) ch).toString());
						string owner = (string) global::com.soldetro.util.swing.ui.TSUIUtils.usedMnemonics.get(key);
						if (owner == null)
						{
							global::com.soldetro.util.swing.ui.TSUIUtils.usedMnemonics.put(key, text);
							// The character is returned in its original case; only the map key is
							// lower-cased.
							mnemonic = ch;
							break;
						}
					}
				}
			}
			return (char) mnemonic;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSUIUtils()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void applyMnemonic(global::java.awt.Container container)
		{
			string osName = global::java.lang.System.getProperty("os.name");
			// When os.name starts with "Mac", the method returns without assigning anything.
			if (global::java.lang.String.instancehelper_startsWith(osName, "Mac"))
			{
				return;
			}
			// Clearing first means each call assigns letters from scratch for this container only.
			// Letters given out by earlier calls are forgotten, so separate containers may reuse
			// them.
			global::com.soldetro.util.swing.ui.TSUIUtils.usedMnemonics.clear();
			global::java.util.Vector components = new global::java.util.Vector();
			// Buttons, meaning any AbstractButton subclass, are collected before labels, so
			// buttons get first pick of the letters.
			components.addAll(global::com.soldetro.util.swing.ui.TSUIUtils.getAll(container, global::ikvm.@internal.ClassLiteral<global::javax.swing.AbstractButton>.Value));
			components.addAll(global::com.soldetro.util.swing.ui.TSUIUtils.getAll(container, global::ikvm.@internal.ClassLiteral<global::javax.swing.JLabel>.Value));
			global::java.util.Iterator iterator = ((global::java.util.List) components).iterator();
			while (iterator.hasNext())
			{
				object item = iterator.next();
				if (item is global::javax.swing.AbstractButton)
				{
					global::javax.swing.AbstractButton abstractButton = (global::javax.swing.AbstractButton) item;
					int mnemonic = (int) global::com.soldetro.util.swing.ui.TSUIUtils.PickMnemonic(abstractButton.getText());
					abstractButton.setMnemonic((char) mnemonic);
				}
				else if (item is global::javax.swing.JLabel)
				{
					global::javax.swing.JLabel jLabel = (global::javax.swing.JLabel) item;
					// Only labels attached to a component through labelFor get a displayed
					// mnemonic. Other labels use up no letter.
					if (jLabel.getLabelFor() != null)
					{
						int mnemonic = (int) global::com.soldetro.util.swing.ui.TSUIUtils.PickMnemonic(jLabel.getText());
						jLabel.setDisplayedMnemonic((char) mnemonic);
					}
				}
			}
		}
		
		static TSUIUtils()
		{
			// The map is created once at class initialisation and reused by every call.
			global::com.soldetro.util.swing.ui.TSUIUtils.usedMnemonics = (global::java.util.Map) new global::java.util.HashMap();
		}
	}
}

#pragma warning restore 1591
