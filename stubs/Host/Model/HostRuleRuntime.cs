// Stands in for a run of a managed rule by the native rules engine (ClrRuleRuntime): the device the
// rule is evaluated on, and what the rule reports back: its status, failure action, title and the
// corrections it proposes (devices to add, remove or replace; NreFailedStatementExt).
using System.Collections.Generic;

namespace Host
{
    public class HostRuleRuntime : HostObject
    {
        public HostRuleRuntime(HostDevice device) : base(HostClass.ClrRuleRuntime)
        {
            Device = device;
            Corrections = new List<HostCorrection>();
            Title = "";
        }

        public HostDevice Device { get; private set; }
        /// <summary>0 while the rule holds, 1 once it has reported a failure.</summary>
        public int Status { get; set; }
        public ElterixFailureActionCode FailureAction { get; set; }
        public string Title { get; set; }
        public List<HostCorrection> Corrections { get; private set; }
        /// <summary>The error message the rule gives, and the quantities its add and remove lists fail by.</summary>
        public string ErrorMessage { get; set; }
        public int FailedQtyForAddList { get; set; }
        public int FailedQtyForRemoveList { get; set; }
        /// <summary>The device being configured when options are checked; the rule's own device otherwise.</summary>
        public HostDevice CurrentDevice { get; set; }
    }

    /// <summary>A managed rule known to the engine for a device: its class in a plug-in assembly.</summary>
    public class HostRuleDefinition
    {
        public string ClassName { get; set; }
        public string AssemblyName { get; set; }
        public bool RunsAfter { get; set; }
        public ElterixFailureActionCode FailureAction { get; set; }
    }

    public enum HostCorrectionKind
    {
        Add,
        Remove,
        Replace
    }

    /// <summary>A correction a failed rule proposes: add a library item to a device, remove a device, or replace one.</summary>
    public class HostCorrection
    {
        public HostCorrectionKind Kind { get; set; }
        /// <summary>The device added to (Add), removed (Remove) or replaced (Replace).</summary>
        public HostDevice Device { get; set; }
        /// <summary>The device the replacement goes into (Replace).</summary>
        public HostDevice Parent { get; set; }
        public LibraryEntry Item { get; set; }
        public int Quantity { get; set; }
        public bool QuantityReadOnly { get; set; }

        public override string ToString()
        {
            switch (Kind)
            {
                case HostCorrectionKind.Add: return "add " + Quantity + " x " + Item.CatalogNumber + " to " + Device.Name;
                case HostCorrectionKind.Remove: return "remove " + Quantity + " x " + Device.Name;
                default: return "replace " + Device.Name + " in " + Parent.Name + " by " + Quantity + " x " + Item.CatalogNumber;
            }
        }
    }
}
