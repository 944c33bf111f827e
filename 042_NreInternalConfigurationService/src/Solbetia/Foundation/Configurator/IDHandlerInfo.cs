using System.Collections.Generic;

namespace Solbetia.Foundation.Configurator
{
    /// <summary>
    /// How item identities travel between the host's devices and product trees: which ids are
    /// taken over from a tree into the devices made from it, and which ids and prices are written
    /// into the trees made from the devices.
    /// </summary>
    public class IDHandlerInfo
    {
        /// <summary>A tree item's ClientID is kept on the device made from it.</summary>
        public bool TakeClientID { get; set; }

        /// <summary>The server id (attribute attributeNameForServerID) goes with the item both ways.</summary>
        public bool TakeServerID { get; set; }

        /// <summary>An exported item's ClientID is the host object id (NObjID) of its device.</summary>
        public bool TakeNbjUIDAsClientID { get; set; }

        /// <summary>Exported items carry the device's unit price and quantity.</summary>
        public bool TakePriceInfo { get; set; }

        /// <summary>Devices made from trees are light library devices.</summary>
        public bool ForcedUseLibLightDevice { get; set; }

        /// <summary>The host attribute that holds an item's server id; null: none.</summary>
        public string attributeNameForServerID { get; set; }

        public int ProjectID { get; set; }

        /// <summary>Filled while devices are made: an item's ClientID to its device's NObjID.</summary>
        public Dictionary<string, int> UIDToNobjIDMap { get; set; }

        /// <summary>Filled while devices are made: an item's server id to its device's NObjID.</summary>
        public Dictionary<string, int> ServerIDToNobjIDMap { get; set; }
    }
}
