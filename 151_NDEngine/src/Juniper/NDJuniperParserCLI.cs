/*
 * Turns device XML replies into objects. It extracts a serial number, reads one
 * software-information block per node, and builds a chassis tree that callers walk one module at a
 * time. Raw CLI text is first trimmed to the span from the first '<' to the last '>', then
 * streamed through XmlSerializer. The instance keeps the last parsed version data and tree.
 * GetSoftwareInformation works only after ParseShowVersion succeeds, and GetNextTreeElement only
 * after ParseDeviceConfigruation returns a tree.
 */
using NDEngine.Juniper;
using NDEngine.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Text.RegularExpressions;

namespace NDEngine.Juniper
{
    public class NDJuniperParserCLI
    {
        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set by ParseDeviceConfigruation; its stack holds the walk position between
        /// GetNextTreeElement calls.
        /// </summary>
        private JuniperTree _tree;
        /// <summary>
        /// Set only when ParseShowVersion finds at least one block; until then it is null.
        /// </summary>
        private JuniperVersionParser _versionParser;

        /// <summary>
        /// Returns the value of the first serial-number under the first chassis element, matched by
        /// local name. Any parse error, a missing element or null input is logged and gives "".
        /// </summary>
        public static string GetSerialNum(string deviceIp, string xmlStr)
        {
            try
            {
                xmlStr = ExtractXML(xmlStr);
                XDocument xmlDoc = XDocument.Parse(xmlStr);
                XElement root = GetElement(xmlDoc, "chassis");
                if (root != null)
                {
                    XElement element = NDJuniperParserCLI.GetElement(root, "serial-number");
                    if (element != null)
                    {
                        return element.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: Exception while trying to extract serial number from xml configuration. <Exception = {1}> xml ={2}", deviceIp, ex, xmlStr);
            }
            _log.InfoFormat("{0}: Failed to find serial number for device.", deviceIp);
            return "";
        }

        /// <summary>
        /// Cuts surrounding CLI text such as a command echo or trailing prompt. For
        /// "cmd\n&lt;a&gt;x&lt;/a&gt;\n&gt;" the last '&gt;' is the prompt's, so that character
        /// stays too. With no '&lt;', or no '&gt;' after it, the trimmed text is returned whole;
        /// null stays null.
        /// </summary>
        private static string ExtractXML(string xmlStr)
        {
            xmlStr = xmlStr?.Trim();
            if (xmlStr != null)
            {
                int firstIndex = xmlStr.IndexOf('<');
                int lastIndex = xmlStr.LastIndexOf('>');

                if (lastIndex > firstIndex && firstIndex >= 0)
                    xmlStr = xmlStr.Substring(firstIndex, lastIndex - firstIndex + 1);
            }

            return xmlStr;
        }

        /// <summary>
        /// Depth-first search in document order that compares local names only, so namespace
        /// prefixes or URIs never stop a match.
        /// </summary>
        private static XElement GetElement(XContainer doc, string elementName)
        {
            foreach (var node in doc.DescendantNodes())
            {
                XElement elem = node as XElement;

                if ((elem != null) && (elem.Name.LocalName.Equals(elementName)))
                    return elem;
            }
            return null;
        }

        public bool GetSoftwareInformation(out SoftwareInformation software, string nodeName = "")
        {
            // SingleOrDefault throws if two blocks share the node name. The default "" matches
            // blocks that had no re-name before them.
            software = _versionParser.Softwares.Where(s => s.NodeName == nodeName).SingleOrDefault();
            return software != null;
        }

        public bool GetNextTreeElement(out BaseModule module)
        {
            module = _tree.GetNext();
            return module != null ? true : false;
        }

        /// <summary>
        /// Returns "" on success, or else an error text: the exception text, or a fixed message
        /// when no software-information element was found. Success replaces any earlier version
        /// data.
        /// </summary>
        public string ParseShowVersion(string result)
        {
            try
            {
                result = ExtractXML(result);
                using (TextReader textReader = new StringReader(result))
                using (XmlTextReader xmlReader = new XmlTextReader(textReader))
                {
                    // With namespaces off, prefixed names stay literal in reader.Name. A null
                    // resolver stops external entities and DTDs from being fetched.
                    xmlReader.Namespaces = false;
                    xmlReader.XmlResolver = null;
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.IgnoreComments = true;
                    settings.IgnoreWhitespace = true;
                    settings.CheckCharacters = false;

                    using (XmlReader reader = XmlReader.Create(xmlReader, settings))
                    {
                        List<SoftwareInformation> softwares = new List<SoftwareInformation>();
                        while (reader.Read())
                        {
                            // Reset on every pass, so a node name sticks only to the block that
                            // its re-name leads straight to.
                            string nodeName = "";
                            if (reader.EOF)
                            {
                                break;
                            }

                            if (reader.Name == "re-name")
                            {
                                nodeName = reader.ReadString();
                                // Moves onto the next software-information, so the check below
                                // sees it in this same pass.
                                reader.ReadToFollowing("software-information");
                            }

                            if (reader.Name == "software-information")
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof(SoftwareInformation));

                                // Deserialize consumes the whole element and leaves the reader
                                // after its end tag.
                                SoftwareInformation box = serializer.Deserialize(reader) as SoftwareInformation;
                                box.NodeName = nodeName;
                                softwares.Add(box);
                            }
                            else if (reader.Name == "cli")
                            {
                                // A cli element ends the scan; blocks after it are not read.
                                break;
                            }
                        }

                        if(softwares.Count == 0)
                        {
                            return "NDJuniperParserCLI.ParseShowVersion() problem to parse reply xml";
                        }

                        _versionParser = new JuniperVersionParser();
                        _versionParser.Softwares = softwares;

                    }
                }

            }
            catch (Exception ex)
            {
                return ex.ToString();
            }

            return "";

        }

        /// <summary>
        /// Same scan as ParseShowVersion but for chassis elements, each stored as a root device.
        /// Returns the tree and restarts its iterator. Returns null when no chassis is found or
        /// parsing throws, and then any earlier tree stays in place.
        /// </summary>
        public JuniperTree ParseDeviceConfigruation(string deviceIp, string result)
        {
            try
            {
                result = ExtractXML(result);
                using (TextReader textReader = new StringReader(result))
                using (XmlTextReader xmlReader = new XmlTextReader(textReader))
                {
                    xmlReader.Namespaces = false;
                    xmlReader.XmlResolver = null;
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.IgnoreComments = true;
                    settings.IgnoreWhitespace = true;
                    settings.CheckCharacters = false;

                    JuniperTree tree = new JuniperTree();

                    using (XmlReader reader = XmlReader.Create(xmlReader, settings))
                    {
                        List<Chassis> chassisList = new List<Chassis>();
                        while (reader.Read())
                        {
                            string cleiCode = "";
                            if (reader.EOF)
                            {
                                break;
                            }

                            if (reader.Name == "re-name")
                            {
                                cleiCode = reader.ReadString();
                                reader.ReadToFollowing("chassis");
                            }

                            if (reader.Name == "chassis")
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof(Chassis));
                                Chassis root = serializer.Deserialize(reader) as Chassis;

                                // The re-name text goes into CleiCode, or "" when no re-name came
                                // just before this chassis.
                                root.CleiCode = cleiCode;
                                root.IsRoot = true;
                                chassisList.Add(root);
                            }
                            else if (reader.Name == "cli")
                            {
                                break;
                            }
                        }

                        if (chassisList.Count == 0)
                        {
                            if(deviceIp != null)
                            {
                                _log.ErrorFormat("{0}: Parsing failed (no chassis found)> ", deviceIp);
                            }
                            
                            return null;
                        }

                        tree.RootDevices = chassisList;
                        _tree = tree;
                        _tree.InitIterator();
                    }

                }
            }
            catch (Exception ex)
            {
                // Logs the whole extracted XML, so this entry can be large.
                _log.Error("xml:" + result + ", exception = " + ex.ToString());
                return null;
            }
            return _tree;
        }

        /// <summary>
        /// Reflection dump of public and non-public instance properties, one "Name\t=&gt;\tvalue"
        /// line each. It skips names in ignoreNames, nulls and values whose ToString is empty.
        /// </summary>
        public static string ToString(Object obj, string[] ignoreNames = null)
        {
            StringBuilder sb = new StringBuilder();
            foreach (PropertyInfo propertyInfo in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {

                if (ignoreNames == null || !ignoreNames.Contains(propertyInfo.Name))
                {
                    object val = propertyInfo.GetValue(obj, null);
                    if (val != null)
                    {
                        string valueString = val.ToString();
                        if (valueString != string.Empty)
                            sb.AppendLine(propertyInfo.Name + "\t=>\t" + valueString);
                    }
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Chassis inventory that also acts as a one-pass, pre-order, depth-first iterator over its
    /// modules. Children are pushed in reverse so they pop in document order.
    /// </summary>
    [XmlRoot("chassis-inventory")]
    [Serializable]
    public class JuniperTree
    {
        /// <summary>
        /// Ids are handed out when a module is pushed, not when it is returned. With roots A,B, B
        /// gets 1 and A gets 2. Then A's children C,D get D=3 and C=4.
        /// </summary>
        int _idCounter = 0;
        Stack<BaseModule> _stack = new Stack<BaseModule>();

        [XmlElement("chassis")]
        public List<Chassis> RootDevices { get; set; }

        [XmlIgnore]
        public BaseModule Current
        {
            get
            {
                if (_stack.Count > 0)
                    return _stack.Peek();
                return null;
            }
        }

        /// <summary>
        /// Must run before GetNext; it resets the ids and stack so the walk can start over. Root
        /// chassis get ParentId 0.
        /// </summary>
        public void InitIterator()
        {
            _idCounter = 0;
            _stack.Clear();
            if ((RootDevices != null) && (RootDevices.Count > 0))
            {
                for (int i = RootDevices.Count - 1; i >= 0; i--)
                {
                    Chassis child = RootDevices[i];
                    child.Id = ++_idCounter;
                    child.ParentId = 0;
                    _stack.Push(child);
                }
            }
        }

        /// <summary>
        /// Pops the top module and pushes its children with ParentId set to its Id. It fills
        /// Position and Category, then returns it. It returns null when the walk is finished.
        /// </summary>
        public BaseModule GetNext()
        {
            if (Current == null)
                return null;

            BaseModule child = _stack.Pop();
            if (child.HasChildren)
            {
                for (int i = child.Childs.Length - 1; i >= 0; i--)
                {
                    BaseModule nextChild = child.Childs[i];
                    nextChild.ParentId = child.Id;
                    nextChild.Id = ++_idCounter;
                    _stack.Push(nextChild);
                }
            }
            SetPositionAndCategory(child);
            return child;
        }

        /// <summary>
        /// More than one root chassis counts as clustered.
        /// </summary>
        public bool IsClusteredDevice()
        {
            if (RootDevices != null)
                return RootDevices.Count > 1;
            return false;
        }

        /// <summary>
        /// Splits a trailing number off the name. "FPC 3" gives Category "FPC" and Position 3.
        /// "Routing Engine 0" gives "Routing Engine" and 0. "Midplane" gives "" and -1. Digits too
        /// large for int leave Position at -1 but still set Category.
        /// </summary>
        void SetPositionAndCategory(BaseModule baseModule)
        {
            baseModule.Position = -1;
            baseModule.Category = "";
            Match m = Regex.Match(baseModule.Name, @"(?<CATEGORY>^.*)\s+(?<POS>\d+$)");
            if (m.Success)
            {
                int newPos;
                if (int.TryParse(m.Groups["POS"].Value, out newPos))
                {
                    baseModule.Position = newPos;
                }
                baseModule.Category = m.Groups["CATEGORY"].Value;
            }
        }
    }
}
