/*
 * Resolves endpoint URLs and the request timeout for the client. Each call reads the name of the
 * endpoint XML file from the app config of the assembly that holds this code. It then asks the XML
 * helper to read that file. Both helpers are created on first use unless they were assigned
 * before.
 */
using Solbetia.Common.Utils;
using Solbetia.Common.Utils.Interfaces;
using DravoVex.Client.interfaces;
using static RenveRix.common.Consts;
using System.Reflection;

namespace DravoVex.Client.classes
{
    public class DravoVexHelper : IDravoVexHelper
    {
        private IAppConfigFileHelper _configFileHelper;
        internal IAppConfigFileHelper ConfigFileHelper
        {
            get
            {
                if (_configFileHelper == null)
                    _configFileHelper = new AppConfigFileHelper();
                return _configFileHelper;
            }
            set
            {
                _configFileHelper = value;
            }
        }

        private IDravoVexXmlHelper _elterixCloudXmlHelper;
        internal IDravoVexXmlHelper ElterixCloudXmlHelper
        {
            get
            {
                if (_elterixCloudXmlHelper == null)
                    _elterixCloudXmlHelper = new DravoVexXmlHelper();
                return _elterixCloudXmlHelper;
            }
            set
            {
                _elterixCloudXmlHelper = value;
            }
        }

        /// <summary>
        /// Returns the XML helper's result; on failure rc and errMsg are filled by that helper, and
        /// endPointUrl changes only on success.
        /// </summary>
        public bool GetEndPointUrl(DravoVexConsts.EndPointItem endPointItem, ref string endPointUrl, ref string errMsg, ref ReturnCode rc)
        {
            string xmlFileName = ConfigFileHelper.GetValueFromAppConfig(Assembly.GetExecutingAssembly().Location,
                        DravoVexConsts.ConfigFile.XmlFileName);
            if (!ElterixCloudXmlHelper.GetEndPoint(xmlFileName, endPointItem, ref endPointUrl, ref errMsg, ref rc))
                return false;
            return true;
        }

        /// <summary>
        /// The timeout is in milliseconds; it is -1 when the file or its value is missing.
        /// </summary>
        public int GetTimeOut()
        {
            string xmlFileName = ConfigFileHelper.GetValueFromAppConfig(Assembly.GetExecutingAssembly().Location,
                        DravoVexConsts.ConfigFile.XmlFileName);
            return ElterixCloudXmlHelper.GetTimeOut(xmlFileName);
        }
    }
}
