/*
 * Keeps an in-memory map from a long key to a pair of BaseDevice objects, with one pair per key.
 * GetAllItems returns the live dictionary rather than a copy, so any change made through it shows
 * up in IsEmpty and in later calls.
 */
using Solbetia.WpfControls.Model;
using System;
using System.Collections.Generic;



namespace Solbetia.WpfControls.Utils
{
    public class BomReplacementService : IBomReplacementService
    {
        public BomReplacementService()
        {
            this.ReplaceDevices = new Dictionary<long, KeyValuePair<BaseDevice, BaseDevice>>();
        }
        private Dictionary<long, KeyValuePair<BaseDevice, BaseDevice>> ReplaceDevices { get; }

        /// <summary>
        /// A repeated key replaces the stored pair instead of throwing as a plain Add would.
        /// </summary>
        public void AddItem(long key, KeyValuePair<BaseDevice, BaseDevice> lstItems)
        {
            if (ReplaceDevices.ContainsKey(key))
                ReplaceDevices[key] = lstItems;
            else
                ReplaceDevices.Add(key, lstItems);
        }

        public Dictionary<long, KeyValuePair<BaseDevice, BaseDevice>> GetAllItems()
        {
            return ReplaceDevices;
        }

        public void RemoveItem(long key)
        {
            if (!ReplaceDevices.ContainsKey(key))
                return;

            ReplaceDevices.Remove(key);
        }

        public bool IsEmpty
        {
            get { return ReplaceDevices.Count.Equals(0) ; }
        }

    }
}
