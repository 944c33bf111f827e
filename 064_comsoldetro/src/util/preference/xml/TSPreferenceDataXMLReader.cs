/*
 * Reads a "preferences" XML element into a TSPreferenceData object, with one "preference" child
 * per option. processDOMElement turns each child's name into a qualified "prefix:item" name, and
 * readPreferenceValue converts the "value" attribute into the type given by that item's
 * description. Descriptions are found by mapping the name's prefix to a description file. Each
 * file's TSOptionItemDescriptionManager is cached in a static map, and the short-name table is
 * also static, so both are shared by every reader instance. setObjectToRead or setPreferenceData
 * must supply the target object before processDOMElement runs, because values are stored through
 * getPreferenceData().
 */
using System;
namespace com.soldetro.util.preference.xml
{
	[global::System.Serializable]
	public class TSPreferenceDataXMLReader : com.soldetro.util.xml.TSTopLevelXMLReader
	{
		/// <summary>
		/// Target that parsed values are written into; it stays null until setPreferenceData or
		/// setObjectToRead assigns it.
		/// </summary>
		internal TSPreferenceData PreferenceData;
		
		/// <summary>
		/// Short preference names without a prefix; getShortNameMapping maps each one to its
		/// qualified "prefix:item" name.
		/// </summary>
		internal const string UndoStackSize = "undoStackSize";
		
		internal const string TooltipsEnabled = "tooltipsEnabled";
		
		internal const string MinimumZoomLevel = "minimumZoomLevel";
		
		internal const string MaximumZoomLevel = "maximumZoomLevel";
		
		internal const string DisableScrollRangeGrowing = "disableScrollRangeGrowing";
		
		internal const string AutoHideScrollbars = "autoHideScrollbars";
		
		internal const string InPlaceEditing = "inPlaceEditing";
		
		internal const string PartialSelection = "partialSelection";
		
		internal const string HitTolerance = "hitTolerance";
		
		internal const string HitToleranceThreshold = "hitToleranceThreshold";
		
		internal const string DrawInvisibleOnDragging = "drawInvisibleOnDragging";
		
		internal const string OpaqueMovement = "opaqueMovement";
		
		internal const string InteractiveZoomSensitivity = "interactiveZoomSensitivity";
		
		internal const string ReconnectEdgeSensitivity = "reconnectEdgeSensitivity";
		
		internal const string PanningSensitivity = "panningSensitivity";
		
		internal const string EdgeNavigationTripDuration = "edgeNavigationTripDuration";
		
		internal const string EdgeNavigationBlinkDuration = "edgeNavigationBlinkDuration";
		
		internal const string EdgeNavigationFrameCount = "edgeNavigationFrameCount";
		
		internal const string EdgeNavigationBlinkCount = "edgeNavigationBlinkCount";
		
		internal const string CompressMetaEdges = "compressMetaEdges";
		
		internal const string GeometricAdjustment = "geometricAdjustment";
		
		internal const string PreventResizeInversion = "preventResizeInversion";
		
		private const long SerialVersionUid = 3565645157616272693L;
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void  initTagName()
		{
			// Same root tag the writer uses, so a file written by TSPreferenceDataXMLWriter can be
			// read back here.
			setTagName("preferences");
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool  isShortName(string name)
		{
			// A name counts as short when it has no colon, e.g. "hitTolerance";
			// "interactive:hitTolerance" is already qualified.
			return global::java.lang.String.instancehelper_indexOf(name, ":") < 0;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private object  readPreferenceValue(org.w3c.dom.Element element)
		{
			// The name is resolved here as well as in processDOMElement, because the item
			// description and the inversion check both need the qualified name.
			string name = com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("name", element);
			bool shortName = isShortName(name);
			if (shortName)
			{
				// A short name missing from the mapping becomes null, so the method returns null
				// and the caller stores nothing.
				name = toQualifiedName(name);
			}
			object value = null;
			if (name != null)
			{
				// Returns null when no description is registered for the name, which also makes
				// the result null.
				com.soldetro.util.option.TSConstrainedOptionItemDescription description = getItemDescription(name);
				if ((System.Object) description != null)
				{
					string text = element.getAttribute("value");
					TSOrderedHashtable enums = description.getEnumsTable();
					string type = description.getType();
					// Enumerated items accept either an enum label, looked up in the description's
					// table, or a plain integer. Text that is neither gives null, so the
					// preference is skipped without an error.
					if ((System.Object) enums != null)
					{
						try
						{
							value = enums.get(text);
							if (value == null)
							{
								value = new global::java.lang.Integer(text);
							}
						}
						catch (global::java.lang.NumberFormatException)
						{
							value = null;
						}
					}
					else if (global::java.lang.String.instancehelper_equals(type, "Boolean"))
					{
						value = global::java.lang.Boolean.valueOf(text);
						// Only the short form is inverted. "preventResizeInversion" with value
						// "true" maps to "editingTool:resizeInversionAllowed" and is stored as
						// false, while the qualified name with "true" is stored as true.
						if (shortName && isInvertedPreference(name))
						{
							value = TSSystem.valueOf(!((global::java.lang.Boolean) value).booleanValue());
						}
					}
					else if (global::java.lang.String.instancehelper_equals(type, "Integer"))
					{
						try
						{
							value = new global::java.lang.Integer(text);
						}
						catch (global::java.lang.NumberFormatException)
						{
							try
							{
								// Fallback for decimal text: "2.6" fails the integer parse, then
								// rounds to 3.
								double number = global::java.lang.Double.parseDouble(text);
								value = new global::java.lang.Integer((int) global::java.lang.Math.round(number));
							}
							catch (global::java.lang.NumberFormatException)
							{
								string message = new global::java.lang.StringBuilder().append("Preference ").append(name).append(" cannot be read.").toString();
								// Raised only when the text is neither an integer nor a decimal
								// number.
								throw new TSPreferenceException(message);
							}
						}
					}
					else if (global::java.lang.String.instancehelper_equals(type, "Double"))
					{
						// Malformed text throws NumberFormatException here; processDOMElement
						// catches it as a RuntimeException and logs it.
						value = new global::java.lang.Double(text);
					}
					else if (global::java.lang.String.instancehelper_equals(type, "String"))
					{
						value = text;
					}
					else if (text != null && global::java.lang.String.instancehelper_equals(text, "none"))
					{
						// "none" is the marker the writer emits for a null default, so it reads
						// back as no value and the option is left unset.
						value = null;
					}
					else
					{
						// Any other type is parsed by the XML helper registered for the item's
						// description file.
						TSPreferenceXMLHelper helper = TSPreferenceXMLHelper.getXMLHelper(getDescriptionFile(name));
						value = helper.readObject(element, type);
					}
				}
			}
			return value;
		}
		
		private static global::java.util.Map shortNameMapping = null;
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::java.util.Map  getShortNameMapping()
		{
			// The table is built on the first call and then reused by every instance.
			if ((System.Object) shortNameMapping == null)
			{
				global::java.util.Map mapping = new com.soldetro.common.SerializableHashtable(24);
				mapping.put(HitTolerance, "interactive:hitTolerance");
				mapping.put(HitToleranceThreshold, "interactive:hitToleranceThreshold");
				mapping.put("undoStackSize", "interactive:undoLimit");
				mapping.put(AutoHideScrollbars, "baseSwingCanvas:autoHideScrollBars");
				mapping.put(DisableScrollRangeGrowing, "baseSwingCanvas:disableScrollRangeGrowing");
				mapping.put("tooltipsEnabled", "swingCanvas:tooltipsEnabled");
				mapping.put(MaximumZoomLevel, "baseSwingCanvas:maximumZoomLevel");
				mapping.put("minimumZoomLevel", "baseSwingCanvas:minimumZoomLevel");
				mapping.put(GeometricAdjustment, "editingCommand:applyGeometricAdjustment");
				mapping.put(CompressMetaEdges, "editingCommand:compressMetaEdges");
				mapping.put(InPlaceEditing, "tool:nestedGraphInteractionEnabled");
				mapping.put(EdgeNavigationBlinkDuration, "viewingTool:linkNavigationBlinkDuration");
				mapping.put(EdgeNavigationBlinkCount, "viewingTool:linkNavigationBlinkCount");
				mapping.put(EdgeNavigationFrameCount, "viewingTool:linkNavigationFrameInterval");
				mapping.put(EdgeNavigationTripDuration, "viewingTool:linkNavigationSpeed");
				mapping.put(InteractiveZoomSensitivity, "viewingTool:interactiveZoomSensitivity");
				mapping.put(PanningSensitivity, "viewingTool:panningSensitivity");
				mapping.put(PartialSelection, "viewingTool:partialSelection");
				mapping.put(DrawInvisibleOnDragging, "editingTool:drawInvisibleObjectsOnDragging");
				mapping.put(OpaqueMovement, "rendering:opaqueMovement");
				// The short name states the opposite of the qualified option, which is why
				// isInvertedPreference flips its boolean.
				mapping.put(PreventResizeInversion, "editingTool:resizeInversionAllowed");
				mapping.put(ReconnectEdgeSensitivity, "editingTool:reconnectEdgeSensitivity");
				shortNameMapping = mapping;
			}
			return shortNameMapping;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool  isInvertedPreference(string name)
		{
			return global::java.lang.String.instancehelper_equals(name, "editingTool:resizeInversionAllowed");
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private com.soldetro.util.option.TSConstrainedOptionItemDescription  getItemDescription(string name)
		{
			string file = getDescriptionFile(name);
			com.soldetro.util.option.TSOptionItemDescriptionManager manager = getDescriptionManager(file);
			return (com.soldetro.util.option.TSConstrainedOptionItemDescription) manager.getItem(name);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string  getDescriptionFile(string name)
		{
			// Takes the text before the first colon as the prefix, e.g.
			// "viewingTool:panningSensitivity" gives "viewingTool", then looks up that prefix's
			// description file.
			string prefix = global::java.lang.String.instancehelper_substring(name, 0, global::java.lang.String.instancehelper_indexOf(name, ":"));
			return (string) TSPreferenceHelper.getPrefixToFileMapping().get(prefix);
		}
		
		private static global::java.util.Map descriptionManagers = null;
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private com.soldetro.util.option.TSOptionItemDescriptionManager  getDescriptionManager(string file)
		{
			// Cache keyed by description file, so each file's descriptions are read once and
			// reused by later lookups and instances.
			if ((System.Object) descriptionManagers == null)
			{
				descriptionManagers = new com.soldetro.common.SerializableHashtable();
			}
			global::java.util.Map managers = descriptionManagers;
			com.soldetro.util.option.TSOptionItemDescriptionManager manager = (com.soldetro.util.option.TSOptionItemDescriptionManager) managers.get(file);
			if ((System.Object) manager == null)
			{
				// First use of a file loads its descriptions and stores them for later calls.
				manager = TSPreferenceDescriptionReader.getReader(file).getPreferenceDescription();
				managers.put(file, manager);
			}
			return manager;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string  toQualifiedName(string name)
		{
			return (string) getShortNameMapping().get(name);
		}
		
		public virtual TSPreferenceData getPreferenceData()
		{
			return PreferenceData;
		}
		
		public virtual void  setPreferenceData(TSPreferenceData tspd)
		{
			PreferenceData = tspd;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSPreferenceDataXMLReader() : base()
		{
			// Every constructor sets the tag name after the base constructor has run.
			initTagName();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSPreferenceDataXMLReader(global::java.io.Reader r) : base(r)
		{
			initTagName();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSPreferenceDataXMLReader(string str) : base(str)
		{
			initTagName();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSPreferenceDataXMLReader(global::java.io.File f) : base(f)
		{
			initTagName();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSPreferenceDataXMLReader(global::java.net.URL url) : base(url)
		{
			initTagName();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void  setObjectToRead(object obj)
		{
			// Objects of other types are ignored, leaving the current target unchanged.
			if (obj is TSPreferenceData)
			{
				setPreferenceData((TSPreferenceData) obj);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws("com.soldetro.util.xml.TSObjectNotFoundException")]
		public override void  processDOMElement(org.w3c.dom.Element e)
		{
			// Only direct "preference" children are processed; other children are ignored.
			global::java.util.Iterator iterator = com.soldetro.util.xml.TSXMLUtilities.getChildrenByName("preference", e).iterator();
			while (iterator.hasNext())
			{
				org.w3c.dom.Element element = (org.w3c.dom.Element) iterator.next();
				string name = com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("name", element);
				string qualifiedName = name;
				// The qualified name is the key under which the value is stored, so short and
				// qualified spellings of one option end up in the same slot.
				if (isShortName(qualifiedName))
				{
					qualifiedName = toQualifiedName(qualifiedName);
				}
				try
				{
					object value = readPreferenceValue(element);
					// A null result (unknown name, unreadable enum, or "none") leaves any existing
					// value untouched.
					if (value != null)
					{
						getPreferenceData().setOption((object) null, qualifiedName, value);
					}
				}
				catch (global::java.lang.RuntimeException ex)
				{
					// A failure in one preference is logged at level 2 and the loop goes on with
					// the next element, so one bad entry does not stop the rest from loading.
					TSSystem.println(new global::java.lang.StringBuilder().append("Preference ").append(name).append(" could not be read.").toString(), 2);
					TSSystem.printException(ex, 2);
				}
			}
		}
	}
}
