/*
 * Declares a single parameterless step that discards an ECM check-out and reports success as a
 * boolean.
 */
using System.Windows.Forms;
using SolreTo.classes.ecm;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using RenveRix.common.xml;
using JalreTix;
using QuaraVo.ui;

namespace ZenneLia.desktop.ecm.classes
{
	public interface IECMDiscardCheckOutAction
	{
       #region Methods...
		
		bool DiscardCheckOut();
		
		#endregion Methods...
	}
}
