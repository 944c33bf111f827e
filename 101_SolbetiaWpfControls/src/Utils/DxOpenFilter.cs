/*
 * Bit flags whose combined members are bitwise ORs of single bits. DesignCentralDiscovery (0x3) is
 * DesignCentral | Discover, and KStoreDiscovery (0x5) is KStore | Discover.
 */
using System;


namespace Solbetia.WpfControls.Utils
{
    [Flags]
    public enum DxOpenFilter
    {
        None = 0x0,                     // OPEN_FILTER_NONE 
        Discover = 0x1,                 // OPEN_FILTER_DISCOVER
        DesignCentral = 0x2,            // OPEN_FILTER_DC
        DesignCentralDiscovery = 0x3,   // OPEN_FILTER_DC + OPEN_FILTER_DISCOVER
        KStore = 0x4,                   // OPEN_FILTER_KSTORE
        KStoreDiscovery = 0x5,          // OPEN_FILTER_KSTORE + OPEN_FILTER_DISCOVER
        /// <summary>
        /// A single bit of its own, with no combined member defined for it.
        /// </summary>
        ProjectRepository= 0x8
    };
}
