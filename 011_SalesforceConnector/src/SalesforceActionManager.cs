/*
 * Writes records to Salesforce through the SOAP service held by the injected core. It covers line
 * items built from XML nodes, file attachments, Chatter posts, notes and field updates. Each
 * public method builds an array of XmlElement fields from one XmlDocument, wraps them in an
 * sObject whose type names the target object, and sends the array in one create or update call.
 * Results are read either through SalesforceCore.CheckResults or from the first result's first
 * error. Known Salesforce error texts become ReturnCode values and readable messages. Every method
 * returns false on failure, reports through its ref rc and message parameters, and catches
 * exceptions and hands them to the core's error handler instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using RenveRix.common;
using static RenveRix.common.Consts;
using JalreTix;
using JalreTix.Analytics;
using Analytics = JalreTix.Analytics;
using static SalesforceConnector.Prices;
using SalesforceConnector.interfaces;
using SalesforceConnector.SalesforceWebService;
using static SalesforceConnector.SalesforceXml;

namespace SalesforceConnector
{
    /// <summary>
    /// Holds no state of its own beyond the core. Every call goes through the core's object, query
    /// and service managers, so the core must already hold a connected SFService before any method
    /// here is used.
    /// </summary>
    public class SalesforceActionManager : ISalesforceActionManager
    {
        /// <summary>
        /// Supplies the XML configuration reader, the object and query managers, the SOAP service,
        /// file-name truncation and shared error handling used by every method below.
        /// </summary>
        private ISalesforceCore _core;

        /// <summary>
        /// Element names shared by the attachment and note builders. The Chatter builder writes its
        /// title element from a literal string instead of FieldTitle.
        /// </summary>
        private readonly string FieldParentId = "ParentId";
        private readonly string FieldTitle = "Title";
        private readonly string FieldIsPrivate = "IsPrivate";
        private readonly string FieldName = "Name";

        public SalesforceActionManager(ISalesforceCore core)
        {
            _core = core;
        }

        /// <summary>
        /// Builds one sObject per XML node in items and creates them all in a single call. Each
        /// node's attributes are read through customObject.Mapping, which maps attribute names to
        /// Salesforce field names. Field values are normalised by type, and the record is linked to
        /// its parent through objectParentIdValue. For line items, the price-book entry id and unit
        /// price are also taken from dicProducts, keyed by each node's catalog number.
        /// </summary>
        public bool UploadLineItems(List<XmlNode> items, SortedDictionary<string, PriceBookEntry> dicProducts, string baseObjectName, string objectName, string instanceName, CustomObjectBase customObject, string objectParentIdValue, Dictionary<string, Field> customObjectFields, ref string message, ref ReturnCode rc)
        {
            try
            {
                // Only a configured type of CustomObject takes the custom path. Any other value,
                // including None and LineItem, is treated as a line item and gets the price-book
                // fields.
                var isCustomObject = _core.SalesforceXml.GetCustomObjectType(baseObjectName, objectName) == SalesforceConsts.CustomObjectType.CustomObject;
                var lookupApiName = "";
                if (isCustomObject)
                {
                    var referenceObjectLabel = baseObjectName;
                    // For custom objects, the parent is linked through a lookup field whose API
                    // name is resolved from the base object. Line items instead use the base
                    // object name plus "Id".
                    lookupApiName = _core.ObjectsManager.GetReferenceObjectApiName(objectName, referenceObjectLabel);
                }

                // Sized to the node count, so an empty items list sends an empty array to create.
                var sobjects = new sObject[items.Count];
                var index = 0;
                foreach (XmlNode itemsNode in items)
                {
                    XmlElement[] xmlField = null;
                    if (isCustomObject)
                    {
                        // One slot per mapped field, plus one final slot for the parent lookup
                        // written after the loop.
                        xmlField = new XmlElement[customObject.Mapping.Count + 1];
                    }
                    else
                    {
                        // The mapped fields come first, then PricebookEntryId and UnitPrice, and
                        // the parent id takes the last slot. With 4 mappings, for example, the
                        // array has 7 elements.
                        xmlField = new XmlElement[customObject.Mapping.Count + 1 + 2]; // +1 for quoteId and +1 for PricebookEntryId and +1 for Unitprice
                    }
                    var xmlDoc = new XmlDocument();
                    var fieldIndex = 0;

                    // customObjectFields must contain every mapped field name, or the indexer
                    // throws and the whole batch ends in the catch block without sending anything.
                    foreach (string key in customObject.Mapping.Keys)
                    {
                        var fieldName = customObject.Mapping[key];
                        xmlField[fieldIndex] = xmlDoc.CreateElement(fieldName);
                        // A missing attribute, an empty value and the literal "N/A" are all
                        // replaced by the type default from GetDefaultValue. For example, a
                        // percent field reading "N/A" becomes "0.0".
                        if (itemsNode.Attributes[key] != null)
                        {
                            if (!string.IsNullOrEmpty(itemsNode.Attributes[key].Value))
                            {
                                if (itemsNode.Attributes[key].Value == "N/A")
                                {
                                    xmlField[fieldIndex].InnerText = GetDefaultValue(customObjectFields[fieldName]);
                                }
                                else
                                {
                                    xmlField[fieldIndex].InnerText = itemsNode.Attributes[key].Value;
                                }
                            }
                            else
                            {
                                xmlField[fieldIndex].InnerText = GetDefaultValue(customObjectFields[fieldName]);
                            }

                            // if value is currenncy empty or zeros - send default value with zeros
                            if (xmlField[fieldIndex].InnerText.StartsWith("0.00") && xmlField[fieldIndex].InnerText.EndsWith(".0000"))
                            {
                                var temp = xmlField[fieldIndex].InnerText;
                                temp = temp.Replace("0.00", "");
                                temp = temp.Replace(".0000", "");
                                xmlField[fieldIndex].InnerText = temp;
                            }
                        }
                        else
                        {
                            xmlField[fieldIndex].InnerText = GetDefaultValue(customObjectFields[fieldName]);
                        }

                        // handle number inputs
                        if (customObjectFields[fieldName].type == fieldType.percent || customObjectFields[fieldName].type == fieldType.@double)
                        {
                            double d;
                            // A double or percent value that does not parse in the current culture
                            // becomes "0". For example, "abc" becomes "0". Commas are then turned
                            // into dots, so "12,5" is sent as "12.5".
                            if (!double.TryParse(xmlField[fieldIndex].InnerText, out d))
                            {
                                xmlField[fieldIndex].InnerText = "0";
                            }

                            if (xmlField[fieldIndex].InnerText.Contains(","))
                            {
                                xmlField[fieldIndex].InnerText = xmlField[fieldIndex].InnerText.Replace(",", ".");
                            }
                        }

                        if (customObjectFields[fieldName].type == fieldType.@int)
                        {
                            int i;
                            // An int field that does not parse becomes "0". For example, an empty
                            // attribute first gets the default "0", which then parses.
                            if (!int.TryParse(xmlField[fieldIndex].InnerText, out i))
                            {
                                xmlField[fieldIndex].InnerText = "0";
                            }

                            if (xmlField[fieldIndex].InnerText.Contains(","))
                            {
                                xmlField[fieldIndex].InnerText = xmlField[fieldIndex].InnerText.Replace(",", ".");
                            }
                        }

                        // The texts "included" and "eol", in any case, are sent as "0" for any
                        // field type.
                        if (xmlField[fieldIndex].InnerText.ToLower() == "included" || xmlField[fieldIndex].InnerText.ToLower() == "eol")
                        {
                            xmlField[fieldIndex].InnerText = "0";
                        }

                        fieldIndex++;
                    }

                    if (!isCustomObject)
                    {
                        // For line items, the node must carry the catalog-number attribute and
                        // dicProducts must hold that number. Otherwise a null or missing key
                        // throws and the batch fails in the catch block.
                        var catalogNumber = itemsNode.Attributes[(customObject as CustomObject).CatalogNumberTagName].Value;
                        var pbe = dicProducts[catalogNumber];
                        var pricebookentry_id = pbe.Id;

                        xmlField[fieldIndex] = xmlDoc.CreateElement("PricebookEntryId");
                        xmlField[fieldIndex].InnerText = pricebookentry_id;
                        fieldIndex++;

                        xmlField[fieldIndex] = xmlDoc.CreateElement("UnitPrice");
                        // UnitPrice is formatted with the invariant culture, so it always uses a
                        // dot decimal like the mapped numeric fields.
                        xmlField[fieldIndex].InnerText = Convert.ToString(pbe.UnitPrice, CultureInfo.InvariantCulture);
                        fieldIndex++;
                    }

                    // parent object id
                    if (isCustomObject)
                    {
                        xmlField[fieldIndex] = xmlDoc.CreateElement(lookupApiName);
                    }
                    else
                    {
                        xmlField[fieldIndex] = xmlDoc.CreateElement(baseObjectName + "Id");
                    }

                    // fieldIndex is not advanced after the parent id because it fills the last
                    // slot of the array.
                    xmlField[fieldIndex].InnerText = objectParentIdValue;

                    var sobject = new sObject();
                    sobject.type = objectName;
                    sobject.Any = xmlField;

                    sobjects[index] = sobject;
                    index++;
                }

                // All records go out in one create call. Success or failure is judged over the
                // whole result array by CheckResults.
                var saveResults = _core.ServiceManager.SFService.create(sobjects);

                message = "";
                // The deleted-entity text is rewritten to name the base object and instance, and
                // rc is left unchanged. A storage-limit failure sets its own return code. Any
                // other text goes to the core handler with no exception.
                if (!SalesforceCore.CheckResults(saveResults, out message))
                {
                    if (message == "entity is deleted")
                    {
                        message = string.Format("{0} '{1}' does not exist in {2}.", baseObjectName, instanceName, _core.Salesforce);
                    }
                    else if (message == "storage limit exceeded")
                    {
                        message = string.Format(Helper.Instance.GetResourceKey("UPDATE_OBJECT_FAILED_STORAGE_LIMIT_EXCEEDED"), baseObjectName);
                        rc = ReturnCode.ErrorStorageLimitExceeded;
                    }
                    else
                    {
                        _core.HandleSalesforceError(null, ref message, ref rc);
                    }

                    ElterixLogger.Instance.DefaultLogger.WriteError(message);
                    Analytics.UsageTracker.Instance.TrackLog("Error in salesforce.com adapter: " + message);

                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // The catch block does not clear message before the handler is called, so it
                // receives whatever the caller passed in.
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                _core.HandleSalesforceError(ex, ref message, ref rc);
                return false;
            }
        }

        /// <summary>
        /// Gives the value sent for an empty, missing or "N/A" attribute. currency and int give
        /// "0", double and percent give "0.0", and every other type, listed or not, gives an empty
        /// string.
        /// </summary>
        private string GetDefaultValue(Field field)
        {
            switch (field.type)
            {
                case fieldType.@string:
                    return "";

                case fieldType.picklist:
                    return "";

                case fieldType.multipicklist:
                    return "";

                case fieldType.combobox:
                    return "";

                case fieldType.reference:
                    return "";

                case fieldType.base64:
                    return "";

                case fieldType.boolean:
                    return "";

                case fieldType.currency:
                    return "0";

                case fieldType.textarea:
                    return "";

                case fieldType.@int:
                    return "0";

                case fieldType.@double:
                    return "0.0";

                case fieldType.percent:
                    return "0.0";

                case fieldType.phone:
                    return "";

                case fieldType.id:
                    return "";

                case fieldType.date:
                    return "";

                case fieldType.datetime:
                    return "";

                case fieldType.time:
                    return "";

                case fieldType.url:
                    return "";

                case fieldType.email:
                    return "";

                case fieldType.encryptedstring:
                    return "";

                case fieldType.anyType:
                    return "";
            }
            return "";
        }

        /// <summary>
        /// Uploads one local file as a Salesforce record whose type is attachFieldName, with a
        /// ParentId, a Name, and the file content as a base64 Body. A missing file or an over-long
        /// name that may not be truncated returns false with rc set and message untouched, before
        /// any service call is made.
        /// </summary>
        public bool AttachSalesforceFile(string filePath, string attachFieldName, string parentObjectId, bool generateNewFileName, string projectName, bool truncateFileName, ref ReturnCode rc, ref string message)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    rc = ReturnCode.ErrorFileNotFound;
                    return false;
                }

                var isCustomObject = false;
                // A dotted name is read as base object name, base object label and record type, in
                // that order. The parent id passed in is replaced by the custom object's id found
                // from the base object, and only the third part is used as the sObject type. A
                // name with fewer than three parts throws and ends in the catch block.
                if (attachFieldName.IndexOf(".") >= 0)
                {
                    isCustomObject = true;
                    var attachFields = attachFieldName.Split('.');
                    string baseObjectName = attachFields[0];
                    string baseObjectLabel = attachFields[1];
                    parentObjectId = _core.QueryManager.GetCustomObjectIdFromBaseObject(baseObjectName, baseObjectLabel, parentObjectId);
                    attachFieldName = attachFields[2];
                }

                var fileInfo = new FileInfo(filePath);
                var sobjects = new sObject[1];
                var sobject = new sObject();

                // Custom objects get ParentId, Name and Body. Other parents also get IsPrivate, so
                // the array holds four elements.
                var xmlField = new XmlElement[isCustomObject ? 3 : 4];
                var xmlDoc = new XmlDocument();

                var index = 0;
                xmlField[index] = xmlDoc.CreateElement(FieldParentId);
                xmlField[index].InnerText = parentObjectId;
                index++;

                xmlField[index] = xmlDoc.CreateElement(FieldName);
                var fileName = "";
                // The name is either generated from the path or the file's own name. It is
                // prefixed with the project name and a dot unless it already starts that way or
                // the path ends in ".npz" (any case). For example, project "P" and file "r.pdf"
                // give "P.r.pdf".
                if (generateNewFileName)
                {
                    fileName = Helper.Instance.GenerateAttachFileName(filePath);
                }
                else
                {
                    fileName = new FileInfo(filePath).Name;
                }
                
                if (!string.IsNullOrEmpty(projectName))
                {
                    if (!fileName.StartsWith(projectName + ".") && !filePath.ToLower().EndsWith(".npz"))
                    {
                        xmlField[index].InnerText = projectName + "." + fileName;
                    }
                    else
                    {
                        xmlField[index].InnerText = fileName;
                    }
                }
                else
                {
                    xmlField[index].InnerText = fileName;
                }

                // Salesforce file names are restricted in length
                if (xmlField[index].InnerText.Length > SalesforceCore.MaxFileNameLength)
                {
                    // The length check runs on the final, prefixed name, so the prefix can push a
                    // name over MaxFileNameLength.
                    if (truncateFileName)
                    {
                        xmlField[index].InnerText = _core.TruncateFileName(xmlField[index].InnerText);
                    }
                    else
                    {
                        rc = ReturnCode.ErrorFileNameLength;
                        return false;
                    }
                }
                
                index++;

                if (!isCustomObject)
                {
                    xmlField[index] = xmlDoc.CreateElement(FieldIsPrivate);
                    xmlField[index].InnerText = "false";
                    index++;
                }

                xmlField[index] = xmlDoc.CreateElement("Body");
                // The whole file is read and base64-encoded into a single element before the call
                // is made.
                xmlField[index].InnerText = Helper.Instance.GetFileBase64String(filePath);

                sobject.type = attachFieldName;
                sobject.Any = xmlField;
                sobjects[0] = sobject;

                var saveResults = _core.ServiceManager.SFService.create(sobjects);

                // Only the first result and its first error are examined, which matches the single
                // record sent.
                if (saveResults[0].success )
                {
                    ElterixLogger.Instance.DefaultLogger.WriteInfo("File " + filePath + " attached successfully.\nFieldName: " + attachFieldName + "\nParentObjectId: " + parentObjectId);
                    return true;
                }
                else
                {
                    // Known Salesforce error texts are compared exactly, except the access-rights
                    // text, which is matched as a substring and replaced with a localised message.
                    // Anything unrecognised is reported as ErrorFileUnknown, with the raw
                    // Salesforce text as the message.
                    var errMsg = saveResults[0].errors[0].message;
                    if (errMsg == "attachment data exceeded maximum size")
                    {
                        rc = ReturnCode.ErrorFileSize;
                    }
                    else if (errMsg == "storage limit exceeded")
                    {
                        rc = ReturnCode.ErrorFileStorageLimitExceeded;
                    }
                    else if (errMsg == "entity is deleted")
                    {
                        rc = ReturnCode.ErrorCRMInstanceObjectNotExist;
                    }
                    else if (errMsg.Contains("insufficient access rights on cross-reference id"))
                    {
                        rc = ReturnCode.ErrorInsufficientAccessRights;
                        errMsg = string.Format(Helper.Instance.GetResourceKey("INSUFFICIENT_ACCESS_RIGHTS_MESSAGE"), "salesforce.com");
                    }
                    else
                    {
                        rc = ReturnCode.ErrorFileUnknown;
                    }

                    message = errMsg;
                    Analytics.UsageTracker.Instance.TrackLog("Error in salesforce.com adapter: " + message);
                    ElterixLogger.Instance.DefaultLogger.WriteError("Failed to attach file " + filePath + "\nFieldName: " + attachFieldName + "\nParentObjectId: " + parentObjectId + "\nMessage: " + errMsg + "\nRC: " + rc.ToString());

                    return false;
                }
            }
            catch (Exception ex)
            {
                // message is cleared first, so the core handler builds the text from the exception
                // alone.
                message = "";
                _core.HandleSalesforceError(ex, ref message, ref rc);

                ElterixLogger.Instance.DefaultLogger.WriteError("Failed to attach file " + filePath + "\nFieldName: " + attachFieldName + "\nParentObjectId: " + parentObjectId + "\nMessage: " + ex.Message + "\nRC: " + rc.ToString() + "\nStack: " + ex.StackTrace);

                return false;
            }            
        }

        /// <summary>
        /// Posts a local file to a Chatter feed under parentObjectId, resolving dotted names and
        /// building the title the same way as AttachSalesforceFile. The title field carries the
        /// possibly prefixed and truncated name. The content fields carry the file's own name and
        /// its base64 data.
        /// </summary>
        public bool AttachSalesforceChatter(string filePath, string attachFieldName, string parentObjectId, bool generateNewFileName, string projectName, bool truncateFileName, ref ReturnCode rc, ref string message)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    rc = ReturnCode.ErrorFileNotFound;
                    return false;
                }

                var isCustomObject = false;
                // The dotted-name handling matches AttachSalesforceFile. The base-object id lookup
                // replaces parentObjectId before any field is built.
                if (attachFieldName.IndexOf(".") >= 0)
                {
                    isCustomObject = true;
                    var attachFields = attachFieldName.Split('.');
                    string baseObjectName = attachFields[0];
                    string baseObjectLabel = attachFields[1];
                    parentObjectId = _core.QueryManager.GetCustomObjectIdFromBaseObject(baseObjectName, baseObjectLabel, parentObjectId);
                    attachFieldName = attachFields[2];
                }

                var fileInfo = new FileInfo(filePath);
                var sobjects = new sObject[1];
                var sobject = new sObject();

                var xmlField = new XmlElement[isCustomObject ? 4 : 5];
                var xmlDoc = new XmlDocument();

                var index = 0;
                xmlField[index] = xmlDoc.CreateElement(FieldParentId);
                xmlField[index].InnerText = parentObjectId;
                index++;

                xmlField[index] = xmlDoc.CreateElement("Title");
                var fileName = "";
                if (generateNewFileName)
                {
                    fileName = Helper.Instance.GenerateAttachFileName(filePath);
                }
                else
                {
                    fileName = new FileInfo(filePath).Name;
                }

                if (!string.IsNullOrEmpty(projectName))
                {
                    if (!fileName.StartsWith(projectName + ".") && !filePath.ToLower().EndsWith(".npz"))
                    {
                        xmlField[index].InnerText = projectName + "." + fileName;
                    }
                    else
                    {
                        xmlField[index].InnerText = fileName;
                    }
                }
                else
                {
                    xmlField[index].InnerText = fileName;
                }

                // Salesforce file names are restricted in length
                if (xmlField[index].InnerText.Length > SalesforceCore.MaxFileNameLength)
                {
                    if (truncateFileName)
                    {
                        xmlField[index].InnerText = _core.TruncateFileName(xmlField[index].InnerText);
                    }
                    else
                    {
                        rc = ReturnCode.ErrorFileNameLength;
                        return false;
                    }
                }

                index++;

                // ContentFileName always uses the file's real name on disk, not the generated or
                // prefixed title.
                xmlField[index] = xmlDoc.CreateElement("ContentFileName");
                xmlField[index].InnerText = fileInfo.Name;
                index++;

                xmlField[index] = xmlDoc.CreateElement("ContentData");
                // The whole file is read into memory as base64 before sending.
                xmlField[index].InnerText = Helper.Instance.GetFileBase64String(filePath);

                sobject.type = attachFieldName;
                sobject.Any = xmlField;
                sobjects[0] = sobject;

                var saveResults = _core.ServiceManager.SFService.create(sobjects);

                if (saveResults[0].success)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteInfo("File " + filePath + " attached successfully to Chatter.\nFieldName: " + attachFieldName + "\nParentObjectId: " + parentObjectId);
                    return true;
                }
                else
                {
                    var errMsg = saveResults[0].errors[0].message;
                    if (errMsg == "attachment data exceeded maximum size")
                    {
                        rc = ReturnCode.ErrorFileSize;
                    }
                    else if (errMsg == "storage limit exceeded")
                    {
                        rc = ReturnCode.ErrorFileStorageLimitExceeded;
                    }
                    else if (errMsg == "entity is deleted")
                    {
                        rc = ReturnCode.ErrorCRMInstanceObjectNotExist;
                    }
                    else if (errMsg.Contains("insufficient access rights on cross-reference id"))
                    {
                        rc = ReturnCode.ErrorInsufficientAccessRights;
                        errMsg = string.Format(Helper.Instance.GetResourceKey("INSUFFICIENT_ACCESS_RIGHTS_MESSAGE"), "salesforce.com");
                    }
                    else if (errMsg == "sObject type 'FeedPost' is not supported. If you are attempting to use a custom object, be sure to append the '__c' after the entity name. Please reference your WSDL or the describe call for the appropriate names.")
                    {
                        // Besides the shared attachment errors, two Chatter texts are recognised.
                        // An exact unsupported-FeedPost message means Chatter is off for the
                        // organisation, and any text ending " is not enabled for feeds" means the
                        // target object has no feed. Each gets its own return code and a fixed
                        // English message.
                        rc = ReturnCode.ErrorSalesforceChatterNotEnabled;
                        errMsg = "Salesforce.com Chatter is not enabled in your organization.\nPlease contact your salesforce.com administrator.";
                    }
                    else if (errMsg.EndsWith(" is not enabled for feeds"))
                    {
                        rc = ReturnCode.ErrorSalesforceObjectIsNotEnabledForFeeds;
                        errMsg = "The entity you are attempting to synchronize with does not support chatter.";
                    }
                    else
                    {
                        rc = ReturnCode.ErrorFileUnknown;
                    }

                    message = errMsg;
                    Analytics.UsageTracker.Instance.TrackLog("Error in salesforce.com adapter: " + message);
                    ElterixLogger.Instance.DefaultLogger.WriteError("Failed to attach file " + filePath + " to Chatter\nFieldName: " + attachFieldName + "\nParentObjectId: " + parentObjectId + "\nMessage: " + errMsg + "\nRC: " + rc.ToString());

                    return false;
                }
            }
            catch (Exception ex)
            {
                message = "";
                _core.HandleSalesforceError(ex, ref message, ref rc);

                ElterixLogger.Instance.DefaultLogger.WriteError("Failed to attach file " + filePath + " to Chatter\nFieldName: " + attachFieldName + "\nParentObjectId: " + parentObjectId + "\nMessage: " + ex.Message + "\nRC: " + rc.ToString() + "\nStack: " + ex.StackTrace);

                return false;
            }
        }

        /// <summary>
        /// Creates a note record with a parent id, a title and a text body, with no file involved.
        /// Dotted attachFieldName values resolve the parent as in the attachment methods. Errors
        /// are mapped the same way, except that the access-rights text has no special case and
        /// falls into ErrorFileUnknown.
        /// </summary>
        public bool AttachSalesforceNote(string title, string body, string attachFieldName, string parentObjectId, ref ReturnCode rc, ref string message)
        {            
            try
            {                
                var isCustomObject = false;
                if (attachFieldName.IndexOf(".") >= 0)
                {
                    isCustomObject = true;
                    var attachFields = attachFieldName.Split('.');
                    string baseObjectName = attachFields[0];
                    string baseObjectLabel = attachFields[1];
                    parentObjectId = _core.QueryManager.GetCustomObjectIdFromBaseObject(baseObjectName, baseObjectLabel, parentObjectId);
                    attachFieldName = attachFields[2];
                }


                var sobjects = new sObject[1];
                var sobject = new sObject();

                // Custom objects get ParentId, Title and Body. Other parents also get IsPrivate
                // set to "false".
                var xmlField = new XmlElement[isCustomObject ? 3 : 4];
                var xmlDoc = new XmlDocument();

                var index = 0;
                xmlField[index] = xmlDoc.CreateElement(FieldParentId);
                xmlField[index].InnerText = parentObjectId;
                index++;

                xmlField[index] = xmlDoc.CreateElement(FieldTitle);
                xmlField[index].InnerText = title;
                index++;

                if (!isCustomObject)
                {
                    xmlField[index] = xmlDoc.CreateElement(FieldIsPrivate);
                    xmlField[index].InnerText = "false";
                    index++;
                }

                xmlField[index] = xmlDoc.CreateElement("Body");
                xmlField[index].InnerText = body;

                sobject.type = attachFieldName;
                sobject.Any = xmlField;
                sobjects[0] = sobject;

                var saveResults = _core.ServiceManager.SFService.create(sobjects);

                if (saveResults[0].success)
                {
                    // The note body is written to the log on both success and failure.
                    ElterixLogger.Instance.DefaultLogger.WriteInfo("Note " + title + " attached successfully.\nBody: " + body + "\nFieldName: " + attachFieldName + "\nParentObjectId: " + parentObjectId);
                    return true;
                }
                else
                {
                    var errMsg = saveResults[0].errors[0].message;
                    if (errMsg == "attachment data exceeded maximum size")
                    {
                        rc = ReturnCode.ErrorFileSize;
                    }
                    else if (errMsg == "storage limit exceeded")
                    {
                        rc = ReturnCode.ErrorFileStorageLimitExceeded;
                    }
                    else if (errMsg == "entity is deleted")
                    {
                        rc = ReturnCode.ErrorCRMInstanceObjectNotExist;
                    }                    
                    else
                    {
                        rc = ReturnCode.ErrorFileUnknown;
                    }

                    message = errMsg;
                    Analytics.UsageTracker.Instance.TrackLog("Error in salesforce.com adapter: " + message);
                    ElterixLogger.Instance.DefaultLogger.WriteError("Failed to attach note " + title + "\nBody: " + body + "\nFieldName: " + attachFieldName + "\nParentObjectId: " + parentObjectId + "\nMessage: " + errMsg + "\nRC: " + rc.ToString());

                    return false;
                }
            }
            catch (Exception ex)
            {
                message = "";
                _core.HandleSalesforceError(ex, ref message, ref rc);

                ElterixLogger.Instance.DefaultLogger.WriteError("Failed to attach note " + title + "\nFieldName: " + attachFieldName + "\nBody: " + body + "\nParentObjectId: " + parentObjectId + "\nMessage: " + ex.Message + "\nRC: " + rc.ToString() + "\nStack: " + ex.StackTrace);

                return false;
            }            
        }

        /// <summary>
        /// Updates several fields of one existing record in a single update call. Slot 0 carries
        /// the record id, and each dictionary entry follows in its enumeration order.
        /// </summary>
        public bool UpdateBulkFields(string targetObjectTypeName, string objectTypeName, string objectInstanceName, string objectInstanceId, Dictionary<string, string> fieldAttributePairs, ref string message, ref ReturnCode rc)
        {
            try
            {
                // One slot per field plus one for the id. An empty dictionary still sends an
                // update carrying only the id.
                var xmlField = new XmlElement[fieldAttributePairs.Count + 1];
                var sobjects = new sObject[1];
                
                var xmlDoc = new XmlDocument();                

                xmlField[0] = xmlDoc.CreateElement("id");
                xmlField[0].InnerText = objectInstanceId;

                var index = 1;
                foreach (string key in fieldAttributePairs.Keys)
                {
                    xmlField[index] = xmlDoc.CreateElement(key);
                    xmlField[index].InnerText = fieldAttributePairs[key];

                    // The field type is looked up on targetObjectTypeName, while the record is
                    // sent as objectTypeName. For double, percent and int types, in any case,
                    // commas become dots, so "3,75" is sent as "3.75".
                    var fieldType = _core.ObjectsManager.GetFieldType(targetObjectTypeName, key);
                    if (fieldType.ToLower() == "double" || fieldType.ToLower() == "percent" || fieldType.ToLower() == "int")
                    {
                        xmlField[index].InnerText = xmlField[index].InnerText.Replace(",", ".");
                    }

                    index++;
                }

                var sobject = new sObject();

                sobject.type = objectTypeName;
                sobject.Any = xmlField;
                sobjects[0] = sobject;
                var saveResults = _core.ServiceManager.SFService.update(sobjects);

                message = "";
                if (!SalesforceCore.CheckResults(saveResults, out message))
                {
                    // The raw Salesforce text is logged before it may be rewritten below.
                    ElterixLogger.Instance.DefaultLogger.WriteError("Original Message:" + message);

                    if (message == "entity is deleted")
                    {
                        message = string.Format("{0} '{1}' does not exist in {2}.", objectTypeName, objectInstanceName, _core.Salesforce);
                    }
                    else if (message.Contains("entity type cannot be updated:"))
                    {
                        // A substring match on "entity type cannot be updated:" is reported as an
                        // access-rights failure with the localised message.
                        rc = ReturnCode.ErrorInsufficientAccessRights;
                        message = string.Format(Helper.Instance.GetResourceKey("INSUFFICIENT_ACCESS_RIGHTS_MESSAGE"), "salesforce.com");
                    }
                    else
                    {
                        _core.HandleSalesforceError(null, ref message, ref rc);
                    }

                    Analytics.UsageTracker.Instance.TrackLog("Error in salesforce.com adapter: " + message);
                    ElterixLogger.Instance.DefaultLogger.WriteError(message);                    

                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                _core.HandleSalesforceError(ex, ref message, ref rc);
                return false;
            }
        }

        /// <summary>
        /// Sets one field on one record by id through a single update call. The value is sent as
        /// given, with no type-based normalisation, unlike UpdateBulkFields.
        /// </summary>
        public bool UpdateObjectField(string objectName, string fieldName, string parentObjectId, string value, string instanceName, ref string message, ref ReturnCode rc)
        {
            try
            {
                var xmlField = new XmlElement[2];
                var sobjects = new sObject[1];
                var xmlDoc = new XmlDocument();
                xmlField[0] = xmlDoc.CreateElement(fieldName);
                xmlField[0].InnerText = value;
                xmlField[1] = xmlDoc.CreateElement("id");
                xmlField[1].InnerText = parentObjectId;

                var sobject = new sObject();

                sobject.type = objectName;
                sobject.Any = xmlField;
                sobjects[0] = sobject;
                var saveResults = _core.ServiceManager.SFService.update(sobjects);

                message = "";
                if (!SalesforceCore.CheckResults(saveResults, out message))
                {
                    if (message == "entity is deleted")
                    {
                        // Only the deleted-entity text gets a custom message naming the object and
                        // instance. Every other failure is handed to the core handler.
                        message = string.Format("{0} '{1}' does not exist in {2}.", objectName, instanceName, _core.Salesforce);
                    }
                    else
                    {
                        _core.HandleSalesforceError(null, ref message, ref rc);
                    }

                    Analytics.UsageTracker.Instance.TrackLog("Error in salesforce.com adapter: " + message);
                    ElterixLogger.Instance.DefaultLogger.WriteError(message);                    

                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UpdateFieldOfBaseObject Failed.\nObjectName: " + objectName + "\nFieldName: " + fieldName + "\nParentObjId: " + parentObjectId + "\nVlaue: " + value + "\nMessage: " + ex.Message + "\nStack: " + ex.StackTrace);
                _core.HandleSalesforceError(ex, ref message, ref rc);
                return false;
            }            
        }
    }
}
