/*
 * Declares ECM login for a given EcmActions value, with a settable login handler.
 */
using System;
using SolreTo.classes.ecm;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using RenveRix.common.xml;
using System.Windows.Forms;
using JalreTix;
using Consts = RenveRix.common.Consts;

namespace ZenneLia.desktop.ecm.classes
{
	public interface IECMLoginAction
	{
		#region Properties...

		IECMLoginHandler LoginHandler { get; set; }

		#endregion Properties...
		
        #region Methods...
		bool Login(EcmActions action);
		/// <summary>
		/// Unlike Login, this also returns a message and a return code through ref parameters.
		/// </summary>
		bool VerifyLogin(EcmActions action, ref String errMsg, ref Consts.ReturnCode rc);
		#endregion Methods...
	}
}
