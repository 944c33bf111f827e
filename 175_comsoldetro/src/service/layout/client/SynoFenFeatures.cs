/*
 * Gathers the licensing feature identifiers for the layout service client in one class, so callers
 * can name a feature without going through TSInternalFeatures. Each public static field is filled
 * once, when the type is first used, from the matching field of TSInternalFeatures. The class adds
 * no behaviour of its own to TSFeatures. It only re-exposes those identifiers: layout styles,
 * layout operations, printing, nesting, hiding, folding and the three tiers.
 */
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace com.soldetro.service.layout.client
{
	/// <summary>
	/// Holds no instance state. Every member that carries data is static and belongs to the type
	/// rather than to the object built by the public constructor.
	/// </summary>
	[SourceFile(null)]
	public class SynoFenFeatures : com.soldetro.util.TSFeatures
	{
		/// <summary>
		/// Runs once, before any field below is first read. So every field already holds the
		/// identifier taken from TSInternalFeatures on first access, and none is ever seen unset by
		/// outside code. Any new feature field has to be assigned here too, or it stays null.
		/// </summary>
		static SynoFenFeatures() {
			FIRST_TIER = com.soldetro.util.TSInternalFeatures.FIRST_TIER;
			SECOND_TIER = com.soldetro.util.TSInternalFeatures.SECOND_TIER;
			THIRD_TIER = com.soldetro.util.TSInternalFeatures.THIRD_TIER;
			// The one field whose source has a different name: LAYOUT_BASE takes the value of
			// TSInternalFeatures.TSLJ_BASE. Keep this pairing if either side is renamed.
			LAYOUT_BASE = com.soldetro.util.TSInternalFeatures.TSLJ_BASE;
			CIRCULAR_LAYOUT = com.soldetro.util.TSInternalFeatures.CIRCULAR_LAYOUT;
			HIERARCHICAL_LAYOUT = com.soldetro.util.TSInternalFeatures.HIERARCHICAL_LAYOUT;
			ORTHOGONAL_LAYOUT = com.soldetro.util.TSInternalFeatures.ORTHOGONAL_LAYOUT;
			SYMMETRIC_LAYOUT = com.soldetro.util.TSInternalFeatures.SYMMETRIC_LAYOUT;
			EDGE_ROUTING_LAYOUT = com.soldetro.util.TSInternalFeatures.EDGE_ROUTING_LAYOUT;
			GLOBAL_LAYOUT = com.soldetro.util.TSInternalFeatures.GLOBAL_LAYOUT;
			LABEL_LAYOUT = com.soldetro.util.TSInternalFeatures.LABEL_LAYOUT;
			SINGLE_PAGE_PRINT = com.soldetro.util.TSInternalFeatures.SINGLE_PAGE_PRINT;
			INCREMENTAL_LAYOUT = com.soldetro.util.TSInternalFeatures.INCREMENTAL_LAYOUT;
			DRILL_DOWN = com.soldetro.util.TSInternalFeatures.DRILL_DOWN;
			MULTI_PAGE_PRINT = com.soldetro.util.TSInternalFeatures.MULTI_PAGE_PRINT;
			CONSTRAINED_LAYOUT = com.soldetro.util.TSInternalFeatures.CONSTRAINED_LAYOUT;
			NESTING = com.soldetro.util.TSInternalFeatures.NESTING;
			HIDING = com.soldetro.util.TSInternalFeatures.HIDING;
			FOLDING = com.soldetro.util.TSInternalFeatures.FOLDING;
		}

		/// <summary>
		/// Every feature field carries the Modifiers attribute as public, static and final, and
		/// this class assigns them only in the static constructor. Code that needs an identifier
		/// should read these fields and not write them.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID CIRCULAR_LAYOUT;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID CONSTRAINED_LAYOUT;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID DRILL_DOWN;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID EDGE_ROUTING_LAYOUT;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID FIRST_TIER;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID FOLDING;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID GLOBAL_LAYOUT;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID HIDING;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID HIERARCHICAL_LAYOUT;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID INCREMENTAL_LAYOUT;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID LABEL_LAYOUT;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID LAYOUT_BASE;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID MULTI_PAGE_PRINT;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID NESTING;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID ORTHOGONAL_LAYOUT;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID SECOND_TIER;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID SINGLE_PAGE_PRINT;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID SYMMETRIC_LAYOUT;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.soldetro.licensing.TSFeatureID THIRD_TIER;

		/// <summary>
		/// Builds an instance only through the base constructor. No field is touched, because all
		/// of them are static and were already set when the type was initialised.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SynoFenFeatures() : base() {
		}
	}
}
