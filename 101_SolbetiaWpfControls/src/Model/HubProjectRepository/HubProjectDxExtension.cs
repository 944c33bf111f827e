/*
 * Extension helpers for hub share lists: merging users without duplicate names, and finding an
 * entry by id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Solbetia.WpfControls.Model.HubProjectRepository
{
    public static class HubProjectDxExtension
    {
        public static void AddUser(this ObservableCollection<HubShareData> userList, ObservableCollection<HubShareData> newUser)
        {
            if (newUser == null)
                return;
            foreach (var user in newUser)
            {
                // Names compare case-insensitively under the invariant culture. Added users join
                // userList, so duplicates inside newUser are skipped too. Example: with "Ann"
                // present, adding "ann", "Bob" and "bob" adds only "Bob".
                if (userList.Any(existingUser => user.Name.Equals(existingUser.Name, System.StringComparison.InvariantCultureIgnoreCase)))
                    continue;
                userList.Add(user);
            }
        }

        public static HubShareData FindItem(this List<HubShareData> itemList, string id)
        {
            if (itemList == null || id == null)
                return null;
            // Ordinal, case-sensitive match that returns the first hit or null.
            return itemList.FirstOrDefault(item1 => id.Equals(item1.Id));
        }
    }
}
