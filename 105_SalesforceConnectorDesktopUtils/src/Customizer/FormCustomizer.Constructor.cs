using SalesforceConnector;
using static RenveRix.common.Consts;

namespace SalesforceConnectorDesktopUtils.Customizer
{
    public partial class FormCustomizer
    {
        /// <summary>
        /// Built by GetCustomizer once Init has set the connector: errors of the wizard's calls are
        /// translated by the Salesforce core.
        /// </summary>
        private FormCustomizer(string sfXmlPath)
            : base(sfXmlPath, "Solbetia adapter for salesforce.com", (CRM.CRMUnderlineObject as SalesforceCore).HandleSalesforceError, ConnectorType.CRM, true)
        {
            InitializeComponent();
        }
    }
}
