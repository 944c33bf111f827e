/*
 * Holds the layout configuration as one lazily created shared instance, with its settings split
 * into nested groups for pages, object filters, links, general options, labels, debug output and
 * four layout styles. On first access the instance reads the user XML file under the application
 * path. If that file is missing, it reads a factory XML file, and if that is missing too, it keeps
 * the field initializer defaults. Saving writes each group into a new XmlDocument, where every
 * value becomes an option element with a name and a value attribute. Loading gathers every option
 * element in the file into one flat name-to-value table and lets each group pick out its own keys.
 * Per-style values such as link routing and node-size proportion are reached through the integer
 * layoutType, where 0 to 3 select the symmetric, circular, hierarchical and orthogonal groups.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Drawing;

using DxAPI;
using ElterixAPI;

namespace SynoFen
{
	public partial class LayoutManagerConfig
	{
		/// <summary>
		/// Public settings groups. The code here assigns them only in the constructor, and Copy and
		/// the LoadSettings methods change their contents in place, so references to a group held
		/// elsewhere keep seeing the current values.
		/// </summary>
		public DebugSettings		debugSettings;
		public ObjectFilters		objectFilters;
		public LinkSettings			linkSettings;
		public GeneralSettings		generalSettings;
		public PageSettings			pageSettings;
		public LabelingSettings		labelingSettings;
		public SymmetricSettings	symmetricSettings;
		public CircularSettings		circularSettings;
		public HierarchicalSettings hierarchicalSettings;
		public OrthogonalSettings	orthogonalSettings;

		/// <summary>
		/// Bit flags of the enabled services, starting with only Layout. Here the Labeling bit is
		/// the only one toggled by name, through performLabelingDuringLayout, and the only one
		/// persisted to the XML file.
		/// </summary>
		private Service				m_activeServices = Service.Layout;
		/// <summary>
		/// Index of the selected layout style used by the per-style switches. No load path and no
		/// GetElements method touches it, so a freshly created instance starts at 0 whatever the
		/// file holds, and only Copy or the setter change it.
		/// </summary>
		private int 				m_LayoutType;
		/// <summary>
		/// The bounds flag and the bounds rectangle are neither saved nor loaded, and Copy does not
		/// transfer them. They keep whatever was last assigned through their internal properties,
		/// starting as false and an empty rectangle at the origin.
		/// </summary>
		private bool				m_bConstrainLayoutToBounds;
		private Rectangle			m_rcLayoutBounds = new Rectangle(0, 0, 0, 0);

		/// <summary>
		/// Creates every settings group with its field initializer defaults. A new instance built
		/// this way is what LoadFactoryDefaults copies from when no factory file exists.
		/// </summary>
		public LayoutManagerConfig()
		{
			this.pageSettings		= new PageSettings();
			this.objectFilters		= new ObjectFilters();
			this.linkSettings		= new LinkSettings();
			this.generalSettings		= new GeneralSettings();
			this.symmetricSettings		= new SymmetricSettings();
			this.circularSettings		= new CircularSettings();
			this.hierarchicalSettings	= new HierarchicalSettings();
			this.orthogonalSettings		= new OrthogonalSettings();
			this.debugSettings		= new DebugSettings();
			this.labelingSettings		= new LabelingSettings();
		}

		/// <summary>
		/// Backing store for Instance. It stays null until Instance is first read, and Save tests
		/// it directly so that saving never forces a load.
		/// </summary>
		private static LayoutManagerConfig s_layoutConfig;

		/// <summary>
		/// Folder of the user layout file: the application path with the relative folder resource
		/// appended. When the application path is null it is an empty string, so Init and
		/// SaveSettingsToXMLFile then use the bare file name, resolved against the working
		/// directory.
		/// </summary>
		private string		xmlFilePath
		{
			get
			{
				string pathName = DxAPI.Application.ActiveApplication.AppPath;
				if( pathName == null )
					return "";

				// Plain concatenation inserts no separator, so any separator needed between the
				// application path, the folder and the file name must already be part of those
				// strings.
				pathName += Properties.Resources.ELTERIX_LAYOUT_RELATIVE_FOLDER;
				return pathName;
			}
		}

		/// <summary>
		/// Full path of the factory defaults file, built like xmlFilePath plus the factory file
		/// name resource but without the null test. C# treats a null operand of string
		/// concatenation as empty, so a null application path yields just the relative folder and
		/// file name.
		/// </summary>
		private string		factoryFileName
		{
			get
			{
				string pathName = DxAPI.Application.ActiveApplication.AppPath + Properties.Resources.ELTERIX_LAYOUT_RELATIVE_FOLDER;
				return pathName + Properties.Resources.ELTERIX_FACTORY_LAYOUT_FILE;
			}
		}

		/// <summary>
		/// Lazily creates the shared configuration on first read and returns the same object on
		/// every later read.
		/// </summary>
		public static LayoutManagerConfig Instance
		{
			get
			{
				if( s_layoutConfig == null )
				{
					s_layoutConfig = new LayoutManagerConfig();
					// The field is set before Init runs, so reading Instance here returns the new
					// object rather than creating another. If Init throws, for example on
					// malformed XML, the field keeps the partly loaded object and later reads
					// return it without loading again.
					Instance.Init();
				}
				return s_layoutConfig;
			}
		}

		/// <summary>
		/// Prefers the user file at xmlFilePath plus xmlFileName and loads factory defaults only
		/// when that file does not exist. A file that exists but cannot be parsed makes
		/// LoadSettingsFromFile throw instead of falling back.
		/// </summary>
		protected void	Init()
		{
			if( System.IO.File.Exists( this.xmlFilePath + this.xmlFileName ) )
			{
				this.LoadSettingsFromFile( this.xmlFilePath + this.xmlFileName );
				return;
			}
			LoadFactoryDefaults();
		}

		/// <summary>
		/// Resets to factory values: reads the factory XML file when it exists, otherwise copies
		/// from a new instance. Loading a file overwrites only the keys it contains, so on an
		/// instance that is already configured, any setting the factory file does not list keeps
		/// its current value rather than its initializer default.
		/// </summary>
		public void LoadFactoryDefaults()
		{
			string fileName = this.factoryFileName;
			if( System.IO.File.Exists( fileName ) == true )
			{
				LoadSettingsFromFile( fileName );
				return;
			}
			// A fresh object carries only initializer defaults. Copying from it resets the
			// services, layoutType and every group, while the bounds flag and rectangle are left
			// as they were.
			LayoutManagerConfig factoryDefLayoutConfig = new LayoutManagerConfig();
			Copy( factoryDefLayoutConfig );
		}

		/// <summary>
		/// Transfers state from other. Each group copies values into this instance's existing group
		/// objects, so afterwards the two instances share no group object and later changes to one
		/// do not reach the other.
		/// </summary>
		public void		Copy(LayoutManagerConfig other)
		{
			this.activeServices				= other.activeServices;

			this.circularSettings.Copy(other.circularSettings);
			this.debugSettings.Copy(other.debugSettings);
			this.generalSettings.Copy(other.generalSettings);
			this.hierarchicalSettings.Copy(other.hierarchicalSettings);
			this.layoutType					= other.layoutType;
			this.linkSettings.Copy(other.linkSettings);
			this.objectFilters.Copy(other.objectFilters);
			this.orthogonalSettings.Copy(other.orthogonalSettings);
			this.pageSettings.Copy(other.pageSettings);
			this.symmetricSettings.Copy( other.symmetricSettings );
			this.labelingSettings.Copy( other.labelingSettings );
		}

		/// <summary>
		/// Name of the user layout file, taken from resources. Init and SaveSettingsToXMLFile both
		/// append it to xmlFilePath, so reading and writing use the same path.
		/// </summary>
		public string		xmlFileName
		{
			get
			{
				return Properties.Resources.ELTERIX_LAYOUT_FILE;
			}
		}

		/// <summary>
		/// Selects which per-style value routeLinks, spreadLinks and nodeSizeProportionalX and Y
		/// read or write. The setter accepts any integer; for values outside 0 to 3 those getters
		/// fall back to the symmetric settings, while the link setters ignore the assignment.
		/// </summary>
		public int		layoutType
		{
			get
			{
				return this.m_LayoutType;
			}
			set
			{
				this.m_LayoutType = value;
			}
		}

		/// <summary>
		/// Raw flag set. Assigning it replaces all bits at once, whereas the helper methods below
		/// change only the bits they are given.
		/// </summary>
		internal Service activeServices
        {
			get 
			{
				return this.m_activeServices;
			}
			set
			{
				m_activeServices = value;
			}
		}

		/// <summary>
		/// Presents the Labeling bit as a bool. The top-level LoadSettings and GetElements read and
		/// write it under the all-prefixed labeling key.
		/// </summary>
		public bool performLabelingDuringLayout
		{
			get
			{
				return isActiveService( Service.Labeling );
			}
			set
			{
				// Setting true ORs the bit in and setting false masks it out, so the other service
				// bits, including Layout, stay as they were.
				if( value )
					addActiveService( Service.Labeling );
				else
					removeActiveService( Service.Labeling );
			}
		}

		/// <summary>
		/// True when any bit of value is set in activeServices. For a combined mask such as Layout
		/// or Labeling it returns true if either bit is set, not only when both are.
		/// </summary>
		internal bool isActiveService( Service value )
		{
			if( ( this.activeServices & value ) != 0 )
				return true;
			return false;
		}

		/// <summary>
		/// Tests exact equality of the whole set. With activeServices at Layout plus Labeling,
		/// isOnlyService of Layout returns false even though Layout is active.
		/// </summary>
		internal bool isOnlyService( Service value )
		{
			if( this.activeServices == value )
				return true;
			return false;
		}

		/// <summary>
		/// Bitwise OR, so adding a bit that is already present leaves the set unchanged.
		/// </summary>
		internal void addActiveService( Service value )
		{
			this.activeServices = this.activeServices | value;
		}

		/// <summary>
		/// Clears the bits of value with AND NOT. Removing a bit that is not set leaves the set
		/// unchanged, and bits outside value are kept.
		/// </summary>
		internal void removeActiveService( Service value )
		{
			this.activeServices = this.activeServices & ( ~value );
		}

		internal bool constrainLayoutToBounds
		{
			get
			{
				return this.m_bConstrainLayoutToBounds;
			}
			set
			{
				this.m_bConstrainLayoutToBounds = value;
			}
		}

		internal Rectangle	rcLayoutBounds
		{
	        get
			{
				return this.m_rcLayoutBounds;
			}
			set
			{
				this.m_rcLayoutBounds = value;
			}
		}

		/// <summary>
		/// Routing style for the current layoutType, stored per style in linkSettings. With
		/// layoutType 2 the getter returns routeLinksHierarchical, 2 by default, and the setter
		/// changes only that style's value.
		/// </summary>
		public int		routeLinks
		{	
			get
			{
				return linkSettings.GetRoutingStyle(layoutType);
			}
			set
			{
				linkSettings.SetRoutingStyle(layoutType, value);
			}
		}

		/// <summary>
		/// Uses the same per-style dispatch as routeLinks, for the spread flag. With layoutType 7
		/// the getter returns spreadLinksSymmetric but the setter changes nothing, so a set
		/// followed by a get can return different values.
		/// </summary>
		public bool		spreadLinks
		{	
			get
			{
				return linkSettings.GetSpreadLinks(layoutType);
			}
			set
			{
				linkSettings.SetSpreadLinks(layoutType, value);
			}
		}

		/// <summary>
		/// Read-only proportion for the current style. Symmetric and circular keep a single value
		/// that serves both axes, hierarchical and orthogonal keep separate X and Y values, and any
		/// other layoutType reads the symmetric value.
		/// </summary>
		public double		nodeSizeProportionalX
		{
			get
			{
				switch(layoutType)
				{
				case 0:
					return symmetricSettings.nodeSizeProportional;
				case 1:
					return circularSettings.nodeSizeProportional;
				case 2:
					return hierarchicalSettings.nodeSizeProportionalX;
				case 3:
					return orthogonalSettings.nodeSizeProportionalX;
				default:
					return symmetricSettings.nodeSizeProportional;
				}
			}
		}

		/// <summary>
		/// Counterpart of nodeSizeProportionalX for the Y axis. For layoutType 0 or 1, and for any
		/// type outside 0 to 3, it returns the same number as the X property.
		/// </summary>
		public double		nodeSizeProportionalY
		{
			get
			{
				switch(layoutType)
				{
				case 0:
					return symmetricSettings.nodeSizeProportional;
				case 1:
					return circularSettings.nodeSizeProportional;
				case 2:
					return hierarchicalSettings.nodeSizeProportionalY;
				case 3:
					return orthogonalSettings.nodeSizeProportionalY;
				default:
					return symmetricSettings.nodeSizeProportional;
				}
			}
		}

		/// <summary>
		/// Static, so it converts any index passed in rather than this instance's layoutType. The
		/// four known indices map onto 1 through 4 in a different order, and every other input maps
		/// to 0, so a result of 0 marks an index outside 0 to 3.
		/// </summary>
		public static int	ToSynoFenType(int layoutType)
		{
			switch(layoutType)
			{
			case 0:
				return 3;
			case 1:
				return 4;
			case 2:
				return 1;
			case 3:
				return 2;
			default:
				return 0;
			}
		}

		/// <summary>
		/// Page fitting modes held by PageSettings. They are saved by member name through ToString
		/// and read back with Enum.Parse, so renaming a member makes files holding the old name
		/// fail to load.
		/// </summary>
		public enum PageFitting
		{
			FitLayoutToPage,
			FitPageToLayout,
			None
		};

		/// <summary>
		/// Reads the fixed flag of the node label group. Like isFixedEdgeLabels it has no setter,
		/// so changes go through labelingSettings directly.
		/// </summary>
		public bool	isFixedNodeLabels
		{
			get
			{
				return this.labelingSettings.nodeLabelSettings.isFixed;
			}
		}
    
		public bool	isFixedEdgeLabels
		{
			get
			{
				return this.labelingSettings.edgeLabelSettings.isFixed;
			}
		}

		/// <summary>
		/// Writes the settings only if Instance was created earlier. Calling Save before any access
		/// therefore neither loads settings nor creates a file.
		/// </summary>
		public static void Save()
		{
			if( s_layoutConfig != null )
				Instance.SaveSettingsToXMLFile();
		}

		/// <summary>
		/// Builds a new document rather than editing the existing file, so anything in the file
		/// that the groups below do not produce is dropped on save. The root element carries the
		/// application's product version, and the sections are appended in a fixed order.
		/// </summary>
		public void SaveSettingsToXMLFile()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement rootElem = doc.CreateElement( Properties.Resources.TS_LAYOUT_TAG );
			rootElem.SetAttribute( Properties.Resources.PRODUCT_VERSION, DxAPI.Application.ActiveApplication.ProductVersion );
			doc.AppendChild( rootElem );

			// Object filters, page, links and debug each get their own tag and use unprefixed
			// option names. Layout and labeling options share one service input element and use
			// prefixed names.
			this.objectFilters.SaveSettingsToXML( doc, rootElem );
			this.pageSettings.SaveSettingsToXML( doc, rootElem );
			this.linkSettings.SaveSettingsToXML( doc, rootElem );
			// Must run before labelingSettings.SaveSettingsToXML, which finds and reuses the
			// service input element created here instead of making a second one.
			SaveLayoutSettingsToXML( doc, rootElem );
			this.debugSettings.SaveSettingsToXML( doc, rootElem );
			this.labelingSettings.SaveSettingsToXML( doc, rootElem );

			string fileName = this.xmlFilePath + this.xmlFileName;
			// When the file is missing, the folder is created first. CreateDirectory does nothing
			// for a folder that already exists, and the Length test skips it when the application
			// path was null and the file name is relative.
			if( System.IO.File.Exists( fileName ) == false )
			{
				if( this.xmlFilePath.Length > 0 )
					System.IO.Directory.CreateDirectory( this.xmlFilePath );
				using( FileStream stream = System.IO.File.Create( fileName ) )
				{
					doc.Save( stream );
				}
				return;
			}
			// An existing file is replaced in full by XmlDocument.Save.
			doc.Save( fileName );
		}

		/// <summary>
		/// Collects the top-level, general and four per-style layout options into one table. It
		/// writes them as a single option-defaults group, tagged with the graph type, under the
		/// service input element.
		/// </summary>
		protected void SaveLayoutSettingsToXML( XmlDocument doc, XmlElement rootElem )
		{
			XmlElement layoutElem = null;

			// Searches the whole document and reuses the first matching element if one exists. In
			// the order SaveSettingsToXMLFile uses, none exists yet, so a new one is created,
			// tagged with the layout type and attached to the root.
			XmlNodeList layoutElemlist = doc.GetElementsByTagName( Properties.Resources.SERVICE_INPUT_TAG );
			if ( layoutElemlist.Count > 0 && layoutElemlist[0] is XmlElement )
			{
				layoutElem = (XmlElement)layoutElemlist[0];
			}
			if( layoutElem == null )
			{
				layoutElem = doc.CreateElement( Properties.Resources.SERVICE_INPUT_TAG );
				layoutElem.SetAttribute( Properties.Resources.TYPE_ATTR, Properties.Resources.LAYOUT_ATTR );
				rootElem.AppendChild( layoutElem );
			}
			XmlElement elem = doc.CreateElement( Properties.Resources.OPTION_DEFAULTS_TAG );
			elem.SetAttribute( Properties.Resources.TYPE_ATTR, Properties.Resources.GRAPH_ATTR );
			layoutElem.AppendChild( elem );

			// All six sources write into one table through the indexer, so a repeated key silently
			// replaces the earlier entry. The per-style prefixes keep shared attribute names
			// apart; for example, the symmetric and circular quality entries differ only by
			// prefix.
			Hashtable hashTable = new Hashtable();
			GetElements( hashTable );
			this.generalSettings.GetElements( hashTable );
			this.symmetricSettings.GetElements( hashTable );
			this.circularSettings.GetElements( hashTable );
			this.hierarchicalSettings.GetElements( hashTable );
			this.orthogonalSettings.GetElements( hashTable );

			AddSettingsToXML( doc, elem, hashTable );
		}

		/// <summary>
		/// Flattens the file: every option element below the root is read by name into one table,
		/// whatever section holds it, and each group then picks out its own keys. XmlDocument.Load
		/// throws on a missing or malformed file, and the exception passes to the caller.
		/// </summary>
		private void LoadSettingsFromFile( string fileName )
		{
			XmlDocument doc = new XmlDocument();
			doc.Load( fileName );
			XmlElement rootElem = doc.DocumentElement;
			// Without a root element nothing is read and every current value is kept.
			if( rootElem == null )
				return;

			Hashtable hashTable = new Hashtable();
			// GetElementsByTagName matches at any depth, so the section tags and option-defaults
			// groups only give the file its structure and play no part in lookup.
			XmlNodeList optionList = rootElem.GetElementsByTagName( Properties.Resources.OPTION_DEFAULT_TAG );
			for( int i = 0; i < optionList.Count; i++ )
			{
				// The Attributes indexer returns null for a missing attribute, so an option
				// without a name or value attribute throws NullReferenceException here.
				// Hashtable.Add throws ArgumentException when two options share a name, which is
				// why names must be unique across all sections.
				string name = optionList[i].Attributes[ Properties.Resources.NAME_ATTR ].Value;
				hashTable.Add( name, optionList[i].Attributes[ Properties.Resources.VALUE_ATTR ].Value );
			}

			// Each group reads only the keys it finds in the table and keeps its current value for
			// the rest, so a partial file updates just what it lists. A value that fails to parse
			// throws part way through, and the groups already processed stay updated.
			LoadSettings( hashTable );
			this.objectFilters.LoadSettings( hashTable );
			this.pageSettings.LoadSettings( hashTable );
			this.linkSettings.LoadSettings( hashTable );
			this.generalSettings.LoadSettings( hashTable );
			this.symmetricSettings.LoadSettings( hashTable );
			this.circularSettings.LoadSettings( hashTable );
			this.orthogonalSettings.LoadSettings( hashTable );
			this.hierarchicalSettings.LoadSettings( hashTable );
			this.debugSettings.LoadSettings( hashTable );
			this.labelingSettings.LoadSettings( hashTable );
		}

		/// <summary>
		/// Reads the single top-level key, the all-prefixed labeling flag. It applies the value
		/// through performLabelingDuringLayout, so only the Labeling bit is set or cleared.
		/// </summary>
		protected void LoadSettings( Hashtable hashTable )
		{
			System.String key = Properties.Resources.ALL_PREFIX + Properties.Resources.PERFORM_LABELING_DURING_LAYOUT_ATTR;
			if( hashTable.ContainsKey( key ) == true )
			{
				// Boolean.Parse accepts True or False in any case, matching what Boolean.ToString
				// writes in GetElements.
				performLabelingDuringLayout = System.Boolean.Parse( hashTable[key].ToString() );
			}
		}

		/// <summary>
		/// Writes the labeling flag as True or False under the same all prefix that GeneralSettings
		/// uses. Both write into one table, so the names after the prefix must differ from the
		/// general ones.
		/// </summary>
		protected void GetElements( Hashtable hashTable )
		{
			System.String begin = Properties.Resources.ALL_PREFIX;

			hashTable[begin+Properties.Resources.PERFORM_LABELING_DURING_LAYOUT_ATTR] = performLabelingDuringLayout.ToString();
		}

		/// <summary>
		/// Shared writer used by every group: each table entry becomes one option element under
		/// rootElem, with its key as the name and its ToString text as the value. Hashtable has no
		/// defined key order, so the order of elements in the file can change between saves;
		/// loading does not depend on that order.
		/// </summary>
		public static void AddSettingsToXML( XmlDocument doc, XmlElement rootElem, Hashtable hashTable )
		{
			foreach( string name in hashTable.Keys )
			{
				XmlElement elem = doc.CreateElement( Properties.Resources.OPTION_DEFAULT_TAG );
				elem.SetAttribute( Properties.Resources.NAME_ATTR, name );
				elem.SetAttribute( Properties.Resources.VALUE_ATTR, hashTable[name].ToString() );
				rootElem.AppendChild( elem );
			}
		}
    
		/// <summary>
		/// Page fit mode, background fitting, aspect ratio flag and five margins, saved under the
		/// page settings tag with unprefixed names.
		/// </summary>
		public class PageSettings
		{
			public PageFitting fitting
			{
				get
				{
					return m_fitting;
				}
				set 
				{
					m_fitting = value;
				}
			}
			public bool fitBackgroundToPage
			{
				get
				{
					return m_bFitBackgroundToPage;
				}
				set
				{
					m_bFitBackgroundToPage = value;
				}
			}
			public double pageMarginMax
			{
				get
				{
					return m_nPageMarginMax;
				}
				set
				{
					m_nPageMarginMax = value;
				}
			}
			public double pageMarginRight
			{
				get
				{
					return m_nPageMarginRight;
				}
				set
				{
					m_nPageMarginRight = value;
				}
			}
			public double pageMarginLeft
			{
				get
				{
					return m_nPageMarginLeft;
				}
				set
				{
					m_nPageMarginLeft = value;
				}
			}
			public double pageMarginTop
			{
				get
				{
					return m_nPageMarginTop;
				}
				set
				{
					m_nPageMarginTop = value;
				}
			}
			public double pageMarginBottom
			{
				get
				{
					return m_nPageMarginBottom;
				}
				set
				{
					m_nPageMarginBottom = value;
				}
			}
			public bool keepPageAspectRatio
			{
				get
				{
					return m_bKeepPageAspectRatio;
				}
				set
				{
					m_bKeepPageAspectRatio = value;
				}
			}

			/// <summary>
			/// Values become text through ToString: booleans as True or False, the enum by member
			/// name and doubles in the current culture. These match the Parse calls in LoadSettings
			/// when the culture is the same at save and load.
			/// </summary>
			public void SaveSettingsToXML( XmlDocument doc,	XmlElement rootElem )
			{
				XmlElement elem = doc.CreateElement( Properties.Resources.PAGE_SETTINGS_TAG );
				rootElem.AppendChild( elem );

				Hashtable hashTable = new Hashtable();
				hashTable[Properties.Resources.PAGE_FITTING_ATTR] = fitting.ToString();
				hashTable[Properties.Resources.FIT_BACKGROUND_TO_PAGE_ATTR] = fitBackgroundToPage.ToString();
				hashTable[Properties.Resources.KEEP_PAGE_ASPECT_RATIO_ATTR] = keepPageAspectRatio.ToString();
				hashTable[Properties.Resources.PAGE_MARGIN_LEFT_ATTR] = pageMarginLeft.ToString();
				hashTable[Properties.Resources.PAGE_MARGIN_TOP_ATTR] = pageMarginTop.ToString();
				hashTable[Properties.Resources.PAGE_MARGIN_RIGHT_ATTR] = pageMarginRight.ToString();
				hashTable[Properties.Resources.PAGE_MARGIN_BOTTOM_ATTR] = pageMarginBottom.ToString();
				hashTable[Properties.Resources.PAGE_MARGIN_MAX_ATTR] = pageMarginMax.ToString();

				LayoutManagerConfig.AddSettingsToXML( doc, elem, hashTable );
			}

			/// <summary>
			/// Every key is optional, and a missing key keeps the current value. A present key
			/// whose text Boolean.Parse, Double.Parse or Enum.Parse rejects throws, leaving the
			/// fields read before it already updated.
			/// </summary>
			public void	LoadSettings( Hashtable hashTable )
			{
				System.String key = Properties.Resources.PAGE_FITTING_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					// This Enum.Parse overload is case-sensitive and also accepts numeric text, so
					// a stored number is taken as the enum value even if it matches none of the
					// three members.
					fitting = (PageFitting)Enum.Parse(typeof(PageFitting), hashTable[key].ToString());
				}

				key = Properties.Resources.FIT_BACKGROUND_TO_PAGE_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					fitBackgroundToPage = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.KEEP_PAGE_ASPECT_RATIO_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					keepPageAspectRatio = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.PAGE_MARGIN_LEFT_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					pageMarginLeft = System.Double.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.PAGE_MARGIN_TOP_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					pageMarginTop = System.Double.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.PAGE_MARGIN_RIGHT_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					pageMarginRight = System.Double.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.PAGE_MARGIN_BOTTOM_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					pageMarginBottom = System.Double.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.PAGE_MARGIN_MAX_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					pageMarginMax = System.Double.Parse(hashTable[key].ToString());
				}
			}

			/// <summary>
			/// Copies all eight page values. A new PageSettings property has to be added here, in
			/// SaveSettingsToXML and in LoadSettings to survive copying, saving and loading.
			/// </summary>
			public void		Copy(PageSettings other)
			{
				fitting				= other.fitting;
				fitBackgroundToPage	= other.fitBackgroundToPage;
				keepPageAspectRatio	= other.keepPageAspectRatio;
				pageMarginBottom	= other.pageMarginBottom;
				pageMarginLeft		= other.pageMarginLeft;
				pageMarginRight		= other.pageMarginRight;
				pageMarginTop		= other.pageMarginTop;
				pageMarginMax       = other.pageMarginMax;
			}
	
			/// <summary>
			/// The enum field starts at its zero value, which is the first member, FitLayoutToPage.
			/// </summary>
			private PageFitting m_fitting;
			private bool	m_bFitBackgroundToPage	= true;
			/// <summary>
			/// Defaults: margin maximum 35, left and right margins 1, top and bottom margins 2.
			/// Nothing here compares the margins with the maximum.
			/// </summary>
			private double	m_nPageMarginMax		= 35;
			private double	m_nPageMarginRight		= 1;
			private double	m_nPageMarginLeft		= 1;
			private double	m_nPageMarginTop		= 2;
			private double	m_nPageMarginBottom		= 2;
			private bool	m_bKeepPageAspectRatio	= true;
		};

		/// <summary>
		/// Four flags that decide which objects take part in layout, saved under the filter tag
		/// with unprefixed names. By default shapes are filtered and disconnected nodes are laid
		/// out, while hidden and protected objects are not.
		/// </summary>
		public class ObjectFilters
		{
			public bool filterShapes
			{
				get
				{
					return m_bFilterShapes;
				}
				set
				{
					m_bFilterShapes = value;
				}
			}

			public bool layoutHiddenObjects
			{
				get
				{
					return m_bLayoutHiddenObjects;
				}
				set
				{
					m_bLayoutHiddenObjects = value;
				}
			}

			public bool layoutDisconnectedNodes
			{
				get
				{
					return m_bLayoutDisconnectedNodes;
				}
				set
				{
					m_bLayoutDisconnectedNodes = value;
				}
			}

			public bool layoutProtectedObjects
			{
				get
				{
					return m_bLayoutProtectedObjects;
				}
				set
				{
					m_bLayoutProtectedObjects = value;
				}
			}

			/// <summary>
			/// Writes all four flags as True or False into one table and then as option elements
			/// under the filter tag.
			/// </summary>
			public void	SaveSettingsToXML( XmlDocument doc,	XmlElement rootElem )
			{
				XmlElement elem = doc.CreateElement( Properties.Resources.FILTER_OBJECTS_TAG );
				rootElem.AppendChild( elem );

				Hashtable hashTable = new Hashtable();
				hashTable[Properties.Resources.FILTER_SHAPES_ATTR] = filterShapes.ToString();
				hashTable[Properties.Resources.LAYOUT_HIDDEN_OBJECTS_ATTR] = layoutHiddenObjects.ToString();
				hashTable[Properties.Resources.LAYOUT_PROTECTED_OBJECTS_ATTR] = layoutProtectedObjects.ToString();
				hashTable[Properties.Resources.LAYOUT_DISCONNECTED_NODES_ATTR] = layoutDisconnectedNodes.ToString();

				LayoutManagerConfig.AddSettingsToXML( doc, elem, hashTable );
			}

			/// <summary>
			/// Uses the same optional-key pattern as the other groups. Present values must be text
			/// that Boolean.Parse accepts; it ignores case and surrounding white space and rejects
			/// anything else.
			/// </summary>
			public void	LoadSettings( Hashtable hashTable )
			{
				System.String key = Properties.Resources.FILTER_SHAPES_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					filterShapes = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.LAYOUT_HIDDEN_OBJECTS_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					layoutHiddenObjects = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.LAYOUT_PROTECTED_OBJECTS_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					layoutProtectedObjects = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.LAYOUT_DISCONNECTED_NODES_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					layoutDisconnectedNodes = System.Boolean.Parse(hashTable[key].ToString());
				}
			}

			/// <summary>
			/// Copies all four flags. A new filter flag has to be added here as well as in the save
			/// and load methods.
			/// </summary>
			public void		Copy(ObjectFilters other)
			{
				filterShapes				= other.filterShapes;
				layoutDisconnectedNodes		= other.layoutDisconnectedNodes;
				layoutHiddenObjects			= other.layoutHiddenObjects;
				layoutProtectedObjects		= other.layoutProtectedObjects;
			}

			private bool m_bFilterShapes		= true;
			private bool m_bLayoutHiddenObjects;
			private bool m_bLayoutDisconnectedNodes = true;
			private bool m_bLayoutProtectedObjects;
		};

		/// <summary>
		/// Keeps a spread flag and a routing style for each of the four layout styles. They can be
		/// reached directly or through the layoutType index that LayoutManagerConfig passes in.
		/// </summary>
		public class LinkSettings
		{
			/// <summary>
			/// Index 0 to 3 selects the symmetric, circular, hierarchical or orthogonal flag, and
			/// any other index reads the symmetric flag.
			/// </summary>
			public bool		GetSpreadLinks(int layoutType)
			{
				switch(layoutType)
				{
				case 0:
					return spreadLinksSymmetric;
				case 1:
					return spreadLinksCircular;
				case 2:
					return spreadLinksHierarchical;
				case 3:
					return spreadLinksOrthogonal;
				default:
					return spreadLinksSymmetric;
				}
			}

			/// <summary>
			/// Has no default case, so an index outside 0 to 3 changes nothing, unlike
			/// GetSpreadLinks, which falls back to the symmetric flag.
			/// </summary>
			public void		SetSpreadLinks(int layoutType, bool value)
			{
				switch(layoutType)
				{
				case 0:
					spreadLinksSymmetric = value;
					break;
				case 1:
					spreadLinksCircular = value;
					break;
				case 2:
					spreadLinksHierarchical = value;
					break;
				case 3:
					spreadLinksOrthogonal = value;
					break;
				}
			}

			public bool		spreadLinksSymmetric
			{
				get
				{
					return this.m_bSpreadLinksSymmetric;
				}
				set
				{
					this.m_bSpreadLinksSymmetric = value;
				}
			}

			public bool		spreadLinksCircular
			{
				get
				{
					return this.m_bSpreadLinksCircular;
				}
				set
				{
					this.m_bSpreadLinksCircular = value;
				}
			}

			public bool		spreadLinksHierarchical
			{
				get
				{
					return this.m_bSpreadLinksHierarchical;
				}
				set
				{
					this.m_bSpreadLinksHierarchical = value;
				}
			}

			public bool		spreadLinksOrthogonal
			{
				get
				{
					return this.m_bSpreadLinksOrthogonal;
				}
				set
				{
					this.m_bSpreadLinksOrthogonal = value;
				}
			}

			/// <summary>
			/// Uses the same mapping as GetSpreadLinks. With the defaults, indices 0 and 1 give 1,
			/// index 2 gives 2, index 3 gives 3, and an unknown index gives the symmetric value 1.
			/// </summary>
			public int		GetRoutingStyle(int layoutType)
			{
				switch(layoutType)
				{
				case 0:
					return routeLinksSymmetric;
				case 1:
					return routeLinksCircular;
				case 2:
					return routeLinksHierarchical;
				case 3:
					return routeLinksOrthogonal;
				default:
					return routeLinksSymmetric;
				}
			}

			/// <summary>
			/// Like SetSpreadLinks, ignores any index outside 0 to 3.
			/// </summary>
			public void		SetRoutingStyle(int layoutType, int value)
			{
				switch(layoutType)
				{
				case 0:
					routeLinksSymmetric = value;
					break;
				case 1:
					routeLinksCircular = value;
					break;
				case 2:
					routeLinksHierarchical = value;
					break;
				case 3:
					routeLinksOrthogonal = value;
					break;
				}
			}

			public int		routeLinksSymmetric
			{	
				get
				{
					return this.m_routeLinksSymmetric;
				}
				set
				{
					this.m_routeLinksSymmetric = value;
				}
			}

			public int		routeLinksCircular
			{	
				get
				{
					return this.m_routeLinksCircular;
				}
				set
				{
					this.m_routeLinksCircular = value;
				}
			}

			public int		routeLinksHierarchical
			{	
				get
				{
					return this.m_routeLinksHierarchical;
				}
				set
				{
					this.m_routeLinksHierarchical = value;
				}
			}

			public int		routeLinksOrthogonal
			{	
				get
				{
					return this.m_routeLinksOrthogonal;
				}
				set
				{
					this.m_routeLinksOrthogonal = value;
				}
			}

			/// <summary>
			/// Writes the four spread flags and four routing styles under the links tag. The
			/// constructor argument 5 is only the table's starting capacity, and the table grows to
			/// hold all eight entries.
			/// </summary>
			public void SaveSettingsToXML( XmlDocument doc,	XmlElement rootElem )
			{
				XmlElement elem = doc.CreateElement( Properties.Resources.LINKS_TAG );
				rootElem.AppendChild( elem );

				Hashtable hashTable = new Hashtable(5);
				hashTable[Properties.Resources.SPREAD_LINKS_SYMMETRIC_ATTR] = spreadLinksSymmetric.ToString();
				hashTable[Properties.Resources.SPREAD_LINKS_CIRCULAR_ATTR] = spreadLinksCircular.ToString();
				hashTable[Properties.Resources.SPREAD_LINKS_HIERARCHICAL_ATTR] = spreadLinksHierarchical.ToString();
				hashTable[Properties.Resources.SPREAD_LINKS_ORTHOGONAL_ATTR] = spreadLinksOrthogonal.ToString();
				hashTable[Properties.Resources.ROUTING_SYMMETRIC_ATTR] = routeLinksSymmetric.ToString();
				hashTable[Properties.Resources.ROUTING_CIRCULAR_ATTR] = routeLinksCircular.ToString();
				hashTable[Properties.Resources.ROUTING_ORTHOGONAL_ATTR] = routeLinksOrthogonal.ToString();
				hashTable[Properties.Resources.ROUTING_HIERARCHICAL_ATTR] = routeLinksHierarchical.ToString();

				LayoutManagerConfig.AddSettingsToXML( doc, elem, hashTable );
			}

			/// <summary>
			/// Routing styles are parsed with Int32.Parse and stored without a range check. The
			/// eight keys are independent, and any of them may be absent.
			/// </summary>
			public void	LoadSettings( Hashtable hashTable )
			{
				System.String key = Properties.Resources.SPREAD_LINKS_SYMMETRIC_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					spreadLinksSymmetric = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.SPREAD_LINKS_CIRCULAR_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					spreadLinksCircular = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.SPREAD_LINKS_HIERARCHICAL_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					spreadLinksHierarchical = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.SPREAD_LINKS_ORTHOGONAL_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					spreadLinksOrthogonal = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.ROUTING_SYMMETRIC_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					routeLinksSymmetric = System.Int32.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.ROUTING_CIRCULAR_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					routeLinksCircular = System.Int32.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.ROUTING_ORTHOGONAL_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					routeLinksOrthogonal = System.Int32.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.ROUTING_HIERARCHICAL_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{
					routeLinksHierarchical = System.Int32.Parse(hashTable[key].ToString());
				}
			}

			/// <summary>
			/// Copies all eight values, routing styles and spread flags alike.
			/// </summary>
			public void		Copy( LinkSettings other )
			{
				routeLinksCircular			= other.routeLinksCircular;
				routeLinksHierarchical		= other.routeLinksHierarchical;
				routeLinksOrthogonal		= other.routeLinksOrthogonal;
				routeLinksSymmetric			= other.routeLinksSymmetric;
				spreadLinksCircular			= other.spreadLinksCircular;
				spreadLinksHierarchical		= other.spreadLinksHierarchical;
				spreadLinksOrthogonal		= other.spreadLinksOrthogonal;
				spreadLinksSymmetric		= other.spreadLinksSymmetric;
			}

			/// <summary>
			/// Defaults: spreading is on for every style; the routing styles are 1 for symmetric
			/// and circular, 2 for hierarchical and 3 for orthogonal.
			/// </summary>
			private bool	m_bSpreadLinksSymmetric		= true;
			private bool	m_bSpreadLinksCircular		= true;
			private bool	m_bSpreadLinksHierarchical  = true;
			private bool	m_bSpreadLinksOrthogonal	= true;
			private int		m_routeLinksSymmetric		= 1;
			private int		m_routeLinksCircular		= 1;
			private int		m_routeLinksHierarchical	= 2;
			private int		m_routeLinksOrthogonal		= 3;
		}

		/// <summary>
		/// Incremental layout flag, disconnected node and component detection flags, and component
		/// spacing with its maximum, stored among the layout options under the all prefix.
		/// </summary>
		public class GeneralSettings
		{
			public bool	isIncrementalLayout
			{
				get
				{
					return m_bIncrementalLayout;
				}
				set
				{
					m_bIncrementalLayout = value;
				}
			}

			public bool		detectDisconnectedNodes
			{
				get
				{
					return m_bDetectDisconnectedNodes;
				}
				set
				{
					m_bDetectDisconnectedNodes = value;
				}
			}

			public bool		detectComponents
			{
				get
				{
					return this.m_bDetectComponents;
				}
				set
				{
					this.m_bDetectComponents = value;
				}
			}
			
			public double	componentConstantSpacing
			{
				get
				{
					return m_ComponentConstantSpacing;
				}
				set
				{
					m_ComponentConstantSpacing = value;
				}
			}

			public double	componentConstantSpacingMax
			{
				get
				{
					return m_ComponentConstantSpacingMax;
				}
				set
				{
					m_ComponentConstantSpacingMax = value;
				}
			}

			/// <summary>
			/// Shares the all prefix and the table with LayoutManagerConfig.GetElements in
			/// SaveLayoutSettingsToXML. A name reused after the prefix would therefore replace the
			/// other entry through the indexer without any error.
			/// </summary>
			public void GetElements( Hashtable hashTable )
			{
				System.String begin = Properties.Resources.ALL_PREFIX;

				hashTable[begin+Properties.Resources.INCREMENTAL_LAYOUT] = isIncrementalLayout.ToString();
				hashTable[begin+Properties.Resources.DETECT_DISCONNECTED_NODES_ATTR] = detectDisconnectedNodes.ToString();
				hashTable[begin+Properties.Resources.DETECT_COMPONENTS_ATTR] = detectComponents.ToString();
				hashTable[begin+Properties.Resources.COMPONENT_CONSTANT_SPACING_ATTR] = componentConstantSpacing.ToString();
				hashTable[begin+Properties.Resources.COMPONENT_CONSTANT_SPACING_MAX_ATTR] = componentConstantSpacingMax.ToString();
			}

			/// <summary>
			/// Looks up the same prefixed keys that GetElements writes. Missing keys leave the
			/// current values, and doubles are parsed in the current culture.
			/// </summary>
			public void LoadSettings( Hashtable hashTable )
			{
				System.String begin = Properties.Resources.ALL_PREFIX;

				System.String key = begin+Properties.Resources.INCREMENTAL_LAYOUT;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					isIncrementalLayout = System.Boolean.Parse( hashTable[key].ToString() );
				}

				key = begin+Properties.Resources.DETECT_DISCONNECTED_NODES_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					detectDisconnectedNodes = System.Boolean.Parse( hashTable[key].ToString() );
				}

				key = begin+Properties.Resources.DETECT_COMPONENTS_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					detectComponents = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.COMPONENT_CONSTANT_SPACING_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					componentConstantSpacing = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.COMPONENT_CONSTANT_SPACING_MAX_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					componentConstantSpacingMax = System.Double.Parse(hashTable[key].ToString());
				}
			}

			/// <summary>
			/// Copies all five general values.
			/// </summary>
			public void Copy(GeneralSettings other)
			{
				isIncrementalLayout			= other.isIncrementalLayout;
				componentConstantSpacing	= other.componentConstantSpacing;
				componentConstantSpacingMax	= other.componentConstantSpacingMax;
				detectComponents			= other.detectComponents;
				detectDisconnectedNodes		= other.detectDisconnectedNodes;
			}

			/// <summary>
			/// Defaults: incremental layout off, both detection flags on, component spacing 20 with
			/// a maximum of 500.
			/// </summary>
			private bool m_bIncrementalLayout;
			private bool m_bDetectDisconnectedNodes = true;
			private bool m_bDetectComponents = true;
			private double m_ComponentConstantSpacing = 20;
			private double m_ComponentConstantSpacingMax = 500;
		}

		public partial class LabelingSettings
		{
			/// <summary>
			/// Node and edge label groups, created in the constructor and then filled in place by
			/// Copy and LoadSettings.
			/// </summary>
			public NodeLabelSettings nodeLabelSettings;
			public EdgeLabelSettings edgeLabelSettings;

			public LabelingSettings()
			{
				this.nodeLabelSettings		= new NodeLabelSettings();
				this.edgeLabelSettings		= new EdgeLabelSettings();
			}

			/// <summary>
			/// Expects SaveLayoutSettingsToXML to have run on the same document. It looks up the
			/// first service input element and, finding the one created there, appends two more
			/// option-defaults groups to it, tagged for node labels and edge labels, each built
			/// from its own table. Run alone on a document without that element, it creates one
			/// itself.
			/// </summary>
			public void SaveSettingsToXML( XmlDocument doc,	XmlElement rootElem )
			{
				XmlElement layoutElem = null;

				XmlNodeList layoutElemlist = doc.GetElementsByTagName( Properties.Resources.SERVICE_INPUT_TAG );
				if ( layoutElemlist.Count > 0 && layoutElemlist[0] is XmlElement )
				{
					layoutElem = (XmlElement)layoutElemlist[0];
				}
				if( layoutElem == null )
				{
					layoutElem = doc.CreateElement( Properties.Resources.SERVICE_INPUT_TAG );
					layoutElem.SetAttribute( Properties.Resources.TYPE_ATTR, Properties.Resources.LAYOUT_ATTR );
					rootElem.AppendChild( layoutElem );
				}
				XmlElement elem = doc.CreateElement( Properties.Resources.OPTION_DEFAULTS_TAG );
				elem.SetAttribute( Properties.Resources.TYPE_ATTR, Properties.Resources.NODE_LABEL_ATTR );
				layoutElem.AppendChild( elem );

				Hashtable hashTable = new Hashtable();
				this.nodeLabelSettings.GetElements( hashTable );

				LayoutManagerConfig.AddSettingsToXML( doc, elem, hashTable );

				elem = doc.CreateElement( Properties.Resources.OPTION_DEFAULTS_TAG );
				elem.SetAttribute( Properties.Resources.TYPE_ATTR, Properties.Resources.EDGE_LABEL_ATTR );
				layoutElem.AppendChild( elem );

				// A fresh table keeps the edge entries out of the node group. Reusing the first
				// table would write the node options a second time, and the repeated names would
				// then make loading throw.
				hashTable = new Hashtable();
				this.edgeLabelSettings.GetElements( hashTable );

				LayoutManagerConfig.AddSettingsToXML( doc, elem, hashTable );
			}

			/// <summary>
			/// Both label groups read from the same flat table; the node label and edge label
			/// prefixes keep their keys apart.
			/// </summary>
			public void	LoadSettings( Hashtable hashTable )
			{
				nodeLabelSettings.LoadSettings( hashTable );
				edgeLabelSettings.LoadSettings( hashTable );
			}

			/// <summary>
			/// Copies into the existing node and edge groups, so this object never ends up holding
			/// other's group objects.
			/// </summary>
			public void		Copy( LabelingSettings other )
			{
				this.nodeLabelSettings.Copy(other.nodeLabelSettings );
				this.edgeLabelSettings.Copy( other.edgeLabelSettings );
			}

			/// <summary>
			/// Fixed flag plus integer region, location and orientation codes for node labels. They
			/// default to not fixed and 1 for each code.
			/// </summary>
			public class NodeLabelSettings
			{
				public bool	isFixed
				{
					get
					{
						return this.m_bIsFixed;
					}
					set
					{
						this.m_bIsFixed = value;
					}
				}

				public int	region
				{
					get
					{
						return this.m_region;
					}
					set
					{
						this.m_region = value;
					}
				}

				public int	location
				{
					get
					{
						return this.m_location;
					}
					set
					{
						this.m_location = value;
					}
				}

				public int	orientation
				{
					get
					{
						return this.m_orientation;
					}
					set
					{
						this.m_orientation = value;
					}
				}


				/// <summary>
				/// Keys are the node label prefix followed by the fixed, region, location and
				/// orientation attribute names. The edge group uses the fixed and region names too,
				/// so only the prefix separates those entries.
				/// </summary>
				public void GetElements( Hashtable hashTable )
				{
					System.String begin = Properties.Resources.NODE_LABEL_PREFIX;

					hashTable[ begin + Properties.Resources.FIXED_ATTR ]			= isFixed.ToString();
					hashTable[ begin + Properties.Resources.REGION_ATTR ]			= region.ToString();
					hashTable[ begin + Properties.Resources.LOCATION_ATTR ]			= location.ToString();
					hashTable[ begin + Properties.Resources.ORIENTATION_ATTR ]		= orientation.ToString();
				}

				/// <summary>
				/// Integer codes are parsed with Int32.Parse and stored without a range check;
				/// absent keys keep their current values.
				/// </summary>
				public void LoadSettings( Hashtable hashTable )
				{
					System.String begin = Properties.Resources.NODE_LABEL_PREFIX;

					System.String key = begin + Properties.Resources.FIXED_ATTR;
					if( hashTable.ContainsKey( key ) == true )
					{
						isFixed = System.Boolean.Parse( hashTable[ key ].ToString() );
					}

					key = begin + Properties.Resources.REGION_ATTR;
					if( hashTable.ContainsKey( key ) == true )
					{
						region = System.Int32.Parse( hashTable[ key ].ToString() );
					}

					key = begin + Properties.Resources.LOCATION_ATTR;
					if( hashTable.ContainsKey( key ) == true )
					{
						location = System.Int32.Parse( hashTable[ key ].ToString() );
					}

					key = begin + Properties.Resources.ORIENTATION_ATTR;
					if( hashTable.ContainsKey( key ) == true )
					{
						orientation = System.Int32.Parse( hashTable[ key ].ToString() );
					}
				}

				/// <summary>
				/// Copies the fixed flag and all three codes.
				/// </summary>
				public void		Copy( NodeLabelSettings other )
				{
					isFixed				= other.isFixed;
					region				= other.region;
					location			= other.location;
					orientation			= other.orientation;
				}

				private bool	m_bIsFixed;	
				private int		m_region			= 1;
				private int		m_location			= 1;
				private int		m_orientation		= 1;
			}

			public partial class EdgeLabelSettings
			{
				/// <summary>
				/// Edge labels keep a fixed flag, a region code and an association code, defaulting
				/// to not fixed, 5 and 3.
				/// </summary>
				public bool	isFixed
				{
					get
					{
						return this.m_bIsFixed;
					}
					set
					{
						this.m_bIsFixed = value;
					}
				}

				public int	region
				{
					get
					{
						return m_region;
					}
					set
					{
						m_region = value;
					}
				}

				public int	association
				{
					get
					{
						return this.m_association;
					}
					set
					{
						this.m_association = value;
					}
				}

				/// <summary>
				/// Writes three entries under the edge label prefix; the association name has no
				/// counterpart in the node group.
				/// </summary>
				public void GetElements( Hashtable hashTable )
				{
					System.String begin = Properties.Resources.EDGE_LABEL_PREFIX;

					hashTable[ begin + Properties.Resources.FIXED_ATTR ]			= isFixed.ToString();
					hashTable[ begin + Properties.Resources.REGION_ATTR ]			= region.ToString();
					hashTable[ begin + Properties.Resources.ASSOCIATION_ATTR ]		= association.ToString();
				}

				/// <summary>
				/// Reads the three prefixed keys; absent keys keep their current values, and text
				/// that cannot be parsed throws.
				/// </summary>
				public void LoadSettings( Hashtable hashTable )
				{
					System.String begin = Properties.Resources.EDGE_LABEL_PREFIX;

					System.String key = begin + Properties.Resources.FIXED_ATTR;
					if( hashTable.ContainsKey( key ) == true )
					{
						isFixed = System.Boolean.Parse( hashTable[ key ].ToString() );
					}

					key = begin + Properties.Resources.REGION_ATTR;
					if( hashTable.ContainsKey( key ) == true )
					{
						region = System.Int32.Parse( hashTable[ key ].ToString() );
					}

					key = begin + Properties.Resources.ASSOCIATION_ATTR;
					if( hashTable.ContainsKey( key ) == true )
					{
						association = System.Int32.Parse( hashTable[ key ].ToString() );
					}
				}

				/// <summary>
				/// Copies the fixed flag and both codes.
				/// </summary>
				public void		Copy( EdgeLabelSettings other )
				{
					isFixed				= other.isFixed;
					region				= other.region;
					association			= other.association;
				}


				private bool	m_bIsFixed;
				private int		m_region			= 5;
				private int		m_association		= 3;
			}
		}

		/// <summary>
		/// Quality level, node spacing with a maximum, and node-size proportion with a minimum, for
		/// the symmetric style. A single proportion serves both axes, which is why
		/// nodeSizeProportionalX and Y return the same value here.
		/// </summary>
		public class SymmetricSettings
		{
			public int layoutQuality
			{
				get
				{
					return m_LayoutQuality;
				}
				set
				{
					m_LayoutQuality = value;
				}
			}

			public double nodeSpacing
			{
				get
				{
					return m_NodeSpacing;
				}
				set
				{
					m_NodeSpacing = value;
				}
			}

			public double nodeSpacingMax
			{
				get
				{
					return m_NodeSpacingMax;
				}
				set
				{
					m_NodeSpacingMax = value;
				}
			}

			public double nodeSizeProportional
			{
				get
				{
					return m_NodeSizeProportional;
				}
				set
				{
					m_NodeSizeProportional = value;
				}
			}

			public double nodeSizeProportionalMin
			{
				get
				{
					return m_NodeSizeProportionalMin;
				}
				set
				{
					m_NodeSizeProportionalMin = value;
				}
			}

			/// <summary>
			/// Uses the symmetric prefix. CircularSettings writes the same first five attribute
			/// names under its own prefix into the same table, so changing either prefix to match
			/// the other would make one group overwrite the other.
			/// </summary>
			public void GetElements( Hashtable hashTable )
			{
				System.String begin = Properties.Resources.SYMMETRIC_PREFIX;
				hashTable[begin+Properties.Resources.QUALITY_ATTR] = layoutQuality.ToString();
				hashTable[begin+Properties.Resources.NODE_SPACING_ATTR] = nodeSpacing.ToString();
				hashTable[begin+Properties.Resources.NODE_SPACING_MAX_ATTR] = nodeSpacingMax.ToString();
				hashTable[begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_ATTR] = nodeSizeProportional.ToString();
				hashTable[begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_MIN_ATTR] = nodeSizeProportionalMin.ToString();
			}

			/// <summary>
			/// Quality is parsed as an integer and the four spacing and proportion values as
			/// doubles in the current culture. Absent keys keep their current values.
			/// </summary>
			public void LoadSettings( Hashtable hashTable )
			{
				System.String begin = Properties.Resources.SYMMETRIC_PREFIX;
				System.String key = begin+Properties.Resources.QUALITY_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					layoutQuality = System.Int32.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SPACING_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSpacing = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SPACING_MAX_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSpacingMax = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSizeProportional = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_MIN_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSizeProportionalMin = System.Double.Parse(hashTable[key].ToString());
				}
			}

			/// <summary>
			/// Copies all five symmetric values.
			/// </summary>
			public void		Copy(SymmetricSettings other)
			{
				layoutQuality = other.layoutQuality;
				nodeSpacing = other.nodeSpacing;
				nodeSpacingMax = other.nodeSpacingMax;
				nodeSizeProportional = other.nodeSizeProportional;
				nodeSizeProportionalMin = other.nodeSizeProportionalMin;
			}

			/// <summary>
			/// Defaults: quality 1, node spacing maximum 500, proportion 1 with a minimum of 0.25;
			/// m_NodeSpacing starts at 0.
			/// </summary>
			private int m_LayoutQuality = 1;
			private double m_NodeSpacingMax = 500;
			private double m_NodeSizeProportional = 1;
			private double m_NodeSizeProportionalMin = 0.25;
			private double m_NodeSpacing;
		}

		/// <summary>
		/// Holds the same five node fields as SymmetricSettings, plus cluster spacing with a
		/// maximum, a cluster layout type, lower and upper cluster counts and a clustering balance.
		/// </summary>
		public class CircularSettings
		{
			public int layoutQuality
			{
				get
				{
					return m_LayoutQuality;
				}
				set
				{
					m_LayoutQuality = value;
				}
			}

			public double nodeSpacing
			{
				get
				{
					return m_NodeSpacing;
				}
				set
				{
					m_NodeSpacing = value;
				}
			}

			public double nodeSpacingMax
			{
				get
				{
					return m_NodeSpacingMax;
				}
				set
				{
					m_NodeSpacingMax = value;
				}
			}

			public double nodeSizeProportional
			{
				get
				{
					return m_NodeSizeProportional;
				}
				set
				{
					m_NodeSizeProportional = value;
				}
			}

			public double nodeSizeProportionalMin
			{
				get
				{
					return m_NodeSizeProportionalMin;
				}
				set
				{
					m_NodeSizeProportionalMin = value;
				}
			}

			public double	clusterSpacing
			{
				get
				{
					return m_ClusterSpacing;
				}
				set
				{
					m_ClusterSpacing = value;
				}
			}

			public double	clusterSpacingMax
			{
				get
				{
					return m_ClusterSpacingMax;
				}
				set
				{
					m_ClusterSpacingMax = value;
				}
			}

			public int clusterLayoutType
			{
				get
				{
					return m_ClusterLayoutType;
				}
				set
				{
					m_ClusterLayoutType = value;
				}
			}

			public int minClustersNum
			{
				get
				{
					return m_MinClustersNum;
				}
				set
				{
					m_MinClustersNum = value;
				}
			}

			public int maxClustersNum
			{
				get
				{
					return m_MaxClustersNum;
				}
				set
				{
					m_MaxClustersNum = value;
				}
			}

			public double clusteringBalance
			{
				get
				{
					return m_ClusteringBalance;
				}
				set
				{
					m_ClusteringBalance = value;
				}
			}

			/// <summary>
			/// Eleven keys under the circular prefix; the first five names match the symmetric
			/// group's.
			/// </summary>
			public void GetElements( Hashtable hashTable )
			{
				System.String begin = Properties.Resources.CIRCULAR_PREFIX;
				hashTable[begin+Properties.Resources.QUALITY_ATTR] = layoutQuality.ToString();
				hashTable[begin+Properties.Resources.NODE_SPACING_ATTR] = nodeSpacing.ToString();
				hashTable[begin+Properties.Resources.NODE_SPACING_MAX_ATTR] = nodeSpacingMax.ToString();
				hashTable[begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_ATTR] = nodeSizeProportional.ToString();
				hashTable[begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_MIN_ATTR] = nodeSizeProportionalMin.ToString();
				hashTable[begin+Properties.Resources.CLUSTER_SPACING_ATTR] = clusterSpacing.ToString();
				hashTable[begin+Properties.Resources.CLUSTER_SPACING_MAX_ATTR] = clusterSpacingMax.ToString();
				hashTable[begin+Properties.Resources.CLUSTER_LAYOUT_TYPE_ATTR] = clusterLayoutType.ToString();
				hashTable[begin+Properties.Resources.MIN_CLUSTERS_NUM_ATTR] = minClustersNum.ToString();
				hashTable[begin+Properties.Resources.MAX_CLUSTERS_NUM_ATTR] = maxClustersNum.ToString();
				hashTable[begin+Properties.Resources.CLUSTERING_BALANCE_ATTR] = clusteringBalance.ToString();
			}
			
			/// <summary>
			/// Values are stored as read, so the lower and upper cluster counts, and each spacing
			/// and its maximum, are not compared with each other.
			/// </summary>
			public void LoadSettings( Hashtable hashTable )
			{
				System.String begin = Properties.Resources.CIRCULAR_PREFIX;
				System.String key = begin+Properties.Resources.QUALITY_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					layoutQuality = System.Int32.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SPACING_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSpacing = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SPACING_MAX_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSpacingMax = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSizeProportional = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_MIN_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSizeProportionalMin = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.CLUSTER_SPACING_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					clusterSpacing = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.CLUSTER_SPACING_MAX_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					clusterSpacingMax = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.CLUSTER_LAYOUT_TYPE_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					clusterLayoutType = System.Int32.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.MIN_CLUSTERS_NUM_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					minClustersNum = System.Int32.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.MAX_CLUSTERS_NUM_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					maxClustersNum = System.Int32.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.CLUSTERING_BALANCE_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					clusteringBalance = System.Double.Parse(hashTable[key].ToString());
				}
			}

			/// <summary>
			/// Copies all eleven circular values.
			/// </summary>
			public void		Copy(CircularSettings other)
			{
				clusteringBalance		= other.clusteringBalance;
				clusterLayoutType		= other.clusterLayoutType;
				clusterSpacing			= other.clusterSpacing;
				clusterSpacingMax		= other.clusterSpacingMax;
				layoutQuality			= other.layoutQuality;
				maxClustersNum			= other.maxClustersNum;
				minClustersNum			= other.minClustersNum;
				nodeSizeProportional	= other.nodeSizeProportional;
				nodeSizeProportionalMin	= other.nodeSizeProportionalMin;
				nodeSpacing				= other.nodeSpacing;
				nodeSpacingMax			= other.nodeSpacingMax;
			}

			/// <summary>
			/// Defaults: quality 1, node spacing maximum 500, proportion 1 with a minimum of 0.25,
			/// cluster spacing 1 with a maximum of 500, cluster counts from 1 to 100000 and balance
			/// 1. Node spacing and cluster layout type start at 0.
			/// </summary>
			private int m_LayoutQuality			= 1;
			private double m_NodeSpacingMax		= 500;
			private double m_NodeSizeProportional  = 1;
			private double m_NodeSizeProportionalMin = 0.25;
			private double m_ClusterSpacing		= 1;
			private double m_ClusterSpacingMax	= 500;
			private int m_MinClustersNum		= 1;
			private int m_MaxClustersNum		= 100000;
			private double m_ClusteringBalance	= 1;
			private double m_NodeSpacing;
			private int m_ClusterLayoutType;
		}

		/// <summary>
		/// Quality, proportional and constant spacing in both directions (the constant ones with
		/// maxima), separate X and Y node-size proportions with minimums, and level direction and
		/// alignment codes.
		/// </summary>
		public class HierarchicalSettings
		{
			public int layoutQuality
			{
				get
				{
					return m_LayoutQuality;
				}
				set
				{
					m_LayoutQuality = value;
				}
			}

			public double nodesProportionalHorizontalSpacing
			{
				get
				{
					return m_NodesProportionalHorizontalSpacing;
				}
				set
				{
					m_NodesProportionalHorizontalSpacing = value;
				}
			}

			public double nodesProportionalVerticalSpacing
			{
				get
				{
					return m_NodesProportionalVerticalSpacing;
				}
				set
				{
					m_NodesProportionalVerticalSpacing = value;
				}
			}

			public double nodesConstHorizontalSpacing
			{
				get
				{
					return m_NodesConstHorizontalSpacing;
				}
				set
				{
					m_NodesConstHorizontalSpacing = value;
				}
			}

			public double nodesConstHorizontalSpacingMax
			{
				get
				{
					return m_NodesConstHorizontalSpacingMax;
				}
				set
				{
					m_NodesConstHorizontalSpacingMax = value;
				}
			}

			public double nodesConstVerticalSpacing
			{
				get
				{
					return m_NodesConstVerticalSpacing;
				}
				set
				{
					m_NodesConstVerticalSpacing = value;
				}
			}

			public double nodesConstVerticalSpacingMax
			{
				get
				{
					return m_NodesConstVerticalSpacingMax;
				}
				set
				{
					m_NodesConstVerticalSpacingMax = value;
				}
			}

			public double nodeSizeProportionalX
			{
				get
				{
					return m_NodeSizeProportionalX;
				}
				set
				{
					m_NodeSizeProportionalX = value;
				}
			}

			public double nodeSizeProportionalMinX
			{
				get
				{
					return m_NodeSizeProportionalMinX;
				}
				set
				{
					m_NodeSizeProportionalMinX = value;
				}
			}

			public double nodeSizeProportionalY
			{
				get
				{
					return m_NodeSizeProportionalY;
				}
				set
				{
					m_NodeSizeProportionalY = value;
				}
			}

			public double nodeSizeProportionalMinY
			{
				get
				{
					return m_NodeSizeProportionalMinY;
				}
				set
				{
					m_NodeSizeProportionalMinY = value;
				}
			}

			public int levelDirection
			{
				get
				{
					return m_LevelDirection;
				}
				set
				{
					m_LevelDirection = value;
				}
			}

			public int levelAlignment
			{
				get
				{
					return m_LevelAlignment;
				}
				set
				{
					m_LevelAlignment = value;
				}
			}
			
			/// <summary>
			/// Thirteen keys under the hierarchical prefix. The X and Y proportion names are also
			/// used by OrthogonalSettings, and the two prefixes keep those entries apart.
			/// </summary>
			public void GetElements( Hashtable hashTable  )
			{
				System.String begin = Properties.Resources.HIERARCH_PREFIX;
				hashTable[begin+Properties.Resources.QUALITY_ATTR] = layoutQuality.ToString();
				hashTable[begin+Properties.Resources.NODES_PROPORTIONAL_HORZ_SPACING_ATTR] = nodesProportionalHorizontalSpacing.ToString();
				hashTable[begin+Properties.Resources.NODES_PROPORTIONAL_VERT_SPACING_ATTR] = nodesProportionalVerticalSpacing.ToString();
				hashTable[begin+Properties.Resources.NODES_CONST_HORZ_SPACING_ATTR] = nodesConstHorizontalSpacing.ToString();
				hashTable[begin+Properties.Resources.NODES_CONST_HORZ_SPACING_MAX_ATTR] = nodesConstHorizontalSpacingMax.ToString();
				hashTable[begin+Properties.Resources.NODES_CONST_VERT_SPACING_ATTR] = nodesConstVerticalSpacing.ToString();
				hashTable[begin+Properties.Resources.NODES_CONST_VERT_SPACING_MAX_ATTR] = nodesConstVerticalSpacingMax.ToString();
				hashTable[begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_X_ATTR] = nodeSizeProportionalX.ToString();
				hashTable[begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_X_MIN_ATTR] = nodeSizeProportionalMinX.ToString();
				hashTable[begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_Y_ATTR] = nodeSizeProportionalY.ToString();
				hashTable[begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_Y_MIN_ATTR] = nodeSizeProportionalMinY.ToString();
				hashTable[begin+Properties.Resources.LEVEL_ALIGNMENT_ATTR] = levelAlignment.ToString();
				hashTable[begin+Properties.Resources.LEVEL_DIRECTION_ATTR] = levelDirection.ToString();
			}

			/// <summary>
			/// Reads the same thirteen prefixed keys. Quality, level alignment and level direction
			/// are parsed as integers and the rest as doubles; absent keys keep their current
			/// values.
			/// </summary>
			public void LoadSettings( Hashtable hashTable )
			{
				System.String begin = Properties.Resources.HIERARCH_PREFIX;
				System.String key = begin+Properties.Resources.QUALITY_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					layoutQuality = System.Int32.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODES_PROPORTIONAL_HORZ_SPACING_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodesProportionalHorizontalSpacing = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODES_PROPORTIONAL_VERT_SPACING_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodesProportionalVerticalSpacing = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODES_CONST_HORZ_SPACING_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodesConstHorizontalSpacing = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODES_CONST_HORZ_SPACING_MAX_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodesConstHorizontalSpacingMax = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODES_CONST_VERT_SPACING_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodesConstVerticalSpacing = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODES_CONST_VERT_SPACING_MAX_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodesConstVerticalSpacingMax = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_X_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSizeProportionalX = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_X_MIN_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSizeProportionalMinX = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_Y_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSizeProportionalY = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_Y_MIN_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSizeProportionalMinY = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.LEVEL_ALIGNMENT_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					levelAlignment = System.Int32.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.LEVEL_DIRECTION_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					levelDirection = System.Int32.Parse(hashTable[key].ToString());
				}
			}

			/// <summary>
			/// Copies all thirteen values. The setters only store values, so the order of
			/// assignment does not matter.
			/// </summary>
			public void		Copy(HierarchicalSettings other)
			{
				layoutQuality						= other.layoutQuality;
				levelAlignment						= other.levelAlignment;
				levelDirection						= other.levelDirection;
				nodesConstHorizontalSpacing			= other.nodesConstHorizontalSpacing;
				nodesConstHorizontalSpacingMax		= other.nodesConstHorizontalSpacingMax;
				nodesConstVerticalSpacing			= other.nodesConstVerticalSpacing;
				nodesConstVerticalSpacingMax		= other.nodesConstVerticalSpacingMax;
				nodeSizeProportionalX				= other.nodeSizeProportionalX;
				nodeSizeProportionalMinX			= other.nodeSizeProportionalMinX;
				nodeSizeProportionalY				= other.nodeSizeProportionalY;
				nodeSizeProportionalMinY			= other.nodeSizeProportionalMinY;
				nodesProportionalHorizontalSpacing	= other.nodesProportionalHorizontalSpacing;
				nodesProportionalVerticalSpacing	= other.nodesProportionalVerticalSpacing;
			}

			/// <summary>
			/// Defaults: quality 1, constant spacing 17 with a maximum of 500 in each direction,
			/// proportion 1 with a minimum of 0.25 on each axis, and level direction 3. The
			/// proportional spacings and level alignment start at 0.
			/// </summary>
			private int m_LayoutQuality			= 1;
			private double m_NodesConstHorizontalSpacing = 17;
			private double m_NodesConstHorizontalSpacingMax = 500;
			private double m_NodesConstVerticalSpacing = 17;
			private double m_NodesConstVerticalSpacingMax = 500;
			private double m_NodeSizeProportionalX = 1;
			private double m_NodeSizeProportionalMinX = 0.25;
			private double m_NodeSizeProportionalY = 1;
			private double m_NodeSizeProportionalMinY = 0.25;
			private int m_LevelDirection = 3;
			private double m_NodesProportionalHorizontalSpacing;
			private double m_NodesProportionalVerticalSpacing;
			private int m_LevelAlignment;
		}

		/// <summary>
		/// Quality, node and edge spacing in each direction with maxima, and separate X and Y
		/// node-size proportions with minimums, for the orthogonal style.
		/// </summary>
		public class OrthogonalSettings
		{
			public int layoutQuality
			{
				get
				{
					return m_LayoutQuality;
				}
				set
				{
					m_LayoutQuality = value;
				}
			}

			public double nodesHorizontalSpacing
			{
				get
				{
					return m_NodesHorizontalSpacing;
				}
				set
				{
					m_NodesHorizontalSpacing = value;
				}
			}

			public double nodesHorizontalSpacingMax
			{
				get
				{
					return m_NodesHorizontalSpacingMax;
				}
				set
				{
					m_NodesHorizontalSpacingMax = value;
				}
			}

			public double nodesVerticalSpacing
			{
				get
				{
					return m_NodesVerticalSpacing;
				}
				set
				{
					m_NodesVerticalSpacing = value;
				}
			}

			public double nodesVerticalSpacingMax
			{
				get
				{
					return m_NodesVerticalSpacingMax;
				}
				set
				{
					m_NodesVerticalSpacingMax = value;
				}
			}

			public double nodeSizeProportionalX
			{
				get
				{
					return m_NodeSizeProportionalX;
				}
				set
				{
					m_NodeSizeProportionalX = value;
				}
			}

			public double nodeSizeProportionalMinX
			{
				get
				{
					return m_NodeSizeProportionalMinX;
				}
				set
				{
					m_NodeSizeProportionalMinX = value;
				}
			}

			public double nodeSizeProportionalY
			{
				get
				{
					return m_NodeSizeProportionalY;
				}
				set
				{
					m_NodeSizeProportionalY = value;
				}
			}

			public double nodeSizeProportionalMinY
			{
				get
				{
					return m_NodeSizeProportionalMinY;
				}
				set
				{
					m_NodeSizeProportionalMinY = value;
				}
			}

			public double edgesHorizontalSpacing
			{
				get
				{
					return m_EdgesHorizontalSpacing;
				}
				set
				{
					m_EdgesHorizontalSpacing = value;
				}
			}

			public double edgesHorizontalSpacingMax
			{
				get
				{
					return m_EdgesHorizontalSpacingMax;
				}
				set
				{
					m_EdgesHorizontalSpacingMax = value;
				}
			}

			public double edgesVerticalSpacing
			{
				get
				{
					return m_EdgesVerticalSpacing;
				}
				set
				{
					m_EdgesVerticalSpacing = value;
				}
			}

			public double edgesVerticalSpacingMax
			{
				get
				{
					return m_EdgesVerticalSpacingMax;
				}
				set
				{
					m_EdgesVerticalSpacingMax = value;
				}
			}
			
			/// <summary>
			/// Thirteen keys under the orthogonal prefix; the quality and proportion names match
			/// those of other groups and differ only by prefix.
			/// </summary>
			public void GetElements( Hashtable hashTable )
			{
				System.String begin = Properties.Resources.ORTHOGONAL_PREFIX;
				hashTable[begin+Properties.Resources.QUALITY_ATTR] = layoutQuality.ToString();
				hashTable[begin+Properties.Resources.NODES_HORZ_SPACING_ATTR] = nodesHorizontalSpacing.ToString();
				hashTable[begin+Properties.Resources.NODES_HORZ_SPACING_MAX_ATTR] = nodesHorizontalSpacingMax.ToString();
				hashTable[begin+Properties.Resources.NODES_VERT_SPACING_ATTR] = nodesVerticalSpacing.ToString();
				hashTable[begin+Properties.Resources.NODES_VERT_SPACING_MAX_ATTR] = nodesVerticalSpacingMax.ToString();
				hashTable[begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_X_ATTR] = nodeSizeProportionalX.ToString();
				hashTable[begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_X_MIN_ATTR] = nodeSizeProportionalMinX.ToString();
				hashTable[begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_Y_ATTR] = nodeSizeProportionalY.ToString();
				hashTable[begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_Y_MIN_ATTR] = nodeSizeProportionalMinY.ToString();
				hashTable[begin+Properties.Resources.EDGES_HORZ_SPACING_ATTR] = edgesHorizontalSpacing.ToString();
				hashTable[begin+Properties.Resources.EDGES_HORZ_SPACING_MAX_ATTR] = edgesHorizontalSpacingMax.ToString();
				hashTable[begin+Properties.Resources.EDGES_VERT_SPACING_ATTR] = edgesVerticalSpacing.ToString();
				hashTable[begin+Properties.Resources.EDGES_VERT_SPACING_MAX_ATTR] = edgesVerticalSpacingMax.ToString();
			}

			/// <summary>
			/// Quality is parsed as an integer and the twelve spacing and proportion values as
			/// doubles. Each key is optional, and a value that cannot be parsed throws.
			/// </summary>
			public void LoadSettings( Hashtable hashTable )
			{
				System.String begin = Properties.Resources.ORTHOGONAL_PREFIX;
				System.String key = begin+Properties.Resources.QUALITY_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					layoutQuality = System.Int32.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODES_HORZ_SPACING_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodesHorizontalSpacing = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODES_HORZ_SPACING_MAX_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodesHorizontalSpacingMax = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODES_VERT_SPACING_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodesVerticalSpacing = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODES_VERT_SPACING_MAX_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodesVerticalSpacingMax = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_X_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSizeProportionalX = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_X_MIN_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSizeProportionalMinX = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_Y_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSizeProportionalY = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.NODE_SIZE_PROPORTIONAL_Y_MIN_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodeSizeProportionalMinY = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.EDGES_HORZ_SPACING_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					edgesHorizontalSpacing = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.EDGES_HORZ_SPACING_MAX_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					edgesHorizontalSpacingMax = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.EDGES_VERT_SPACING_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					edgesVerticalSpacing = System.Double.Parse(hashTable[key].ToString());
				}

				key = begin+Properties.Resources.EDGES_VERT_SPACING_MAX_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					edgesVerticalSpacingMax = System.Double.Parse(hashTable[key].ToString());
				}
			}

			/// <summary>
			/// Copies all thirteen orthogonal values.
			/// </summary>
			public void		Copy(OrthogonalSettings other)
			{
				edgesHorizontalSpacing			= other.edgesHorizontalSpacing;
				edgesHorizontalSpacingMax		= other.edgesHorizontalSpacingMax;
				edgesVerticalSpacing			= other.edgesVerticalSpacing;
				edgesVerticalSpacingMax			= other.edgesVerticalSpacingMax;
				layoutQuality					= other.layoutQuality;
				nodesHorizontalSpacing			= other.nodesHorizontalSpacing;
				nodesHorizontalSpacingMax		= other.nodesHorizontalSpacingMax;
				nodeSizeProportionalX			= other.nodeSizeProportionalX;
				nodeSizeProportionalMinX		= other.nodeSizeProportionalMinX;
				nodeSizeProportionalY			= other.nodeSizeProportionalY;
				nodeSizeProportionalMinY		= other.nodeSizeProportionalMinY;
				nodesVerticalSpacing			= other.nodesVerticalSpacing;
				nodesVerticalSpacingMax			= other.nodesVerticalSpacingMax;
			}
			
			/// <summary>
			/// Defaults: quality 1, node spacing 17 and edge spacing 5 in each direction, every
			/// maximum 500, and proportion 1 with a minimum of 0.25 on each axis.
			/// </summary>
			private int m_LayoutQuality			= 1;
			private double m_NodesHorizontalSpacing = 17;
			private double m_NodesHorizontalSpacingMax = 500;
			private double m_NodesVerticalSpacing = 17;
			private double m_NodesVerticalSpacingMax = 500;
			private double m_NodeSizeProportionalX = 1;
			private double m_NodeSizeProportionalMinX = 0.25;
			private double m_NodeSizeProportionalY = 1;
			private double m_NodeSizeProportionalMinY = 0.25;
			private double m_EdgesHorizontalSpacing = 5;
			private double m_EdgesHorizontalSpacingMax = 500;
			private double m_EdgesVerticalSpacing = 5;
			private double m_EdgesVerticalSpacingMax = 500;
		}


		/// <summary>
		/// Flags named for SVG and TSL input and output and for log files, plus node and edge
		/// thresholds. They are saved under the debug tag with unprefixed names.
		/// </summary>
		public class DebugSettings
		{
			public bool generateInputSvg
			{
				get
				{
					return m_bGenerateInputSvg;
				}
				set
				{
					m_bGenerateInputSvg = value;
				}
			}

			public bool generateOutputSvg
			{
				get
				{
					return m_bGenerateOutputSvg;
				}
				set
				{
					m_bGenerateOutputSvg = value;
				}
			}

			public bool generateInputTsl
			{
				get
				{
					return m_bGenerateInputTsl;
				}
				set
				{
					m_bGenerateInputTsl = value;
				}
			}

			public bool generateOutputTsl
			{
				get
				{
					return m_bGenerateOutputTsl;
				}
				set
				{
					m_bGenerateOutputTsl = value;
				}
			}

			public int nodesThreshold
			{
				get
				{
					return m_nodesThreshold;
				}
				set
				{
					m_nodesThreshold = value;
				}
			}

			public int edgesThreshold
			{
				get
				{
					return m_edgesThreshold;
				}
				set
				{
					m_edgesThreshold = value;
				}
			}

			public bool generateTSLogFiles
			{
				get
				{
					return m_bGenerateTSLogFiles;
				}
				set
				{
					m_bGenerateTSLogFiles = value;
				}
			}
	
			/// <summary>
			/// Writes seven entries into a table created with room for seven, then into option
			/// elements under the debug tag.
			/// </summary>
			public void SaveSettingsToXML( XmlDocument doc,	XmlElement rootElem )
			{
				XmlElement elem = doc.CreateElement( Properties.Resources.DEBUG_TAG );
				rootElem.AppendChild( elem );

				Hashtable hashTable = new Hashtable(7);
				hashTable[Properties.Resources.GENERATE_INPUT_SVG_ATTR] = generateInputSvg.ToString();
				hashTable[Properties.Resources.GENERATE_OUTPUT_SVG_ATTR] = generateOutputSvg.ToString();
				hashTable[Properties.Resources.GENERATE_INPUT_TSL_ATTR] = generateInputTsl.ToString();
				hashTable[Properties.Resources.GENERATE_OUTPUT_TSL_ATTR] = generateOutputTsl.ToString();
				hashTable[Properties.Resources.NODES_THRESHOLD] = nodesThreshold.ToString();
				hashTable[Properties.Resources.EDGES_THRESHOLD] = edgesThreshold.ToString();
				hashTable[Properties.Resources.GENERATE_TS_LOG_FILES] = generateTSLogFiles.ToString();

				LayoutManagerConfig.AddSettingsToXML( doc, elem, hashTable );
			}

			/// <summary>
			/// Flags are parsed with Boolean.Parse and thresholds with Int32.Parse. Absent keys
			/// keep their current values, and a value that cannot be parsed throws after the
			/// earlier keys have been applied.
			/// </summary>
			public void	LoadSettings( Hashtable hashTable )
			{
				System.String key = Properties.Resources.GENERATE_INPUT_SVG_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					generateInputSvg = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.GENERATE_OUTPUT_SVG_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					generateOutputSvg = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.GENERATE_INPUT_TSL_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					generateInputTsl = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.GENERATE_OUTPUT_TSL_ATTR;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					generateOutputTsl = System.Boolean.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.NODES_THRESHOLD;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					nodesThreshold = System.Int32.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.EDGES_THRESHOLD;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					edgesThreshold = System.Int32.Parse(hashTable[key].ToString());
				}

				key = Properties.Resources.GENERATE_TS_LOG_FILES;
				if( hashTable.ContainsKey( key ) == true )
				{ 
					generateTSLogFiles = System.Boolean.Parse(hashTable[key].ToString());
				}
			}

			/// <summary>
			/// Copies all seven debug values.
			/// </summary>
			public void		Copy(DebugSettings other)
			{
				generateInputSvg  =  other.generateInputSvg;
				generateOutputSvg  =  other.generateOutputSvg;
				generateInputTsl =  other.generateInputTsl;
				generateOutputTsl =  other.generateOutputTsl;
				nodesThreshold = other.nodesThreshold;
				edgesThreshold =  other.edgesThreshold;
				generateTSLogFiles  =  other.generateTSLogFiles;
			}
		
			/// <summary>
			/// Defaults: every generation flag off and both thresholds 1000.
			/// </summary>
			private bool m_bGenerateInputSvg;
			private bool m_bGenerateOutputSvg;
			private bool m_bGenerateInputTsl;
			private bool m_bGenerateOutputTsl;
			private int m_nodesThreshold = 1000;
			private int m_edgesThreshold = 1000;
			private bool m_bGenerateTSLogFiles;
		}
	}
}
