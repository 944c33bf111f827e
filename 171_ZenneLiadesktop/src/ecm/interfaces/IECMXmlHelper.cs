/*
 * Declares reading and updating ECM settings in XML for a Context: a conditional update that takes
 * a status attribute helper, DxToECM retrieval, and getting or setting the target URL.
 */
using RenveRix.common;
using RenveRix.common.xml;

namespace ZenneLia.desktop.ecm.interfaces
{
	/// <summary>
	/// Interface for the ECM xml helper
	/// </summary>
	public interface IECMXmlHelper
    {
        #region Methods...

        bool UpdateXmlIfSystemUrlChanged(Context context, IECMStatusAttributeHelper ecmStatusAttributeHelper);

        DxToECM GetDxToECMFromXml(Context context);

		string GetTargetURL(Context context);

		void SetTargetURL(Context context);
        #endregion Methods...
    }
}
