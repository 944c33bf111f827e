/*
 * Two independent helpers work on XML. XmlConfigurationManager is a lazily created singleton
 * holding two configuration documents: a default one read from a folder under the application's
 * startup directory, and a per-user one under the roaming ApplicationData folder, which is created
 * by copying the default file the first time it is needed. Reads look in the user document first
 * and fall back to the default; writes change only the user document and save it to disk.
 * XmlFilterManager handles line-item XML whose nodeList elements hold nested node elements. Its
 * static sort methods reorder the children of lowest-level or chassis groups by an attribute that
 * the document itself names, and its CreateXmlFilter entry points remove leaf nodes whose
 * attributes match filter values, also removing parents that this leaves empty. Filter inputs are
 * kept in properties of one shared instance, so each filter run happens under a static lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml;
using System.IO;
using System.Windows.Forms;

namespace ZenraFen
{
    public class XmlConfigurationManager
    {
        /// <summary>
        /// Stays null until the first read of CreateInstance.
        /// </summary>
        private static XmlConfigurationManager _instance = null;
        private static object syncObject = new object();
        private const string XML_FILE = @"DXConfiguration.xml";
        /// <summary>
        /// Relative folder combined with the roaming ApplicationData folder to locate the per-user
        /// copy.
        /// </summary>
        private const string XML_PATH_APP = @"Solbetia\DesignXpert\PREFERENCES\";
        /// <summary>
        /// Relative to Application.StartupPath; holds the default document that seeds the user
        /// copy.
        /// </summary>
        private const string XML_PATH_DB = @"Db\Files\PREFERENCES\";
        private const string XML_ROOT_NODE = "DXConfiguration";

        /// <summary>
        /// Per-user document: searched first by reads and the only document that SetXmlDataValue
        /// changes and saves.
        /// </summary>
        private XDocument _xmlDocApp;
        /// <summary>
        /// Default document, used as the read fallback and never written.
        /// </summary>
        private XDocument _xmlDocDB;

        /// <summary>
        /// Both loaders catch their own errors and their results are ignored, so either document
        /// may stay null after construction.
        /// </summary>
        private XmlConfigurationManager()
        {
            LoadXMLDefaultValues();
            LoadXmlUserData();
        }

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the instance exists, and the
        /// inner test stops two threads that both saw null from each building an instance. Because
        /// the constructor catches its load errors, an instance is returned even when no file could
        /// be read.
        /// </summary>
        public static XmlConfigurationManager CreateInstance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncObject)
                    {
                        if (_instance == null)
                            _instance = new XmlConfigurationManager();
                    }
                }

                return _instance;
            }
        }

        private string GetXmlPathUserData
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    XML_PATH_APP, 
                    XML_FILE);
            }
        }

        private string GetDirectoryPathUserData
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    XML_PATH_APP);
            }
        }

        private string GetXmlPathDefaultData
        {
            get
            {
                return Path.Combine(Application.StartupPath, XML_PATH_DB, XML_FILE);
            }
        }

        /// <summary>
        /// Creates the user folder if needed and copies the default file there only when no user
        /// file exists, so an existing user file is never overwritten. It then parses the user
        /// file. Any failure, such as a missing default, denied access or malformed XML, returns
        /// false and leaves _xmlDocApp unchanged.
        /// </summary>
        private bool LoadXmlUserData()
        {
            string xmlPath = string.Empty;
            try
            {
                var dirPath = GetDirectoryPathUserData;
                if (!Directory.Exists(dirPath))
                    Directory.CreateDirectory(dirPath);

                xmlPath = GetXmlPathUserData;
                if (!File.Exists(xmlPath))
                    File.Copy(GetXmlPathDefaultData, xmlPath);

                _xmlDocApp = XDocument.Load(xmlPath);
            }
            catch
            {
                return false;
            }

            return true;
        }

        private bool LoadXMLDefaultValues()
        {
            try
            {
                _xmlDocDB = XDocument.Load(GetXmlPathDefaultData);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Looks up Root/group/node, trying the user document first and then the default. The
        /// GENERAL group is always read from the default document, so a GENERAL value written to
        /// the user file is never returned. A hit returns true with the text. When the default
        /// lacks the group or node, it returns false with an empty string.
        /// </summary>
        private bool GetXmlDataValue(CONFIGURATION_GROUP_PARAMS groupParam, CONFIGURATION_PARAMS nodeParam, out string nodeValue)
        {
            nodeValue = null;
            // Enum values cast from numbers with no named member are rejected here, because their
            // ToString would produce digits instead of an element name.
            if (!Enum.IsDefined(typeof(CONFIGURATION_GROUP_PARAMS), groupParam) ||
                !Enum.IsDefined(typeof(CONFIGURATION_PARAMS), nodeParam))
                return false;

            string r1 = groupParam.ToString();
            string r2 = nodeParam.ToString();
            try
            {
                if (_xmlDocApp != null && groupParam != CONFIGURATION_GROUP_PARAMS.GENERAL)
                {
                    var r1Result = _xmlDocApp.Root.Element(r1);
                    if (r1Result != null)
                    {
                        // Only the first matching element in the user document counts.
                        var r2Result = _xmlDocApp.Root.Element(r1).Elements(r2).FirstOrDefault();
                        // An element that exists but is empty gives "", which is not null, so it
                        // still overrides the default value.
                        nodeValue = r2Result?.Value;
                    }
                }

                if (nodeValue != null)
                    return true;

                if (_xmlDocDB == null)
                {
                    nodeValue = string.Empty;
                    return false;
                }

                var xElement = _xmlDocDB.Root.Element(r1);
                if (xElement == null)
                {
                    nodeValue = string.Empty;
                    return false;
                }

                var xResult = xElement.Elements(r2);
                if (xResult == null || !xResult.Any())
                {
                    nodeValue = string.Empty;
                    return false;
                }

                // Single requires exactly one matching element in the default document, whereas
                // the user lookup takes the first.
                nodeValue = xResult.Single() != null ? xResult.Single().Value : string.Empty;
                return true;
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Writes the value to Root/group/node in the user document, adding a group or node element
        /// at the end of its parent when missing, then saves the whole document to the user file.
        /// If the document was never loaded or the file has since been deleted, it is reloaded
        /// first, which recreates the file from the default. When the reload fails, nothing is
        /// written and the result is false.
        /// </summary>
        private bool SetXmlDataValue(
            CONFIGURATION_GROUP_PARAMS groupParam,
            CONFIGURATION_PARAMS nodeParam, 
            string nodeValue)
        {
            if (!Enum.IsDefined(typeof(CONFIGURATION_GROUP_PARAMS), groupParam) ||
                !Enum.IsDefined(typeof(CONFIGURATION_PARAMS), nodeParam))
                return false;

            string r1 = groupParam.ToString();
            string r2 = nodeParam.ToString();
            if (_xmlDocApp == null || !File.Exists(GetXmlPathUserData))
            {
                if (!LoadXmlUserData())
                    return false;
            }

            var rootNode = _xmlDocApp.Root;
            var r1Node = rootNode.Element(r1);
            
            if (r1Node == null)
            {
                try
                {
                    rootNode.Add(new XElement(r1));
                }
                catch
                {
                    return false;
                }
            }
            // Read again after the Add so that r1Node refers to the element now in the tree in
            // both branches.
            r1Node = rootNode.Element(r1);

            var r2Node = r1Node.Element(r2);
            if (r2Node == null)
            {
                try
                {
                    // A null nodeValue adds an empty element, because XElement ignores null
                    // content.
                    rootNode.Element(r1).Add(new XElement(r2, nodeValue));
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                // Only the first element with this name is updated, which matches the first-match
                // rule used for reads.
                r2Node.Value = nodeValue;
            }

            SaveXml(_xmlDocApp, GetXmlPathUserData);
            return true;
        }

        /// <summary>
        /// Does nothing for a null document or an empty path. Otherwise Save is bracketed by
        /// SetFileReadOnly calls with false before and true after; an exception from Save
        /// propagates, and the second call is then skipped.
        /// </summary>
        private void SaveXml(XDocument doc, string filePath)
        {
            if (doc == null || string.IsNullOrEmpty(filePath))
                return;
            
            AsposeWrapper.SetFileReadOnly(filePath, false);
            doc.Save(filePath);
            AsposeWrapper.SetFileReadOnly(filePath, true);
        }

        /// <summary>
        /// Enum.Parse here is case-sensitive and also accepts numeric strings, so the IsDefined
        /// checks turn a number with no named member into false. A null name throws
        /// ArgumentNullException, which derives from ArgumentException and so also yields false.
        /// </summary>
        public static bool TryGetData(string groupName, string nodeName, out string value)
        {
            value = string.Empty;

            CONFIGURATION_GROUP_PARAMS groupParam;
            CONFIGURATION_PARAMS nodeParam;
            try
            {
                groupParam = (CONFIGURATION_GROUP_PARAMS)Enum.Parse(typeof(CONFIGURATION_GROUP_PARAMS), groupName);
                if (!Enum.IsDefined(typeof(CONFIGURATION_GROUP_PARAMS), groupParam))
                    return false;

                nodeParam = (CONFIGURATION_PARAMS)Enum.Parse(typeof(CONFIGURATION_PARAMS), nodeName);
                if (!Enum.IsDefined(typeof(CONFIGURATION_PARAMS), nodeParam))
                    return false;
            }
            catch (ArgumentException)
            {
                return false;
            }

            var instance = CreateInstance;
            if (instance == null)
                return false;

            return TryGetData(groupParam, nodeParam, out value);
        }

        /// <summary>
        /// For enum values that are not defined, GetXmlDataValue sets value to null and returns
        /// false. For a name missing from both documents, it returns false with an empty string.
        /// </summary>
        public static bool TryGetData(CONFIGURATION_GROUP_PARAMS groupParam, CONFIGURATION_PARAMS nodeParam, out string value)
        {
            value = string.Empty;

            var instance = CreateInstance;
            if (instance == null)
                return false;

            return instance.GetXmlDataValue(groupParam, nodeParam, out value);
        }

        /// <summary>
        /// Uses the same name parsing as the string TryGetData overload, then delegates to the enum
        /// overload.
        /// </summary>
        public static bool TrySetData(string groupName, string nodeName, string value)
        {
            CONFIGURATION_GROUP_PARAMS groupParam;
            CONFIGURATION_PARAMS nodeParam;
            try
            {
                groupParam = (CONFIGURATION_GROUP_PARAMS)Enum.Parse(typeof(CONFIGURATION_GROUP_PARAMS), groupName);
                if (!Enum.IsDefined(typeof(CONFIGURATION_GROUP_PARAMS), groupParam))
                    return false;

                nodeParam = (CONFIGURATION_PARAMS)Enum.Parse(typeof(CONFIGURATION_PARAMS), nodeName);
                if (!Enum.IsDefined(typeof(CONFIGURATION_PARAMS), nodeParam))
                    return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            return TrySetData(groupParam, nodeParam, value);
        }

        public static bool TrySetData(
            CONFIGURATION_GROUP_PARAMS groupParam,
            CONFIGURATION_PARAMS nodeParam, 
            string value)
        {
            // The first call anywhere creates the singleton, which loads both files.
            var instance = CreateInstance;
            if (instance == null)
                return false;
            return instance.SetXmlDataValue(groupParam, nodeParam, value);
        }
    }

    public class XmlFilterManager
    {
        #region Constants
        /// <summary>
        /// Separates alternatives in a filter value, as in "A^B". Single-filter parsing drops empty
        /// pieces, but multi-filter parsing keeps them.
        /// </summary>
        private const char FilterDelimeter = '^';
        /// <summary>
        /// Separates category names after the colon in the sortLineItemByAttr value.
        /// </summary>
        private const char CommaDelimeter = ',';

        private const string XmlRootNode = @"ElterixML";
        private const string XmlBodyNode = @"body";
        private const string XmlNodeList = @"nodeList";
        private const string XmlNode = @"node";
        private const string XmlChassisNode = @"chassis";
        private const string XmlGroupAttr = @"group";
        private const string XmlPriceAttr = @"unitPrice1";
        private const string XmlIncludeAttrVal = @"included";
        public static readonly string CcwSortAttrName = @"CCW_ESTIMATE_LINE_NUMBER";
        #endregion

        #region External Static Methods
        /// <summary>
        /// The sort is chosen by attributes on a nodeList element in the XML itself.
        /// sortLineItemByAttr takes precedence; otherwise ccwSortByAttr equal to "1" sorts by
        /// CcwSortAttrName. At most one nodeList may carry each attribute, because SingleOrDefault
        /// throws otherwise. When the XML does not parse or no rule applies, the method returns
        /// false and xml is left unchanged.
        /// </summary>
        public static bool SortXmlLineItemsBasedAttribute(ref string xml)
        {
            XDocument doc;
            try
            {
                doc = XDocument.Parse(xml);
            }
            catch (Exception)
            {
                return false;
            }

            // Get sort name and list
            var attrValSort = doc.Descendants(XmlNodeList)
                .SingleOrDefault(e => !string.IsNullOrEmpty(e.Attribute(@"sortLineItemByAttr")?.Value))?
                .Attribute(@"sortLineItemByAttr")?.Value;
            if (!string.IsNullOrEmpty(attrValSort))
                return SortBasedListOrAttribute(ref xml, attrValSort, doc);

            // Check if that file use asc or desc order
            var attrValOrder = doc.Descendants(XmlNodeList)
                .SingleOrDefault(e => !string.IsNullOrEmpty(e.Attribute(@"ccwSortByAttr")?.Value))?.Attribute(@"ccwSortByAttr")?.Value;
            if (!string.IsNullOrEmpty(attrValOrder) && attrValOrder.Equals(@"1"))
                return SortCcwByAttr(ref xml, CcwSortAttrName, doc);

            return false;
        }

        private static bool SortBasedListOrAttribute(ref string xml, string attrValSort, XContainer doc)
        {
            if (doc == null || string.IsNullOrEmpty(attrValSort))
                return false;

            // Example: "color: Red, Blue" gives attrName "color" and the list ["red","blue"].
            // "color" alone gives an empty list, which means plain alphabetical order. A colon at
            // position 0 is not treated as a separator.
            int index = attrValSort.IndexOf(@":", StringComparison.Ordinal);
            var attrName = index > 0 ? attrValSort.Substring(0, index).Trim() : attrValSort.Trim();
            var val = index > 0 ? attrValSort.Substring(index + 1).Trim() : string.Empty;
            var categortList = val.Split(new[] { CommaDelimeter }, StringSplitOptions.RemoveEmptyEntries).ToList()
                .Select(x => x.ToLower()).ToList();
            // Each node directly under any nodeList starts its own recursive sort.
            doc.Descendants(XmlNodeList).Elements(XmlNode).ToList()
                .ForEach(e => SortXmlNodeBasedListOrAttribute(e, attrName, categortList));
            // The document is re-serialised through ToString, which leaves out any XML declaration
            // the input had.
            xml = doc.ToString();
            return true;
        }

        private static bool SortCcwByAttr(ref string xml, string attrValSort, XContainer doc)
        {
            if (doc == null || string.IsNullOrEmpty(attrValSort))
                return false;

            try
            {
                doc.Descendants(XmlNodeList).Elements(XmlNode).ToList()
                    .ForEach(e => SortXmlNodeBasedCcwAttribute(e, attrValSort));
            }
            catch (Exception)
            {
                // ignored
            }

            xml = doc.ToString();
            return true;
        }

        /// <summary>
        /// Follows the first node child downward until it reaches a node element with no node
        /// children, and returns that element.
        /// </summary>
        private static XElement GetLineItem(XElement node)
        {
            if (node == null)
                return null;

            while (true)
            {
                if (!node.Elements(XmlNode).Any())
                    return node;

                node = node.Elements(XmlNode).FirstOrDefault();
            }
        }

        /// <summary>
        /// A group is sorted when its first node child is a leaf or has group="chassis", compared
        /// case-insensitively. Children whose unitPrice1 is "included" are removed first. With an
        /// empty category list, children are ordered by the lowercased attribute text, and those
        /// without the attribute come first because their key is null. Otherwise each child is
        /// ranked by IndexOfWithNull. Since OrderBy is stable, children with equal rank keep their
        /// document order. The method then recurses into every child element.
        /// </summary>
        protected static bool SortXmlNodeBasedListOrAttribute(XElement node, string attrName, List<string> attrValueList = null)
        {
            if (node == null || string.IsNullOrEmpty(attrName))
                return false;

            try
            {
                XElement firstChild = node.Elements(XmlNode).FirstOrDefault();
                XAttribute firstChildGroup = firstChild?.Attribute(XmlGroupAttr);
                var bIsLastNode = firstChild != null && !firstChild.Elements(XmlNode).Any();
                var bIsChassisNode = firstChildGroup != null && firstChildGroup.Value.ToLower().Equals(XmlChassisNode);
                if (bIsLastNode || bIsChassisNode)
                {
                    node.Elements().ToList().ForEach(e =>
                    {
                        var attributes = e.Attribute(XmlPriceAttr);
                        if (attributes != null && attributes.Value.ToLower().Equals(XmlIncludeAttrVal))
                            e.Remove();
                    });
                    var sortNodeList = (attrValueList != null && attrValueList.Count == 0 ?
                        node.Elements().OrderBy(e => e.Attribute(attrName)?.Value.ToLower()).ToList() :
                        node.Elements().OrderBy
                        (e => IndexOfWithNull(attrValueList, e.Attribute(attrName)?.Value.ToLower()))
                        .ToList());

                    // Children are detached and then appended as copies in sorted order.
                    // Non-element nodes such as comments are not removed, so the sorted elements
                    // end up after them.
                    node.Elements().ToList().ForEach(e => e.Remove());
                    sortNodeList.ForEach(e => node.Add(new XElement(e)));
                }
                node.Elements().ToList().ForEach(e => SortXmlNodeBasedListOrAttribute(e, attrName, attrValueList));
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same group test as the category sort but removes nothing. Children are ordered
        /// by their lowercased attribute values using StringVersionComparer. Each child without the
        /// attribute gets a generated key, "10000", "10001" and so on, assigned in document order
        /// as OrderBy computes the keys. Recursion then descends into every child.
        /// </summary>
        protected static bool SortXmlNodeBasedCcwAttribute(XElement node, string attrName)
        {
            if (node == null || string.IsNullOrEmpty(attrName))
                return false;

            try
            {
                XElement firstChild = node.Elements(XmlNode).FirstOrDefault();
                XAttribute firstChildGroup = firstChild?.Attribute(XmlGroupAttr);
                var bIsLastNode = firstChild != null && !firstChild.Elements(XmlNode).Any();
                var bIsChassisNode = firstChildGroup != null && firstChildGroup.Value.ToLower().Equals(XmlChassisNode);
                if (bIsLastNode || bIsChassisNode)
                {
                    var comparer = new StringVersionComparer();//comparer can handle both numbers and strings with numbers

                    var sortLineNumCounter = 10000;//custom line item were not part of XMl, so form an arbitrary numbers

                    //get all child nodes and arrange them based on CcwSortAttrName
                    var sortNodeList = node.Elements().ToList().OrderBy
                        (x => x.Attribute(attrName) == null ? (sortLineNumCounter++).ToString() :
                        x.Attribute(attrName)?.Value.ToLower(), comparer).ToList();

                    //remove the child nodes from parent node to add sorted nodes
                    node.Elements().ToList().ForEach(e => e.Remove());

                    //add sorted list to parent node
                    sortNodeList.ForEach(e => {
                        var att = e.Attribute(attrName);
                        // After ordering, a value ending in "0" gets a leading apostrophe, so
                        // "1.10" becomes "'1.10". The change is made on the original element
                        // before it is copied, so the copy keeps it.
                        if(att!=null && att.Value.EndsWith("0"))
                            att.Value = "'" + att.Value;
                        node.Add(new XElement(e));
                    });
                }
                node.Elements().ToList().ForEach(e => SortXmlNodeBasedCcwAttribute(e, attrName));
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives the rank used by the category sort. Example: with the list ["red","blue"], red
        /// ranks 0, blue 1, and green, empty or missing values rank 1000, after every listed value.
        /// </summary>
        protected static int IndexOfWithNull(List<string> list, string str)
        {
            if (string.IsNullOrEmpty(str))
                return 1000;

            var index = list.IndexOf(str);
            return index == - 1 ? 1000 : index;
        }
        #endregion

        #region Internal Static Methods
        /// <summary>
        /// All filter calls share one instance whose properties hold the current inputs. The lock
        /// stops one call's inputs from being overwritten by another call during its run. The
        /// returned instance is that shared one, so its state changes with the next call.
        /// </summary>
        public static XmlFilterManager CreateXmlFilter(string xmlInput, string filterName, string filterVal, out string outputXml)
        {
            lock (MLock)
            {
                if (_mCurrInstance == null)
                    _mCurrInstance = new XmlFilterManager();
                outputXml = _mCurrInstance.CreateFilter(xmlInput, filterName, filterVal);
            }
            return _mCurrInstance;
        }

        public static XmlFilterManager CreateXmlFilter(string xmlInput, Dictionary<string, string> filterMap, out string outputXml)
        {
            lock (MLock)
            {
                if (_mCurrInstance == null)
                    _mCurrInstance = new XmlFilterManager();
                outputXml = _mCurrInstance.CreateFilter(xmlInput, filterMap);
            }
            return _mCurrInstance;
        }
        #endregion

        #region Constructors
        private XmlFilterManager()
        {
        }
        #endregion

        #region  Private Methods
        /// <summary>
        /// Example: the filter value "A^^10" gives the options ["A","10"]. attrFilterVal must not
        /// be null, because it is split before the emptiness checks run.
        /// </summary>
        private string CreateFilter(string xmlInput, string attrFilterName, string attrFilterVal)
        {
            XmlFile = xmlInput;
            FilterName = attrFilterName;
            FilterOptions = attrFilterVal.Split(new[] { FilterDelimeter }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (string.IsNullOrEmpty(xmlInput) || string.IsNullOrEmpty(attrFilterName) || string.IsNullOrEmpty(attrFilterVal))
                return XmlFile;

            return Run();
        }

        /// <summary>
        /// filterMap must not be null; an empty map returns the input unchanged.
        /// </summary>
        private string CreateFilter(string xmlInput, Dictionary<string, string> filterMap)
        {
            XmlFile = xmlInput;
            MultiFilterMap = filterMap;
            if (string.IsNullOrEmpty(xmlInput) || filterMap.Count == 0)
                return XmlFile;

            return Run(true);
        }

        /// <summary>
        /// Returns the input text unchanged when it does not parse or has no ElterixML/body
        /// element.
        /// </summary>
        private string Run(bool bMultiState = false)
        {
            // PreserveWhitespace is left false, so whitespace-only text between elements is
            // dropped and the returned OuterXml does not keep the input's indentation.
            XmlDocument xmlDoc = new System.Xml.XmlDocument();
            try
            {
                xmlDoc.LoadXml(XmlFile);
            }
            catch
            {
                return XmlFile;
            }
            var nodeBody = xmlDoc.SelectSingleNode(XmlRootNode + @"/" + XmlBodyNode);
            if (nodeBody == null)
                return XmlFile;

            // Children of each nodeList are visited from last to first, so removing one does not
            // shift the indexes still to be visited.
            foreach (XmlNode node in nodeBody.ChildNodes)
                if (node.Name.Equals(XmlNodeList))
                    for (int i = node.ChildNodes.Count - 1;i >= 0; i--)
                        FilterOutNodes(node.ChildNodes[i], bMultiState);

            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Post-order walk: children are checked before their parent, so a group whose children
        /// were all removed is then checked as a leaf. Text counts as a child, so an element with
        /// text content is never tested itself.
        /// </summary>
        private void FilterOutNodes(XmlNode node, bool bMultiState = false)
        {
            if (!node.HasChildNodes)
            {
                CheckNodeFilter(node, bMultiState);
                return;
            }

            for (int i = node.ChildNodes.Count - 1; i >= 0; i--)
                FilterOutNodes(node.ChildNodes[i], bMultiState);

            CheckNodeFilter(node, bMultiState);
        }

        private void CheckNodeFilter(XmlNode node, bool bMultiState = false)
        {
            if (node?.ParentNode == null || node.ParentNode != null && node.ChildNodes.Count != 0)
                return;

            // Single-filter mode: a node is removed when the attribute named FilterName,
            // uppercased and trimmed, matches any option. Nodes without that attribute are kept.
            if (node.Attributes != null && !bMultiState && node.Attributes[FilterName] != null &&
                NeedToFilteredOut(node.Attributes[FilterName].Value.ToUpper().Trim()))
                RemoveNode(node);

            if (bMultiState && NeedToFilteredOut(node))
                RemoveNode(node);
        }

        /// <summary>
        /// Climbs past parents that have a group attribute other than chassis and hold only this
        /// one child, then removes the highest such ancestor, so groups emptied by the removal go
        /// too. Example: node, then a group "x" with one child, then a group "chassis": the "x"
        /// group is removed and the chassis group stays, even if now empty.
        /// </summary>
        private static void RemoveNode(XmlNode node)
        {
            var rNode = node;
            while (rNode.ParentNode?.Attributes?[XmlGroupAttr] != null && 
                   !rNode.ParentNode.Attributes[XmlGroupAttr].Value.ToLower().Equals(XmlChassisNode) &&
                   rNode.ParentNode.ChildNodes.Count == 1)
                rNode = rNode.ParentNode;

            rNode.ParentNode?.RemoveChild(rNode);
        }

        /// <summary>
        /// Matches when both strings parse as floats and are equal (so "10" matches "10.0"), or
        /// when the texts are equal ignoring case. float.TryParse uses the current culture here, so
        /// the decimal separator follows that culture.
        /// </summary>
        private bool NeedToFilteredOut(string filterStr)
        {
            float fltVal;
            var parserVal = float.TryParse(filterStr, out fltVal);
            foreach (var f in FilterOptions)
            {
                float fltFltVal;
                var parserFltVal = float.TryParse(f, out fltFltVal);
                if (parserVal && parserFltVal && fltFltVal.Equals(fltVal))
                    return true;
                if (f.Equals(filterStr.Trim(), StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Every key in the map must pass (AND), while the '^' alternatives within one key combine
        /// as OR. A node missing any key's attribute is kept. A node with no attribute collection,
        /// such as a text node, passes every key and is removed. A plain alternative matches an
        /// equal value; one starting with "!" matches any value that differs from it once all "!"
        /// characters are removed. Example: {"TYPE":"A^!B"} removes every node except those with
        /// TYPE B.
        /// </summary>
        private bool NeedToFilteredOut(XmlNode node)
        {
            foreach (var key in MultiFilterMap.Keys)
            {
                if (node.Attributes != null && node.Attributes[key] == null)
                    return false;
                if (node.Attributes == null)
                    continue;

                var nodeAttrVal = node.Attributes[key].Value.ToString().ToUpper().Trim();
                var filterAttrVal = MultiFilterMap[key].ToString().ToUpper().Trim();
                var filterList = filterAttrVal.Split(new[] { FilterDelimeter }, StringSplitOptions.None);
                bool bMeetFilterRule = false;
                foreach (var val in filterList)
                {
                    if (val.StartsWith("!") && !nodeAttrVal.Equals(val.Replace("!", "")))
                        bMeetFilterRule = true;
                    if(!val.StartsWith("!") && nodeAttrVal.Equals(val))
                        bMeetFilterRule = true;
                }

                if (!bMeetFilterRule)
                    return false;
            }
            return true;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Inputs of the current filter run, set by CreateFilter and read by Run and the checks
        /// below.
        /// </summary>
        private string XmlFile { get; set; }
        private string FilterName { get; set; }
        private List<string> FilterOptions { get; set; }

        private Dictionary<string, string> MultiFilterMap { get; set; }
        #endregion

        #region Data Members
        private static readonly object MLock = new object();
        private static XmlFilterManager _mCurrInstance = null;
        #endregion
    }
}
