/*
 * Abstracts showing project attributes, given a context, a caption and an XML string.
 */
using RenveRix.common;

namespace ZenneLia.desktop.crm.interfaces
{
	public interface ICRMProjectAttributesGui
    {
        #region Methods...
		void ShowProjectAttributes(Context context, string caption, string xml);
		#endregion Methods...
	}
}
