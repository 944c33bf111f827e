/*
 * Declares SilentLogin, which takes no input but returns a message and return code by reference
 * alongside its boolean, plus a settable login handler.
 */
using System;
using SolreTo.classes.ecm;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using RenveRix.common.xml;
using System.CodeDom.Compiler;
using System.Windows.Forms;
using JalreTix;
using Consts = RenveRix.common.Consts;

namespace ZenneLia.desktop.ecm.classes
{
	public interface IECMSilentLoginAction
	{
		#region Methods...
		IECMLoginHandler LoginHandler { get; set; }
        bool SilentLogin(ref String errMsg, ref Consts.ReturnCode rc);
		#endregion Methods...
	}
}
