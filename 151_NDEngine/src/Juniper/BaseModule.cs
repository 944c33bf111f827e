/*
 * Base for inventory modules deserialized from XML, which act as INode tree nodes and convert into
 * output Child records. Each subclass declares its own SubModules array. The base reaches that
 * array through reflection and dynamic access, so navigation needs no common typed property.
 * CreateChildNode walks the tree depth-first, building one Child per module and recording in the
 * caller's map which module produced it. The attribute dictionaries include only non-empty fields.
 */
using Newtonsoft.Json;
using NDEngine.General;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace NDEngine.Juniper
{
    [System.Serializable()]
    public abstract class BaseModule: INode
    {
        /// <summary>
        /// Id and ParentId are excluded from both XML and JSON, so deserialization never fills
        /// them. InstanceId is Id as text.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public int Id { get; set; }
        [XmlIgnore]
        [JsonIgnore]
        public int ParentId { get; set; }
        [XmlElement("name")]
        public string Name { get; set; }
        [XmlElement("version")]
        public string Version { get; set; }
        [XmlElement("part-number")]
        public string PartNumber { get; set; }
        [XmlElement("serial-number")]
        public string SerialNumber { get; set; }
        [XmlElement("description")]
        public string Description { get; set; }
        [XmlElement("model-number")]
        public string ModelNumber { get; set; }
        [XmlElement("clei-code")]
        public string CleiCode { get; set; }
        [XmlIgnore]
        public int Position { get; set; }
        [XmlIgnore]
        public string Category { get; set; }
        [JsonIgnore]
        public bool HasChildren
        {
            get
            {
                // Looks up a property named SubModules on the runtime type, and a type without one
                // has no children. Length is read dynamically, so the property must be an array. A
                // null or empty array counts as no children.
                var prop = GetType().GetProperty("SubModules");
                if (prop == null)
                    return false;
                dynamic submodules = prop.GetValue(this, null);
                return (submodules != null) && submodules.Length > 0;
            }
        }
        [JsonIgnore]
        public BaseModule[] Childs
        {
            get
            {
                if (HasChildren)
                {
                    // Dynamic access yields the subclass's typed array, such as Module[] for
                    // Chassis. That array is returned as BaseModule[] through array covariance.
                    dynamic self = this;
                    return (self.SubModules != null) ? self.SubModules : null;
                }
                return null;
            }
        }
        [XmlIgnore]
        [JsonIgnore]
        public string InstanceId { get { return Id.ToString(); } }
        [XmlIgnore]
        [JsonIgnore]
        public IList<INode> Children
        {
            get
            {
                // Builds a new list on every access and repeats the reflection lookup each time.
                // Changes to the returned list do not touch SubModules.
                if (Childs == null)
                {
                    return new List<INode>();
                }
                return new List<INode>(Childs);
            }
        }
        [JsonIgnore]
        public bool IsRoot { get; set; }
        [XmlIgnore]
        [JsonIgnore]
        public string DisplayName { get { return Name; } }
        [XmlIgnore]
        [JsonIgnore]
        public string DisplayNameEx { get { return Name; } }
        [XmlIgnore]
        [JsonIgnore]
        public string ModelName { get { return PartNumber; } }
        [XmlIgnore]
        [JsonIgnore]
        public string InstanceName { get { return Name; } }
        [XmlIgnore]
        [JsonIgnore]
        public bool IsCompound { get { return false; } }
        /// <summary>
        /// The explicit INode.Position is always empty. The int Position above is a separate value
        /// that is visible only through the class type.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        string INode.Position { get { return string.Empty; } }

        /// <summary>
        /// Creates and maps this module's Child first, then recurses into each child. Children that
        /// are not BaseModule become null and are filtered out. A chassis with two modules, each
        /// holding one sub-module, yields five Child records and, when a map is given, five map
        /// entries.
        /// </summary>
        public NDEngine.Output.Child CreateChildNode(System.Collections.Generic.Dictionary<NDEngine.Output.Child, INode> toSourceMap, NDEngine.General.Device root)
        {
            var child = CreateChildrenSingle(toSourceMap);
            if ((Children != null) && Children.Any())
            {
                child.children = Children.Select((cur) => (cur as BaseModule)?.CreateChildNode(toSourceMap, root)).Where((cur) => (cur != null)).ToArray();
            }
            return child;
        }
        private NDEngine.Output.Child CreateChildrenSingle(System.Collections.Generic.Dictionary<NDEngine.Output.Child, INode> toSourceMap)
        {
            var child = new NDEngine.Output.Child()
            {
                productModel = PartNumber,
                description = Description,
                type = GetNodeType(),
                name = Name,
                serialNumber = SerialNumber
            };
            // The map is optional, and a null map skips recording.
            toSourceMap?.Add(child, this);

            return child;
        }

        public System.Collections.Generic.Dictionary<string, string> GetDisplayAttributes()
        {
            // Keys are display labels. Null or empty fields are left out, so the result may be
            // empty.
            var dict = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(Version))
            {
                dict["Version"] = Version;
            }
            if (!string.IsNullOrEmpty(PartNumber))
            {
                dict["Part Number"] = PartNumber;
            }
            if (!string.IsNullOrEmpty(SerialNumber))
            {
                dict["Serial Number"] = SerialNumber;
            }
            if (!string.IsNullOrEmpty(Description))
            {
                dict["Description"] = Description;
            }
            if (!string.IsNullOrEmpty(ModelNumber))
            {
                dict["Model Number"] = ModelNumber;
            }
            return dict;
        }

        /// <summary>
        /// These INode members return null rather than an empty sequence.
        /// </summary>
        public IEnumerable<string> GetMACAddresses(bool bTrimAndMakeLow)
        {
            return null;
        }

        public IEnumerable<string> GetIPAddresses()
        {
            return null;
        }

        public string GetSyncKey()
        {
            return null;
        }

        public abstract string GetNodeType();

        /// <summary>
        /// Holds the same fields as the display set under CLI-prefixed keys. SerialNumber is
        /// omitted, and PartNumber appears as the model name.
        /// </summary>
        public Dictionary<string, string> GetInternalAttributes()
        {
            var dict = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(Version))
            {
                dict["CLI Version"] = Version;
            }
            if (!string.IsNullOrEmpty(PartNumber))
            {
                dict["CLI Model Name"] = PartNumber;
            }
            if (!string.IsNullOrEmpty(Description))
            {
                dict["CLI Description"] = Description;
            }
            if (!string.IsNullOrEmpty(ModelNumber))
            {
                dict["CLI Model Number"] = ModelNumber;
            }
            return dict;
        }
    }
}
