/*
 * Extends the proxy login panel so pressing OK also passes the entered user and password to
 * TSLicenseManager.setProxyAuthentication. When the remember box was ticked, it also writes the
 * whole settings object through TSILicenseManager.saveLocalProxySettings.
 */
using System;

using IKVM.Attributes;

using System.Runtime.CompilerServices;

using javax.swing;
using com.soldetro.util.swing.ui;
using java.lang;
using java.util;
using java.io;
using com.soldetro.licensing;
using java.awt;

namespace com.soldetro.util.swing.proxy
{
	[Serializable]
	[EnclosingMethod("com.soldetro.util.swing.proxy.TSProxyLoginDialog", "initGUI", "()V")]
	internal class RememberingProxyLoginPanel : TSProxyLoginPanel
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal TSProxyLoginDialog dialog;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnsureClassInitialized3()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RememberingProxyLoginPanel(TSProxyLoginDialog paramDialog, Properties paramProperties)
			: base(paramProperties)
		{
			dialog = paramDialog;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ok()
		{
			// Runs first so that proxySettings already holds the typed values and the remember
			// flag read below.
			base.ok();
			string str1 = proxySettings.getProperty("proxyUser");
			string str2 = proxySettings.getProperty("proxyPassword");
			TSLicenseManager.setProxyAuthentication(str1, str2);
			if ("true".Equals(proxySettings.getProperty("rememberUserAndPassword")))
			{
				// An IOException from the save is caught and dropped, and the authentication set
				// above stays in place.
				try
				{
					TSILicenseManager.saveLocalProxySettings(proxySettings);
				}
				catch (IOException)
				{
				}
			}
		}
	}
}
