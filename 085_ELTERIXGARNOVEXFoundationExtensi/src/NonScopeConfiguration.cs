/*
 * A configuration whose piggybacks are its physical sons. A new piggyback is added by attaching a
 * child device by name and wrapping it. Other code in this assembly creates it through internal
 * extension methods.
 */
using NreAPI;

using System.Collections.Generic;
using System.Linq;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{

    public static class NonScopeConfigurationExtensions
    {
        //---------------------------------------------------

        internal static NonScopeConfiguration AsNonScopeConfiguration(this Device nonScopeConfiguration)
        {
            return new NonScopeConfiguration(nonScopeConfiguration);
        }

        internal static NonScopeConfiguration AsNonScopeConfiguration(this DeviceDecorator nonScopeConfiguration)
        {
            return new NonScopeConfiguration(nonScopeConfiguration);
        }
    }

    //---------------------------------------------------

    //---------------------------------------------------

    public class NonScopeConfiguration : Configuration
    {
        public NonScopeConfiguration(Device nonScopeConfiguration) : base(nonScopeConfiguration)
        {
        }
        public NonScopeConfiguration(DeviceDecorator nonScopeConfiguration) : this(nonScopeConfiguration.TheDevice)
        {
        }
        /// <summary>
        /// This is rebuilt on each access, so it reflects sons attached since the last read.
        /// </summary>
        protected override IEnumerable<Piggyback> Piggybacks => TheDevice.GetPhysicalSons(true).Cast<Device>().Select(piggyback => piggyback.AsPiggyback());

        //---------------------------------------------------

        protected override Piggyback AddPiggyback(string piggybackName)
        {
            var device = TheDevice.Attach(piggybackName);
            // A failed attach returns null here, and the null is passed on to the caller.
            if (device == null) return null;
            return device.AsPiggyback();
        }

        //---------------------------------------------------
        //---------------------------------------------------
    }
}
