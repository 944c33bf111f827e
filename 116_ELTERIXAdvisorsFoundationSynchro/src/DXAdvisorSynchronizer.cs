/*
 * Keeps a tree of model objects (SKUs, sites, drawings and nested containers) in step with device
 * adapters from the device API, in both directions. The inherited _dictionary maps each model
 * object to its ISynchronizable. Reading goes through GetSites, GetSKUs and GetPiggybacks, which
 * hand each device to HandleSynchronizableObject; InitializeBaseObjectProperties then fills the
 * model and builds its children. Writing goes through UpdateObjectInfo and AddNewBaseObjectInfo:
 * fields that must not change are checked, dirty children are written or created, and child
 * devices are removed. Children are paired with devices by the model object's GUID, stored in a
 * device attribute. OpenConfigurator and ValidateObjects first flush pending edits with
 * UpdateObjects, then read results back from the device.
 */
using CiscoHashCodeHelper;
using DxAPI;
using ELTERIX.Advisors.Foundation.Model;
using ELTERIX.Advisors.Foundation.Synchronizer.FoundationExceptions;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter;
using ELTERIX.Advisors.Foundation.Synchronizer.Utils.DeviceAdapterUtils;
using ElterixAPI;
using NreAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using SKU = ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter.SKU;
using Site = ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter.Site;
using Drawing = ELTERIX.Advisors.Foundation.Model.Drawing;

namespace ELTERIX.Advisors.Foundation.Synchronizer
{
    /// <summary>
    /// Works on the source given to the base constructor, viewed as a DeviceAdapter. The read
    /// overrides further require that source to be a Scope and throw FoundationException otherwise.
    /// </summary>
    public class DXAdvisorSynchronizer : BaseSynchronizer
    {
        #region Variables

        /// <summary>
        /// The base source cast to DeviceAdapter, or null when the source is some other
        /// ISynchronizable. It is the Scope read by the Get overrides and the default parent for
        /// new top-level devices.
        /// </summary>
        private DeviceAdapter _deviceAdapterSource;

        #endregion Variables

        #region Properties

        private Scope Scope
        {
            get; set;
        }

        #endregion Properties

        #region DXAdvisorSynchronizer

        /// <summary>
        /// The base constructor stores the source first, so InitializeSource can check it.
        /// InitializeSource throws ArgumentNullException when that stored source is null.
        /// </summary>
        public DXAdvisorSynchronizer(ISynchronizable source)
            : base(source)
        {
            InitializeSource();
        }

        #endregion DXAdvisorSynchronizer

        #region ConfiguratorOperations

        /// <summary>
        /// Flushes the given objects to their devices, then finds the device behind
        /// baseObjectToConfigure, either directly or as a first-level child of a hierarchical
        /// device. Only model SKUs (or subclasses) open the configurator; other types return
        /// silently. In edit mode the object is flagged dirty and its quantity, prices, children
        /// and validation state are read back from the device. Any failure in that block comes out
        /// as a FoundationException wrapping the cause.
        /// </summary>
        public void OpenConfigurator(BaseObjectCollection<BaseObject> baseObjectsToUpdate,
            BaseObject baseObjectToConfigure,
            bool isOpenReadOnlyMode = false)
        {
            // Pending model edits are written before configuring, so the configurator starts from
            // the current model rather than from stale device data.
            UpdateObjects(baseObjectsToUpdate, false);
            // With no dictionary or nothing to configure, the call ends after the flush and does
            // nothing more.
            if (_dictionary != null && baseObjectToConfigure != null)
            {
                ISynchronizable synchronizableObject = null;
                bool isExists = IsBaseObjectToConfigureExistsInDictionary(baseObjectToConfigure, out synchronizableObject);
                if (isExists)
                {
                    DeviceAdapter deviceObject = synchronizableObject as DeviceAdapter;
                    if (deviceObject == null)
                    {
                        throw new FoundationException("OpenConfigurator, ISynchronizable failed to be converted to DeviceAdapter.");
                    }
                    // Model.SKU is the model type; the SKU alias used just below is the
                    // device-adapter type, so two different SKU types appear in this check.
                    Type sku = typeof(Model.SKU);
                    Type baseObjectType = baseObjectToConfigure.GetType();
                    if (baseObjectType == sku || baseObjectType.IsSubclassOf(sku))
                    {
                        try
                        {
                            SKU skuToConfigure = deviceObject as SKU;
                            if (skuToConfigure == null)
                            {
                                throw new FoundationException("OpenConfigurator, the BaseObject to configure isn't of SKU Type.");
                            }
                            // In read-only mode nothing below runs: the model is not marked dirty
                            // and nothing is copied back from the device.
                            skuToConfigure.OpenDXConfigurator(isOpenReadOnlyMode);
                            if (!isOpenReadOnlyMode)
                            {
                                baseObjectToConfigure.IsDirty = true;
                                // Copying back runs before the validation refresh, so the stored
                                // validation state reflects the device after its children have
                                // been read back.
                                UpdateHierarchicalBaseObjectAccordingToConfiguredDevice(baseObjectToConfigure, skuToConfigure);
                                UpdateDeviceValidationState(skuToConfigure, baseObjectToConfigure);
                            }
                        }
                        catch (Exception e)
                        {
                            // The FoundationException thrown for a non-SKU device above is caught
                            // here too and wrapped again inside this outer exception.
                            throw new FoundationException("OpenConfigurator, failed to open DX Configurator and update configured BaseObject.", e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A direct key lookup is tried first. Failing that, every hierarchical device in the
        /// dictionary has its first-level components searched for a child whose GUID attribute
        /// equals the object's ID; deeper levels are not searched. On a child match the out value
        /// becomes that child's TheDevice.AsSKU(), so the caller receives an SKU adapter. When
        /// nothing matches it returns false with a null out value.
        /// </summary>
        private bool IsBaseObjectToConfigureExistsInDictionary(BaseObject baseObjectToConfigure, out ISynchronizable synchronizableObject)
        {
            if (_dictionary.TryGetValue(baseObjectToConfigure, out synchronizableObject))
            {
                return true;
            }
            else
            {
                foreach (ISynchronizable value in _dictionary.Values)
                {
                    HierarchicalDeviceAdapter deviceObject = value as HierarchicalDeviceAdapter;
                    if (deviceObject != null)
                    {
                        IEnumerable<DeviceAdapter> deviceObjectChildCollection = deviceObject.FirstLevelComponents;
                        synchronizableObject = FindHierarchicalDeviceObjectInCollectionAccordingToHierarchicalBaseObjectUniqueID(baseObjectToConfigure, deviceObjectChildCollection);
                        if (synchronizableObject != null)
                        {
                            // The child is found as a plain DeviceAdapter; converting through
                            // TheDevice.AsSKU() lets OpenConfigurator's later cast to SKU succeed
                            // for it.
                            synchronizableObject = (synchronizableObject as DeviceAdapter).TheDevice.AsSKU();
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Flushes edits, then, for each object whose device is a direct dictionary value and whose
        /// type is a model SKU, forces a fresh device validation and stores the result. Each such
        /// object is then flagged dirty. Objects with no direct dictionary entry are skipped;
        /// unlike OpenConfigurator, child devices are not searched here.
        /// </summary>
        public void ValidateObjects(BaseObjectCollection<BaseObject> baseObjectsToUpdate)
        {
            UpdateObjects(baseObjectsToUpdate, false);
            if (_dictionary != null && baseObjectsToUpdate != null)
            {
                foreach (BaseObject baseObject in baseObjectsToUpdate)
                {
                    ISynchronizable synchronizableObject = null;
                    bool isExists = _dictionary.TryGetValue(baseObject, out synchronizableObject);
                    if (isExists)
                    {
                        DeviceAdapter deviceObject = synchronizableObject as DeviceAdapter;
                        if (deviceObject == null)
                        {
                            throw new FoundationException("Open Configurator, ISynchronizable failed to be converted to DeviceAdapter.");
                        }
                        Type sku = typeof(Model.SKU);
                        Type baseObjectType = baseObject.GetType();
                        if (baseObjectType == sku || baseObjectType.IsSubclassOf(sku))
                        {
                            SKU skuToConfigure = deviceObject as SKU;
                            // Passing true makes UpdateDeviceValidationState call IsDeviceValid on
                            // the device before reading its status.
                            UpdateDeviceValidationState(skuToConfigure, baseObject, true);
                            baseObject.IsDirty = true;
                        }
                    }
                }
            }
        }

        #endregion ConfiguratorOperations

        #region CopyBaseObject

        /// <summary>
        /// Flushes the source object, then creates a new SKU device under the root source from the
        /// same underlying Device and wraps it as a new model object. The copy is placed at the top
        /// level, whatever the original's parent was. Returns null when the object has no
        /// dictionary entry or the device API returns no new device; a null argument throws
        /// ArgumentNullException.
        /// </summary>
        public BaseObject CopyBaseObject(BaseObject baseObjectToCopyFrom)
        {
            if (baseObjectToCopyFrom == null)
            {
                throw new ArgumentNullException();
            }
            BaseObject baseObject = null;

            UpdateBaseObject(baseObjectToCopyFrom);
            if (_dictionary != null && baseObjectToCopyFrom != null)
            {
                ISynchronizable synchronizableObject = null;
                bool isExists = _dictionary.TryGetValue(baseObjectToCopyFrom, out synchronizableObject);
                if (isExists)
                {
                    DeviceAdapter deviceObject = synchronizableObject as DeviceAdapter;
                    if (deviceObject == null)
                    {
                        throw new FoundationException("CopyBaseObject, ISynchronizable failed to be converted to DeviceAdapter.");
                    }
                    DeviceAdapter newDeviceObject = _deviceAdapterSource.Add(deviceObject.TheDevice, typeof(SKU));
                    if (newDeviceObject != null)
                    {
                        // HandleSynchronizableObject is called with true, as for top-level SKUs
                        // read in GetSKUs.
                        baseObject = HandleSynchronizableObject(newDeviceObject, true, "");
                    }
                }
            }
            return baseObject;
        }

        #endregion CopyBaseObject

        #region GetSKUPriceByCatalogNumber

        /// <summary>
        /// Looks the price up by name through the static Device.GetPriceByName. A null or empty
        /// catalog number returns 0 without calling the API.
        /// </summary>
        public double GetSKUPriceByCatalogNumber(string catalogNumber)
        {
            if (!string.IsNullOrEmpty(catalogNumber))
            {
                return Device.GetPriceByName(catalogNumber);
            }
            return 0;
        }

        #endregion GetSKUPriceByCatalogNumber

        #region GeneralProperties

        /// <summary>
        /// AdvisorSource must be a WPFAdvisor; it is wrapped through HandleSynchronizableObject
        /// with false, and the wrapped result must be GeneralProperties. Either failure throws
        /// FoundationException.
        /// </summary>
        public GeneralProperties GetGeneralProperties()
        {
            WPFAdvisor generalPropertiesSource = AdvisorSource as WPFAdvisor;
            if (generalPropertiesSource == null)
            {
                throw new FoundationException("GetGeneralProperties, Source is not an advisor");
            }
            GeneralProperties generalPropertiesObject = HandleSynchronizableObject(generalPropertiesSource, false, "") as GeneralProperties;
            if (generalPropertiesObject == null)
            {
                throw new FoundationException("GetGeneralProperties, failed to convert baseObject to generalProperties");
            }
            return generalPropertiesObject;
        }

        /// <summary>
        /// Writes the properties back to AdvisorSource. A null argument throws
        /// NullReferenceException here. UpdateObjectInfo throws FoundationException if
        /// AdvisorSource is not a DeviceAdapter.
        /// </summary>
        public void UpdateGeneralProperties(GeneralProperties generalPropertiesObject)
        {
            if (generalPropertiesObject == null)
            {
                throw new NullReferenceException();
            }
            UpdateObjectInfo(generalPropertiesObject, AdvisorSource);
        }

        #endregion GeneralProperties

        #region PrivateMethods

        /// <summary>
        /// Runs once, from the constructor. A non-null source that is not a DeviceAdapter leaves
        /// _deviceAdapterSource null rather than throwing.
        /// </summary>
        private void InitializeSource()
        {
            if (_source == null)
            {
                throw new ArgumentNullException();
            }
            _deviceAdapterSource = _source as DeviceAdapter;
        }

        /// <summary>
        /// Each site device returned by the Scope is wrapped with true through
        /// HandleSynchronizableObject. A null result from GetSites is treated as an empty set.
        /// </summary>
        protected override void GetSites()
        {
            Scope scope = _deviceAdapterSource as Scope;
            if (scope == null)
            {
                throw new FoundationException("GetSites, Source is not a scope");
            }
            IEnumerable<Site> sites = scope.GetSites();
            if (sites != null)
            {
                foreach (Site site in sites)
                {
                    HandleSynchronizableObject(site, true, "");
                }
            }
        }

        /// <summary>
        /// Same pattern as GetSites, for the Scope's SKU devices; a null enumeration adds nothing.
        /// </summary>
        protected override void GetSKUs()
        {         
            Scope scope = _deviceAdapterSource as Scope;
            if (scope == null)
            {
                throw new FoundationException("GetSKUs, Source is not a scope");
            }
            IEnumerable<SKU> skus = scope.GetSKUs();
            if (skus != null)
            {
                foreach (SKU sku in skus)
                {
                    HandleSynchronizableObject(sku, true, "");
                }
            }           
        }       

        /// <summary>
        /// Same pattern for piggyback devices, passing piggyTypeName through to
        /// HandleSynchronizableObject for each one.
        /// </summary>
        protected override void GetPiggybacks(string piggyTypeName = "")
        {
            Scope scope = _deviceAdapterSource as Scope;
            if (scope == null)
            {
                throw new FoundationException("GetPiggybacks, Source is not a scope");
            }
            IEnumerable<Piggyback> piggybacks = scope.GetPiggybacks();
            if (piggybacks != null)
            {
                foreach (Piggyback piggyback in piggybacks)
                {
                    HandleSynchronizableObject(piggyback, true, piggyTypeName);
                }
            }
        }

        /// <summary>
        /// Builds the drawing list once and caches it in _drawings; later calls return the cache
        /// even if the project's drawings have changed. With no active application, or no
        /// sub-drawing collection, _drawings stays null and null is returned, so the next call
        /// tries again. _drawings is a flat list of every drawing at every depth; nesting is kept
        /// in each Drawing's Components and ParentDrawing.
        /// </summary>
        public override BaseObjectCollection<Drawing> GetDrawings()
        {
            if (_drawings == null)
            {
                DxAPI.Application currentApplication = DxAPI.Application.ActiveApplication;
                if (currentApplication != null)
                {
                    // Top-level drawings use their bare name as the full path. Example: drawing
                    // "A" gets Name "A" and DrawingFullPath "A".
                    Collection currentProjectDrawingCollection = currentApplication.ActiveProject.GetSubDrawings(false);
                    if (currentProjectDrawingCollection != null)
                    {
                        _drawings = new BaseObjectCollection<Drawing>();
                        foreach (object drawingObject in currentProjectDrawingCollection)
                        {
                            DxAPI.Drawing drawing = drawingObject as DxAPI.Drawing;
                            if (drawing != null)
                            {
                                string drawingName = drawing.GetName();
                                string isDefinedAsSiteAttributeValue = drawing.GetAttributeValue(".Is_Site_Value");
                                // Only the exact attribute text "1" marks a site: "1" gives true,
                                // while "0", "true", empty or a missing attribute give false.
                                bool isDefinedAsSite = !string.IsNullOrEmpty(isDefinedAsSiteAttributeValue) && isDefinedAsSiteAttributeValue == "1";
                                Drawing garnovexDrawingobject = new Drawing()
                                {
                                    Name = drawingName,
                                    DrawingFullPath = drawingName,
                                    IsDefinedAsSite = isDefinedAsSite,
                                };
                                // Duplicates are skipped according to the collection's Contains,
                                // so the equality rule of Drawing decides what counts as a repeat.
                                if (!_drawings.Contains(garnovexDrawingobject))
                                {
                                    _drawings.Add(garnovexDrawingobject);
                                }
                                AddSubDrawings(drawing, garnovexDrawingobject);
                            }
                        }
                    }
                }
            }
            return _drawings;
        }

        /// <summary>
        /// Walks sub-drawings depth first. Each one is added to the flat _drawings list and to its
        /// parent's Components, and it points back through ParentDrawing. Full paths join parent
        /// path and name with a backslash: under "A", "B" becomes "A\B", and its child "C" becomes
        /// "A\B\C". A null parent on either side does nothing.
        /// </summary>
        private void AddSubDrawings(DxAPI.Drawing parentDrawing, Drawing parentGARNOVEXDrawingObject)
        {
            if (parentDrawing != null && parentGARNOVEXDrawingObject != null)
            {
                Collection subDrawingCollection = parentDrawing.GetSubDrawings(false);
                if (subDrawingCollection != null)
                {
                    BaseObjectCollection<BaseObject> colelctionToAdd = parentGARNOVEXDrawingObject.Components;
                    foreach (object drawingObject in subDrawingCollection)
                    {
                        DxAPI.Drawing drawing = drawingObject as DxAPI.Drawing;
                        if (parentDrawing != null)
                        {
                            string drawingName = drawing.GetName();
                            string isDefinedAsSiteAttributeValue = drawing.GetAttributeValue(".Is_Site_Value");
                            bool isDefinedAsSite = !string.IsNullOrEmpty(isDefinedAsSiteAttributeValue) && isDefinedAsSiteAttributeValue == "1";
                            string parentDrawingPath = parentGARNOVEXDrawingObject.DrawingFullPath;
                            // This path is what SetSiteOrDrawingForSKU later passes to
                            // SetNewDrawing. It is also the form matched through the
                            // ".DrawingFullPath" device attribute when reading SKUs.
                            string fullName = $"{parentDrawingPath}\\{drawingName}";
                            Drawing garnovexDrawingobject = new Drawing()
                            {
                                Name = drawingName,
                                DrawingFullPath = fullName,
                                IsDefinedAsSite = isDefinedAsSite,
                                ParentDrawing = parentGARNOVEXDrawingObject,
                            };

                            if (!_drawings.Contains(garnovexDrawingobject))
                            {
                                _drawings.Add(garnovexDrawingobject);
                            }
                            // A child already in the parent's Components is not added twice, by
                            // the same Contains rule as the flat list.
                            if (!colelctionToAdd.Contains(garnovexDrawingobject))
                            {
                                colelctionToAdd.Add(garnovexDrawingobject);
                            }
                            AddSubDrawings(drawing, garnovexDrawingobject);
                        }
                    }
                    // Writes back the same Components collection fetched before the loop, through
                    // the property setter.
                    parentGARNOVEXDrawingObject.Components = colelctionToAdd;
                }
            }
        }
        #endregion PrivateMethods

        #region UpdateObject

        /// <summary>
        /// Base-class hook run when a model object is created for a device. Attribute-mapped
        /// properties are copied first by the utility, then type-specific fields. A null device
        /// throws ArgumentNullException; a non-DeviceAdapter throws FoundationException.
        /// </summary>
        protected override void InitializeBaseObjectProperties(BaseObject baseObject, ISynchronizable synchronizableObject)
        {
            if (synchronizableObject == null)
            {
                throw new ArgumentNullException();
            }
            DeviceAdapter deviceObject = synchronizableObject as DeviceAdapter;
            if (deviceObject == null)
            {
                throw new FoundationException("InitializeBaseObjectProperties, ISynchronizable failed to be converted to DeviceAdapter.");
            }
            DeviceAdapterSynchronizerUtils.UpdateBaseObjectAccordingToDeviceObject(deviceObject, baseObject);
            UpdateBaseObjectAccordingToType(deviceObject, baseObject);
        }

        /// <summary>
        /// Model.SKU is used as a HierarchicalBaseObject elsewhere in this class, so an SKU passes
        /// both checks. It gets name, quantity and children first, then vendor, prices, drawing and
        /// site. IsSubclassOf is strict, so an object of exactly HierarchicalBaseObject skips the
        /// first branch.
        /// </summary>
        private void UpdateBaseObjectAccordingToType(DeviceAdapter deviceObject, BaseObject baseObject)
        {
            Type baseObjectType = baseObject.GetType();
            Type skuType = typeof(Model.SKU);
            Type hierarchicalBaseObject = typeof(HierarchicalBaseObject);
            if (baseObjectType.IsSubclassOf(hierarchicalBaseObject))
            {
                HierarchicalDeviceAdapter hierarchicalDeviceObject = deviceObject as HierarchicalDeviceAdapter;
                HierarchicalBaseObject hierarchicalGARNOVEXObject = baseObject as HierarchicalBaseObject;
                UpdateHierarchicalBaseObjectAccordingToDeviceObject(hierarchicalDeviceObject, hierarchicalGARNOVEXObject);
            }
            if (baseObjectType == skuType || baseObjectType.IsSubclassOf(skuType))
            {
                SKU skuDeviceObject = deviceObject.TheDevice.AsSKU();
                Model.SKU skuGARNOVEXObject = baseObject as Model.SKU;
                UpdateSKUBaseObjectAccordingToSKUDeviceObject(skuDeviceObject, skuGARNOVEXObject);
            }
        }

        /// <summary>
        /// Copies vendor, catalog number, validation state and prices from the device. The drawing
        /// comes from the device's ".DrawingFullPath" attribute, resolved through
        /// FindDrawingAccordingToFullPath. For the site, it scans the dictionary in order for the
        /// first device whose ".SiteName" equals that of the SKU's parent site. That entry's key
        /// becomes Site; if the key is not a Model.Site, Site becomes null. With no parent site or
        /// no match, Site is left as it was. A null device throws ArgumentNullException; a null
        /// model object does nothing.
        /// </summary>
        private void UpdateSKUBaseObjectAccordingToSKUDeviceObject(SKU skuDevice, Model.SKU garnovexObject)
        {
            if (skuDevice == null)
            {
                throw new ArgumentNullException();
            }

            if (garnovexObject != null)
            {
                garnovexObject.Vendor = skuDevice.Vendor;
                garnovexObject.CatalogNumber = skuDevice.CatalogNumber;
                var fullDrawingPath = skuDevice.GetAttributeValue(".DrawingFullPath");
                garnovexObject.Drawing = FindDrawingAccordingToFullPath(fullDrawingPath);
                // The helper reads the device's validation status; it is stored on the model only
                // as its ToString text.
                Validation validation = CiscoHashCodeHelperActivator.CreateInstance().GetDeviceValidationStatus(skuDevice.TheDevice);
                garnovexObject.ValidationState = validation.ToString();
                // Price is the unit price converted to double. TotalPrice comes from
                // CalculateTotalPrice on the device, so the two can differ when quantity or
                // children add to the total.
                garnovexObject.Price = (double)skuDevice.TheDevice.Price;
                garnovexObject.TotalPrice = skuDevice.TheDevice.CalculateTotalPrice();
                Site skuDeviceParentSite = skuDevice.Site.AsSite();
                if (skuDeviceParentSite != null && _dictionary != null)
                {
                    string siteName = skuDeviceParentSite.GetAttributeValue(".SiteName");
                    foreach (var item in _dictionary)
                    {
                        DeviceAdapter deviceObject = item.Value as DeviceAdapter;
                        if (deviceObject != null)
                        {
                            string deviceSiteName = deviceObject.GetAttributeValue(".SiteName");
                            if (siteName == deviceSiteName)
                            {
                                BaseObject baseObject = item.Key;
                                garnovexObject.Site = baseObject as Model.Site;
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies name and quantity, then builds children from the device's first-level components.
        /// A null device throws FoundationException; a null model object does nothing. Children are
        /// appended to the existing Components collection.
        /// </summary>
        private void UpdateHierarchicalBaseObjectAccordingToDeviceObject(HierarchicalDeviceAdapter hierarchicalDevice, HierarchicalBaseObject hierarchicalBaseObject)
        {
            if (hierarchicalDevice == null)
            {
                throw new FoundationException("UpdateHierarchicalBaseObjectAccordingToDeviceObject, HierarchicalDeviceAdapter is null.");
            }
            if (hierarchicalBaseObject != null)
            {
                hierarchicalBaseObject.Name = hierarchicalDevice.Name;
                hierarchicalBaseObject.Quantity = hierarchicalDevice.Quantity;
                CreateHierarchicalBaseObjectComponents(hierarchicalDevice, hierarchicalBaseObject);
            }
        }

        /// <summary>
        /// Each first-level child device is wrapped with false through HandleSynchronizableObject.
        /// The new model object's GUID is written into the device's unique-ID attribute, which is
        /// how later writes and configurator reads pair them again. A null wrapper throws
        /// FoundationException; a wrapper that is not hierarchical is skipped without being
        /// attached.
        /// </summary>
        private void CreateHierarchicalBaseObjectComponents(HierarchicalDeviceAdapter hierarchicalDevice, HierarchicalBaseObject hierarchicalBaseObject)
        {
            IEnumerable<DeviceAdapter> deviceObjectChildCollection = hierarchicalDevice.FirstLevelComponents;
            if (deviceObjectChildCollection != null)
            {
                BaseObject baseObject = null;
                foreach (DeviceAdapter deviceObject in deviceObjectChildCollection)
                {
                    baseObject = HandleSynchronizableObject(deviceObject, false, "");
                    if (baseObject != null)
                    {
                        HierarchicalBaseObject hierarchicalBaseObjectChild = baseObject as HierarchicalBaseObject;
                        if (hierarchicalBaseObjectChild != null)
                        {
                            DeviceAdapterSynchronizerUtils.SetUniqueIDForDeviceAttribute(deviceObject, hierarchicalBaseObjectChild.ID);
                            hierarchicalBaseObjectChild.Parent = hierarchicalBaseObject;
                            hierarchicalBaseObject.Components.Add(hierarchicalBaseObjectChild);
                        }
                    }
                    else
                    {
                        throw new FoundationException($"CreateHierarchicalBaseObjectComponents, Failed to create a BaseObject component for {deviceObject.Name}.");
                    }
                }
            }
        }

        /// <summary>
        /// Quantity is unsigned, so the first check only rejects 0. An SKU needs a catalog number
        /// or a name; any other object needs a name. When the device is given, the name must equal
        /// the device name. For SKU devices the catalog number and vendor must also be unchanged.
        /// Example: renaming a mapped SKU from "X" to "Y" throws, and so does setting its quantity
        /// to 0. With no device, only the content rules apply.
        /// </summary>
        private void ValidateHierarchicalBaseObjectInfo(HierarchicalBaseObject hierarchicalBaseObject, HierarchicalDeviceAdapter hierarchicalDevice = null)
        {
            if (hierarchicalBaseObject != null)
            {
                uint quantity = hierarchicalBaseObject.Quantity;
                string name = hierarchicalBaseObject.Name;
                string catalogNumber = null;
                if (hierarchicalBaseObject is Model.SKU)
                {
                    catalogNumber = (hierarchicalBaseObject as Model.SKU).CatalogNumber;
                }
                if (quantity <= 0)
                {
                    throw new FoundationException("ValidateHierarchicalBaseObjectInfo, Quantity must be greater than 0.");
                }
                if (hierarchicalBaseObject is Model.SKU)
                {
                    if (string.IsNullOrEmpty(catalogNumber) && string.IsNullOrEmpty(name))
                    {
                        throw new FoundationException("ValidateHierarchicalBaseObjectInfo, Catalog Number and Vendor or Product Name cannot not be empty.");
                    }
                }
                else if (hierarchicalBaseObject != null)
                {
                    if (string.IsNullOrEmpty(name))
                    {
                        throw new FoundationException("ValidateHierarchicalBaseObjectInfo, Product Name cannot not be empty.");
                    }
                }
                if (hierarchicalDevice != null)
                {
                    if (hierarchicalDevice.Name != hierarchicalBaseObject.Name)
                    {
                        throw new FoundationException("ValidateHierarchicalBaseObjectInfo, Product Name cannot not be changed.");
                    }
                    if (hierarchicalDevice is SKU)
                    {
                        SKU skuDevice = hierarchicalDevice as SKU;
                        Model.SKU skuBaseObject = hierarchicalBaseObject as Model.SKU;
                        if (skuBaseObject != null && skuDevice.CatalogNumber != skuBaseObject.CatalogNumber)
                        {
                            throw new FoundationException("ValidateHierarchicalBaseObjectInfo, Catalog Number cannot be changed.");
                        }
                        if (skuBaseObject != null && hierarchicalDevice.Vendor != skuBaseObject.Vendor)
                        {
                            throw new FoundationException("ValidateHierarchicalBaseObjectInfo, Vendor cannot be changed.");
                        }
                    }
                }
            }
        }
        #endregion UpdateObject

        #region UpdateObjectInfo

        /// <summary>
        /// Writes a model object to its device: attribute-mapped properties always, then SKU
        /// fields, then hierarchical fields and children, then the update event. For an SKU both
        /// typed steps run, the SKU step first. Any validation failure throws before the event is
        /// raised.
        /// </summary>
        protected override void UpdateObjectInfo(BaseObject baseObject, ISynchronizable synchronizableObject)
        {
            DeviceAdapter deviceObject = synchronizableObject as DeviceAdapter;
            if (deviceObject == null)
            {
                throw new FoundationException("UpdateObjectInfo, ISynchronizable failed to be converted to DeviceAdapter.");
            }

            UpdateBaseObjectInfo(baseObject, deviceObject);
            Type baseObjectType = baseObject.GetType();
            Type skuType = typeof(Model.SKU);
            Type hierarchicalBaseObject = typeof(HierarchicalBaseObject);
            if (baseObjectType == skuType || baseObjectType.IsSubclassOf(skuType))
            {
                // UpdateSKUObjectInfo re-checks the name, catalog number and vendor against the
                // device before anything SKU-specific is written.
                UpdateSKUObjectInfo(baseObject, deviceObject);
            }
            if (baseObjectType.IsSubclassOf(hierarchicalBaseObject))
            {
                UpdateHierarchicalBaseObjectInfo(baseObject, deviceObject);
            }
            RaiseOnUpdateEvent(synchronizableObject, baseObject);
        }

        /// <summary>
        /// Copies the model's properties to device attributes, passing BaseObjectAttribute as the
        /// attribute type the utility selects on.
        /// </summary>
        private void UpdateBaseObjectInfo(BaseObject baseObject, DeviceAdapter deviceObject)
        {
            DeviceAdapterSynchronizerUtils.UpdateDeviceObjectAccordingToBaseObjectAndAttrbiuteType(baseObject, deviceObject, typeof(BaseObjectAttribute));
        }

        /// <summary>
        /// Only runs when the model is a Model.SKU and the device an SKU adapter. The "Validation
        /// Ver" attribute is read before the system-selected flag and site or drawing are written,
        /// and written back afterwards, so the value present before the update survives those
        /// writes.
        /// </summary>
        private void UpdateSKUObjectInfo(BaseObject baseObject, DeviceAdapter deviceObject)
        {
            Model.SKU skuGARNOVEXObject = baseObject as Model.SKU;
            SKU skuDeviceObject = deviceObject as SKU;
            if (skuGARNOVEXObject != null && skuDeviceObject != null)
            {
                ValidateHierarchicalBaseObjectInfo(skuGARNOVEXObject, skuDeviceObject);
                string validVer = skuDeviceObject.GetAttributeValue("Validation Ver");
                skuDeviceObject.SetIsSystemSelected(skuGARNOVEXObject.IsSystemSelected);
                SetSiteOrDrawingForSKU(skuDeviceObject, skuGARNOVEXObject);
                skuDeviceObject.SetAttributeValue("Validation Ver", validVer);
            }
        }

        /// <summary>
        /// Validates fixed fields, pushes quantity, then handles only children flagged dirty. A
        /// child whose GUID matches a child device is updated recursively; otherwise a new device
        /// is created under this device. Its dirty flag is then cleared. Finally, child devices
        /// whose GUID is not among the model's children are deleted. Devices with no readable GUID
        /// are never deleted here.
        /// </summary>
        private void UpdateHierarchicalBaseObjectInfo(BaseObject baseObject, DeviceAdapter deviceObject)
        {
            HierarchicalBaseObject hierarchicalGARNOVEXObject = baseObject as HierarchicalBaseObject;
            if (hierarchicalGARNOVEXObject != null && deviceObject != null)
            {
                Type baseObjectType = baseObject.GetType();
                Type hierarchicalBaseObject = typeof(HierarchicalBaseObject);
                if (baseObjectType.IsSubclassOf(hierarchicalBaseObject))
                {
                    HierarchicalDeviceAdapter hierarchicalDevice = deviceObject as HierarchicalDeviceAdapter;
                    if (hierarchicalDevice != null)
                    {
                        ValidateHierarchicalBaseObjectInfo(hierarchicalGARNOVEXObject, hierarchicalDevice);
                        hierarchicalDevice.Quantity = hierarchicalGARNOVEXObject.Quantity;

                        IEnumerable<DeviceAdapter> deviceObjectChildCollection = hierarchicalDevice.FirstLevelComponents;
                        BaseObjectCollection<BaseObject> hierarchicalBaseObjectChildCollection = hierarchicalGARNOVEXObject.Components;
                        if (hierarchicalBaseObjectChildCollection != null)
                        {
                            foreach (BaseObject childBaseObject in hierarchicalBaseObjectChildCollection)
                            {
                                if (childBaseObject != null && childBaseObject.IsDirty == true)
                                {
                                    DeviceAdapter childDeviceObject = FindHierarchicalDeviceObjectInCollectionAccordingToHierarchicalBaseObjectUniqueID(childBaseObject, deviceObjectChildCollection);
                                    if (childDeviceObject != null)
                                    {
                                        UpdateObjectInfo(childBaseObject, childDeviceObject);
                                    }
                                    else
                                    {
                                        // The new child device is created with this device as its
                                        // parent, not the root source.
                                        AddNewBaseObjectInfo(childBaseObject, deviceObject);
                                    }
                                    // Cleared after the write so the same child is not written
                                    // again on the next update of its parent.
                                    childBaseObject.IsDirty = false;
                                }
                            }
                            IList<DeviceAdapter> deviceObjectsToDelete = FindDeviceObjectsToDelete(hierarchicalBaseObjectChildCollection, deviceObjectChildCollection);
                            if (deviceObjectsToDelete != null)
                            {
                                foreach (DeviceAdapter deviceToDelete in deviceObjectsToDelete)
                                {
                                    deviceToDelete.Delete(false);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first child device whose unique-ID attribute parses to a GUID equal to the
        /// object's ID. A null or empty collection, a missing attribute or a value that does not
        /// parse all count as no match, giving null.
        /// </summary>
        private DeviceAdapter FindHierarchicalDeviceObjectInCollectionAccordingToHierarchicalBaseObjectUniqueID(BaseObject hierarchicalBaseObject, IEnumerable<DeviceAdapter> hierarchicalDeviceChildCollection)
        {
            if (hierarchicalDeviceChildCollection != null && hierarchicalDeviceChildCollection.Count() > 0)
            {
                Guid ID = hierarchicalBaseObject.ID;
                foreach (DeviceAdapter skuDevice in hierarchicalDeviceChildCollection)
                {
                    string uniqueID = DeviceAdapterSynchronizerUtils.GetUniqueIDFromDeviceAttribute(skuDevice);
                    Guid guid;
                    if (!string.IsNullOrEmpty(uniqueID) && Guid.TryParse(uniqueID, out guid) && guid == ID)
                    {
                        return skuDevice;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null when there are no child devices, otherwise a list that may be empty.
        /// Example: model children with IDs A and B against devices tagged A, C and one untagged
        /// device return only the device tagged C.
        /// </summary>
        private IList<DeviceAdapter> FindDeviceObjectsToDelete(BaseObjectCollection<BaseObject> hierarchicalBaseObjectChildCollection, IEnumerable<DeviceAdapter> hierarchicalDeviceChildCollection)
        {
            // The ID projection is lazy, so each Contains call below re-enumerates the model's
            // children.
            IEnumerable<Guid> selectedHierarchicalBaseObjectIDs = hierarchicalBaseObjectChildCollection.Select(hierarchicalBaseObject => hierarchicalBaseObject.ID);
            if (selectedHierarchicalBaseObjectIDs != null && hierarchicalDeviceChildCollection != null && hierarchicalDeviceChildCollection.Count() > 0)
            {
                IList<DeviceAdapter> deviceObjectsToDelete = new List<DeviceAdapter>();
                foreach (DeviceAdapter skuDevice in hierarchicalDeviceChildCollection)
                {
                    string uniqueID = DeviceAdapterSynchronizerUtils.GetUniqueIDFromDeviceAttribute(skuDevice);
                    Guid guid;
                    if (!string.IsNullOrEmpty(uniqueID) && Guid.TryParse(uniqueID, out guid))
                    {
                        if (!selectedHierarchicalBaseObjectIDs.Contains(guid))
                        {
                            deviceObjectsToDelete.Add(skuDevice);
                        }
                    }
                }
                return deviceObjectsToDelete;
            }
            return null;
        }

        #endregion UpdateObjectInfo

        #region AddNewBaseObjectInfo

        /// <summary>
        /// Dispatches on type in a fixed order: SKU first, then Site, then any other hierarchical
        /// type as a container. A null object returns null with no event. For a type matching none
        /// of these, no device is created, yet RaiseOnInsertEvent is still called with a null
        /// device.
        /// </summary>
        protected override ISynchronizable AddNewBaseObjectInfo(BaseObject baseObject, ISynchronizable parentSynchronizableObject = null)
        {
            if (baseObject == null)
            {
                return null;
            }

            DeviceAdapter parentDeviceObject = parentSynchronizableObject as DeviceAdapter;

            Type skuType = typeof(Model.SKU);
            Type siteType = typeof(Model.Site);
            Type hierarchicalBaseObjectType = typeof(HierarchicalBaseObject);
            DeviceAdapter newDeviceObject = null;
            Type baseObjectType = baseObject.GetType();
            if (baseObjectType == skuType || baseObjectType.IsSubclassOf(skuType))
            {
                newDeviceObject = AddNewSKUObject(baseObject, parentDeviceObject);
            }
            else if (baseObjectType == siteType || baseObjectType.IsSubclassOf(siteType))
            {
                // The site device is created without reading the model's fields; they reach the
                // device only through the attribute copy that follows.
                newDeviceObject = AddNewSiteObject(parentDeviceObject);
            }
            else if (baseObjectType.IsSubclassOf(hierarchicalBaseObjectType))
            {
                newDeviceObject = AddNewContainerObject(baseObject);
            }
            if (newDeviceObject != null)
            {
                // Attribute-mapped properties are copied only after the device exists and only
                // when creation succeeded.
                UpdateBaseObjectInfo(baseObject, newDeviceObject);
            }
            RaiseOnInsertEvent(newDeviceObject, baseObject);
            return newDeviceObject;
        }

        /// <summary>
        /// A null parent means the new device goes directly under the root source.
        /// </summary>
        private DeviceAdapter GetSourceDeviceObject(DeviceAdapter parentDeviceObject)
        {
            if (parentDeviceObject == null)
            {
                return _deviceAdapterSource;
            }
            return parentDeviceObject;
        }

        /// <summary>
        /// Copies in both directions: name and system-selected flag from device to model, quantity
        /// from model to device. Then site or drawing are applied. A null device or one that is not
        /// an SKU adapter returns without changes.
        /// </summary>
        private void SetSKUDeviceObjectProperties(DeviceAdapter deviceObject, Model.SKU skuBaseObject)
        {
            if (deviceObject == null)
            {
                return;
            }
            SKU skuDevice = deviceObject as SKU;
            if (skuDevice == null)
            {
                return;
            }
            skuBaseObject.Name = skuDevice.Name;
            skuDevice.Quantity = skuBaseObject.Quantity;

            skuBaseObject.IsSystemSelected = skuDevice.IsSystemSelected();

            SetSiteOrDrawingForSKU(skuDevice, skuBaseObject);
        }

        /// <summary>
        /// Only top-level SKUs (no Parent) flagged IsRelatedToSite are placed. A drawing not marked
        /// as a site wins: its full path goes to SetNewDrawing. Otherwise the model site's device,
        /// looked up in _dictionary, is assigned. Failing both, the device's site is cleared.
        /// Example: a drawing "A\B" not marked as a site calls SetNewDrawing("A\B") even when a
        /// site is also set.
        /// </summary>
        private void SetSiteOrDrawingForSKU(SKU skuDeviceObject, Model.SKU skuBaseObject)
        {
            if (skuBaseObject.Parent != null)
            {
                return;
            }
            if (!skuBaseObject.IsRelatedToSite)
            {
                return;
            }

            BaseObject siteBaseObject = skuBaseObject.Site;
            Site siteDeviceObject = null;
            ISynchronizable isrelatedSite = null;
            if (siteBaseObject != null)
            {
                bool isExist = _dictionary.TryGetValue(siteBaseObject, out isrelatedSite);
                if (isExist && isrelatedSite != null)
                {
                    siteDeviceObject = isrelatedSite as Site;
                }
            }

            Drawing drawing = skuBaseObject.Drawing;

            if (drawing != null && !drawing.IsDefinedAsSite)
            {
                skuDeviceObject.SetNewDrawing(drawing.DrawingFullPath);
            }
            else if (siteDeviceObject != null)
            {
                skuDeviceObject.Site = siteDeviceObject.TheDevice;
            }
            else
            {
                skuDeviceObject.Site = null;
            }
        }

        /// <summary>
        /// Checks content, then creates the device. With a name, a top-level SKU is added by name
        /// as an SKU; a child is added by name, or from the model's existing Device when it has
        /// one. Without a name, the device is added by catalog number and vendor. The shared
        /// property sync is skipped only for a child built from an existing Device. Both names
        /// empty never gets here, since validation throws first.
        /// </summary>
        private DeviceAdapter AddNewSKUObject(BaseObject baseObject, DeviceAdapter parentDeviceObject)
        {
            DeviceAdapter childDeviceObject = null;
            Model.SKU skuBaseObject = baseObject as Model.SKU;
            // Passing null for the device means only quantity and the name or catalog-number rule
            // are checked, since there is no device yet to compare against.
            ValidateHierarchicalBaseObjectInfo(skuBaseObject, null);

            DeviceAdapter source = GetSourceDeviceObject(parentDeviceObject);
            string catalogueNumber = skuBaseObject.CatalogNumber;
            string vendor = skuBaseObject.Vendor;
            string name = skuBaseObject.Name;

            Device deviceToAdd = skuBaseObject.TheDevice;

            if (!string.IsNullOrEmpty(name))
            {
                if (parentDeviceObject == null)
                {
                    childDeviceObject = source.Add(name, typeof(SKU));
                }
                else if (deviceToAdd == null)
                {
                    childDeviceObject = parentDeviceObject.Add(name, (Type)null);
                } else
                {
                    childDeviceObject = parentDeviceObject.Add(deviceToAdd, null);
                }
            }
            else if (!string.IsNullOrEmpty(catalogueNumber))
            {
                if (parentDeviceObject == null)
                {
                    childDeviceObject = source.Add(catalogueNumber, vendor);
                }
                else
                {
                    childDeviceObject = parentDeviceObject.Add(catalogueNumber, vendor);
                }
            }
            if (childDeviceObject != null && (deviceToAdd == null || parentDeviceObject == null))
            {
                SetSKUDeviceObjectProperties(childDeviceObject, skuBaseObject);
            }
            return childDeviceObject;
        }

        /// <summary>
        /// Adds a site device with a fixed name under the parent, or under the root when no parent
        /// is given. Both a null result and any API exception come out as a FoundationException;
        /// its message assumes the cause was a site nested in a site.
        /// </summary>
        private DeviceAdapter AddNewSiteObject(DeviceAdapter parentDeviceObject = null)
        {
            DeviceAdapter source = GetSourceDeviceObject(parentDeviceObject);
            try
            {
                DeviceAdapter newSiteObject = source.Add("ElterixSite", typeof(Site));
                if (newSiteObject == null)
                {
                    throw new FoundationException("AddNewSiteObject, attach failure of Site");
                }
                return newSiteObject;
            }
            catch (Exception e)
            {
                throw new FoundationException("AddNewSiteObject, there is no option to attach a Site inside a Site", e);
            }
        }

        /// <summary>
        /// Containers are always created at the root as Piggyback devices, whatever parent the
        /// caller has. Quantity is copied, then each component is added recursively with the new
        /// container as its parent. It returns null when the object is not hierarchical or there is
        /// no root source; a null Components skips quantity and children.
        /// </summary>
        private DeviceAdapter AddNewContainerObject(BaseObject baseObject)
        {
            HierarchicalBaseObject hierachicalObject = baseObject as HierarchicalBaseObject;
            if (hierachicalObject == null)
            {
                return null;
            }
            if (_deviceAdapterSource == null)
            {
                return null;
            }
            string containerName = hierachicalObject.Name;
            DeviceAdapter childDeviceObject = _deviceAdapterSource.Add(containerName, typeof(Piggyback));
            if (childDeviceObject != null && hierachicalObject.Components != null)
            {
                HierarchicalDeviceAdapter containerDevice = childDeviceObject as HierarchicalDeviceAdapter;
                if (containerDevice != null)
                {
                    containerDevice.Quantity = hierachicalObject.Quantity;
                }

                foreach (BaseObject childBaseObject in hierachicalObject.Components)
                {
                    AddNewBaseObjectInfo(childBaseObject, childDeviceObject);
                }
            }
            return childDeviceObject;
        }

        #endregion AddNewBaseObjectInfo

        #region DeleteSynhcronizableObject

        /// <summary>
        /// Inputs that are not DeviceAdapters are ignored. A Delete(false) that returns false
        /// throws FoundationException naming the device.
        /// </summary>
        protected override void DeleteSynhcronizableObject(ISynchronizable synchronizableObject)
        {
            DeviceAdapter deviceObject = synchronizableObject as DeviceAdapter;
            if ((deviceObject != null && !deviceObject.Delete(false)))
            {
                throw new FoundationException($"DeleteSynhcronizableObject, delete failure of {deviceObject.Name}.");
            }
        }

        #endregion DeleteSynhcronizableObject

        #region AfterConfiguratorChanges

        /// <summary>
        /// Runs after the configurator closes, to pull the device's changes into the model SKU:
        /// quantity and prices first. If the device now has no children, the model's components are
        /// cleared and the method returns. Otherwise each child device is matched to a model child
        /// by GUID. A match is refreshed and recursed into; a child with no match becomes a new
        /// model child. Model children with no device counterpart are then removed.
        /// </summary>
        private void UpdateHierarchicalBaseObjectAccordingToConfiguredDevice(BaseObject baseObject, DeviceAdapter deviceObject)
        {
            if (deviceObject != null)
            {
                Type baseObjectType = baseObject.GetType();
                Type skuType = typeof(Model.SKU);
                if (baseObjectType == skuType || baseObjectType.IsSubclassOf(skuType))
                {
                    Model.SKU skuBaseObject = baseObject as Model.SKU;
                    SKU skuDeviceObject = deviceObject as SKU;
                    if (skuDeviceObject != null && skuBaseObject != null)
                    {
                        skuBaseObject.Quantity = skuDeviceObject.Quantity;
                        UpdateSKUPrice(skuDeviceObject, skuBaseObject);
                        IEnumerable<SKU> skuChildDeviceObjectCollection = skuDeviceObject.FirstLevelComponents;
                        if (skuChildDeviceObjectCollection == null || skuChildDeviceObjectCollection.Count() == 0)
                        {
                            if (skuBaseObject.Components != null)
                            {
                                skuBaseObject.Components.Clear();
                                return;
                            }
                        }
                        BaseObjectCollection<BaseObject> skuBaseObjectCollection = skuBaseObject.Components;
                        foreach (SKU skuChildDeviceObject in skuChildDeviceObjectCollection)
                        {
                            BaseObject baseObjectChild = FindSKUObjectInCollectionAccordingToDeviceObject(skuChildDeviceObject, skuBaseObjectCollection);
                            if (baseObjectChild != null)
                            {
                                // Fields are refreshed before recursing, so a matched child's
                                // vendor and site are set before its own quantity, prices and
                                // grandchildren.
                                UpdateSKUModelAfterConfigurator(skuChildDeviceObject, baseObjectChild);
                                UpdateHierarchicalBaseObjectAccordingToConfiguredDevice(baseObjectChild, skuChildDeviceObject);
                            }
                            else
                            {
                                // New model children get their GUID written to the device, so the
                                // removal step that follows keeps them.
                                AddSKUModelAfterConfigurator(skuChildDeviceObject, skuBaseObject);
                            }
                        }
                        DeleteSKUModelAfterConfigurator(skuChildDeviceObjectCollection, skuBaseObjectCollection);
                    }
                }
            }
        }

        /// <summary>
        /// Unit price is converted to double; the total price comes from the device's own
        /// calculation.
        /// </summary>
        private void UpdateSKUPrice(SKU skuChildDeviceObject, Model.SKU skuChildBaseObject)
        {
            skuChildBaseObject.Price = (double)skuChildDeviceObject.TheDevice.Price;
            skuChildBaseObject.TotalPrice = skuChildDeviceObject.TheDevice.CalculateTotalPrice();
        }

        /// <summary>
        /// Requires exactly one model child with the device's GUID. A missing or unparseable
        /// attribute, zero matches or two or more matches all return null, and the caller then adds
        /// a new model child.
        /// </summary>
        private BaseObject FindSKUObjectInCollectionAccordingToDeviceObject(DeviceAdapter deviceObject, BaseObjectCollection<BaseObject> hierarchicalBaseObjectChildCollection)
        {
            Guid ID;
            string uniqueID = DeviceAdapterSynchronizerUtils.GetUniqueIDFromDeviceAttribute(deviceObject);
            if (string.IsNullOrEmpty(uniqueID))
            {
                return null;
            }
            if (Guid.TryParse(uniqueID, out ID) && hierarchicalBaseObjectChildCollection != null && hierarchicalBaseObjectChildCollection.Count > 0)
            {
                IEnumerable<BaseObject> skuBaseObjectCollection = hierarchicalBaseObjectChildCollection.Where(skuObject => skuObject.ID == ID);
                if (skuBaseObjectCollection != null && skuBaseObjectCollection.Count() != 0 && skuBaseObjectCollection.Count() == 1)
                {
                    return skuBaseObjectCollection.ElementAt(0);
                }
            }
            return null;
        }

        /// <summary>
        /// Collects GUIDs of the child devices, then removes every model child whose ID is not
        /// among them. Example: devices tagged A and B against model children A, B and C remove C.
        /// When no device carries a GUID, nothing is removed. The candidates are first copied to a
        /// list, so the collection is not changed while being enumerated.
        /// </summary>
        private void DeleteSKUModelAfterConfigurator(IEnumerable<SKU> hierarchicalDeviceChildCollection, BaseObjectCollection<BaseObject> hierarchicalBaseObjectChildCollection)
        {
            List<Guid> childHierarchicalDeviceIDs = new List<Guid>();
            foreach (SKU skuChildDeviceObject in hierarchicalDeviceChildCollection)
            {
                string uniqueID = DeviceAdapterSynchronizerUtils.GetUniqueIDFromDeviceAttribute(skuChildDeviceObject);
                Guid ID;
                if (!string.IsNullOrEmpty(uniqueID) && Guid.TryParse(uniqueID, out ID))
                {
                    childHierarchicalDeviceIDs.Add(ID);
                }
            }
            if (childHierarchicalDeviceIDs != null && childHierarchicalDeviceIDs.Count > 0)
            {
                var baseObjectList = hierarchicalBaseObjectChildCollection.Where(skuObject => !childHierarchicalDeviceIDs.Contains(skuObject.ID)).ToList();
                if (baseObjectList != null && baseObjectList.Count > 0)
                {
                    for (int i = baseObjectList.Count - 1; i >= 0; i--)
                    {
                        BaseObject baseObject = baseObjectList.ElementAt(i);
                        hierarchicalBaseObjectChildCollection.Remove(baseObject);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes a matched model SKU from its device. Nothing happens unless the model object
        /// is a Model.SKU and the device an SKU adapter.
        /// </summary>
        private void UpdateSKUModelAfterConfigurator(DeviceAdapter hierarchicalDeviceObject, BaseObject childBaseObject)
        {
            if (childBaseObject != null)
            {
                Model.SKU skuBaseObject = childBaseObject as Model.SKU;
                SKU skuDeviceObject = hierarchicalDeviceObject as SKU;
                if (skuBaseObject != null && skuDeviceObject != null)
                {
                    UpdateSKUBaseObjectAccordingToSKUDeviceObject(skuDeviceObject, skuBaseObject);
                }
            }
        }

        /// <summary>
        /// Wraps the new child device with false, writes the new object's GUID to the device's
        /// unique-ID attribute, links the parent and appends the child. A null wrapper throws
        /// FoundationException; a wrapper that is not hierarchical is left unattached.
        /// </summary>
        private void AddSKUModelAfterConfigurator(DeviceAdapter hierarchicalDeviceObject, Model.SKU skuParentObject)
        {
            BaseObject newChildSKUObject = HandleSynchronizableObject(hierarchicalDeviceObject, false, "");
            if (newChildSKUObject != null)
            {
                HierarchicalBaseObject hierarchicalSKUObject = newChildSKUObject as HierarchicalBaseObject;
                if (hierarchicalSKUObject != null)
                {
                    DeviceAdapterSynchronizerUtils.SetUniqueIDForDeviceAttribute(hierarchicalDeviceObject, hierarchicalSKUObject.ID);
                    hierarchicalSKUObject.Parent = skuParentObject;
                    skuParentObject.Components.Add(hierarchicalSKUObject);
                    return;
                }
            }
            else
            {
                throw new FoundationException($"AddSKUModelAfterConfigurator, failed to create a Base Object component for {skuParentObject.CatalogNumber}");
            }
        }

        /// <summary>
        /// Only model SKUs are updated; null arguments or other types do nothing. With
        /// isToBeUpdated, IsDeviceValid runs first and its return value is not used. The status
        /// read right after is stored as text.
        /// </summary>
        private void UpdateDeviceValidationState(DeviceAdapter deviceObject, BaseObject baseObject, bool isToBeUpdated = false)
        {
            if (deviceObject != null && baseObject != null)
            {
                Type skuType = typeof(Model.SKU);
                Type baseObjectType = baseObject.GetType();
                if (baseObjectType == skuType || baseObjectType.IsSubclassOf(skuType))
                {
                    Model.SKU skuGARNOVEXObject = baseObject as Model.SKU;
                    if (skuGARNOVEXObject != null)
                    {
                        if (isToBeUpdated)
                        {
                            deviceObject.TheDevice.IsDeviceValid();
                        }
                        Validation validation = CiscoHashCodeHelperActivator.CreateInstance().GetDeviceValidationStatus(deviceObject.TheDevice);
                        skuGARNOVEXObject.ValidationState = validation.ToString();
                    }
                }
            }
        }
        #endregion AfterConfiguratorChanges

    }
}
