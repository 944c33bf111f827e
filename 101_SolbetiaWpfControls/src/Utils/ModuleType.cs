/*
 * One bit per module kind, so values combine: Eox | Alternates is 0x09. None is 0.
 */
using System;

namespace Solbetia.WpfControls.Utils
{
    [Flags]
    public enum ModuleType
    {
        None            = 0x00,
        Eox             = 0x01,
        Vip             = 0x02,
        CiscoOne        = 0x04,
        Alternates      = 0x08,
        ServiceModule   = 0x10,
        Services        = 0x20,        // "Service Contracts"
        Promotion       = 0x40,
        Dna             = 0x80
    };
}
