/*
 * Registry of feature identifiers. Each public static field holds one TSFeatureID, and the static
 * constructor creates all of them before any of them can be read from outside. Most IDs wrap a
 * string identical to the field name. Equality on TSStringID compares only that string, so an ID
 * made elsewhere from the same text equals the registry field. The Modifiers attributes present
 * the fields to Java as public static final; in C# they are ordinary static fields that only the
 * static constructor writes.
 */
using System;
using com.soldetro.licensing;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace com.soldetro.util
{
	public class TSInternalFeatures : java.lang.Object
	{
		/// <summary>
		/// BASE wraps the text "BASE"; like most fields here, toString returns the field's own
		/// name.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID BASE;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID DRILL_DOWN;
		
		/// <summary>
		/// DEPLOYMENT and DEVELOPMENT wrap distinct strings, so neither equals the other.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID DEPLOYMENT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID DEVELOPMENT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID ANALYSIS;
		
		/// <summary>
		/// BATCH_TRACK and INTERACTIVE_TRACK hold their field names and are created together in the
		/// static constructor.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID BATCH_TRACK;
		
		/// <summary>
		/// Every *_LAYOUT field wraps its own name, so compareTo sorts the layout IDs by that text,
		/// e.g. CIRCULAR_LAYOUT before TREE_LAYOUT.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID CIRCULAR_LAYOUT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID CONSTRAINED_LAYOUT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID EDGE_ROUTING_LAYOUT;
		
		/// <summary>
		/// The EDIT_* IDs are the last group built by the static constructor; each value is the
		/// field name, e.g. EDIT_ADD.toString() returns EDIT_ADD.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID EDIT_ADD;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID EDIT_COPY;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID EDIT_CUT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID EDIT_DELETE;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID EDIT_DUPLICATE;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID EDIT_MOVE;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID EDIT_PASTE;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID EDIT_RECONNECT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID EDIT_RENAME;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID EDIT_RESIZE;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID EDIT_TRANSFER;
		
		/// <summary>
		/// The three tier IDs hold their field names, so they differ by value and compare in the
		/// order FIRST, SECOND, THIRD.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID FIRST_TIER;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID FOLDING;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID GLOBAL_LAYOUT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID HIDING;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID HIERARCHICAL_LAYOUT;
		
		/// <summary>
		/// Client and server image export are separate IDs with different text, so a check for one
		/// is not met by the other.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID IMAGE_EXPORT_CLIENT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID IMAGE_EXPORT_SERVER;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID INCREMENTAL_LAYOUT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID INTERACTIVE_TRACK;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID INTERACTIVE_ZOOM_TOOL;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID LABEL_LAYOUT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID LINK_NAVIGATOR_TOOL;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID MARQUEE_ZOOM_TOOL;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID MULTI_PAGE_PRINT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID NESTING;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID ORTHOGONAL_LAYOUT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID OVERVIEW_WINDOW;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID PAN_TOOL;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID PRINT_PREVIEW;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID PROPERTY_INSPECTOR;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID SECOND_TIER;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID SELECT_TOOL;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID SINGLE_PAGE_PRINT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID SYMMETRIC_LAYOUT;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID THIRD_TIER;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID TREE_LAYOUT;
		
		/// <summary>
		/// Unlike the fields above, the *_BASE product IDs from here down wrap strings that are not
		/// their field names, so toString does not return the field name.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID TSAJ_BASE;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID TSAN_BASE;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID TSLJ_BASE;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID TSLN_BASE;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID TSP_BASE;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID TSVJSP_BASE;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID TSVJ_BASE;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static TSFeatureID TSVN_BASE;
		
		/// <summary>
		/// Holds no instance state; callers use only the static members.
		/// </summary>
		public TSInternalFeatures()
		{
		}
		
		/// <summary>
		/// Has an empty body, so a call does nothing except make the static constructor run first,
		/// which creates every ID.
		/// </summary>
		public static void Placeholder()
		{
		}
		
		/// <summary>
		/// A const is compiled into the code that reads it, so reading it does not trigger the
		/// static constructor.
		/// </summary>
		public const bool TS_LICENSE_OK = true;
		
		/// <summary>
		/// Runs once, before the first access to a static field or method of the class. Each line
		/// creates a fresh TSFeatureID, so two fields are distinct objects even when their values
		/// are equal.
		/// </summary>
		static TSInternalFeatures()
		{
			// This first block builds the general and product base IDs; the product ones carry
			// suffixed strings rather than their field names.
			TSP_BASE = new TSFeatureID("TSPJ_BASE_9.2");
			DEVELOPMENT = new TSFeatureID("DEVELOPMENT");
			DEPLOYMENT = new TSFeatureID("DEPLOYMENT");
			BASE = new TSFeatureID("BASE");
			TSAN_BASE = new TSFeatureID("TSAN_BASE_9.2");
			TSLN_BASE = new TSFeatureID("TSLN_BASE_9.2");
			TSVN_BASE = new TSFeatureID("TSVN_BASE_9.2");
			TSAJ_BASE = new TSFeatureID("TSAN_BASE_9.2");
			TSLJ_BASE = new TSFeatureID("TSLN_BASE_9.2");
			TSVJ_BASE = new TSFeatureID("TSVN_BASE_9.2");
			// Tier and tracking IDs; each wraps its field name.
			FIRST_TIER = new TSFeatureID("FIRST_TIER");
			SECOND_TIER = new TSFeatureID("SECOND_TIER");
			THIRD_TIER = new TSFeatureID("THIRD_TIER");
			BATCH_TRACK = new TSFeatureID("BATCH_TRACK");
			INTERACTIVE_TRACK = new TSFeatureID("INTERACTIVE_TRACK");
			ANALYSIS = new TSFeatureID("ANALYSIS");
			// Layout IDs, with the print, drill-down and nesting-related IDs that follow; each
			// wraps its field name.
			CIRCULAR_LAYOUT = new TSFeatureID("CIRCULAR_LAYOUT");
			HIERARCHICAL_LAYOUT = new TSFeatureID("HIERARCHICAL_LAYOUT");
			ORTHOGONAL_LAYOUT = new TSFeatureID("ORTHOGONAL_LAYOUT");
			SYMMETRIC_LAYOUT = new TSFeatureID("SYMMETRIC_LAYOUT");
			TREE_LAYOUT = new TSFeatureID("TREE_LAYOUT");
			EDGE_ROUTING_LAYOUT = new TSFeatureID("EDGE_ROUTING_LAYOUT");
			GLOBAL_LAYOUT = new TSFeatureID("GLOBAL_LAYOUT");
			LABEL_LAYOUT = new TSFeatureID("LABEL_LAYOUT");
			SINGLE_PAGE_PRINT = new TSFeatureID("SINGLE_PAGE_PRINT");
			INCREMENTAL_LAYOUT = new TSFeatureID("INCREMENTAL_LAYOUT");
			DRILL_DOWN = new TSFeatureID("DRILL_DOWN");
			MULTI_PAGE_PRINT = new TSFeatureID("MULTI_PAGE_PRINT");
			CONSTRAINED_LAYOUT = new TSFeatureID("CONSTRAINED_LAYOUT");
			NESTING = new TSFeatureID("NESTING");
			HIDING = new TSFeatureID("HIDING");
			FOLDING = new TSFeatureID("FOLDING");
			TSVJSP_BASE = new TSFeatureID("TSVJSP_BASE_9.2");
			// Tool, window and export IDs; each wraps its field name.
			SELECT_TOOL = new TSFeatureID("SELECT_TOOL");
			PAN_TOOL = new TSFeatureID("PAN_TOOL");
			MARQUEE_ZOOM_TOOL = new TSFeatureID("MARQUEE_ZOOM_TOOL");
			PRINT_PREVIEW = new TSFeatureID("PRINT_PREVIEW");
			IMAGE_EXPORT_CLIENT = new TSFeatureID("IMAGE_EXPORT_CLIENT");
			INTERACTIVE_ZOOM_TOOL = new TSFeatureID("INTERACTIVE_ZOOM_TOOL");
			LINK_NAVIGATOR_TOOL = new TSFeatureID("LINK_NAVIGATOR_TOOL");
			OVERVIEW_WINDOW = new TSFeatureID("OVERVIEW_WINDOW");
			PROPERTY_INSPECTOR = new TSFeatureID("PROPERTY_INSPECTOR");
			IMAGE_EXPORT_SERVER = new TSFeatureID("IMAGE_EXPORT_SERVER");
			// Editing-operation IDs, one per operation; each wraps its field name.
			EDIT_ADD = new TSFeatureID("EDIT_ADD");
			EDIT_DELETE = new TSFeatureID("EDIT_DELETE");
			EDIT_MOVE = new TSFeatureID("EDIT_MOVE");
			EDIT_RESIZE = new TSFeatureID("EDIT_RESIZE");
			EDIT_RENAME = new TSFeatureID("EDIT_RENAME");
			EDIT_CUT = new TSFeatureID("EDIT_CUT");
			EDIT_COPY = new TSFeatureID("EDIT_COPY");
			EDIT_PASTE = new TSFeatureID("EDIT_PASTE");
			EDIT_DUPLICATE = new TSFeatureID("EDIT_DUPLICATE");
			EDIT_TRANSFER = new TSFeatureID("EDIT_TRANSFER");
			EDIT_RECONNECT = new TSFeatureID("EDIT_RECONNECT");
		}
	}
}
