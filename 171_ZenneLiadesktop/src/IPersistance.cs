/*
 * Declares project persistence keyed by a system name: adding the active project with its
 * connector type, URL and source path, removing one by name, and filling a by-reference
 * recent-projects list.
 */
using System.Collections.Generic;

using RenveRix.common;

namespace ZenneLia.desktop
{
    /// <summary>
    /// 
    /// interface for project persistance
    /// 
    /// </summary>
	public interface IPersistance
    {
        #region Methods...

        void AddActiveProject(string systemName, Consts.ConnectorType connectorType, string fileUrl, string projectName, string projectSourceFilePath);
        void RemoveProject(string systemName, string projectNameToRemove);
        void GetRecentProjects(string systemName, int numPtojects, ref List<ECMProjectInfo> listRecentProjects);

		#endregion Methods...
	}
}
