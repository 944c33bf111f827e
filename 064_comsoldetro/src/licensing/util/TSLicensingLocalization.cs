/*
 * Holds process-wide localization settings in two static fields: the current Locale and a resource
 * bundle path prefix. They are read and written through plain accessors. The static constructor
 * starts them at en_US and at the licensing util package name ending in a dot.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using java.util;


namespace com.soldetro.licensing.util
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class TSLicensingLocalization : global::java.lang.Object
	{
		internal static global::java.util.Locale CurrentLocale;

		internal static string BundlePath;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicensingLocalization()
		{
		}

		public static global::java.util.Locale getLocale()
		{
			return CurrentLocale;
		}

		public static void setLocale(global::java.util.Locale l)
		{
			// Replaces the value seen by every later caller in the process; the argument is not
			// checked.
			CurrentLocale = l;
		}

		public static string getBundlePath()
		{
			return BundlePath;
		}

		public static void setBundlePath(string str)
		{
			BundlePath = str;
		}

		static TSLicensingLocalization()
		{
			CurrentLocale = new global::java.util.Locale("en", "US");
			BundlePath = "com.soldetro.licensing.util.";
		}
	}
}
