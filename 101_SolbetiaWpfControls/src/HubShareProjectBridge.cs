/*
 * Merges plain user names and groups into one sorted list, shows the share dialog, and on save
 * returns the edited modified and read-only lists through the ref parameters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Solbetia.WpfControls.Model.HubProjectRepository;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;
using Solbetia.WpfControls.Views.HubProjectRepository;

namespace Solbetia.WpfControls
{
    public class HubShareProjectBridge
    {
        public static bool InvokeHubSharteProjects(List<string> userList, List<HubShareData> groups, ref List<HubShareData> modifiedUsers, ref List<HubShareData> readOnlyUsers)
        {
            List<HubShareData> groupedUsers = new List<HubShareData>();
            if (userList != null)
                groupedUsers = userList.Select(u => new HubShareData(u, null)).ToList();
            if (groups != null)
                groupedUsers = groupedUsers.Union(groups).ToList();
            groupedUsers = groupedUsers.OrderBy(item => item.Name).ToList();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            HubShareProjectVm hubShareProjectVm = new HubShareProjectVm(groupedUsers, modifiedUsers, readOnlyUsers);
            HubShareProjectWindow hubShareProjectWindow = new HubShareProjectWindow(hubShareProjectVm, Resource.IDS_HUB_SHARE_CAPTION);
            hubShareProjectWindow.ShowDialog();

            // When the dialog closes without saving, the ref lists keep the values the caller
            // passed in.
            if (!hubShareProjectVm.IsSaved)
                return false;

            modifiedUsers = hubShareProjectVm.ModifiedUsers.ToList();
            readOnlyUsers = hubShareProjectVm.ReadOnlyUsers.ToList();

            return true;
        }
    }
}
