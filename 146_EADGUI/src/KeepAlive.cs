using Infragistics.Win.UltraWinGrid;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace EADGUI
{
    public class CliCollection
    {
        [XmlElement("sysObjectIds")]
        public string SysObjIds { get; set; }

        [XmlElement("osType")]
        public string OsType { get; set; }

        [XmlElement("vendor")]
        public string Vendor { get; set; }

        /// <summary>
        /// With no setter, the serializer fills this list in place when loading.
        /// </summary>
        [XmlArray("commands"), XmlArrayItem("command")]
        public List<CliCommand> Commands { get { return _commands; } }

        private List<CliCommand> _commands = new List<CliCommand>();

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="col">Collection to copy from</param>
        public CliCollection(CliCollection col)
        {
            // On an early return the new instance keeps null filters and an empty command list.
            if (Equals(col))
            {
                return; // Self-copy: nothing to do
            }
            SysObjIds = col.SysObjIds;
            OsType = col.OsType;
            Vendor = col.Vendor;
            // NOTE: The command list is not copied here.
        }

        /// <summary>
        /// Default constructor, needed for serialization
        /// </summary>
        public CliCollection() { }
    }

    public class CliCommand
    {
        // Text displayed instead of the DatX attribute when the attribute is hidden
        public static readonly string HIDDEN_ATTRIBUTE = "<Internal>";

        // Only used to query data from dataset, not used in serialization,
        public static readonly string DXATTRIBUTE_DISPLAY_COLUMN = "DxAttributeDisplay";

        /// <summary>
        /// Owning feature; null only when a null feature was passed to a constructor, after which
        /// the filter setters will throw.
        /// </summary>
        CliFeature _feature;

        private string _sysObjIds;
        private string _osType;
        private string _vendor;

        /// <summary>
        /// Whether the command is active or should be ignored
        /// </summary>
        [XmlAttribute("active")]
        public bool Active { get; set; }

        /// <summary>
        /// Whether the command must be run in privileged mode
        /// </summary>
        [XmlAttribute("privileged")]
        public bool Privileged { get; set; }

        /// <summary>
        /// Limit the devices for which this command applies by comparing the device's system object OIDs with this value.
        /// If the values of the device and the command are both EMPTY strings this command WILL be sent to the device!
        /// </summary>
        [XmlIgnore]
        public string SysObjIds
        {
            // Not serialized on the command itself; the XmlIgnore filters are supplied through the
            // owning collection.
            get { return _sysObjIds; }
            set
            {
                if (_sysObjIds != value)
                {
                    // Re-registering around the change keeps the feature's stored entry in step
                    // with the new filter value; _feature must be set, since a null feature throws
                    // here.
                    _feature.RemoveCommand(this); // Remove from feature, which will change hashcode for this, so remove and add again
                    _sysObjIds = value;
                    _feature.AddCommand(this);
                }
            }
        }

        /// <summary>
        /// Limit the devices for which this command applies by comparing the device's osType with this value.
        /// If the values of the device and the command are both NULL strings this command WILL be sent to the device!
        /// </summary>
        [XmlIgnore]
        public string OsType
        {
            get { return _osType; }
            set
            {
                if (_osType != value)
                {
                    _feature.RemoveCommand(this); // Remove from feature, which will change hashcode for this, so remove and add again
                    _osType = value;
                    _feature.AddCommand(this);
                }
            }
        }

        /// <summary>
        /// Limit the devices for which this command applies by comparing the device's systemVendor  with this value.
        /// If the values of the device and the command are both NULL strings this command WILL be sent to the device!
        /// </summary>
        [XmlIgnore]
        public string Vendor
        {
            get { return _vendor; }
            set
            {
                if (_vendor != value)
                {
                    _feature.RemoveCommand(this); // Remove from feature, which will change hashcode for this, so remove and add again
                    _vendor = value;
                    _feature.AddCommand(this);
                }
            }
        }

        /// <summary>
        /// Store any new DatX attributes matched against the lines of the result of this command here.
        /// Attributes should be comma-separated.
        /// This will be applied to all hidden attributes
        /// </summary>
        [XmlAttribute("dxAttribute")]
        public string DxAttribute { get; set; }

        /// <summary>
        /// If the user created the command
        /// </summary>
        [XmlAttribute("userDefined")]
        public bool UserDefined { get; set; }

        /// <summary>
        /// We need to hide some attributes, since some need to be matched against the DatX datastore
        /// </summary>
        [XmlIgnore]
        public string DxAttributeDisplay { get; set; }

        /// <summary>
        /// CLI Command, e.g. "show blah all" - This is used as serialized text within each command tag
        /// </summary>
        [XmlText]
        public string Command { get; set; }

        /// <summary>
        /// Feature this command belongs to; changing it moves the command from the old feature to the new one
        /// </summary>
        [XmlIgnore]
        public CliFeature Feature
        {
            get { return _feature; }
            set
            {
                // Guards against removing and re-adding the command to the same feature.
                if (value == _feature)
                {
                    return; // New feature is the same as the old, nothing to do!
                }

                // Null means the command is not registered anywhere, so there is nothing to
                // remove.
                if (_feature != null)
                {
                    _feature.RemoveCommand(this); // Remove from previous feature
                }

                _feature = value;
                if (_feature != null)
                {
                    _feature.AddCommand(this);  // Add to new feature
                }
            }
        }

        public CliCommand(bool active, string command, CliFeature feature,
            string sysObjIds, string osType = "", string vendor = "", bool privileged = false, bool userDefined = true,
            string dxAttribute = "")
        {
            Active = active;
            Command = command;
            // Filter fields are written directly, not through their properties, because those
            // setters call into _feature, which is still null at this point.
            _sysObjIds = sysObjIds;
            _osType = osType;
            _vendor = vendor;
            Privileged = privileged;
            UserDefined = userDefined;
            DxAttribute = dxAttribute;
            // Set through the property last so the feature registers the command only after all
            // filter fields hold their final values.
            Feature = feature;

            // A DxAttribute starting with '@' is shown as HIDDEN_ATTRIBUTE; an empty value is
            // shown as empty. A null DxAttribute throws here, so callers must pass a string.
            DxAttributeDisplay = (DxAttribute.Length > 0 && DxAttribute[0] == '@') ? HIDDEN_ATTRIBUTE : DxAttribute;
        }
        
        public CliCommand()
        {
            Active = true;
            Command = "show ";
            _sysObjIds = CliXml.SYSOBJIDS_DEFAULT;
            _osType = "";
            _vendor = CliXml.VENDOR_DEFAULT;
            Privileged = false;
            UserDefined = true;
            DxAttribute = "";
            // Every default-constructed command, including those the serializer creates, gets its
            // own new default feature and is registered in it.
            Feature = new CliFeature(CliXml.FEATURE_DEFAULT, "1.0", false);

            DxAttributeDisplay = (DxAttribute.Length > 0 && DxAttribute[0] == '@') ? HIDDEN_ATTRIBUTE : DxAttribute;
        }

        /// <summary>
        /// CLi command is the same/similar, but with a new feature
        /// </summary>
        /// <param name="cmd">Command to copy from</param>
        /// <param name="feature">Feature to apply to the new command</param>
        public CliCommand(CliCommand cmd, CliFeature feature)
        {
            // A fresh instance never equals its argument unless Equals is overridden, so in
            // practice this only returns early when that override says so; on return every field
            // keeps its default and no feature is set.
            if (Equals(cmd))
            {
                return; // Self-copy: nothing to do
            }
            
            Active = cmd.Active;
            Command = cmd.Command;
            // Reads the source through its properties but writes the backing fields, so the copy
            // is not added to or removed from any feature before Feature is set.
            _sysObjIds = cmd.SysObjIds;
            _osType = cmd.OsType;
            _vendor = cmd.Vendor;
            Privileged = cmd.Privileged;
            UserDefined = cmd.UserDefined;
            DxAttribute = cmd.DxAttribute;
            // Assigned after the filter fields so the command joins the new feature with the
            // copied values already in place.
            Feature = feature; // Adds the command to the feature

            DxAttributeDisplay = (DxAttribute.Length > 0 && DxAttribute[0] == '@') ? HIDDEN_ATTRIBUTE : DxAttribute;
        }
    }

    /// <summary>
    /// Outermost element serialized, we only need one of these.
    /// We setup our document with a clean namespace using the rootelement to ensure this.
    /// </summary>
    [XmlRoot("data", Namespace = "")]
    public class CliXmlData
    {
        [XmlArray("features"), XmlArrayItem("feature")]
        public List<CliFeature> FeatureList { get; set; }

        /// <summary>
        /// Private parameterless constructor is enough for XmlSerializer, which can call non-public
        /// constructors.
        /// </summary>
        private CliXmlData() { } // Only required by serializer

        public CliXmlData(List<CliFeature> featureList)
        {
            // The list is stored by reference, so later changes to the caller's list show up in
            // what gets serialized.
            FeatureList = featureList;
        }
    }
}
