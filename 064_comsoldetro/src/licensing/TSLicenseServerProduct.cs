/*
 * Reports fixed product identification text, all taken from a few string constants. It can return
 * the full build string and two shortened forms cut at the second and third dot. It also returns
 * the product name and edition, and the shared NONE text for tier and track.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;


namespace com.soldetro.licensing
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class TSLicenseServerProduct : global::java.lang.Object
	{
		private const string VersionText = "1.1.2.0000";

		private const string ProductTitle = "Contoso Licensing";

		private const string EditionText = "[Unknown Edition]";

		public const string NONE = "Unknown";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicenseServerProduct()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static string getVersionString()
		{
			string text = VersionText;
			int num = global::java.lang.String.instancehelper_indexOf(text, ".");
			int num2 = global::java.lang.String.instancehelper_indexOf(text, ".", num + 1);
			// Cuts before the second dot. For "1.1.2.0000" the dots sit at 1 and 3, so the result
			// is "1.1". VersionText needs at least two dots; otherwise the second indexOf returns
			// -1 and substring fails.
			return global::java.lang.String.instancehelper_substring(text, 0, num2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static string getMinorVersionString()
		{
			string text = VersionText;
			int num = global::java.lang.String.instancehelper_indexOf(text, ".");
			int num2 = global::java.lang.String.instancehelper_indexOf(text, ".", num + 1);
			int num3 = global::java.lang.String.instancehelper_indexOf(text, ".", num2 + 1);
			// Same approach one dot further: the third dot is at index 5, giving "1.1.2". Here
			// VersionText must contain at least three dots.
			return global::java.lang.String.instancehelper_substring(text, 0, num3);
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static string getBuildString()
		{
			// Returns the unshortened constant, so "1.1.2.0000" comes back as is.
			return VersionText;
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static string getTierString()
		{
			// Tier and track have no value of their own; both report the NONE text.
			return NONE;
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static string getTrackString()
		{
			return NONE;
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static string getProductName()
		{
			return ProductTitle;
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static string getProductEdition()
		{
			return EditionText;
		}
	}
}
