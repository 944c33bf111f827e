/*
 * Wraps catalog devices that are neither option classes nor requirements as SKUs, and navigates
 * their components, option classes and enclosing chassis. AsSKU returns null for a null or non-SKU
 * device, so the component sequences can contain null and the Attach and Find results can be null.
 * Optional components are filtered against the chassis found by walking ParentSKU upward. Because
 * Chassis is recomputed on every access, that walk repeats for each candidate.
 */
using System.Collections.Generic;
using System.Linq;
using ElterixAPI;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class SKUExtensionMethods
    {
        public static SKU AsSKU(this Device sku)
        {
            if (sku == null) return null;
            if (!SKU.IsSKU(sku)) return null;
            return new SKU(sku);
        }
    }

    public class SKU : DeviceDecorator
    {
        #region Constants

        public const string ExcludeRequirements = "EXCLUDE_REQUIREMENTS";
        public const string ChassisPlatfromType = "CHASSIS";
        public const string StandAlonePlatfromType = "STANDALONE";

        #endregion

        public SKU(Device sku) : base(sku)
        {
        }

        /// <summary>
        /// A device is rejected either by the helper checks or by its PlatformType text, so it
        /// counts as a SKU only when it passes both.
        /// </summary>
        public static bool IsSKU(Device device)
        {
            if (device.IsOptionClass() || device.IsRequiermentPlatformType())
            {
                return false;
            }

            var platformType = device.PlatformType;
            if (platformType == "OPTION CLASS" || platformType == "REQUIREMENT")
            {
                return false;
            }

            return true;
        }

        public string CatalogNumber => TheDevice.CatalogNum;

        public int Quantity
        {
            get
            {
                // A null quantity means 1 and a value that is not a double gives 0. A double is
                // truncated, so 2.7 gives 2.
                object quantity = TheDevice.Quantity;
				
                if (quantity == null)
                {
                    return 1;
                }
				if (!(quantity is double))
				{
					return 0;
				}

				return (int) (double)quantity;
            }
            set { TheDevice.Quantity = value; }
        }

        public IEnumerable<SKU> OptionalComponents
        {
            get
            {
                // Drops option classes, end-of-life devices and any component the chassis
                // auto-excludes. When there is no chassis, nothing is auto-excluded.
                return TheDevice.GetOptionalDevices(ExcludeRequirements, true)
                  .Cast<Device>()
                  .Where(sku => !sku.IsOptionClass() && !sku.IsEOL() && (Chassis == null || !Chassis.IsAutoExcluded(sku.ID)))
                  .Select(sku => sku.AsSKU());
            }
        }

        private bool IsEOL => TheDevice.IsEOL();
        private bool IsAutoExcluded(int componentID)
        {
          return TheDevice.IsAutoExcludedViolated(componentID, null);
        }


        private IEnumerable<SKU> ClearAutoExcludedComponents(IEnumerable<SKU> allOptionalComponents)
        {
          return allOptionalComponents.Where(optionalComponent => Chassis == null || !Chassis.IsAutoExcluded(optionalComponent.ID));
        }

        /// <summary>
        /// Collects components from each option class in turn and filters them again against the
        /// chassis. A component found under several option classes appears once for each.
        /// </summary>
        public IEnumerable<SKU> FirstLevelOptionalComponents
        {
            get
            {
                var allOptionalComponents = new List<SKU>();
                foreach (var optionClass in OptionClasses)
                {
                    if (optionClass != null)
                    {
                      allOptionalComponents.AddRange(ClearAutoExcludedComponents(optionClass.OptionalComponents));
                    }
                }

                return allOptionalComponents;
            }
        }

        public IEnumerable<SKU> GetAllChildInstances(string catalogNumber)
        {
            return FirstLevelComponents.Where(sku => sku != null && sku.CatalogNumber == catalogNumber);
        }

        public IEnumerable<SKU> GetOptionalComponentsWithProperty(string propertyName)
        {
            return FirstLevelOptionalComponents.Where(optionalComponent => optionalComponent.HasProperty(propertyName));
        }

        public IEnumerable<OptionClass> OptionClasses
        {
            get
            {
                return TheDevice.GetOptionalDevices(ExcludeRequirements, false).Cast<Device>()
                    .Where(optionClass => optionClass != null && optionClass.IsOptionClass())
                    .Select(optionClass => optionClass.AsOptionClass());
            }
        }

        public IEnumerable<SKU> Attach(string descendantLibraryName, int amount = 1)
        {
            return TheDevice.Attach(descendantLibraryName, amount).Cast<Device>().Select(sku => sku.AsSKU());
        }

        public SKU Attach(string descendantLibraryName)
        {
            return TheDevice.Attach(descendantLibraryName).AsSKU();
        }

        public SKU Attach(SKU component)
        {
            return TheDevice.Attach(component.TheDevice).AsSKU();
        }

        public SKU Find(string componentName)
        {
            return TheDevice.Find(componentName).AsSKU();
        }

        public bool IsFixed => TheDevice.IsFixed();

        /// <summary>
        /// Children that are not SKUs map to null entries, which GetAllChildInstances and
        /// GetComponentsWithProperty skip.
        /// </summary>
        public IEnumerable<SKU> FirstLevelComponents
        {
            get { return TheDevice.GetPhysicalSons(true).Cast<Device>().Select(component => component.AsSKU()); }
        }

        public IEnumerable<SKU> GetComponentsWithProperty(string propertyName)
        {
            return FirstLevelComponents.Where(sku => sku != null && sku.HasProperty(propertyName));
        }

        public SKU Chassis
        {
            get
            {
                // Example: when this SKU sits under B, which sits under A, and A has no SKU parent
                // and is CHASSIS or STANDALONE, the result is A. If the top SKU has another
                // platform, the result is null even when a lower SKU is a chassis. The walk stops
                // at the first ancestor that is not a SKU.
                for (var sku = this; sku != null; sku = sku.ParentSKU)
                {
                    if (sku.ParentSKU == null && sku.IsChassis)
                        return sku;
                }
                return null;
            }
        }

        public SKU ParentSKU => TheDevice.PhysicalParent.AsSKU();

        private bool IsChassis
        {
            get
            {
                var platform = TheDevice.PlatformType;
                if (platform == ChassisPlatfromType || platform == StandAlonePlatfromType)
                    return true;
                return false;
            }
        }

        public int InSlot => TheDevice.InSlot;

        public bool Remove() => TheDevice.Remove();
    }
}
