/*
 * The base wrapper for requirement devices. It exposes the current GUI event and looks up
 * descendant requirements by name, by a path of names, or by a path of short descriptions. The
 * factory returns null for a null device or a device whose platform type is not "REQUIREMENT". The
 * lookups therefore return null when the device found is not a requirement.
 */
using NreAPI;
using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class RequirementDeviceExtensions
    {
        //---------------------------------------------------

        internal static bool IsRequirement(this Device requirement)
        {
            return requirement.PlatformType == Requirement.PlatformType;
        }

        public static Requirement AsRequirement(this Device requirement)
        {
            if (requirement == null || !requirement.IsRequirement()) return null;
            return new Requirement(requirement);
        }
    }

    public class Requirement : DeviceDecorator
    {
        internal const string PlatformType = "REQUIREMENT";
        //---------------------------------------------------

        internal Requirement(Device requirement) : base(requirement)
        {
        }

        //---------------------------------------------------

        protected bool IsEvent(string eventName)
        {
            // Event is never null (it is empty when missing), so this is a plain text comparison.
            return Equals(Event, eventName);
        }

        private const string GuiEvent = "GuiEvent";
        private const string OnOpen = "ON_OPEN";
        private const string FormExit = "ON_FORM_EXIT";
        private const string OnShow = "ON_SHOW";

        public string Event
        {
            get
            {
                string value;
                // A missing GuiEvent property gives an empty string.
                return TryGetPropertyValue(GuiEvent, out value) ? value : string.Empty;
            }
        }

        //---------------------------------------------------

        public Requirement Descendant(string descendantName)
        {
            // Direct children are tried first, and only if none matches is the broader Find search
            // used.
            var sons = TheDevice.OneLevelFind(descendantName);
            if (sons == null)
            {
                sons = TheDevice.Find(descendantName);
            }
            return sons.AsRequirement();
        }

        public Requirement Descendant(string[] path)
        {
            Device device = TheDevice;
            foreach (var p in path)
            {
                // Each step searches from the device found by the previous step. Any step that
                // finds nothing ends the walk with null.
                var found = device.OneLevelFind(p);
                if (found == null)
                {
                    found = device.Find(p);
                }
                device = found;
                if (device == null)
                    return null;
            }
            return device.AsRequirement();
        }

        public Requirement DescendantsByDescription(string[] path)
        {
            Device device = TheDevice;
            foreach (var p in path)
            {
                // The first son whose short description matches is taken. If none matches, device
                // stays where it is and the next element is searched from there.
                foreach (Device dev in device.GetSons(false))
                {
                    if (dev.ShortDescription == p)
                    {
                        device = dev;
                        break;
                    }
                }
                if (device == null)
                    return null;
            }
            return device.AsRequirement();
        }
    }
}
