/*
 * Reports fixed product identity strings and the licensed tier through static methods. The version
 * methods cut prefixes from the build string 9.2.0.0264. Only getTierString reads state, by asking
 * TSILicenseManager about each tier feature.
 */
using System;
using System.Runtime.Serialization;
using com.soldetro.licensing;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;

namespace com.soldetro.service.layout
{
	[Serializable]
	public class SynoFenProduct : TSProduct
	{
		private const long serialVersionUID = 1L;

		private const string SYNOFEN = "SoldeTro Layout";

		private const string SDK_PARTNER_EDITION = ".NET";

		private const string FIRST_TIER_STR = "First";

		private const string SECOND_TIER_STR = "Second";

		private const string THIRD_TIER_STR = "Third";

		public const string RELEASE_STRING = "General";

		public const string AVAILABILITY_STRING = "Public";

		private const string BUILD_STRING = "9.2.0.0264";

		public const string CERTIFICATION_STRING = "Certified";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenProduct()
		{
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getVersionString()
		{
			string text = "9.2.0.0264";
			string text2 = text;
			// Keeps the text before the second dot. The first dot is at index 1, the search
			// resumes at index 2 and finds the second dot at 3, and substring(0, 3) gives 9.2.
			// With fewer than two dots the index is -1 and substring throws.
			int num = java.lang.String.instancehelper_indexOf(text2, ".");
			string text3 = text;
			int fromIndex = num + 1;
			int num2 = java.lang.String.instancehelper_indexOf(text3, ".", fromIndex);
			return java.lang.String.instancehelper_substring(text, 0, num2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string getMinorVersionString()
		{
			string text = "9.2.0.0264";
			string text2 = text;
			// Goes one dot further: the dots are at indexes 1, 3 and 5, so substring(0, 5) gives
			// 9.2.0.
			int num = java.lang.String.instancehelper_indexOf(text2, ".");
			string text3 = text;
			int num2 = num + 1;
			int num3 = java.lang.String.instancehelper_indexOf(text3, ".", num2);
			string text4 = text;
			int fromIndex = num3 + 1;
			int num4 = java.lang.String.instancehelper_indexOf(text4, ".", fromIndex);
			return java.lang.String.instancehelper_substring(text, 0, num4);
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string getBuildString()
		{
			return "9.2.0.0264";
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string getProductName()
		{
			return "SoldeTro Layout";
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string getProductEdition()
		{
			return ".NET";
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getTierString()
		{
			// Each check can overwrite the result, so the last licensed tier in check order wins:
			// with First and Third licensed, the answer is Third. Unknown remains only when no
			// tier check passes.
			string text = "Unknown";
			if (TSILicenseManager.checkLicense(TSInternalFeatures.FIRST_TIER))
			{
				text = "First";
			}
			if (TSILicenseManager.checkLicense(TSInternalFeatures.SECOND_TIER))
			{
				text = "Second";
			}
			if (TSILicenseManager.checkLicense(TSInternalFeatures.THIRD_TIER))
			{
				text = "Third";
			}
			return text;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string getTrackString()
		{
			return "Unknown";
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string getReleaseString()
		{
			// Returns the literal General Release, not the value of RELEASE_STRING;
			// getAvailabilityString does the same with its own longer text.
			return "General Release";
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string getAvailabilityString()
		{
			return "Public Availability";
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string getCertificationString()
		{
			return "Certified";
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		// TSProduct uses default serialization and has no (info, context) constructor.
		protected SynoFenProduct(SerializationInfo serializationInfo, StreamingContext streamingContext) : base()
		{
		}
	}
}
