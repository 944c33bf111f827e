// Stands in for the host's project tree pane as DxAPI reaches it for favourites: it names the main
// frame's list of favourite devices (Host.HostMainFrame.Favorites). Compiled into DxAPI.
using System.Collections.Generic;
using Host;

public struct GProjectTree
{
}

internal static unsafe partial class Module1
{
    /// <summary>Removes the favourite kept for that device of that project.</summary>
    internal static void GProjectTree_RemoveFavorite(GProjectTree* tree, string projectPath, int instanceId)
    {
        List<HostFavorite> favorites = NativeHeap.Get<List<HostFavorite>>(tree);
        if (favorites != null) favorites.RemoveAll(f => f.ProjectPath == projectPath && f.InstanceId == instanceId);
    }
}
