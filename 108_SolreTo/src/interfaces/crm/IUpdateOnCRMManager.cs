/*
 * Declares pushing DXFile data to the CRM: line-item upload, and a field update in which
 * ProcessCRMFieldToUpdate fills a dictionary of the same shape that UpdateCRMFieldsAsBulk takes.
 */
using System.Collections.Generic;
using RenveRix.common;
using RenveRix.common.xml;
using static RenveRix.common.xml.DxToSystem;

namespace SolreTo.interfaces.crm
{
    public interface IUpdateOnCRMManager
    {        
        bool UploadLineItems(DXFile dxFile, ref string errMsg, ref Consts.ReturnCode rc, ref string errorMessageToOutputWindow);
        bool ProcessCRMFieldToUpdate(DXFile dxFile, ref Dictionary<string, List<Consts.SynchFieldInfo>> fieldsToUpdate);
        bool UpdateCRMFieldsAsBulk (Dictionary<string, List<Consts.SynchFieldInfo>> fieldsToUpdate, ref string errMsg, ref Consts.ReturnCode rc);
    }
}
