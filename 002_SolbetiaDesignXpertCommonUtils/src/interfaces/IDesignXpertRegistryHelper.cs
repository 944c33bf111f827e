/*
 * Bin path contract; DesignXpertRegistryHelper fills it lazily from the registry.
 */
namespace Solbetia.DesignXpert.Common.Utils.interfaces { 
    public interface IDesignXpertRegistryHelper
    {
        string BinPath { get; set; }
    }
}
