/*
 * Exposes a status attribute string that can be read and written.
 */
using RenveRix.common;

namespace ZenneLia.desktop.ecm.interfaces
{
    public interface IECMStatusAttributeHelper
    {
        string StatusAttributeValue { get; set; }
    }
}
