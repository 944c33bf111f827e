/*
 * Declares publishing to ECM. Both flags default to false, so a bare Publish() call passes false
 * for forceMode and preventCheckOutAfterPublish.
 */
using System.Windows.Forms;
using QuaraVo.ui;
using SolreTo.classes.ecm;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using RenveRix.common.xml;
using RenveRix.common.interfaces;

namespace ZenneLia.desktop.ecm.classes
{
	public interface IECMPublishAction
	{
		#region Methods...
        bool Publish(bool forceMode = false, bool preventCheckOutAfterPublish = false);
		#endregion Methods...
	}
}
