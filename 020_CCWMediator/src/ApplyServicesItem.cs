/*
 * Builds and exposes rows of an apply-services tree from one ValidateResult. Generate turns the
 * first ConfigItem into a RootApplyServicesItem and each qualifying later ConfigItem into an
 * ApplyServicesItemCCW. It also adds UnresolvedApplyServiceItem rows for unresolved devices whose
 * physical parent index maps to a ConfigItem through sync keys. Generate wires the shared
 * validateResult, container and rootItem fields into every row. Most display properties go through
 * the overridable GetNreDevice and return null or empty when it yields no device. Service
 * properties go through GetServiceItem and the container's serviceLevelToItemMap.
 */
using BeldeTia;
using Solbetia.CiscoCORE.Translator.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using BeldeTia.Contract;
using System.Xml;
using System.IO;
using ProductType = BeldeTia.ProductType;

namespace CCWMediator
{
    public abstract class ApplyServicesItem
    {
        /// <summary>
        /// Generate always assigns this, and the root points to itself, so any row produced there
        /// can reach the root and its flat child list.
        /// </summary>
        public ApplyServicesItem RootItem
        {
            get
            {
                return this.rootItem;
            }
        }

        public abstract IEnumerable<ApplyServicesItem> Children { get; }

        public string Path
        {
            get
            {
                // Stays empty when no device is found; otherwise the ".DrawingFullPath" attribute
                // value is turned into text via SafeValue.ToString().
                var retVal = string.Empty;

                var nreDevice = this.GetNreDevice();

                if (nreDevice != null)
                {
                    retVal = nreDevice.GetAttribute(".DrawingFullPath").SafeValue.ToString();
                }
                return retVal;
            }
        }

        /// <summary>
        /// Device Index as text, or empty with no device; ApplyServicesItemCCW treats an empty
        /// result as a cue to build a composed ID instead.
        /// </summary>
        public virtual string ID
        {
            get
            {
                var nreDevice = this.GetNreDevice();
                if (nreDevice != null)
                {
                    return nreDevice.Index.ToString();
                }
                return string.Empty;
            }
        }

        public abstract string PartNumber { get; }

        public string ProgramDescription
        {
            get
            {
                // This and the next three properties return null when the row has no service item
                // or the container map has no entry for its ServiceLevelCode.
                var item = this.GetServicePreferences();
                if (item == null)
                {
                    return null;
                }
                return item.ServiceProgramDescription;
            }
        }

        public string SoftwareUpdate
        {
            get
            {
                var item = this.GetServicePreferences();
                if (item == null)
                {
                    return null;
                }
                
                return item.SoftwareUpdate;
            }
        }

        public string OnsiteFieldEngineer
        {
            get
            {
                var item = this.GetServicePreferences();
                if (item == null)
                {
                    return null;
                }
                return item.OnsiteFieldEngineer;
            }
        }

        public string AdvHardwareReplacement
        {
            get
            {
                var item = this.GetServicePreferences();
                if (item == null)
                {
                    return null;
                }
                return item.AdvHardwareReplacement;
            }
        }

        /// <summary>
        /// Example: SericeDurationYears 2 and ServiceDurationMonth 3 give 2 * 12 + 3 = 27; rows
        /// without a service item report 0.
        /// </summary>
        public int DurationInMonth
        {
            get
            {
                var item = this.GetServiceItem();
                if (item == null)
                {
                    return 0;
                }
                return item.SericeDurationYears * 12 + item.ServiceDurationMonth;
            }
        }

        public abstract decimal Qty { get; }
        public abstract decimal UnitPrice { get; }

        public virtual bool IsService
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Zero rather than null when there is no service item, so callers can sum it directly.
        /// </summary>
        public decimal DurationPrice
        {
            get
            {
                var item = this.GetServiceItem();
                if (item == null)
                {
                    return decimal.Zero;
                }
                return item.DurationPrice;
            }
        }

        public abstract decimal ExtendedPrice { get; }

        public virtual bool IsRoot
        {
            get
            {
                return false;
            }
        }

        public virtual decimal TotalPrice
        {
            get
            {
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Only the root formats a total, using the current culture with two decimals, e.g. 1234.5
        /// gives "1,234.50" under an en-US culture; every other row shows an empty string.
        /// </summary>
        public string TotalPriceStr
        {
            get
            {
                if (this.IsRoot)
                {
                    return string.Format("{0:N2}", this.TotalPrice);
                }
                return string.Empty;
            }
        }

        public string Description
        {
            get
            {
                var nreDevice = this.GetNreDevice();
                if (nreDevice != null)
                {
                    return nreDevice.ShortDescription;
                }
                return null;
            }
        }

        /// <summary>
        /// Fallback order: the "Created by" attribute, then the first AdvisorName element inside
        /// the sharing-advisor XML attribute, then "AutoDiscovery" for EAD devices or "Library" for
        /// the rest; null only when there is no device.
        /// </summary>
        public string Source
        {
            get
            {
                var nreDevice = this.GetNreDevice();
                if (nreDevice != null)
                {
                    var createdBy = nreDevice.GetAttribute("Created by").SafeValue.ToString();
                    if (string.IsNullOrEmpty(createdBy))
                    {
                        var uniqueAdvisor = nreDevice.GetAttribute(".UNIQUESharingAdvisorXmlAttribute").SafeValue.ToString();
                        if (!string.IsNullOrEmpty(uniqueAdvisor))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.XmlResolver = null;
                            // LoadXml throws XmlException on malformed text, and nothing here
                            // catches it, so reading Source can throw.
                            doc.LoadXml(uniqueAdvisor);
                            var advisorNames = doc.GetElementsByTagName("AdvisorName");
                            if (advisorNames != null && advisorNames.Count > 0)
                            {
                                createdBy = advisorNames[0].InnerText;
                            }
                        }
                    }
                    // Reached both when the attribute was empty and when the XML had no
                    // AdvisorName element or an empty one.
                    if (string.IsNullOrEmpty(createdBy))
                    {
                        if (nreDevice.IsEadDevice())
                        {
                            createdBy = "AutoDiscovery";
                        }
                        else
                        {
                            createdBy = "Library";
                        }
                    }
                    return createdBy;
                }
                return null;
            }
        }

        public string InstanceName
        {
            get
            {
                var nreDevice = this.GetNreDevice();
                if (nreDevice != null)
                {
                    return nreDevice.GetInstanceNameForBOM();
                }
                return null;
            }
        }

        public string ProductCategory
        {
            get
            {
                var nreDevice = this.GetNreDevice();
                if (nreDevice != null)
                {
                    return nreDevice.Category;
                }
                return null;
            }
        }

        public string ProductFamily
        {
            get
            {
                return this.GetDevAttrVal("Product Family");
            }
        }

        public string PlatformType
        {
            get
            {
                return this.GetDevAttrVal("Platform Type");
            }
        }

        public string PhysicalLocation
        {
            get
            {
                return this.GetDevAttrVal("Physical Location");
            }
        }

        /// <summary>
        /// Shared helper for the attribute-backed properties above; null with no device, otherwise
        /// the attribute's SafeValue as text.
        /// </summary>
        public string GetDevAttrVal(string attrName)
        {
            var nreDevice = this.GetNreDevice();
            if (nreDevice != null)
            {
                return nreDevice.GetAttribute(attrName).SafeValue.ToString();
            }
            return null;
        }

        /// <summary>
        /// Checked in order: no result gives NON_VALID; an Error status or any VCS communication
        /// error gives VCS_FAILED, even if the status is otherwise OK; OK, PartialOK and
        /// AlreadyValidated give VALID; anything else is NON_VALID.
        /// </summary>
        public ApplyServicesItemStatus Status
        {
            get
            {
                if (this.validateResult == null)
                {
                    return ApplyServicesItemStatus.NON_VALID;
                }

                if (this.validateResult.Status == ValidateResultStatus.Error || this.validateResult.VCSCommunicationError != null)
                {
                    return ApplyServicesItemStatus.VCS_FAILED;
                }

                if (this.validateResult.Status == ValidateResultStatus.OK || this.validateResult.Status == ValidateResultStatus.PartialOK || this.validateResult.Status == ValidateResultStatus.AlreadyValidated)
                {
                    return ApplyServicesItemStatus.VALID;
                }

                return ApplyServicesItemStatus.NON_VALID;
            }
        }

        private bool IsValid
        {
            get
            {
                return this.Status == ApplyServicesItemStatus.VALID;
            }
        }


        /// <summary>
        /// Returns null when the result, its ConfigItems, or its first ConfigItem is null, so
        /// callers must handle a missing tree.
        /// </summary>
        internal static ApplyServicesItem Generate(CCWApplyServices inContainer, ValidateResult result)
        {
            if (result == null)
            {
                return null;
            }

            if (result.ConfigItems == null)
            {
                return null;
            }

            var root = result.ConfigItems.FirstOrDefault();
            if (root == null)
            {
                return null;
            }

            var retVal = new RootApplyServicesItem()
            {
                validateResult = result,
                source = root,
                container = inContainer
            };
            // Object initializers cannot reference the object being built, so the root's self-link
            // is set afterwards.
            retVal.rootItem = retVal;

            // Maps device index to the first ConfigItem whose sync keys contain it; the root is
            // added first, so its indexes take precedence over any child listing the same index.
            var devIndexToSyncKey = new Dictionary<int, ConfigItem>();
            AddToMap(root, devIndexToSyncKey);

            foreach (var curConfigItem in result.ConfigItems)
            {
                // The root is compared by reference and skipped so it does not also appear as its
                // own child.
                if (curConfigItem == root)
                {
                    continue;
                }

                // This runs before the skip below, so a service item added by VCS without sync
                // keys can still become firstFoundService.
                if (curConfigItem.ProductType == ProductType.Service)
                {
                    if (retVal.firstFoundService == null)
                    {
                        retVal.firstFoundService = curConfigItem;
                    }
                }
                // Such items get neither a row nor map entries, so unresolved devices cannot
                // attach to them.
                if (curConfigItem.IsAddedByVCS && (curConfigItem.SyncKeys == null || curConfigItem.SyncKeys.Count == 0))
                {
                    continue;
                }
                AddToMap(curConfigItem, devIndexToSyncKey);

                var child = new ApplyServicesItemCCW()
                {
                    validateResult = result,
                    source = curConfigItem,
                    container = inContainer,
                    rootItem = retVal
                };
                // The list is created only when the first child qualifies, so it stays null for a
                // root with no children; Children getters test for that.
                if (retVal.children == null)
                {
                    retVal.children = new List<ApplyServicesItemCCW>();
                }
                retVal.children.Add(child);
            }

            if (result != null && result.mapOfUnrseolvedDevicesPerParent != null)
            {
                foreach (var curPair in result.mapOfUnrseolvedDevicesPerParent)
                {
                    foreach (var curDevice in curPair.Value)
                    {
                        var curParent = curDevice.PhysicalParent;
                        ConfigItem parentConfig = null;
                        // Devices whose parent is missing or not in the map are dropped silently.
                        // Example: parent ConfigItem Qty 2 and device Int32Quantity 3 give calcQty
                        // 6.
                        if (curParent != null && devIndexToSyncKey.TryGetValue(curParent.Index, out parentConfig))
                        {
                            var unreslovedItem = new UnresolvedApplyServiceItem()
                            {
                                nresource = curDevice,
                                calcQty = parentConfig.Qty * curDevice.Int32Quantity,
                                parentID = parentConfig.curID,
                                container = inContainer,
                                rootItem = retVal
                            };
                            if (retVal.unresolvedItems == null)
                            {
                                retVal.unresolvedItems = new List<ApplyServicesItem>();
                            }
                            retVal.unresolvedItems.Add(unreslovedItem);
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Converts the item's sync keys to ints with SyncKeysToIntList and registers each index
        /// not already present; items with null keys or a null list add nothing.
        /// </summary>
        private static void AddToMap(ConfigItem root,Dictionary<int,ConfigItem> devIndexToSyncKey)
        {
            if (root.SyncKeys != null)
            {
                var parentIndx = root.SyncKeysToIntList();
                if (parentIndx != null)
                {
                    foreach (var curIndex in parentIndx)
                    {
                        if (!devIndexToSyncKey.ContainsKey(curIndex))
                        {
                            devIndexToSyncKey[curIndex] = root;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The three fields are assigned by Generate when the row is created.
        /// </summary>
        internal ValidateResult validateResult;
        internal CCWApplyServices container;
        internal RootApplyServicesItem rootItem;

        /// <summary>
        /// The base returns no service item, so the service-derived properties read as null or zero
        /// unless a subclass overrides this.
        /// </summary>
        protected virtual ConfigItem GetServiceItem()
        {
            return null;
        }

        /// <summary>
        /// Chain: service item, then the container map, then the BaseParams of the matching entry.
        /// container is dereferenced without a check, so it must be set whenever a service item
        /// exists.
        /// </summary>
        private ServicePreferences GetServicePreferences()
        {
            ConfigItem serviceItem = this.GetServiceItem();
            if (serviceItem == null)
            {
                return null;
            }
            if (this.container.serviceLevelToItemMap == null)
            {
                return null;
            }
            GetServiceDetailsItem svcItem = null;
            if (!this.container.serviceLevelToItemMap.TryGetValue(serviceItem.ServiceLevelCode, out svcItem))
            {
                return null;
            }
            return svcItem.BaseParams;
        }

        /// <summary>
        /// Subclasses decide where the device comes from: sync keys, the validation source, or a
        /// stored resource.
        /// </summary>
        public virtual NreAPI.Device GetNreDevice()
        {
            return null;
        }

        /// <summary>
        /// Default for rows that do not derive a status from their root.
        /// </summary>
        public virtual ApplyServicesItemActionStatus ActionStatus
        {
            get
            {
                return ApplyServicesItemActionStatus.INIT;
            }
        }
    }
}
