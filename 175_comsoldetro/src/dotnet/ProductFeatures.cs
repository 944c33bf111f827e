/*
 * Exposes two internal licensing feature identifiers as public static fields.
 */
using com.soldetro.licensing;
using com.soldetro.util;

namespace com.soldetro.dotnet
{
	public class ProductFeatures : TSFeatures
	{
		public static readonly TSFeatureID BaseFeature;

		public static readonly TSFeatureID DrillDownFeature;

		public ProductFeatures()
		{
		}

		/// <summary>
		/// The static constructor runs once, before either field is first read.
		/// </summary>
		static ProductFeatures()
		{
			BaseFeature = TSInternalFeatures.TSAJ_BASE;
			DrillDownFeature = TSInternalFeatures.DRILL_DOWN;
		}
	}
}
