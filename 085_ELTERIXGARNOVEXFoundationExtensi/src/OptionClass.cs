/*
 * Wraps option class devices. It lists their optional SKUs, skipping end-of-life ones. It can find
 * a parent option class and filter physical children by name. The factory methods return null for
 * a null device or one that is not an option class, so callers must check the result.
 */
using NreAPI;
using System.Collections.Generic;
using System.Linq;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{

    public static class OptionClassExtensions
    {
        //---------------------------------------------------

        public static OptionClass AsOptionClass(this Device optionClass)
        {
            if (optionClass == null) return null;
            if (!optionClass.IsOptionClass()) return null;
            return new OptionClass(optionClass);
        }

        public static OptionClass AsOptionClass(this DeviceDecorator optionClass)
        {
            if (optionClass == null) return null;
            return optionClass.TheDevice.AsOptionClass();
        }
    }

    public class OptionClass : DeviceDecorator
    {
        internal const string PlatformType = "OPTION CLASS";

        public OptionClass(Device optionClass) : base(optionClass)
        {
        }

        //---------------------------------------------------

        public IEnumerable<SKU> OptionalComponents
        {
            get
            {
                // The optional devices are fetched with the "EXCLUDE_REQUIREMENTS" argument, and
                // EOL components are dropped before wrapping.
                return TheDevice.GetOptionalDevices("EXCLUDE_REQUIREMENTS").Cast<Device>().Where(component => !component.IsEOL()).Select(component => component.AsSKU());
            }
        }

        //-------------------------------------------------------

        private Device Chassis
        {
            get
            {
                // Only the topmost physical ancestor can match. For example, option class → board
                // → root chassis returns the root, but if the root has any other platform type the
                // result is null.
                for (var device = TheDevice.PhysicalParent; device != null; device = device.PhysicalParent)
                {
                    if (device.PhysicalParent == null && IsChassis(device))
                    {
                        return device;
                    }
                }
                return null;
            }
        }

        private bool IsChassis(Device sku)
        {
            var platformType = sku.PlatformType;
            return platformType == "CHASSIS" || platformType == "STANDALONE";
        }

        //---------------------------------------------------

        internal static bool IsOptionClass(DeviceDecorator optionClass) => optionClass.TheDevice.IsOptionClass();

        /// <summary>
        /// This is null when the parent is not an option class.
        /// </summary>
        public OptionClass ParentOptionClass => TheDevice.Parent.AsOptionClass();

        /// <summary>
        /// A blank libraryName returns every physical son. Otherwise only sons whose name matches
        /// exactly are returned.
        /// </summary>
        public IEnumerable<Piggyback> Children(string libraryName) => TheDevice.GetPhysicalSons(true).Cast<Device>().Where(device => string.IsNullOrWhiteSpace(libraryName) || device.Name == libraryName).Select(device => device.AsPiggyback());
    }
}
