/*
 * Declares read access to a CRM's configured base object, validation settings and name, with a
 * link check against a given ICRM and a validation question per base object.
 */
using RenveRix.common;
using RenveRix.common.interfaces;
using RenveRix.common.xml;
using static RenveRix.common.xml.CRMXml;

namespace SolreTo.interfaces.crm
{
    public interface ICRMHelper
    {
        string BaseObjectTypeAttributeName { get;}
        BaseObject BaseObject { get; }
        BaseObject GetBaseObject(string objectTypeName);
        Validate Validate { get; }
        bool IsLinked(ICRM crm);
        string GetValidationQuestion(RenveRix.common.xml.CRMXml.BaseObject baseObject);
        string CRMName { get; }
    }
}
