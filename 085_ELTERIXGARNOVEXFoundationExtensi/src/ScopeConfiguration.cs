/*
 * Handles configuration devices whose physical sons are references. Piggybacks resolves each
 * reference to its target device. GetRow finds the reference for a given piggyback and returns
 * that reference's son named by the subclass's RowName, wrapped as a Row.
 */
using System.Collections.Generic;
using System.Linq;
using NreAPI;
using ElterixAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public abstract class ScopeConfiguration : Configuration
    {
        protected abstract string RowName { get; }
        protected ScopeConfiguration(Device scopeConfiguration) : base(scopeConfiguration) { }

        protected override IEnumerable<Piggyback> Piggybacks => TheDevice.GetPhysicalSons(true).Cast<Device>().Select(reference => reference.Resolve.AsPiggyback());

        protected Row GetRow(ScopePiggyback scopePiggy)
        {
            return TheDevice.GetReference(scopePiggy.TheDevice).OneLevelFind(RowName).AsRow();
        }
    }

    public abstract class ScopePiggyback : Piggyback
    {
        protected ScopePiggyback(Device scopePiggy) : base(scopePiggy)
        { }
    }
}
