/*
 * Keeps an observable view-model collection in step with the model items that a callback returns
 * for an element. Update indexes existing parts by their OriginalItem and model items by the
 * caller's identifier function, both compared with BaseTokenEqualityComparer. It removes parts
 * with no matching model item, then walks the model items in order, moving and updating matched
 * parts or adding and updating new ones through the caller's callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;

namespace Solbetia.Guided.Config.ViewModel.Base
{
    public class EntitySyncronizer<M, T, M1> where M : class where T : EntityBase where M1 : class
    {
        public delegate IEnumerable<M> GetModelCollection(M1 elem);

        public delegate ItemIdentifier GetItemIdentifier(M modelElem);

        public delegate void RemoveVMPart(T part);

        public delegate T AddVMPart(T parent, int i, M elem);

        public delegate void UpdateVMPart(T parent, M elem);


        public static void Update(
            ObservableCollection<T> vmCollection, GetModelCollection fGetModelCollection,
            RemoveVMPart fRemoveVMPart, AddVMPart fAddVMPart,
            UpdateVMPart fUpdateVMPart, GetItemIdentifier refFunction, T cuVMPart, M1 elem)
        {
            // Without an identifier function nothing can be matched, so the collection is left as
            // it is.
            if (refFunction == null)
            {
                return;
            }
            Dictionary<ItemIdentifier, T> dictExist = new Dictionary<ItemIdentifier, T>(new BaseTokenEqualityComparer());
            Dictionary<ItemIdentifier, M> dictNew = new Dictionary<ItemIdentifier, M>(
                new BaseTokenEqualityComparer());
            foreach (var item in vmCollection)
            {
                dictExist[item.OriginalItem] = item;
            }
            var some = fGetModelCollection?.Invoke(elem);
            if (some != null)
            {
                foreach (var item in some)
                {
                    // If two model items share an identifier, the later one wins.
                    dictNew[refFunction(item)] = item;
                }

            }
            foreach (var itemExist in dictExist)
            {
                if (!dictNew.ContainsKey(itemExist.Key))
                {
                    // Removal runs before the ordering pass below.
                    fRemoveVMPart(itemExist.Value);
                }
            }

            if (some != null)
            {
                int idx = 0;
                // The model sequence is enumerated a second time here, so it must yield the same
                // items in the same order.
                foreach (var item in some)
                {
                    var itemIdentitfier = refFunction(item);

                    if (dictExist.ContainsKey(itemIdentitfier))
                    {
                        // Check for order change.
                        var oldIndex = vmCollection.IndexOf(dictExist[itemIdentitfier]);
                        if (oldIndex != idx)
                        {
                            // For example, a part at index 3 whose model item comes second moves
                            // to index 1, and the parts between shift down one.
                            vmCollection.Move(oldIndex, idx);
                        }

                        fUpdateVMPart(dictExist[itemIdentitfier], item);

                    }
                    else
                    {
                        // A null result from the add callback skips the update.
                        var newItem = fAddVMPart(cuVMPart, idx, item);
                        if (newItem != null)
                        {
                            fUpdateVMPart(newItem, item);
                        }

                    }
                    idx++;
                }
            }
        }
    }
}
