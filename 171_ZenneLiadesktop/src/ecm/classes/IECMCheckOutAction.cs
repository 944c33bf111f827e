/*
 * Declares a single parameterless ECM check-out step that returns a success flag.
 */
using System.Windows.Forms;
using SolreTo.classes.ecm;
using RenveRix.common;
using JalreTix;

namespace ZenneLia.desktop.ecm.classes
{
	public interface IECMCheckOutAction
	{
       #region Methods...
		
        bool CheckOut();
		
		#endregion Methods...
	}
}
