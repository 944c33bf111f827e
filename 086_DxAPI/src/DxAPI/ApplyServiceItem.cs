/*
 * Models one node of the apply-services tree, which stands for either a device or a drawing found
 * by its key. The node keeps a ServicesItemState whose icon and HW/SW levels sum up the node and
 * its subtree. Attribute reads and service application go to the Device when one is set, and
 * otherwise to the Drawing looked up from _DrawingKey. UpdateItemState folds the stored states of
 * the children into a temporary state, then hands it to CalculateCurrentItem to combine with the
 * node's own levels, so children must be updated before their parent. The string "None" marks an
 * absent level throughout, and the available-service lists are built once and then cached.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using NreAPI;
using System.Runtime.InteropServices;

namespace DxAPI
{
    public class ApplyServiceItem
    {
        #region members
        /// <summary>
        /// When set, the node is a device and every attribute and level query goes to it; when
        /// null, the drawing found by _DrawingKey is used instead.
        /// </summary>
        protected Device _DeviceItem;
        /// <summary>
        /// Empty by default; any other value makes IsFDrawing return true.
        /// </summary>
        protected string _DrawingKey;
        /// <summary>
        /// Cached lists of level descriptions with "None" first; null until
        /// GetAvailableHWServices/GetAvailableSWServices or the setters fill them.
        /// </summary>
        protected List<string> _PossibleHWServices;
        protected List<string> _PossibleSWServices;
        /// <summary>
        /// Created on the first AddChild; null means UpdateItemState treats the node as a leaf.
        /// </summary>
        protected List<ApplyServiceItem> _Children;
        protected ApplyServiceItem _Parent;
        protected string _DrawingName;
        /// <summary>
        /// Position among the parent's children, assigned by AddChild.
        /// </summary>
        protected int _Index;
        protected bool _ItemChanged;
        /// <summary>
        /// Created in the constructor so UpdateItemState and the parent's aggregation can read it
        /// without a null check.
        /// </summary>
        protected ServicesItemState _ItemState;
        #endregion

        #region constructor
        public ApplyServiceItem()
        {
            _DeviceItem = null;
            _Children = null;
            _Parent = null;
            _Index = 0;
            _DrawingKey = string.Empty;
            _PossibleHWServices = null;
            _PossibleSWServices = null;
            _ItemState = new ServicesItemState();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Creates the list on first use, links the child to this node and gives it the next index,
        /// so the first child gets 0 and the third gets 2. The child is not removed from any
        /// earlier parent, and adding the same child twice lists it twice with the index of the
        /// later position.
        /// </summary>
        public void AddChild(ApplyServiceItem Child)
        {
            if (_Children == null)
                _Children = new List<ApplyServiceItem>();
            _Children.Add(Child);
            Child._Parent = this;
            Child._Index = _Children.Count - 1;
        }
        public ApplyServiceItem GetChild(int index)
        {
            // Returns null for a leaf or for an index past the last child, e.g. index 3 when there
            // are 3 children.
            if (_Children == null) return null;
            if (_Children.Count-1 < index) return null;
            return _Children[index];
        }
        /// <summary>
        /// Reads the named attribute from the device, else from the drawing found by key. If no
        /// drawing matches, the literal "None" is returned rather than an empty string, and
        /// CreatedBy then returns that as is.
        /// </summary>
        public string GetAttribute(string attrName)
        {
            Drawing d;
            Device dev = _DeviceItem;
            if (dev == null)
            {
                d = Drawing.GetDrawing(_DrawingKey);
                if(d != null)
                {
                    return d.GetAttributeValue(attrName);
                }
                return "None";
            }
            // Device attributes go through SafeValue and are turned into a string.
            return dev.GetAttribute(attrName).SafeValue.ToString();
        }

        /// <summary>
        /// Updates icon state for Item
        /// </summary>
        /// <returns>In case parent item icon may be changed - true</returns>
        [return:MarshalAs(UnmanagedType.U1)]
        public bool UpdateItemState()
        {
            // Compared with the new icon at the end; only the icon counts, so a change of HWSL or
            // SWSL alone returns false.
            ItemStateIcon prevStateIcon = _ItemState.StateIcon;
            // Nodes with children are summed up from the children's stored states; the node's own
            // levels only join in CalculateCurrentItem.
            if (_Children != null && _Children.Count > 0)
            {
                bool takeFirst = true;
                bool pass = true;
                // Starts as None with both levels "None", and is then seeded from the first child.
                ServicesItemState tempItemType = new ServicesItemState();
                tempItemType.HWSL = "None";
                tempItemType.SWSL = "None";
                tempItemType.StateIcon = ItemStateIcon.None;
                foreach (ApplyServiceItem item in _Children)
                {
                    if (takeFirst)
                    {
                        takeFirst = false;
                        tempItemType.HWSL = item.ItemState.HWSL;
                        tempItemType.SWSL = item.ItemState.SWSL;
                        tempItemType.StateIcon = item.ItemState.StateIcon;
                        // A first child that is already HalfMix ends the scan at once, and that
                        // HalfMix state goes straight to CalculateCurrentItem.
                        if (tempItemType.StateIcon == ItemStateIcon.HalfMix)
                            break;
                    }
                    else
                    {
                        // Each later child offers a candidate icon to CalulateIcon, chosen from
                        // the child's icon and from how its levels compare with the levels
                        // gathered so far.
                        switch (item.ItemState.StateIcon)
                        {
                            case ItemStateIcon.Pure:
                                //calculate temp item service level
                                if (tempItemType.HWSL.Equals("None") && tempItemType.SWSL.Equals("None"))
                                {
                                    tempItemType.CalulateIcon(ItemStateIcon.HalfPure);
                                }
                                else if (tempItemType.HWSL.Equals(item.ItemState.HWSL) && tempItemType.SWSL.Equals(item.ItemState.SWSL))
                                {
                                    tempItemType.CalulateIcon(ItemStateIcon.Pure);
                                }
                                else if (!(tempItemType.HWSL.Equals("None")) && !(tempItemType.SWSL.Equals("None")))
                                {
                                    if (!(item.ItemState.HWSL.Equals("None")) && !(item.ItemState.SWSL.Equals("None")))
                                    {
                                        tempItemType.CalulateIcon(ItemStateIcon.Mix);
                                    }
                                    else if (!tempItemType.HWSL.Equals(item.ItemState.HWSL) && !tempItemType.SWSL.Equals(item.ItemState.SWSL))
                                    {
                                        tempItemType.CalulateIcon(ItemStateIcon.Mix);
                                    }
                                    else
                                    {
                                        tempItemType.CalulateIcon(ItemStateIcon.Pure);
                                    }
                                }
                                else if (tempItemType.HWSL.Equals(item.ItemState.HWSL) && !item.ItemState.HWSL.Equals("None") ||
                                         tempItemType.SWSL.Equals(item.ItemState.SWSL) && !item.ItemState.SWSL.Equals("None"))
                                {
                                    tempItemType.CalulateIcon(ItemStateIcon.Pure);
                                }
                                else
                                {
                                    tempItemType.CalulateIcon(ItemStateIcon.Mix);
                                }
                                //take exist item service level (because temp item may be "HALFED_PURE" icon with some item service)
                                if(tempItemType.HWSL.Equals("None"))
                                    tempItemType.HWSL = item.ItemState.HWSL;
                                if(tempItemType.SWSL.Equals("None"))
                                    tempItemType.SWSL = item.ItemState.SWSL;
                                //need to run on all children now
                                pass = tempItemType.StateIcon != ItemStateIcon.HalfMix;
                                break;
                            case ItemStateIcon.HalfPure:
                                // For a HalfPure child, its own stored state is changed: any
                                // "None" level is replaced by the child's attached level before
                                // comparing, and the aggregate levels are not updated from this
                                // child.
                                if (item.ItemState.HWSL.Equals("None"))
                                    item.ItemState.HWSL = item.HwServiceLevel;
                                if (item.ItemState.SWSL.Equals("None"))
                                    item.ItemState.SWSL = item.SwServiceLevel;

                                // Matching both levels keeps HalfPure. The later tests follow the
                                // Pure branch's last three, with HalfPure and HalfMix in place of
                                // Pure and Mix.
                                if(item.ItemState.HWSL.Equals(tempItemType.HWSL) && 
                                    item.ItemState.SWSL.Equals(tempItemType.SWSL))
                                {
                                    tempItemType.CalulateIcon(ItemStateIcon.HalfPure);
                                }
                                else if (!tempItemType.HWSL.Equals("None") && !tempItemType.SWSL.Equals("None"))
                                {
                                    if (!(item.ItemState.HWSL.Equals("None")) && !(item.ItemState.SWSL.Equals("None")))
                                    {
                                        tempItemType.CalulateIcon(ItemStateIcon.HalfMix);
                                    }
                                    else if (!tempItemType.HWSL.Equals(item.ItemState.HWSL) && !tempItemType.SWSL.Equals(item.ItemState.SWSL))
                                    {
                                        tempItemType.CalulateIcon(ItemStateIcon.HalfMix);
                                    }
                                    else
                                    {
                                        tempItemType.CalulateIcon(ItemStateIcon.HalfPure);
                                    }
                                }
                                else if (tempItemType.HWSL.Equals(item.ItemState.HWSL) && !item.ItemState.HWSL.Equals("None") ||
                                         tempItemType.SWSL.Equals(item.ItemState.SWSL) && !item.ItemState.SWSL.Equals("None"))
                                {
                                    tempItemType.CalulateIcon(ItemStateIcon.HalfPure);
                                }
                                else
                                {
                                    tempItemType.CalulateIcon(ItemStateIcon.HalfMix);
                                }
                                break;
                            // A Mix child gives HalfMix if the aggregate is already HalfPure or
                            // HalfMix, otherwise Mix.
                            case ItemStateIcon.Mix:
                                //calculate temp item service level
                                if(tempItemType.StateIcon == ItemStateIcon.HalfPure ||
                                    tempItemType.StateIcon == ItemStateIcon.HalfMix)
                                {
                                    tempItemType.CalulateIcon(ItemStateIcon.HalfMix);
                                }
                                else
                                {
                                    tempItemType.CalulateIcon(ItemStateIcon.Mix);
                                }
                                //take exist item service level (because temp item may be "HALFED_PURE" icon with some item service)
                                if (tempItemType.HWSL.Equals("None"))
                                    tempItemType.HWSL = item.ItemState.HWSL;
                                if (tempItemType.SWSL.Equals("None"))
                                    tempItemType.SWSL = item.ItemState.SWSL;
                                break;
                            // A HalfMix child forces HalfMix but does not stop the scan, since
                            // pass only changes in the Pure branch.
                            case ItemStateIcon.HalfMix:
                                tempItemType.CalulateIcon(ItemStateIcon.HalfMix);
                                //take exist item service level (because temp item may be "HALFED_PURE" icon with some item service)
                                if (tempItemType.HWSL.Equals("None"))
                                    tempItemType.HWSL = item.ItemState.HWSL;
                                if (tempItemType.SWSL.Equals("None"))
                                    tempItemType.SWSL = item.ItemState.SWSL;
                                break;
                            // Children with None or any other icon propose None while the
                            // aggregate has no levels, and HalfPure once it has one.
                            default:
                                //calculate temp item service level
                                if (tempItemType.HWSL.Equals("None") && tempItemType.SWSL.Equals("None"))
                                {
                                    tempItemType.CalulateIcon(ItemStateIcon.None);
                                }
                                else
                                {
                                    tempItemType.CalulateIcon(ItemStateIcon.HalfPure);
                                }
                                break;
                        }
                        if (!pass)
                            break;
                    }
                }
                // Merges the children's result with this node's own levels and writes _ItemState.
                CalculateCurrentItem(tempItemType);
            }
            else//Item don't have children
            {
                // Leaf: the state mirrors the node's own levels and is Pure when at least one is
                // set, e.g. HW "A" with SW "None" is Pure; both "None" gives None.
                _ItemState.HWSL = HwServiceLevel;
                _ItemState.SWSL = SwServiceLevel;
                if (!HwServiceLevel.Equals("None") || !SwServiceLevel.Equals("None"))
                {
                    _ItemState.StateIcon = ItemStateIcon.Pure;
                }
                else
                {
                    _ItemState.StateIcon = ItemStateIcon.None;
                }
            }
            return prevStateIcon != _ItemState.StateIcon;
        }
        /// <summary>
        /// Applies the service level current item
        /// </summary>
        /// <param name="levelInfo">Service level definition contaiins hardware,software service level and length</param>
        public void ApplyServiceLevel(ServiceLevelInfo levelInfo)
        {
            // A level other than "None" gets the fixed service-level prefix unless the prefix
            // already appears anywhere in it, so an already prefixed level is not doubled; "None"
            // is passed on unchanged.
            if (levelInfo.HwServiceLevel != "None")
            {
                if (!(levelInfo.HwServiceLevel.Contains("CISCO_SERVICE_LEVEL_")))
                {
                    levelInfo.HwServiceLevel = "CISCO_SERVICE_LEVEL_" + levelInfo.HwServiceLevel;
                }
            }

            if (levelInfo.SwServiceLevel != "None")
            {
                if (!(levelInfo.SwServiceLevel.Contains("CISCO_SERVICE_LEVEL_")))
                {
                    levelInfo.SwServiceLevel = "CISCO_SERVICE_LEVEL_" + levelInfo.SwServiceLevel;
                }
            }
            Drawing d;
            Device dev = _DeviceItem;
            // A device takes precedence; otherwise the drawing for the key gets the level, and if
            // no drawing matches nothing is applied.
            if (dev != null)
            {
                dev.ApplyServiceLevel(levelInfo);
            }
            else
            {
                d = Drawing.GetDrawing(_DrawingKey);
                if (d != null)
                {
                    d.ApplyServiceLevel(levelInfo);
                }
            }
        }

        /// <summary>
        /// Returns if the current item is F and therefoe it has no device and main element for applying services
        /// </summary>
        /// <returns>True if the current item is a F drawing, false - otherwise.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsFDrawing()
        {
            // Any non-empty key, even whitespace, counts as a drawing.
            return !_DrawingKey.Equals(string.Empty);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Calculate the current item based on its children icon
        /// </summary>
        /// <param name="tempItemType">ServicesItemState calculated by children</param>
        private void CalculateCurrentItem(ServicesItemState tempItemType)
        {
            // The children's aggregate icon picks the branch. Each branch then compares the
            // aggregate levels with this node's own HwServiceLevel and SwServiceLevel and sets
            // both the icon and the stored levels.
            switch (tempItemType.StateIcon)
            {
                case ItemStateIcon.Pure:
                    // Own levels equal to the children's keep Pure.
                    if (HwServiceLevel.Equals(tempItemType.HWSL) && SwServiceLevel.Equals(tempItemType.SWSL))
                    {
                        _ItemState.StateIcon = tempItemType.StateIcon;
                    }
                    else if (!(HwServiceLevel.Equals("None")) && !(SwServiceLevel.Equals("None")))
                    {
                        if (!tempItemType.HWSL.Equals("None") && !tempItemType.SWSL.Equals("None"))
                        {
                            _ItemState.StateIcon = ItemStateIcon.Mix;
                        }
                        else if (!tempItemType.HWSL.Equals(HwServiceLevel) && !tempItemType.SWSL.Equals(SwServiceLevel))
                        {
                            _ItemState.StateIcon = ItemStateIcon.Mix;
                        }
                        else
                        {
                            _ItemState.StateIcon = ItemStateIcon.Pure;
                        }
                    }
                    else if (HwServiceLevel.Equals("None") && SwServiceLevel.Equals("None"))
                    {
                        _ItemState.StateIcon = ItemStateIcon.HalfPure;
                    }
                    else if (tempItemType.HWSL.Equals(HwServiceLevel) && !HwServiceLevel.Equals("None") ||
                             tempItemType.SWSL.Equals(SwServiceLevel) && !SwServiceLevel.Equals("None"))
                    {
                        _ItemState.StateIcon = ItemStateIcon.Pure;
                    }
                    else if (!tempItemType.HWSL.Equals("None") && HwServiceLevel.Equals("None") && tempItemType.SWSL.Equals("None") && !SwServiceLevel.Equals("None"))
                    {
                        _ItemState.StateIcon = ItemStateIcon.Pure;
                    }
                    else if (tempItemType.HWSL.Equals("None") && !HwServiceLevel.Equals("None") && !tempItemType.SWSL.Equals("None") && SwServiceLevel.Equals("None"))
                    {
                        _ItemState.StateIcon = ItemStateIcon.Pure;
                    }
                    else
                    {
                        _ItemState.StateIcon = ItemStateIcon.Mix;
                    }
                    // Own levels win where set and the children's fill the gaps, so the example
                    // above stores HW "A", SW "B".
                    _ItemState.HWSL = HwServiceLevel.Equals("None") ? tempItemType.HWSL : HwServiceLevel;
                    _ItemState.SWSL = SwServiceLevel.Equals("None") ? tempItemType.SWSL : SwServiceLevel;
                    break;
                case ItemStateIcon.HalfPure:
                    // Missing aggregate levels are filled from the node first. A node with HW "A",
                    // SW "None" over children with HW "None", SW "B" compares as HW "A", SW "B",
                    // fails the two HalfMix tests and ends HalfPure.
                    if (tempItemType.HWSL.Equals("None"))
                        tempItemType.HWSL = HwServiceLevel;
                    if (tempItemType.SWSL.Equals("None"))
                        tempItemType.SWSL = SwServiceLevel;

                    if(HwServiceLevel.Equals(tempItemType.HWSL) && 
                        SwServiceLevel.Equals(tempItemType.SWSL))
                    {
                        _ItemState.StateIcon = tempItemType.StateIcon;
                    }
                    else if (!(tempItemType.HWSL.Equals("None")) && !(tempItemType.SWSL.Equals("None")))
                    {
                        if (!(HwServiceLevel.Equals("None")) && !(SwServiceLevel.Equals("None")))
                        {
                            _ItemState.StateIcon = ItemStateIcon.HalfMix;
                        }
                        else if (!tempItemType.HWSL.Equals(HwServiceLevel) && !tempItemType.SWSL.Equals(SwServiceLevel) &&
                                 (!HwServiceLevel.Equals("None") || !SwServiceLevel.Equals("None")))
                        {
                            _ItemState.StateIcon = ItemStateIcon.HalfMix;
                        }
                        else
                        {
                            _ItemState.StateIcon = ItemStateIcon.HalfPure;
                        }
                    }
                    else if (HwServiceLevel.Equals("None") && SwServiceLevel.Equals("None"))
                    {
                        _ItemState.StateIcon = ItemStateIcon.HalfPure;
                    }
                    else if (tempItemType.HWSL.Equals(HwServiceLevel) && !HwServiceLevel.Equals("None") ||
                             tempItemType.SWSL.Equals(SwServiceLevel) && !SwServiceLevel.Equals("None"))
                    {
                        _ItemState.StateIcon = ItemStateIcon.HalfPure;
                    }
                    else
                    {
                        _ItemState.StateIcon = ItemStateIcon.HalfMix;
                    }
                    // Stores the filled-in aggregate levels, not the node's own.
                    _ItemState.HWSL = tempItemType.HWSL;
                    _ItemState.SWSL = tempItemType.SWSL;
                    break;
                case ItemStateIcon.Mix:
                    // Mixed children stay Mix only under a node that sets both levels; otherwise
                    // the result is HalfMix.
                    if (!(HwServiceLevel.Equals("None")) && !(SwServiceLevel.Equals("None")))
                    {
                        _ItemState.StateIcon = ItemStateIcon.Mix;
                    }
                    else
                    {
                        _ItemState.StateIcon = ItemStateIcon.HalfMix;
                    }
                    _ItemState.HWSL = tempItemType.HWSL;
                    _ItemState.SWSL = tempItemType.SWSL;
                    break;
                case ItemStateIcon.HalfMix:
                    _ItemState.StateIcon = ItemStateIcon.HalfMix;
                    _ItemState.HWSL = tempItemType.HWSL;
                    _ItemState.SWSL = tempItemType.SWSL;
                    break;
                // With no service among the children, the node's own levels choose between None
                // and HalfPure and are stored as they are.
                default:
                    if (HwServiceLevel.Equals("None") && SwServiceLevel.Equals("None"))
                    {
                        _ItemState.StateIcon = ItemStateIcon.None;
                    }
                    else
                    {
                        _ItemState.StateIcon = ItemStateIcon.HalfPure;
                    }
                    _ItemState.HWSL = HwServiceLevel;
                    _ItemState.SWSL = SwServiceLevel;
                    break;
            }
        }
        /// <summary>
        /// Converts servicelevel objects to string
        /// </summary>
        /// <param name="FullList">All existing service levels</param>
        /// <returns>String list of HW or SW levels without "None" option</returns>
        private List<string> ConvertServiceLevelToString(List<ServiceLevel> FullList)
        {
            // Keeps FullList order and adds no "None" entry; the GetAvailable methods put it
            // first.
            List<string> list = new List<string>();
            foreach (ServiceLevel level in FullList)
            {
                list.Add(level.Description);
            }
            return list;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Returns all children items of the current item
        /// </summary>
        public List<ApplyServiceItem> Children
        {
            // Null until the first AddChild.
            get { return _Children; }
        }
        /// <summary>
        /// Returns the name of the item
        /// </summary>
        public string Name
        {
            get
            {
                Device dev = _DeviceItem;
                // Drawing items return the part after the last backslash, e.g. "Site\Floor" gives
                // "Floor"; a backslash only at position 0 keeps the whole name. Name must be
                // assigned before a drawing item reads it.
                if (dev == null)
                {
                    int idx = _DrawingName.LastIndexOf("\\");
                    if (idx > 0)
                        return _DrawingName.Substring(idx + 1);
                    return _DrawingName;
                }
                // Device items use the device name, so the setter only affects drawing items.
                return dev.DeviceName;
            }
            set { _DrawingName = value; }
        }

        /// <summary>
        /// Returns the full name of the item
        /// </summary>
        public string FullName
        {
            get
            {
                // Device items report the short Name of the nearest ancestor that has a drawing
                // name and rely on such an ancestor existing; drawing items return the whole
                // stored path.
                if (_DeviceItem != null)
                {
                    ApplyServiceItem drawingItem = _Parent;
                    while (drawingItem != null && drawingItem._DrawingName == null)
                        drawingItem = drawingItem._Parent;
                    return drawingItem.Name;
                }
                return _DrawingName;
            }
        }

        /// <summary>
        /// Gets the service level currently applied to the item and satisfies the levels in the repository
        /// </summary>
        public ServiceLevelInfo AppliedServiceLevel
        {
            get
            {
                ServiceLevelInfo levelInfo = new ServiceLevelInfo();
                // The service level is checked against the list of possible levels.
                string applied = HwServiceLevel;
                if (_PossibleHWServices != null && _PossibleHWServices.Contains(applied))
                {
                    levelInfo.HwServiceLevel = applied;
                    // The HW period goes into ServiceLength and the SW period into
                    // SwServiceLength.
                    levelInfo.ServiceLength = HwServiceLength;
                }
                applied = SwServiceLevel;
                if (_PossibleSWServices != null && _PossibleSWServices.Contains(applied))
                {
                    levelInfo.SwServiceLevel = applied;
                    levelInfo.SwServiceLength = SwServiceLength;
                }
                return levelInfo;
            }
        }

        /// <summary>
        /// Gets the list of available HW services (available as calculated by GetAvailableHWServices)
        /// </summary>
        public List<string> AvailableHWServices
        {
            get { return _PossibleHWServices; }
            // Setting null makes the next GetAvailableHWServices rebuild the list from its
            // argument.
            set { _PossibleHWServices = value; }
        }

        /// <summary>
        /// Gets the list of available SW services (available as calculated by GetAvailableSWServices)
        /// </summary>
        public List<string> AvailableSWServices
        {
            get { return _PossibleSWServices; }
            set { _PossibleSWServices = value; }
        }

        public Device Device
        {
            get { return _DeviceItem; }
            set { _DeviceItem = value; }
        }
        public ApplyServiceItem Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }
        public ServicesItemState ItemState
        {
            get { return _ItemState; }
            set { _ItemState = value; }
        }
        public string ProductCategory
        {
            // These attribute properties return "None" for a drawing item whose key finds no
            // drawing.
            get { return GetAttribute("Category"); }
        }
        public string ProductFamily
        {
            get { return GetAttribute("Product Family"); }
        }
        public string Platform
        {
            get { return GetAttribute("Platform Type"); }
        }
        public string ShortDescription
        {
            get { return GetAttribute("Shrt. Prod. Descr."); }
        }
        public string PhysicalLocation
        {
            get { return GetAttribute("Physical Location"); }
        }
        /// <summary>
        /// Returns who created the item (the creator attribute, the advisor name, "AutoDiscovery" or "Library")
        /// </summary>
        public string CreatedBy
        {
            get 
            {
                // Lookup order: the "Created by" attribute, then the advisor name inside an XML
                // attribute, then AutoDiscovery when IsEadDevice is true, else "Library". The
                // "None" that GetAttribute gives for a missing drawing is not empty, so it is
                // returned here.
                String a = GetAttribute("Created by");
                if (a != String.Empty)
                {
                    return a;
                }
                //one more attempt
                a = GetAttribute(".UNIQUESharingAdvisorXmlAttribute");
                if (a != string.Empty)
                {
                    XmlDocument doc = new XmlDocument();
                    // External resources are not resolved while parsing, and a value that is not
                    // well-formed XML makes LoadXml throw. Only the first AdvisorName element is
                    // used.
                    doc.XmlResolver = null;
                    doc.LoadXml(a);
                    XmlNodeList xnList = doc.GetElementsByTagName("AdvisorName");
                    if (xnList != null && xnList.Count > 0)
                        return xnList[0].InnerText;
                }
                if (_DeviceItem != null && _DeviceItem.IsEadDevice())
                    return "AutoDiscovery";
                return "Library";
            }
        }
        /// <summary>
        /// Gets the attached hardware service level for the item, returns "None" if no service is attached.
        /// </summary>
        public string HwServiceLevel
        {
            get
            {
                if (_DeviceItem != null)
                {
                    bool srcAttached = false;
                    // For a device, HasAttachedService must report a service and set the ref flag
                    // to true; SwServiceLevel needs the same flag false. Drawing items skip the
                    // check and read the attribute directly.
                    if (!_DeviceItem.HasAttachedService(ref srcAttached) || !srcAttached)
                        return "None";
                }
                string level = GetAttribute("Hardware service level");
                // A missing or empty attribute becomes "None".
                if (level == null || level.Equals(String.Empty))
                {
                    level = "None";
                }
                return level;
            }
        }
        /// <summary>
        /// Gets the attached software service level for the item, returns "None" if no service is attached.
        /// </summary>
        public string SwServiceLevel
        {
            get
            {
                bool swAttached = true;

                if (_DeviceItem != null)
                {
                    bool srcAttached = true;
                    // The flag starts true and is compared with swAttached (also true), so the
                    // level is read only when HasAttachedService returns true and leaves the flag
                    // false.
                    if (!_DeviceItem.HasAttachedService(ref srcAttached) || srcAttached == swAttached)
                        return "None";
                }
                string level = GetAttribute("Software service level");
                if (level == null || level.Equals(String.Empty))
                {
                    level = "None";
                }
                return level;
            }
        }
        /// <summary>
        /// Gets the attached hardware service length for the item, returns "None" if no service is attached.
        /// </summary>
        public string HwServiceLength
        {
            get 
            {
                // Goes through HwServiceLevel, so the period is read only when that level is not
                // "None".
                if (HwServiceLevel != "None")
                    return GetAttribute("Hardware service period");
                return "None";
            }
        }
        /// <summary>
        /// Gets the attached software service length for the item, returns "None" if no service is attached.
        /// </summary>
        public string SwServiceLength
        {
            get 
            {
                if (SwServiceLevel != "None")
                    return GetAttribute("Software service period");
                return "None";
            }
        }
        public string DrawingKey
        {
            // Write-only; it is read back only through IsFDrawing.
            set { _DrawingKey = value; }
        }
        public bool ItemChanged
        {
            // U1 marshals the bool as a single byte for native callers.
            [param: MarshalAs(UnmanagedType.U1)]
            set { _ItemChanged = value; }
            [return: MarshalAs(UnmanagedType.U1)]
            get { return _ItemChanged ; }
        }

        public string PartNumber
        {
            get { return GetAttribute("Catalog Num"); }
        }
        /// <summary>
        /// Returns the item's index within its siblings
        /// </summary>
        public int Index
        {
            // AddChild sets this; the setter can put it out of step with the node's actual
            // position.
            get { return _Index; }
            set { _Index = value; }
        }
        #endregion

        #region public Methods
        /// <summary>
        /// Calculates the HW service levels available for the item (by checking agains the available service in the repository)
        /// </summary>
        /// <param name="FullList">All existing service levels</param>
        /// <returns>String list that describes the available service for the current item.</returns>
        public List<string> GetAvailableHWServices(List<ServiceLevel> FullList)
        {
            // Built once: later calls return the cached list and ignore FullList. The list is
            // stored in the field before GetServicesForDevice fills it, and "None" goes to index 0
            // in both branches; drawing items get every description from FullList.
            if (_PossibleHWServices == null)
            {
                if (_DeviceItem != null)
                {
                    List<string> services = new List<string>();
                    _PossibleHWServices = services;
                    _DeviceItem.GetServicesForDevice(FullList, services);
                    _PossibleHWServices.Insert(0, "None");
                }
                else
                {
                    List<string> services = ConvertServiceLevelToString(FullList);
                    _PossibleHWServices = services;
                    services.Insert(0, "None");
                }
            }
            return _PossibleHWServices;
        }

        /// <summary>
        /// Calculates the SW service levels available for the item (by checking agains the available service in the repository)
        /// </summary>
        /// <param name="FullList">All existing service levels</param>
        /// <returns>String list that describes the available service for the current item.</returns>
        public List<string> GetAvailableSWServices(List<ServiceLevel> FullList)
        {
            // Same caching and "None" placement as the HW list, kept in its own field.
            if (_PossibleSWServices == null)
            {
                if (_DeviceItem != null)
                {
                    List<string> services = new List<string>();
                    _PossibleSWServices = services;
                    _DeviceItem.GetServicesForDevice(FullList, services);
                    _PossibleSWServices.Insert(0, "None");
                }
                else
                {
                    List<string> services = ConvertServiceLevelToString(FullList);                   
                    _PossibleSWServices = services;
                    services.Insert(0, "None");
                }
            }
            return _PossibleSWServices;
        }
        /// <summary>
        /// Returns if the item has services available either in its SW or HW description (hw in D's/UCS, sw on the F)
        /// </summary>
        /// <param name="FullList">All existing service levels</param>
        [return:MarshalAs(UnmanagedType.U1)]
        public bool IsHierarchySupportsAnyService(List<ServiceLevel> FullList)
        {
            // Drawing items always report true.
            return _DeviceItem != null ? _DeviceItem.IsHierarchySupportsAnyService(FullList) : true;
        }

        /// <summary>
        /// Returns whether the item's services are valid to appear in the apply services tree
        /// </summary>
        /// <param name="bUCSEdition">True if currently unning the UCS version of nre.</param>
        /// <returns>False if the item has advisor services attached and is not UCS external</returns>
        [return:MarshalAs(UnmanagedType.U1)]
        public bool IsValidForTree([MarshalAs(UnmanagedType.U1)]bool bUCSEdition)
        {
            // Drawing items always pass; a device is rejected only when the advisor applied
            // services and it is not UCS external.
            if (_DeviceItem == null) return true;
            bool HasAdvisorServices = _DeviceItem.HasServicesAppliedByAdvisor();
            int UCSExternal = _DeviceItem.IsUCSExternal() ? 1 : 0;
            if (HasAdvisorServices && UCSExternal == 0)
                return false;
            return true;
        }
        #endregion
    }
}
