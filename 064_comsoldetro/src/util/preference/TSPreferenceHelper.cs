/*
 * Serves preference descriptions keyed by the path of a description file. getHelper caches one
 * TSPreferenceHelper per path in the static helpers map, and each instance answers getDescription
 * through the description reader built in its constructor. The two throw methods turn a missing or
 * mistyped preference into a TSPreferenceException whose message quotes the preference name. Two
 * static tables list the known description files: getPrefixToFileMapping maps a short prefix to a
 * path and builds its table on the first call, while getDescriptionFiles returns a fresh list of
 * the same sixteen paths on every call.
 */
using System.Runtime.CompilerServices;
using com.soldetro.common;
using com.soldetro.util.option;
using com.soldetro.util.xml;
using java.lang;
using java.util;

namespace com.soldetro.util.preference
{
	public class TSPreferenceHelper : TSOptionHelper
	{
		/// <summary>
		/// Reader for the description file whose path was given to the constructor; getDescription
		/// queries it on every call.
		/// </summary>
		internal TSPreferenceDescriptionReader descriptionReader;

		
		/// <summary>
		/// Starts as null in the static constructor and is filled on the first
		/// getPrefixToFileMapping call, then reused.
		/// </summary>
		private static Map prefixToFileMapping;

		
		/// <summary>
		/// Cache of helpers keyed by the path string passed to getHelper, and also the object
		/// locked while a new helper is stored.
		/// </summary>
		private static Map helpers;

		
		/// <summary>
		/// The body is empty, so calling this only makes the runtime run the static constructor if
		/// it has not run yet.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnsureInitialized()
		{
		}
		
		/// <summary>
		/// Private, so instances are created only through getHelper; the path goes unchanged to
		/// TSPreferenceDescriptionReader.getReader.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSPreferenceHelper(string path)
		{
			descriptionReader = TSPreferenceDescriptionReader.getReader(path);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSBaseOptionHelper getHelper(string str)
		{
			// The cache is checked first without taking the lock, and a hit returns the stored
			// helper.
			TSBaseOptionHelper helper = (TSBaseOptionHelper)helpers.get(str);
            if (helper != null) {
				return helper;
            } else {
                // On a miss, a helper is created for this path, stored under the same key and
                // returned.
                lock (helpers) {
					helpers.put(str, helper = new TSPreferenceHelper(str));
					return helper;
				}
            }
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSOptionItemDescription getDescription(string str)
		{
			// Returns whatever item the reader's preference description holds for this name.
			return descriptionReader.getPreferenceDescription().getItem(str);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void throwNotSpecifiedException(string str)
		{
			// For the name x the message reads: Preference "x" not specified.
			TSPreferenceException exception = new TSPreferenceException(new StringBuilder().append("Preference \"").append(str).append("\" not specified").toString());
			throw exception;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void throwWrongTypeException(string str)
		{
			string message = new StringBuilder().append("Preference \"").append(str).append("\" has a wrong type").toString();
			throw new TSPreferenceException(message);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Map getPrefixToFileMapping()
		{
			if (prefixToFileMapping == null)
			{
				// An initial capacity of 20 holds the sixteen entries put below.
				Map map = new SerializableHashtable(20);
				map.put("editingCommand", "/com/soldetro/interactive/command/editing/preferences.xml");
				map.put("grid", "/com/soldetro/graphicaldrawing/grid/preferences.xml");
				map.put("interactive", "/com/soldetro/interactive/preferences.xml");
				map.put("rendering", "/com/soldetro/canvas/rendering/preferences.xml");
				map.put("JPEGImageCanvas", "/com/soldetro/canvas/image/jpeg/preferences.xml");
				map.put("PDFImageCanvas", "/com/soldetro/canvas/image/pdf/preferences.xml");
				map.put("PNGImageCanvas", "/com/soldetro/canvas/image/png/preferences.xml");
				map.put("SVGImageCanvas", "/com/soldetro/canvas/image/svg/preferences.xml");
				map.put("page", "/com/soldetro/canvas/printer/page/preferences.xml");
				map.put("printerCanvas", "/com/soldetro/canvas/printer/preferences.xml");
				map.put("baseSwingCanvas", "/com/soldetro/canvas/swing/preferences.xml");
				map.put("swingCanvas", "/com/soldetro/interactive/swing/preferences.xml");
				map.put("tool", "/com/soldetro/interactive/swing/tool/preferences.xml");
				map.put("viewingTool", "/com/soldetro/interactive/swing/viewing/tool/preferences.xml");
				map.put("editingTool", "/com/soldetro/interactive/swing/editing/tool/preferences.xml");
				map.put("animation", "/com/soldetro/interactive/animation/preferences.xml");
				prefixToFileMapping = map;
			}
			return prefixToFileMapping;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List getDescriptionFiles()
		{
			// A new list is built on each call, so changes a caller makes to it never reach later
			// callers.
			ObjectLinkedList list = new ObjectLinkedList();
			list.add("/com/soldetro/interactive/command/editing/preferences.xml");
			list.add("/com/soldetro/graphicaldrawing/grid/preferences.xml");
			list.add("/com/soldetro/interactive/preferences.xml");
			list.add("/com/soldetro/canvas/rendering/preferences.xml");
			list.add("/com/soldetro/canvas/image/jpeg/preferences.xml");
			list.add("/com/soldetro/canvas/image/pdf/preferences.xml");
			list.add("/com/soldetro/canvas/image/png/preferences.xml");
			list.add("/com/soldetro/canvas/image/svg/preferences.xml");
			list.add("/com/soldetro/canvas/printer/page/preferences.xml");
			list.add("/com/soldetro/canvas/printer/preferences.xml");
			list.add("/com/soldetro/canvas/swing/preferences.xml");
			list.add("/com/soldetro/interactive/swing/preferences.xml");
			list.add("/com/soldetro/interactive/swing/tool/preferences.xml");
			list.add("/com/soldetro/interactive/swing/viewing/tool/preferences.xml");
			list.add("/com/soldetro/interactive/swing/editing/tool/preferences.xml");
			list.add("/com/soldetro/interactive/animation/preferences.xml");
			return list;
		}

		/// <summary>
		/// Runs before any static member is used, so helpers exists before the first getHelper
		/// call.
		/// </summary>
		static TSPreferenceHelper()
		{
			prefixToFileMapping = null;
			helpers = new TSHashMap();
		}
	}
}
