/*
 * Declares a single attach step that takes an XML path, attachment data and the core, and reports
 * its outcome through a bool, ReturnCode and message.
 */
using RenveRix.common;


using ReturnCode = RenveRix.common.Consts.ReturnCode;
using SalesforceConnector.SalesforceWebService;
using SalesforceConnector.attach;

namespace SalesforceConnector.interfaces
{
    public interface IAttach
    {
        bool Attach(string crmXmlPath, SFAttachmentData data,
                    ISalesforceCore core,
                    ref ReturnCode rc,
                    ref string errMsg);
    }
}
