/*
 * Declares lookups over Salesforce object metadata: labels and API names, field types and field
 * maps, child relationships, line-item links and chains of related records. These are built on the
 * SOAP describe types. Init hands over the ISalesforceCore that the other members can work
 * through.
 */
using RenveRix.common;
using SalesforceConnector.SalesforceWebService;
using System.Collections.Generic;

namespace SalesforceConnector.interfaces
{
    public interface IObjectsManager
    {
        void Init(ISalesforceCore salesforceCore);
        /// <summary>
        /// CheckFieldNameExist takes a field label, not an API name; GetFieldNameByLabel maps one
        /// to the other.
        /// </summary>
        bool CheckFieldNameExist(string sfObjectType, string sfFieldLabel);
        bool CheckObjectTypeExist(string objectName);
        Dictionary<string, string> GetAllObjectsLabel();
        Field GetCustomFieldDescriptionOfBaseObject(string baseObjectName, string customObjectName);
        string GetLandevoRelatedObject(string sfObjectType);
        string GetFieldNameByLabel(string sfObjectType, string sfFieldLabel);
        string GetFieldType(string sfObjectType, string sfFieldName);
        DescribeSObjectResult GetObjectDescribe(string sfObject);
        SortedDictionary<string, SfFieldInfo> GetObjectDirectFields(string sfObjectName);
        SortedDictionary<string, SfFieldInfo> GetObjectFields(string sfObjectType);
        string GetObjectLabel(string baseObject);
        string GetObjectName(string baseObjectLabel);
        string GetObjectTypeOfInstanceId(string parentObjectId);
        string GetReferenceObjectApiName(string sfObjectType, string baseObjectName);
        SortedDictionary<string, ChildRelationship> GetRelatedObjects(string sfObjectType);
        /// <summary>
        /// The line-item type comes back through the out parameter alongside the bool.
        /// </summary>
        bool HasLineItem(string objectType, out string lineItemType);
        bool IsObjectContainFieldType(string sfObjectType, string type);
        bool IsObjectRelatedTo(string baseObjectName, string relatedObjectName);
        /// <summary>
        /// Resolves the inner object's type name and instance id through ref parameters; the bool
        /// and rc report the outcome.
        /// </summary>
        bool GetInnerObjectInfo(string targetChainObjectsTypeName, string objectInstanceName, string objectInstanceId,
            ref string innerObjectTypeName, ref string innerObjectInstanceId, ref Consts.ReturnCode rc);
        /// <summary>
        /// Returns nothing; results go into the caller's list, which is passed by ref.
        /// </summary>
        void GetChainObjectsInfo(string chainObjects, string objectInstanceId,
            ref List<ObjectInstnaceInfo> listInfo);
        /// <summary>
        /// Unlike CheckObjectTypeExist, this variant also reports a ReturnCode and message.
        /// </summary>
        bool IsObjectTypeExist(string ObjectTypeName, ref Consts.ReturnCode rc,
            ref string errMsg);
    }
}
