/*
 * Exposes three feature identifiers, DEVELOPMENT, DEPLOYMENT and BASE, as public read-only fields
 * copied from TSInternalFeatures when the class is initialised; the constructor and all() do
 * nothing.
 */
using System;
using System.Runtime.CompilerServices;
namespace com.soldetro.util
{
	using TSFeatureID = com.soldetro.licensing.TSFeatureID;
	public class TSFeatures : System.Object
	{
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSFeatures()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void all()
		{
		}
		public static readonly TSFeatureID DEVELOPMENT;
		public static readonly TSFeatureID DEPLOYMENT;
		public static readonly TSFeatureID BASE;
		static TSFeatures()
		{
			DEVELOPMENT = TSInternalFeatures.DEVELOPMENT;
			DEPLOYMENT = TSInternalFeatures.DEPLOYMENT;
			BASE = TSInternalFeatures.BASE;
		}
	}
}
