/*
 * Shows licensing errors to the user in Swing message dialogs. Dialog titles come from localized
 * resource strings looked up by the two key constants. The one-argument form shows the caller's
 * text under a general title. The two-argument form first puts the failing feature's name into the
 * title template.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.licensing.util;
using java.awt;
using javax.swing;


namespace com.soldetro.licensing.client
{
	[global::IKVM.Attributes.SourceFile(null)]
	[global::IKVM.Attributes.Implements(new string[] { "com.soldetro.licensing.client.TSLicensingErrorHandler" })]
	public class TSDefaultLicensingErrorHandler : global::java.lang.Object, global::com.soldetro.licensing.client.TSLicensingErrorHandler
	{
		public const string LICENSING_ERROR = "TSDefaultLicensingErrorHandler_LICENSING_ERROR";

		public const string FEATURE_ERROR = "TSDefaultLicensingErrorHandler_FEATURE_ERROR";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSDefaultLicensingErrorHandler()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void licensingErrorOccurred(string str)
		{
			string systemLicensingStringSafely = global::com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSDefaultLicensingErrorHandler_LICENSING_ERROR");
			// A null parent gives the dialog no owner frame, and message type 0 is
			// JOptionPane.ERROR_MESSAGE; the call blocks until the user closes the dialog.
			global::javax.swing.JOptionPane.showMessageDialog(null, str, systemLicensingStringSafely, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void licensingErrorOccurred(string str1, string str2)
		{
			string text = global::com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSDefaultLicensingErrorHandler_FEATURE_ERROR");
			// The placeholder token and str1, the feature name, go to TSLicensingUtils.replace to
			// build the title, while str2 becomes the dialog body.
			text = global::com.soldetro.licensing.util.TSLicensingUtils.replace(text, "%TargetFeatureNamePlaceHolder%", str1);
			global::javax.swing.JOptionPane.showMessageDialog(null, str2, text, 0);
		}
	}
}
