/*
 * Static Swing helpers for the application: choosing a look and feel by operating system, setting
 * a few UIManager defaults, and attaching the application icons to frames and dialogs. Icons are
 * loaded from class resources. On runtimes reported as version 6 or later, the list of icon sizes
 * is passed through a reflective setIconImages call, with the single 32x32 icon as the fallback.
 * The reflective calls share one lazily created caller identity.
 */
using System;
using ImageIO = javax.imageio.ImageIO;
using UIManager = javax.swing.UIManager;
namespace com.soldetro.util.swing
{
	
	public class TSSoldeTroApplications : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerId;
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::java.awt.Image  loadImage(string path)
		{
			// Returns null instead of throwing when the resource is missing or unreadable.
			// ImageIO.read rejects a null stream with IllegalArgumentException, and that is caught
			// too.
			global::java.awt.image.BufferedImage image = null;
			try
			{
				image = ImageIO.read(global::ikvm.@internal.ClassLiteral<TSSoldeTroApplications>.Value.getResourceAsStream(path));
			}
			catch (global::java.io.IOException)
			{
			}
			catch (global::java.lang.IllegalArgumentException)
			{
			}
			return image;
		}
		
		private static bool isJava6OrLater()
		{
			// Before version 9 the string has the form "1.x..."; later ones start with the major number.
			string version = global::java.lang.System.getProperty("java.version");
			// For example, "1.5.0" fails because its third character is '5'.
			return !global::java.lang.String.instancehelper_startsWith(version, "1.") || (global::java.lang.String.instancehelper_length(version) > 2 && global::java.lang.String.instancehelper_charAt(version, 2) >= '6');
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void  setLookAndFeel(global::java.awt.Component c, bool b)
		{
			string osName = global::java.lang.System.getProperty("os.name");
			// The system look and feel is the default, and it is kept as is on Windows.
			string lookAndFeel = UIManager.getSystemLookAndFeelClassName();
			if (global::java.lang.String.instancehelper_startsWith(osName, "Windows"))
			{
			}
			else if (global::java.lang.String.instancehelper_startsWith(osName, "Mac"))
			{
				if (b)
				{
					// When the flag is set on a Mac, the cross-platform look and feel replaces the
					// native one.
					lookAndFeel = UIManager.getCrossPlatformLookAndFeelClassName();
				}
				else if (!(c is global::java.applet.Applet))
				{
					// With the native Mac look and feel, menus go to the screen menu bar, except
					// when the component is an applet.
					global::java.lang.System.setProperty("apple.laf.useScreenMenuBar", "true");
				}
			}
			else
			{
				// Every platform other than Windows and Mac uses the cross-platform look and feel.
				lookAndFeel = UIManager.getCrossPlatformLookAndFeelClassName();
			}

			try
			{
				// Any failure while installing the look and feel, or afterwards, is swallowed, so
				// the call never throws to its caller.
				UIManager.setLookAndFeel(lookAndFeel);
				setUIManagerDefaults();
				if ((global::System.Object) c != null)
				{
					// Refreshes an existing component tree so that it picks up the new look and
					// feel; a null component skips this step.
					global::javax.swing.SwingUtilities.updateComponentTreeUI(c);
				}
			}
			catch (global::java.lang.Exception)
			{
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void  setUIManagerDefaults()
		{
			UIManager.put((object) "Button.showMnemonics", (object) global::java.lang.Boolean.TRUE);
			UIManager.put((object) "Tree.font", (object) new global::java.awt.Font("Dialog", global::java.awt.Font.PLAIN, 12));
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSSoldeTroApplications() : base()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void setLookAndFeel(global::java.awt.Component c)
		{
			setLookAndFeel(c, false);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void  setIcon(global::javax.swing.JFrame jf)
		{
			global::java.util.LinkedList icons = new global::java.util.LinkedList();
			// The 32x32 image goes first because it is the single icon used whenever the list
			// cannot be applied.
			icons.add(loadImage("images/appicon.32x32.gif"));
			// Checks "java.version" for version 6 or later, e.g. "1.6.0" or "11.0.2".
			if (isJava6OrLater())
			{
				icons.add(loadImage("images/appicon.16x16.gif"));
				icons.add(loadImage("images/appicon.128x128.gif"));
				try
				{
					// setIconImages is looked up by reflection and takes the whole list; if the
					// lookup or the call fails, the frame falls back to the first image.
					global::java.lang.reflect.Method method = global::java.lang.Object.instancehelper_getClass((global::java.lang.Object) jf).getMethod("setIconImages", new global::java.lang.Class[]{global::ikvm.@internal.ClassLiteral<global::java.util.List>.Value}, getCallerId());
					method.invoke((object) jf, new object[]{icons}, getCallerId());
				}
				catch (global::java.lang.Exception)
				{
					jf.setIconImage((global::java.awt.Image) icons.get(0));
				}
			}
			else
			{
				jf.setIconImage((global::java.awt.Image) icons.get(0));
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void  setIcon(global::javax.swing.JDialog jd)
		{
			// On older runtimes the dialog is left without a custom icon.
			if (isJava6OrLater())
			{
				global::java.util.LinkedList icons = new global::java.util.LinkedList();
				icons.add(loadImage("images/appicon.32x32.gif"));
				icons.add(loadImage("images/appicon.16x16.gif"));
				icons.add(loadImage("images/appicon.128x128.gif"));
				try
				{
					global::java.lang.reflect.Method method = global::java.lang.Object.instancehelper_getClass((global::java.lang.Object) jd).getMethod("setIconImages", new global::java.lang.Class[]{global::ikvm.@internal.ClassLiteral<global::java.util.List>.Value}, getCallerId());
					method.invoke((object) jd, new object[]{icons}, getCallerId());
				}
				catch (global::java.lang.Exception)
				{
					((global::java.awt.Window) jd).setIconImage((global::java.awt.Image) icons.get(0));
				}
			}
		}
		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID getCallerId()
		{
			// Created on first use and then reused by every reflective call in this class.
			if ((global::System.Object) callerId == null)
			{
				callerId = new TSSoldeTroApplications.CallerIdentity();
			}
			return callerId;
		}
		
		private sealed class CallerIdentity : global::ikvm.@internal.CallerID
		{
			internal CallerIdentity()
			{
			}
		}
	}
}
