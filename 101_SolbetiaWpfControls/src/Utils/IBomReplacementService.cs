/*
 * Store of BaseDevice pairs keyed by a long, with add, remove, read-all and an emptiness check.
 */
using System.Collections.Generic;
using Solbetia.WpfControls.Model;

namespace Solbetia.WpfControls.Utils
{
    public interface IBomReplacementService
    {
        void AddItem(long key, KeyValuePair<BaseDevice, BaseDevice> lstItems);
        void RemoveItem(long key);
        Dictionary<long, KeyValuePair<BaseDevice, BaseDevice>> GetAllItems();
        bool IsEmpty { get; }
    }
}
