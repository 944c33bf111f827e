using System.Collections.Generic;
using Solbetia.CiscoCORE.Translator.Contracts;
using NreAPI;

namespace CCWMediator
{
    /// <summary>
    /// The host side of a validation: the root device validated, the devices CORE could not resolve
    /// (grouped per parent location while the envelope is prepared), and those sent on their own.
    /// </summary>
    public partial class ValidateResult
    {
        public Device Source { get; set; }

        public List<Device> UnresovedDevices { get; set; }

        public List<Device> SeparatedItems { get; set; }

        internal Dictionary<CCWLocationKey, List<Device>> mapOfUnrseolvedDevicesPerParent;
    }
}
