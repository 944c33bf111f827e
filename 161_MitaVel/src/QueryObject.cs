/*
 * Models saved search queries of two kinds, a library search and a project search. Each holds
 * search text, boolean field flags and a tree of advanced conditions made of QueryTreeItem nodes.
 * The base class builds the result-column attribute list in three steps: it copies the subclass's
 * pseudo attributes, adds one attribute for each non-custom tree node found by a recursive walk,
 * and renumbers the whole set by ResultIndex. UpdateAttributes goes the other way, writing edited
 * column settings back into those pseudo attributes and tree nodes, matched by name. Both
 * subclasses fill PseudoAttributes in their constructors, and both of these paths iterate it. Each
 * subclass saves and loads itself through its own XML parser class and takes QueryName from the
 * file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using JalreTix;
using MitaVel.XMLParsers;


namespace MitaVel
{
	#region base Find Properties Object
    /// <summary>
    /// Shared state and attribute handling for both query kinds; subclasses supply the emptiness
    /// test and XML persistence.
    /// </summary>
    public abstract class QueryObject
    {
		#region Constructor
        public QueryObject()
        {
            AdvancedOptions = new List<QueryTreeItem>();
			ViewResultsIn = FindResultWnd.FindResultWindow_1; //default result window;
        }
		#endregion

		#region Abstract methods
		public abstract void SerializeToXML(string fileName);
		public abstract void DeSerializeFromXML(string fileName);
		public abstract bool IsEmpty();
		#endregion

		#region Public Properties
        /// <summary>
        /// Flag for searching the name field; false here by default, but each subclass constructor
        /// sets it.
        /// </summary>
        public bool Name { get; set; } = false;
        public string QueryName { get; set; }
        /// <summary>
        /// The private setter is never called in the shown code, so the base value stays null;
        /// FavoritesQueryObject overrides it with a computed getter.
        /// </summary>
        public virtual string AutoReplaceAttributeName { get; private set; }
        public String FindWhat { get; set; }
        public string SearchType { get; set; }
        public List<string> Vendors { get; set; }
        public List<QueryTreeItem> AdvancedOptions { get; set; }
        protected FindResultWnd ViewResultsIn { get; set; }
		#endregion

		#region Public methods
		public virtual void FixQuery()
        {
            // A query with no text and no field flags becomes a Name search with "%" as its text.
            if (IsEmpty())
            {
                FindWhat = "%";
                Name = true;
                return;
            }

            // Flags set but no text: only the text becomes "%" and the flags stay as they are.
            // Example: new LibQueryObject() has empty text but PartNumber and Devices true, so
            // IsEmpty is false and it ends with FindWhat "%" and Name still false.
            if (string.IsNullOrEmpty(FindWhat))
                FindWhat = "%";
        }

        public Dictionary<string, AttributeProperty> PseudoAttributes { get; set; } //pseudo attributes, that means host name, IP address mask etc.
        protected Dictionary<string, AttributeProperty> Attributes { get; set; }

      /// <summary>
      /// Reorder attributes
      /// </summary>
      /// <param name="inAttributes">in attributes</param>
      /// <returns>reordered attributes</returns>
      public Dictionary<string, AttributeProperty> ReorderAttributes(Dictionary<string, AttributeProperty> inAttributes)
        {
            // Builds a new dictionary ordered by ResultIndex and then renumbers it. The
            // AttributeProperty objects are shared with inAttributes, so their ResultIndex values
            // change in the caller's dictionary too.
            Dictionary<string, AttributeProperty> ret = new Dictionary<string, AttributeProperty>();

            // Scans indices up to twice the count, so entries with gaps in their numbering are
            // still placed by index. Example: A=2, B=-1, C=0 gives nAttr 6; C is placed at i=0 and
            // A at i=2, the next loop appends B, and renumbering yields C=0, A=1, B=2.
            int nAttr = inAttributes.Count * 2;
			for (int i = 0; i < nAttr; i++)
            {
                foreach (KeyValuePair<string, AttributeProperty> attribute in inAttributes)
                {
                    // Only the first entry found with a given index is placed for it; entries with
                    // an empty key are left out in both loops.
                    if (attribute.Value.ResultIndex == i && !attribute.Key.Equals(string.Empty))
                    {
                        ret[attribute.Key] = attribute.Value;
                        break;
                    }
                }
            }

            //attributes with index > inAttributes.Count
            foreach (KeyValuePair<string, AttributeProperty> attribute in inAttributes)
            {
                // Appends entries with index -1 or at least nAttr after the placed ones, in
                // enumeration order.
                if (attribute.Value.ResultIndex == -1 || attribute.Value.ResultIndex >= nAttr)
                {
                    if (!attribute.Key.Equals(string.Empty))
                        ret[attribute.Key] = attribute.Value;
                }
            }

            //renindex attr
            int i1 = 0;
            // Renumbers from 0 in ret's enumeration order. It assigns through the value object, so
            // the dictionary itself is not modified while it is enumerated.
            foreach (KeyValuePair<string, AttributeProperty> attribute in ret)
                ret[attribute.Key].ResultIndex = i1++;

            return ret;
        }

      /// <summary>
      /// Get Attributes
      /// </summary>
      public Dictionary<string, AttributeProperty> GetAttributes()
        {
            // Each pseudo attribute is rebuilt as a new AttributeProperty from the stored one, so
            // the renumbering in ReorderAttributes leaves PseudoAttributes untouched.
            Dictionary<string, AttributeProperty> ret = new Dictionary<string, AttributeProperty>();

            foreach (KeyValuePair<string, AttributeProperty> attribute in PseudoAttributes)
                ret[attribute.Key] = new AttributeProperty(attribute.Value);


			// Tree attributes are added afterwards, so a tree node whose full name equals a pseudo
			// key, such as "Name", replaces that entry.
			CollectAttr(AdvancedOptions, ret);

			return ReorderAttributes(ret);
        }
      /// <summary>
      /// Update Attributes
      /// </summary>
      /// <param name="AttributeProperties">Attribute properties</param>
      public bool UpdateAttributes(Dictionary<string, AttributeProperty> AttributeProperties)
        {
            // Null input returns false and changes nothing; any other input returns true.
            if (AttributeProperties == null)
                return false;

            // Matches on AttributeProperty.Name, not on the dictionary key, and copies only the
            // display settings from the first match; unmatched pseudo attributes keep their
            // values.
            foreach (KeyValuePair<string, AttributeProperty> myAttributeProp in PseudoAttributes)
            {
                foreach (KeyValuePair<string, AttributeProperty> freshAttributeProp in AttributeProperties)
                    if (myAttributeProp.Value.Name == freshAttributeProp.Value.Name)
                    {
                        myAttributeProp.Value.DisplayName = freshAttributeProp.Value.DisplayName;
                        myAttributeProp.Value.Show = freshAttributeProp.Value.Show;
                        myAttributeProp.Value.AutoReplace = freshAttributeProp.Value.AutoReplace;
                        myAttributeProp.Value.ResultIndex = freshAttributeProp.Value.ResultIndex;
                        break;
                    }
            }

            // Tree nodes receive the same settings through the recursive walk; its return value is
            // ignored.
            UpdatetAttr(AdvancedOptions, AttributeProperties);

            return true;
        }
		#endregion

		#region Private methods

		/// <summary>
		/// Depth-first walk that copies display settings onto each non-custom node whose full name
		/// equals an attribute's Name.
		/// </summary>
		private static bool UpdatetAttr(List<QueryTreeItem> advancedOptions, Dictionary<string, AttributeProperty> attributes)
        {
            if (advancedOptions == null || attributes == null)
                return false;

			foreach (var option in advancedOptions)
			{
				// Custom nodes get no settings, though their children are still visited. A Ports
				// node is skipped with continue, which also skips its children.
				if (!option.CustomAttr)
				{
					//special handling of port (DTA-3970)
					if (option.Unit != null && option.Unit.Equals("Ports")) //there not should be any correspondance in attributes dict; this prevent of inserting port attrs to "Attributes" key in myFindProjRes table (cf. SaveAdvFavQueryToXML)
						continue;
					//end of special handling

					foreach (KeyValuePair<string, AttributeProperty> attribute in attributes)
						if (option.GetFullAttrName() == attribute.Value.Name)
						{
							option.AttrDisplayName = attribute.Value.DisplayName;
							option.AttrShow = attribute.Value.Show;
							// AutoReplace is compared with true, so a null value clears the node's
							// flag.
							option.AttrAutoReplace = attribute.Value.AutoReplace == true;
							option.ResultIndex = attribute.Value.ResultIndex;
							break;
						}
				}
				if (option.Items != null && option.Items.Count > 0)
					UpdatetAttr(option.Items, attributes);
			}
			return true;
		}

		/// <summary>
		/// Depth-first walk that adds one AttributeProperty per non-custom node, keyed by its full
		/// name. A later node with the same full name overwrites an earlier one, and custom nodes
		/// contribute only through their children.
		/// </summary>
		private static bool CollectAttr(List<QueryTreeItem> advancedOptions, Dictionary<string, AttributeProperty> attributes)
        {
            if (advancedOptions == null || attributes == null)
                return false;

            foreach (var option in advancedOptions)
            {
                if (!option.CustomAttr)
                {
                    String AttrName = option.GetFullAttrName();
                    bool AttrAutoReplace = false;
                    // Only an exact empty AttrDisplayName falls back to the full name; the default
                    // null is passed through as null. The fourth argument is always false here,
                    // and the node's AttrAutoReplace goes in fifth.
                    attributes[AttrName] = new AttributeProperty(AttrName,
                                                                 string.Empty == option.AttrDisplayName ? AttrName : option.AttrDisplayName,
																 option.AttrShow,
                                                                 AttrAutoReplace,
                                                                 option.AttrAutoReplace,
                                                                 option.ResultIndex);
                }
                if (option.Items != null && option.Items.Count > 0)
                    CollectAttr(option.Items, attributes);
            }
            return true;
        }
		#endregion
	}
	#endregion

	#region Inherited Library Find Properties Object
	/// <summary>
	/// Library Find Properties
	/// </summary>
    public class LibQueryObject : QueryObject
    {
		#region Constructors
		/// <summary>
		/// Copies each flag into its property, marks the search type "Lib" and sets seven pseudo
		/// attributes, all shown, unnumbered (-1) and not auto-replaced. Vendors is not set here.
		/// </summary>
		public LibQueryObject(string findWhat, 
            bool bPartNumber,
            bool bName,
            bool bDescription, 
            bool bDevices,
            bool bSpares,
            bool bServices,
            bool bComponents,
            bool bRefurbished,
            bool bEOL,
            bool bMatchExactString)
        {
            this.FindWhat = findWhat;
            this.PartNumber = bPartNumber;
            this.Name = bName;
            this.Description = bDescription;
            this.Devices = bDevices;
            this.Spares = bSpares;
            this.Services = bServices;
            this.Components = bComponents;
            this.Refurbished = bRefurbished;
            this.EOL = bEOL;
            this.MatchExactString = bMatchExactString;
            this.SearchType = "Lib";
			
			PseudoAttributes = new Dictionary<string, AttributeProperty>();
			//These attrs are showed in attr window even if they not appear as tags in sql statement
			PseudoAttributes["Part Number"] = new AttributeProperty("Part Number", null, true, false, false, -1); //last values of constructor are AutoReplace and ResultIndex
			PseudoAttributes["Name"] = new AttributeProperty("Name", null, true, false, false, -1);
			PseudoAttributes["Category"] = new AttributeProperty("Category", null, true, false, false, -1);
			PseudoAttributes["Description"] = new AttributeProperty("Description", null, true, false, false, -1);
			PseudoAttributes["Vendor"] = new AttributeProperty("Vendor", null, true, false, false, -1);
			PseudoAttributes["Folder"] = new AttributeProperty("Folder", null, true, false, false, -1);
			PseudoAttributes["Price(Catalog)"] = new AttributeProperty("Price(Catalog)", null, true, false, false, -1);
		}
		/// <summary>
		/// Convenience form: only PartNumber and Devices are turned on.
		/// </summary>
		public LibQueryObject(string findWhat)
            : this(findWhat, true, false, false, true, false, false, false, false, false, false)
        { }

		/// <summary>
		/// Empty text, but because of the flags above, this query is not IsEmpty.
		/// </summary>
		public LibQueryObject()
            : this(string.Empty)
        {}
		#endregion

		#region Public methods
		/// <summary>
		/// MatchExactString is not part of the check, so it never makes a query non-empty on its
		/// own.
		/// </summary>
		public override bool IsEmpty()
        {
            return  string.IsNullOrEmpty(FindWhat)
                    && (PartNumber == false
                        && Name == false
                        && Description == false
                        && Devices == false
                        && Spares == false
                        && Services == false
                        && Components == false
                        && Refurbished == false
                        && EOL == false);
        }

        /// <summary>
        /// serialize LIB Properties to XML file
        /// </summary>
        /// <param name="fileName">file name</param>
		public override void SerializeToXML(string fileName)
        {
            // An empty name returns before anything is written or QueryName is changed.
            if (fileName.Equals(string.Empty))
                return;

			var parser = new AdvancedLibFindXMLParser();
            XElement xmlRoot = parser.SaveAdvLibQueryToXML(this);

            // A null root writes nothing, yet QueryName is still taken from the file name below.
            if (xmlRoot != null)
                xmlRoot.Save(fileName);

            // Example: "queries/lan.xml" gives QueryName "lan".
            QueryName = Path.GetFileNameWithoutExtension(fileName);
        }
        /// <summary>
        /// deserialize LIB Properties to XML file
        /// </summary>
        /// <param name="fileName">file name</param>
		public override void DeSerializeFromXML(string fileName)
        {
            if (fileName.Equals(string.Empty))
                return;

            XElement xmlRoot = null;
            try {
                // Any load error is logged as a warning and the method returns with the object and
                // QueryName unchanged.
                xmlRoot = XElement.Load(fileName);
            } catch (Exception ex) {
                ElterixLogger.Instance.DefaultLogger.WriteWarning(this, ex);
                return;
            }

            var parser = new AdvancedLibFindXMLParser();

            // The parser fills this object's properties from the loaded element.
            parser.LoadAdvLibQueryFromXML(this, xmlRoot);

            QueryName = Path.GetFileNameWithoutExtension(fileName);
        }
		#endregion

		#region Public members
		public bool PartNumber { get; set; }
        public bool Description { get; set; }
        public bool Devices { get; set;  }
        public bool Spares { get; set; }
        public bool Services { get; set; }
        public bool Components { get; set; }
        public bool Refurbished { get; set; }
        public bool EOL { get; set; }
        public bool MatchExactString { get; set; }
		#endregion
	}
	#endregion

	#region Inherited Favorites Find Properties Object
	/// <summary>
	/// Favorites Find Properties
	/// </summary>
    public sealed class FavoritesQueryObject : QueryObject
    {
		#region Constructor
		/// <summary>
		/// Name is the only flag turned on, so even an empty findWhat does not make the query
		/// IsEmpty. The search type is "Proj", and the pseudo set has Project and Drawing where the
		/// library query has Folder and Price(Catalog).
		/// </summary>
		public FavoritesQueryObject(string findWhat)
        {
            this.FindWhat = findWhat;
            this.MatchWholeWord = false;
            this.LookInChildren = false;
            this.HostName = false;
            this.IPAddressMask = false;
            this.MACAddress = false;
            this.Name = true;
            this.Vendor = false;
            this.Description = false;
            this.PartNumber = false;
            this.SearchType = "Proj";

			PseudoAttributes = new Dictionary<string, AttributeProperty>();
			PseudoAttributes["Part Number"] = new AttributeProperty("Part Number", null, true, false, false, -1);
			PseudoAttributes["Name"] = new AttributeProperty("Name", null, true, false, false, -1);
			PseudoAttributes["Category"] = new AttributeProperty("Category", null, true, false, false, -1);
			PseudoAttributes["Description"] = new AttributeProperty("Description", null, true, false, false, -1);
			PseudoAttributes["Vendor"] = new AttributeProperty("Vendor", null, true, false, false, -1);
			PseudoAttributes["Project"] = new AttributeProperty("Project", null, true, false, false, -1);
			PseudoAttributes["Drawing"] = new AttributeProperty("Drawing", null, true, false, false, -1);
		}
		public FavoritesQueryObject()
            : this(string.Empty)
        {}
		#endregion

		#region Public methods

		/// <summary>
		/// MatchCase, MatchWholeWord, LookInChildren and IsFavorites are not part of the check.
		/// </summary>
		public override bool IsEmpty()
        {
            return  string.IsNullOrEmpty(FindWhat)
                    && (PartNumber == false
                        && Name == false
                        && Description == false
                        && IPAddressMask == false
                        && MACAddress == false
                        && HostName == false
                        && Vendor == false);
        }

        /// <summary>
        /// serialize Advanced properties to XML object
        /// </summary>
        /// <param name="fileName">file name to be stored</param>
		public override void SerializeToXML(string fileName)
        {
            if (fileName.Equals(string.Empty))
                return;

			var parser = new AdvancedFavFindXmlParser();
			XElement root = parser.SaveAdvFavQueryToXML(this);
            // Nothing is saved on a null root, but QueryName is still updated.
            if (root != null)
                root.Save(fileName);

            QueryName = Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// deserialize Advanced properties from XML object
        /// </summary>
		public override void DeSerializeFromXML(string fileName)
        {
            if (fileName.Equals(string.Empty))
                return;

            XElement xmlRoot = null;
            try {
                // As in the library query, a load error is logged and leaves the object unchanged.
                xmlRoot = XElement.Load(fileName);
            } catch (Exception ex) {
                ElterixLogger.Instance.DefaultLogger.WriteWarning(this, ex);
                return;
            }

			var parser = new AdvancedFavFindXmlParser();
            parser.LoadAdvFavQueryFromXML(this, xmlRoot);

            QueryName = Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// Autoreplace attribute name
        /// </summary>
        public override string AutoReplaceAttributeName
        {
            get
            {
                // Rebuilds the full attribute list on every read and returns the Name of the first
                // entry, in reordered order, whose AutoReplace is true, or an empty string if
                // there is none.
                foreach (var attribute in GetAttributes().Values)
                {
                    if (attribute.AutoReplace != null && attribute.AutoReplace == true)
                        return attribute.Name;
                }
                return string.Empty;
            }
        }
        #endregion

        #region Public methods

        public bool IsFavorites { get; set; }

        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool LookInChildren { get; set; }

        //left panel properties
        public bool Vendor { get; set; }
        public bool Description { get; set; }
        public bool PartNumber { get; set; }

        //right panel properties
        public bool HostName { get; set; }
        public bool IPAddressMask { get; set; }
        public bool MACAddress { get; set; }
		#endregion
	}
	#endregion

	#region tree view item of advanced properties 
	/// <summary>
	/// One condition in the advanced-search tree. Child conditions live in Items, and the Attr*
	/// members and ResultIndex hold its result-column settings.
	/// </summary>
	public class QueryTreeItem
    {
        public QueryTreeItem()
        {
            CustomAttr = false; //this item is initialized as regular attribute, not custom (search attribute)
            AttrShow = true;
            // The shown code never reassigns Items, so it stays non-null for items built here.
            Items = new List<QueryTreeItem>();
            AttrDisplayName = null;
            AttrAutoReplace = false;
            // -1 marks the column as unnumbered, which ReorderAttributes appends after the
            // numbered ones.
            ResultIndex = -1;
        }

        public QueryTreeItem(string logicOper, string attrGroup, string attrName, string unit, string oper, string attrVal): this()
        {
            this.LogicOperator = logicOper;
            this.AttrGroup = attrGroup;
            this.AttrName = attrName;
            this.Unit = unit;
            this.Operator = oper;
            this.AttrVal = attrVal;
        }

        /// <summary>
        /// Enum form: both operators are stored as their string values, in the same fields the
        /// string form fills.
        /// </summary>
        public QueryTreeItem(QueryLogicalOperator logicOper, string attrGroup, string attrName, string unit, QueryFindOperator oper, string attrVal) : this()
        {
            this.LogicOperator = logicOper.GetStringValue();
            this.AttrGroup = attrGroup;
            this.AttrName = attrName;
            this.Unit = unit;
            this.Operator = oper.GetStringValue();
            this.AttrVal = attrVal;
        }

		#region Public methods

        public bool CustomAttr { get; set; }

        
        public string BracketsOpen { get; set; }
        public string BracketsClose { get; set; }
        public string LogicOperator { get; set; }
        public string AttrGroup { get; set; }
        public string AttrName { get; set; }
        public string Unit { get; set; }
        public string Operator { get; set; }
        public string AttrVal { get; set; }
        public string DisplayVal { get; set; }

        
        public bool StringOperator
        {
            // A null or empty unit counts as a string condition; "Date", "Yes/No" and "Ports"
            // select the other three checks, and any other unit makes all four false.
            get { return Unit == null || Unit == string.Empty ? true : false; }
        }

        public bool DateOperator
        {
            get { return Unit == "Date" ? true : false; }
        }
        public bool BooleanOperator
        {
            get { return Unit == "Yes/No" ? true : false; }
        }
        public bool ProtocolOperator
        {
            get { return Unit == "Ports" ? true : false; }
        }
        public int ResultIndex { get; set; }

        public List<QueryTreeItem> Items { get; private set; }
        public string GetFullAttrName()
        {
            // Examples with AttrName "Size.X": unit "mm" gives "Size_X (mm)", "Date" or "Yes/No"
            // gives "Size_X", and "" gives "Size_X"; a null unit or "Ports" leaves "Size.X"
            // unchanged.
            string sAttrFullName = this.AttrName;
            if (this.Unit != null && !this.Unit.Equals("Ports"))
            {
                sAttrFullName = sAttrFullName.Replace('.', '_');

                if (this.Unit != string.Empty && this.Unit != "Yes/No" && this.Unit != "Date")
                    sAttrFullName += String.Format(" ({0})", this.Unit);
            }

            return sAttrFullName;
        }


        public String AttrDisplayName { get; set; }
        public bool AttrShow { get; set; }
        public bool AttrAutoReplace { get; set; }
		#endregion
	}
	#endregion
}
