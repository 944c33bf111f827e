/*
 * Finds and creates the XML helper class for the preferences of a given description file, and
 * supplies the base behaviour such helpers inherit. getXMLHelper reads the file's header for its
 * preference set name, builds a class name from that name and the file's directory, and loads that
 * class by reflection. If loading fails it retries with the header's parent file, and a null or
 * empty path gives a plain base helper. The base readObject always throws a TSPreferenceException,
 * and writePreference writes Boolean, Integer, Long, Double and string values as preference
 * elements and returns false for any other type.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util.preference;
using com.soldetro.util.xml;
using java.lang;
using org.w3c.dom;

namespace com.soldetro.util.preference.xml
{
	public class TSPreferenceXMLHelper : Object
	{
		/// <summary>
		/// Created on the first GetCallerId call and passed to both Class.forName and newInstance.
		/// </summary>
		private static ikvm.@internal.CallerID callerId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSPreferenceXMLHelper getXMLHelper(string str)
		{
			// Ends the chain of parent files: with no path left, the base helper is returned.
			if ((str == null) || String.instancehelper_equals(str, ""))
			{
				return new TSPreferenceXMLHelper();
			}
			TSPreferenceDescriptionHeaderReader headerReader = new TSPreferenceDescriptionHeaderReader(str);
			if (headerReader == null)
			{
				return new TSPreferenceXMLHelper();
			}
			string setName = headerReader.getPreferenceSetName();
			string packageName = "";
			// Only the part up to and including the last slash becomes the package name; a path
			// with no slash leaves it empty.
			int lastSlash = String.instancehelper_lastIndexOf(str, "/");
			if (lastSlash != -1)
			{
				// Drops the leading slash and keeps the trailing one as a dot. For example,
				// "/com/soldetro/graphicaldrawing/grid/preferences.xml" gives
				// "com.soldetro.graphicaldrawing.grid.".
				packageName = TSPreferenceXMLHelper.ReplaceChars(String.instancehelper_substring(str, 1, lastSlash + 1), '/', '.');
			}
			// A set name of grid gives TSGridPreferenceXMLHelper, with only the first letter
			// upper-cased; an empty set name makes substring(0, 1) throw here, outside the try, so
			// that exception reaches the caller.
			string className = new StringBuilder().append("TS").append(String.instancehelper_toUpperCase(String.instancehelper_substring(setName, 0, 1))).append(String.instancehelper_substring(setName, 1)).append("PreferenceXMLHelper").toString();
			string qualifiedName = new StringBuilder().append(packageName).append(className).toString();
			try
			{
				// Each listed helper class name is passed to TSSystem.useReflection before
				// TSSystem.checkReflection is called on the computed name.
				TSSystem.useReflection("com.soldetro.canvas.image.gif.TSGIFImageCanvasPreferenceXMLHelper");
				TSSystem.useReflection("com.soldetro.canvas.image.jpeg.TSJPEGImageCanvasPreferenceXMLHelper");
				TSSystem.useReflection("com.soldetro.canvas.image.pdf.TSPDFImageCanvasPreferenceXMLHelper");
				TSSystem.useReflection("com.soldetro.canvas.image.png.TSPNGImageCanvasPreferenceXMLHelper");
				TSSystem.useReflection("com.soldetro.canvas.image.svg.TSSVGImageCanvasPreferenceXMLHelper");
				TSSystem.useReflection("com.soldetro.canvas.printer.page.TSPagePreferenceXMLHelper");
				TSSystem.useReflection("com.soldetro.canvas.printer.TSPrinterCanvasPreferenceXMLHelper");
				TSSystem.useReflection("com.soldetro.graphicaldrawing.grid.TSGridPreferenceXMLHelper");
				TSSystem.useReflection("com.soldetro.graphicaldrawing.xml.TSEPreferenceXMLHelper");
				TSSystem.useReflection("com.soldetro.util.preference.xml.TSPreferenceXMLHelper");
				TSSystem.useReflection("com.soldetro.canvas.image.gif.TSGIFImageCanvasPreferenceXMLHelper");
				TSSystem.checkReflection(qualifiedName);
				// Loads the computed class and creates it through its no-argument constructor; the
				// result is cast to this base type.
				Class helperClass = Class.forName(qualifiedName, TSPreferenceXMLHelper.GetCallerId());
				TSPreferenceXMLHelper result = (TSPreferenceXMLHelper)helperClass.newInstance(TSPreferenceXMLHelper.GetCallerId());
				return result;
			}
			catch (Exception)
			{
			}
			// Any failure above falls back to the helper for the parent file, recursing until a
			// class loads or the path runs out.
			return TSPreferenceXMLHelper.getXMLHelper(headerReader.getParentFileName());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object readObject(Element e, string str)
		{
			// getElementsByTagName matches attribute elements at any depth below e, not only
			// direct children.
			NodeList elementsByTagName = e.getElementsByTagName("attribute");
			string preferenceName = null;
			for (int i = 0; i < elementsByTagName.getLength(); i++)
			{
				Element element = (Element)elementsByTagName.item(i);
				string attribute = element.getAttribute("name");
				if (String.instancehelper_equals(attribute, "name"))
				{
					preferenceName = attribute;
					break;
				}
			}
			string message;
			// Either way the method ends by throwing; the preference is named only when the loop
			// above found a value.
			if (preferenceName != null)
			{
				message = new StringBuilder().append("Preference ").append(preferenceName).append(" of type ").append(str).append(" cannot be read.").toString();
			}
			else
			{
				message = new StringBuilder().append("Preference of type ").append(str).append(" cannot be read.").toString();
			}
			throw new TSPreferenceException(message);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool writePreference(string str, object obj, Element e)
		{
			int result = 0;
			// Only these five boxed types are written; any other object leaves e unchanged and
			// gives false.
			if (obj is java.lang.Boolean || obj is Integer || obj is java.lang.Long || obj is java.lang.Double || obj is string)
			{
				// An Integer 5, for example, is written as the text 5 under a preference element
				// carrying the name attribute.
				string value = Object.instancehelper_toString(obj);
				Element element = TSXMLUtilities.createElement("preference", e);
				TSXMLUtilities.writeStringAttribute("name", str, element);
				TSXMLUtilities.writeValue(value, element);
				result = 1;
			}
			return result != 0;
		}
		
		/// <summary>
		/// Protected, so outside the class hierarchy instances come from getXMLHelper or
		/// newInstance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal TSPreferenceXMLHelper()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string ReplaceChars(string value, char oldChar, char newChar)
		{
			int oldCode = (int)oldChar;
			int newCode = (int)newChar;
			char[] chars = String.instancehelper_toCharArray(value);
			for (int i = 0; i < chars.Length; i++)
			{
				int current = (int)chars[i];
				if (current == oldCode)
				{
					chars[i] = (char)newCode;
				}
			}
			return String.newhelper(chars);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSPreferenceXMLHelper newInstance()
		{
			// Returns a new helper of this base type whatever the runtime type of the instance it
			// is called on.
			return new TSPreferenceXMLHelper();
		}

		[SpecialName]
		private static ikvm.@internal.CallerID GetCallerId()
		{
			// Created on the first call and reused for every later reflection call.
			if (TSPreferenceXMLHelper.callerId == null)
			{
				TSPreferenceXMLHelper.callerId = new TSPreferenceXMLHelper.CallerIdImpl();
			}
			return TSPreferenceXMLHelper.callerId;
		}
		
		private sealed class CallerIdImpl : ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
