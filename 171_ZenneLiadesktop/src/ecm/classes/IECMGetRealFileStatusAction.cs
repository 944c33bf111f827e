/*
 * Declares looking up a file's status by URL, with the login handler, publish handler and logger
 * injected as properties.
 */
using SolreTo.interfaces.ecm;
using JalreTix.interfaces;

namespace ZenneLia.desktop.ecm.classes
{
    public interface IECMGetRealFileStatusAction
	{
		#region Properties...

		IECMLoginHandler LoginHandler { get; set; }
		IECMPublishHandler DependencyPublishHandler { get; set; }
		ILogger DependencyLogger { get; set; }

		#endregion Properties...
		
        #region Methods...
        /// <summary>
        /// The ECMFileInfo, a message and a return code all come back through ref parameters.
        /// </summary>
        bool GetRealFileStatus(string fileUrl, ref RenveRix.common.Consts.ECMFileInfo realFileStatus, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc);
        #endregion Methods...
	}
}
