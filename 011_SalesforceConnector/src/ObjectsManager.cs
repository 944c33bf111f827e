/*
 * Builds and caches Salesforce object metadata from the SOAP describe calls, so callers can turn
 * labels into API names, list fields and relationships, and resolve related record ids. Init
 * stores the core and clears every cache. The global describe is then fetched lazily, once per
 * Init, and per-object describes are kept in a dictionary keyed by API name. GetObjectFields, and
 * the helpers that call it, fill one SalesforceObjectInfo per object through InnerGetObjectFields,
 * which walks the object's own fields, up to two hops of lookups and its child relationships.
 * Record lookups build SOQL from dotted object paths and map each returned id back to an object
 * type through key prefixes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using RenveRix.common;
using System.Linq;
using JalreTix;
using JalreTix.interfaces;
using SalesforceConnector.interfaces;
using SalesforceConnector.SalesforceWebService;
using Consts = RenveRix.common.Consts;

namespace SalesforceConnector
{
    [ExcludeFromCodeCoverage]
    public class SfFieldInfo
    {
        /// <summary>
        /// Comes from the describe's calculated flag; for fields reached through a lookup it is
        /// copied from the lookup field, not from the target field.
        /// </summary>
        public bool IsCalculatedField;
        /// <summary>
        /// True only for fields that belong to the described object itself; fields reached through
        /// a relationship get false.
        /// </summary>
        public bool IsDirectChild;
        /// <summary>
        /// For fields reached through a lookup, set to the inverse of that lookup's updateable
        /// flag; it stays false for direct fields.
        /// </summary>
        public bool IsFieldOfMasterObject;
        /// <summary>
        /// For fields reached through relationships this is a dotted path such as "Account.Name",
        /// and it is also the key in the field maps.
        /// </summary>
        public string Name = "";
        public string Label = "";
        public string Type = "";

        public SfFieldInfo()
        {
		}

        public SfFieldInfo(string name, string label, string type)
        {
            Name = name;
            Label = label;
            Type = type;
        }
    }

    [ExcludeFromCodeCoverage]
    public class SalesforceObjectInfo
    {
        /// <summary>
        /// Keyed by field API name or dotted path; the first entry for a key is kept and later
        /// duplicates are dropped.
        /// </summary>
        internal SortedDictionary<string, SfFieldInfo> AllObjectFields = new();
        /// <summary>
        /// Maps a display label to the key used in AllObjectFields; when two fields share a label,
        /// the first one added wins.
        /// </summary>
        internal SortedDictionary<string, string> Label2name = new SortedDictionary<string, string>();
        /// <summary>
        /// Child objects linked by a custom lookup, keyed by child object name.
        /// </summary>
        internal SortedDictionary<string, ChildRelationship> RelatedObjects = new SortedDictionary<string, ChildRelationship>();
        /// <summary>
        /// Name of the child object whose lookup field is named "ENZ__" + object name + "__c";
        /// empty when there is none.
        /// </summary>
        internal string LandevoFieldName = "";
        /// <summary>
        /// Set to the object name + "LineItem" when a child relationship has exactly that child
        /// object, e.g. "Opportunity" gives "OpportunityLineItem"; empty otherwise.
        /// </summary>
        internal string LineItemObject = "";
        /// <summary>
        /// Maps a referenced object's API name to the name of the first single-target custom lookup
        /// field (relationship ending in "__r") that points to it.
        /// </summary>
        internal Dictionary<string, string> RefrencesObjToColumnApiName = new Dictionary<string, string>();
    }

    public class ObjectsManager : IObjectsManager
    {
        [ExcludeFromCodeCoverage]
        internal ILogger Logger
        {
            get
            {
                // On first read this falls back to the shared default logger, unless a logger was
                // assigned.
                return _logger ??= ElterixLogger.Instance.DefaultLogger;
            }
            set { _logger = value; }
        }
        private ILogger _logger;
        private ISalesforceCore _core;

        /// <summary>
        /// Per-object catalogs built by InnerGetObjectFields, keyed by API name after label
        /// conversion.
        /// </summary>
        private Dictionary<string, SalesforceObjectInfo> _allObjectsInfo = new Dictionary<string, SalesforceObjectInfo>();
        /// <summary>
        /// One-level field lists used for second-hop expansion and field type checks; they hold no
        /// relationship paths, unlike the catalogs in _allObjectsInfo.
        /// </summary>
        private Dictionary<string, SortedDictionary<string, SfFieldInfo>> _allObjectsDirectFields = new ();

        /// <summary>
        /// Null until DescribeGlobalResult is first read, and again after each Init.
        /// </summary>
        private DescribeGlobalResult _describeGlobalResult = null;
        /// <summary>
        /// Describe results keyed by the object name the service returns; filled singly in
        /// GetObjectDescribe and in batches in DescribeObjects.
        /// </summary>
        private Dictionary<string, DescribeSObjectResult> _globalObjectsDescribe = new Dictionary<string, DescribeSObjectResult>();

        [ExcludeFromCodeCoverage]
        public ObjectsManager()
        {
		}

        [ExcludeFromCodeCoverage]
        public void Init(ISalesforceCore core)
        {
            _core = core;
            _allObjectsInfo = new Dictionary<string, SalesforceObjectInfo>();
            _allObjectsDirectFields = new Dictionary<string, SortedDictionary<string, SfFieldInfo>>();
            _globalObjectsDescribe = new Dictionary<string, DescribeSObjectResult>();
            _describeGlobalResult = null;
        }

        [ExcludeFromCodeCoverage]
        internal Dictionary<string, DescribeSObjectResult> GlobalObjectsDescribe
        {
            get
            {
                // Recreates the map if the field was set to null, so readers never see null.
                if (_globalObjectsDescribe == null)
                {
                    _globalObjectsDescribe = new Dictionary<string, DescribeSObjectResult>();
                }
                return _globalObjectsDescribe;
            }
        }

        [ExcludeFromCodeCoverage]
        internal DescribeGlobalResult DescribeGlobalResult
        {
            get
            {
               // Returns null without calling the service when there is no service instance; later
               // reads try again until a result is cached.
               if (_core.ServiceManager.SFService == null)
                {
                    return null;
                }
                if (_describeGlobalResult == null)
                {
                    // describeGlobal runs once per Init; its result serves every later label, name
                    // and key prefix lookup.
                    _describeGlobalResult = _core.ServiceManager.SFService.describeGlobal();
                }
                return _describeGlobalResult;
            }
        }

        [ExcludeFromCodeCoverage]
        public SortedDictionary<string, SfFieldInfo> GetObjectFields(string sfObjectType)
        {
            sfObjectType = GetObjectName(sfObjectType);
            // Builds and stores the catalog when the object has none yet, so the lookup that
            // follows finds it.
            VerifyObjectInitialized(sfObjectType);
            if (_allObjectsInfo.ContainsKey(sfObjectType))
            {
                return _allObjectsInfo[sfObjectType].AllObjectFields;
            }
            var objectInfo = new SalesforceObjectInfo();
            var refrencesObjToColumnApiName = new Dictionary<string, string>();
            InnerGetObjectFields(sfObjectType, ref objectInfo, ref refrencesObjToColumnApiName);
            _allObjectsInfo[sfObjectType] = objectInfo;
            objectInfo.RefrencesObjToColumnApiName = refrencesObjToColumnApiName;
            return objectInfo.AllObjectFields;
        }

        [ExcludeFromCodeCoverage]
        private void VerifyObjectInitialized(string sfObjectType)
        {
            if (_allObjectsInfo.ContainsKey(sfObjectType))
                return;
            var objectInfo = new SalesforceObjectInfo();
            var refrencesObjToColumnApiName = new Dictionary<string, string>();
            InnerGetObjectFields(sfObjectType, ref objectInfo, ref refrencesObjToColumnApiName);
            _allObjectsInfo[sfObjectType] = objectInfo;
            objectInfo.RefrencesObjToColumnApiName = refrencesObjToColumnApiName;
        }

        /// <summary>
        /// Fills objectInfo in three passes: plain columns first, then lookups, whose targets are
        /// batch-described and whose fields are added as dotted paths up to two hops, and last the
        /// child relationships. A null objectInfo is replaced with a new instance. Lookup targets
        /// are recorded in refrencesObjToColumnApiName.
        /// </summary>
        private void InnerGetObjectFields(string sfObjectType, ref SalesforceObjectInfo objectInfo, ref Dictionary<string, string> refrencesObjToColumnApiName)
        {
            sfObjectType = GetObjectName(sfObjectType);
            var objDescribe = GetObjectDescribe(sfObjectType);
            objectInfo ??= new SalesforceObjectInfo();
            // When the describe has no field list, the catalog stays empty and child relationships
            // are not read either, since that pass sits inside this block.
            if (objDescribe.fields != null)
            {
                var reference = new List<Field>();
                foreach (var field in objDescribe.fields)
                {
                    // A field without a relationship name is a plain column; lookups go to the
                    // reference list to be expanded after all columns are in place.
                    if (field.relationshipName == null)
                    {
                        var fld = new SfFieldInfo
                        {
                            Label = field.label,
                            Name = field.name,
                            Type = field.type.ToString(),
                            IsCalculatedField = field.calculated,
                            IsDirectChild = true
                        };
                        if (!objectInfo.AllObjectFields.ContainsKey(field.name))
                        {
                            objectInfo.AllObjectFields.Add(field.name, fld);

                            if (!objectInfo.Label2name.ContainsKey(field.label))
                            {
                                objectInfo.Label2name.Add(field.label, field.name);
                            }
                        }
                    }
                    else
                    {
                        reference.Add(field);
                    }
                }

                // Sized for every lookup, but only the first tempCounter slots receive target
                // names that are not cached yet.
                var mDiscribeObjName = new string[reference.Count];
                var tempCounter = 0;
                foreach (var field in reference)
                {
                    // Reference fields with an empty referenceTo have no target to describe.
                    if (field.referenceTo != null && field.referenceTo.Length > 0 && !GlobalObjectsDescribe.ContainsKey(field.referenceTo[0]))
                    {
                        // Only the first target of a lookup is described. Two lookups to the same
                        // uncached target list it twice, and DescribeObjects keeps only one
                        // result.
                        mDiscribeObjName[tempCounter] = field.referenceTo[0];
                        tempCounter++;
                    }
                }
                //discribe all objects in one action
                DescribeObjects(mDiscribeObjName);

                foreach (var field in reference)
                {
                    try
                    {
                        // Only single-target custom lookups are mapped, and only the first one per
                        // target object, e.g. two lookups to Contact keep the first field's name.
                        if (field.referenceTo != null && field.referenceTo.Length == 1 && !string.IsNullOrEmpty(field.referenceTo[0]))
                        {
                            if (!refrencesObjToColumnApiName.ContainsKey(field.referenceTo[0]) && field.relationshipName.EndsWith("__r"))
                            {
                                refrencesObjToColumnApiName.Add(field.referenceTo[0], field.name);
                            }
                        }
                    }
                    catch (Exception k)
                    {
                        continue;
                    }
                    // Lookups without a target are skipped, after the mapping step above.
                    if (field.referenceTo == null || field.referenceTo.Length == 0)
                    {
                        continue;
                    }
                    var relatedFields = new Dictionary<string, Field>();
                    // Served from the cache the batch describe just filled, or described singly on
                    // a miss.
                    var objDesc = GetObjectDescribe(field.referenceTo[0]);
                    foreach (var innerField in objDesc.fields)
                    {
                        // Example: relationship "Account" and target field "Name" labelled
                        // "Account Name" give the key "Account.Name" and the label
                        // "Account.Account Name".
                        var fld = new SfFieldInfo
                        {
                            Label = field.relationshipName + "." + innerField.label,
                            Name = field.relationshipName + "." + innerField.name,
                            Type = innerField.type.ToString(),
                            IsCalculatedField = field.calculated,
                            IsDirectChild = false,
                        };
                        // Custom relationships use the lookup field's label instead of the
                        // relationship name, e.g. lookup label "Region" and target label "Code"
                        // give "Region.Code", while the key stays "Region__r.Code".
                        if (field.relationshipName.EndsWith("__r"))
                        {
                            fld.Label = field.label + "." + innerField.label;
                        }

                        // A lookup that cannot be updated marks every field reached through it as
                        // belonging to a master object.
                        if (field.updateable)
                            fld.IsFieldOfMasterObject = false;
                        else
                            fld.IsFieldOfMasterObject = true;
                        if (!objectInfo.AllObjectFields.ContainsKey(fld.Name))
                        {
                            objectInfo.AllObjectFields.Add(fld.Name, fld);
                            if (!objectInfo.Label2name.ContainsKey(fld.Label))
                            {
                                objectInfo.Label2name.Add(fld.Label, fld.Name);
                            }

                            // Target fields that are single-target lookups themselves are kept for
                            // a second hop, but only when their first-hop entry was newly added
                            // here.
                            if (!string.IsNullOrEmpty(innerField.relationshipName))
                            {
                                if (innerField.referenceTo != null && innerField.referenceTo.Length == 1)
                                {
                                    relatedFields.Add(innerField.relationshipName, innerField);
                                }
                            }
                        }
                    }
                    //fields of direct inner objects
                    foreach (var innerField in relatedFields.Keys)
                    {
                        // Uses the one-level cache, so the second target adds only its own
                        // columns, and the walk stops after two relationship hops.
                        var innerDescribe = GetObjectDirectFields(relatedFields[innerField].referenceTo[0]);

                        foreach (var innerSubfield in innerDescribe.Values)
                        {
                            // Example: lookup "Account", target relationship "Owner" and field
                            // "Name" give the key "Account.Owner.Name".
                            var fld = new SfFieldInfo
                            {
                                Label = field.relationshipName + "." + relatedFields[innerField].label + "." + innerSubfield.Label,
                                Name = field.relationshipName + "." + innerField + "." + innerSubfield.Name,
                                Type = innerSubfield.Type,
                                IsCalculatedField = field.calculated,
                                IsDirectChild = false,
                            };
                            if (field.relationshipName.EndsWith("__r"))
                            {
                                fld.Label = field.label + "." + relatedFields[innerField].label + "." + innerSubfield.Label;
                            }

                            if (!objectInfo.AllObjectFields.ContainsKey(fld.Name))
                            {
                                objectInfo.AllObjectFields.Add(fld.Name, fld);
                                if (!objectInfo.Label2name.ContainsKey(fld.Label))
                                {
                                    objectInfo.Label2name.Add(fld.Label, fld.Name);
                                }
                            }
                        }
                    }
                }


                if (objDescribe.childRelationships != null)
                {
                    foreach (var innerField in objDescribe.childRelationships)
                    {
                        if (!objectInfo.RelatedObjects.ContainsKey(innerField.childSObject))
                        {
                            // Only custom lookups go into RelatedObjects; once a child object is
                            // recorded, its later relationships are ignored.
                            if (innerField.field.EndsWith("__c") && innerField.relationshipName.EndsWith("__r"))
                            {
                                objectInfo.RelatedObjects.Add(innerField.childSObject, innerField);

                                // Example: describing "Quote" matches a child lookup field named
                                // "ENZ__Quote__c".
                                if (innerField.field == "ENZ__" + sfObjectType + "__c")
                                {
                                    objectInfo.LandevoFieldName = innerField.childSObject;
                                }
                            }
                            // This runs for every child not already in RelatedObjects, standard
                            // children included, since those are never added there.
                            if (innerField.childSObject == sfObjectType + "LineItem")
                            {
                                objectInfo.LineItemObject = sfObjectType + "LineItem";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the session before each call. Any failure is logged and rethrown, so callers
        /// see the original service exception.
        /// </summary>
        public DescribeSObjectResult GetObjectDescribe(string sfObject)
        {
            try
            {
                _core.ServiceManager.CheckSessionIsValid();
                // The cache is keyed by result.name; a freshly described result is returned
                // directly, so a caller's spelling that differs from the canonical name still works.
                if (!GlobalObjectsDescribe.ContainsKey(sfObject))
                {
                    var result = _core.ServiceManager.SFService.describeSObject(sfObject);
                    GlobalObjectsDescribe[result.name] = result;
                    return result;
                }
                return GlobalObjectsDescribe[sfObject];
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                throw;
            }
        }

        /// <summary>
        /// Describes through the service directly, bypassing GlobalObjectsDescribe. A cached list
        /// that is empty counts as a miss, so an object with no fields is described again on every
        /// call. Labels are stored without any prefix.
        /// </summary>
        public SortedDictionary<string, SfFieldInfo> GetObjectDirectFields(string sfObjectName)
        {
            try
            {
                if (_allObjectsDirectFields.TryGetValue(sfObjectName, out var value) && value is { Count: > 0 })
                {
                    return value;
                }
                // Reset before the describe, so a failing call leaves an empty entry, which the
                // next call treats as a miss.
                _allObjectsDirectFields[sfObjectName] = new SortedDictionary<string, SfFieldInfo>();
                var res = _core.ServiceManager.SFService.describeSObject(sfObjectName);
                foreach (var field in res.fields)
                {
                    if (!_allObjectsDirectFields[sfObjectName].ContainsKey(field.name))
                    {
                        var fld = new SfFieldInfo
                        {
                            Label = field.label,
                            Name = field.name,
                            Type = field.type.ToString()
                        };
                        _allObjectsDirectFields[sfObjectName].Add(field.name, fld);
                    }
                }
                return _allObjectsDirectFields[sfObjectName];
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                throw;
            }
        }

        /// <summary>
        /// Scans the global object list for the first object whose label matches and returns its
        /// API name, e.g. label "Invoice" may give "Invoice__c". Input matching no label is
        /// returned unchanged, so API names pass through. Null or empty input gives "".
        /// </summary>
        public string GetObjectName(string baseObjectLabel)
        {
			_core.ServiceManager.CheckSessionIsValid();
            if (string.IsNullOrEmpty(baseObjectLabel))
            {
                return "";
            }
            foreach (var dgsor in DescribeGlobalResult.sobjects)
            {
                if (baseObjectLabel == dgsor.label)
                {
                    return dgsor.name;
                }
            }
            return baseObjectLabel;
        }

        /// <summary>
        /// Sends names in batches of 100 per describeSObjects call, e.g. 250 names give three calls
        /// covering 100, 100 and 50. Results already cached are not replaced, and failures are
        /// logged and rethrown.
        /// </summary>
        private void DescribeObjects(string[] sfObjects)
        {
            try
            {
				_core.ServiceManager.CheckSessionIsValid();
                var from = 0;
                while (from < sfObjects.Length)
                {
                    var arr = new string[100];
                    for (var arrIndex = 0; arrIndex < 100 && from < sfObjects.Length; arrIndex++, from++)
                    {
                        arr[arrIndex] = sfObjects[from];
                    }
                    var results = _core.ServiceManager.SFService.describeSObjects(arr);
                    foreach (var result in results)
                    {
                        if (!GlobalObjectsDescribe.ContainsKey(result.name))
                            GlobalObjectsDescribe.Add(result.name, result);
                    }
                }
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                throw;
            }
        }

        /// <summary>
        /// True when the base object's describe lists a child relationship whose child object name
        /// exactly equals relatedObjectName. Any failure is logged and reported as false.
        /// </summary>
        public bool IsObjectRelatedTo(string baseObjectName, string relatedObjectName)
        {
            var isEntityRelatesToObject = false;
            try
            {
                _core.ServiceManager.CheckSessionIsValid();
                var describe = GetObjectDescribe(baseObjectName);
                if (describe != null)
                {
                    foreach (var child in describe.childRelationships)
                    {
                        if (child.childSObject == relatedObjectName)
                        {
                            isEntityRelatesToObject = true;
                            break;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return false;
            }
            return isEntityRelatesToObject;
        }

        /// <summary>
        /// Converts a label to the API name and builds the catalog through GetObjectFields when it
        /// is missing.
        /// </summary>
        public SortedDictionary<string, ChildRelationship> GetRelatedObjects(string sfObjectType)
        {
            sfObjectType = GetObjectName(sfObjectType);
            if (_allObjectsInfo.ContainsKey(sfObjectType))
            {
                return _allObjectsInfo[sfObjectType].RelatedObjects;
            }
            GetObjectFields(sfObjectType); // just to initialize the object
            return _allObjectsInfo[sfObjectType].RelatedObjects;
        }

        /// <summary>
        /// Compares against field labels, not API names. When no catalog is stored under
        /// sfObjectType, one is built through GetObjectFields first.
        /// </summary>
        public bool CheckFieldNameExist(string sfObjectType, string sfFieldLabel)
        {
            if (_allObjectsInfo.ContainsKey(sfObjectType))
            {
                if (_allObjectsInfo[sfObjectType].Label2name.ContainsKey(sfFieldLabel))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                GetObjectFields(sfObjectType);//just to init
                if (_allObjectsInfo[sfObjectType].Label2name.ContainsKey(sfFieldLabel))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Never describes anything: an uncached object gives "", while a cached object with an
        /// unknown field key makes the indexer throw KeyNotFoundException.
        /// </summary>
        public string GetFieldType(string sfObjectType, string sfFieldName)
        {
            if (_allObjectsInfo.ContainsKey(sfObjectType))
            {
                return _allObjectsInfo[sfObjectType].AllObjectFields[sfFieldName].Type;
            }
            return "";
        }

        /// <summary>
        /// Translates a label into its field key; a label that is not found is returned unchanged,
        /// so an API name passed in comes back as is.
        /// </summary>
        public string GetFieldNameByLabel(string sfObjectType, string sfFieldLabel)
        {
            if (_allObjectsInfo.ContainsKey(sfObjectType))
            {
                if (_allObjectsInfo[sfObjectType].Label2name.ContainsKey(sfFieldLabel))
                {
                    return _allObjectsInfo[sfObjectType].Label2name[sfFieldLabel];
                }
                else
                    return sfFieldLabel;
            }
            else
            {
                GetObjectFields(sfObjectType);//just to init
                if (_allObjectsInfo[sfObjectType].Label2name.ContainsKey(sfFieldLabel))
                {
                    return _allObjectsInfo[sfObjectType].Label2name[sfFieldLabel];
                }
                else
                    return sfFieldLabel;
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison with API names; false when there is no service to
        /// describe with.
        /// </summary>
        public bool CheckObjectTypeExist(string objectName)
        {
            if (DescribeGlobalResult == null)
            {
                return false;
            }
            foreach (var dgsor in DescribeGlobalResult.sobjects)
            {
                if (dgsor.name == objectName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the lookup field on sfObjectType that points at baseObjectName, building and
        /// caching the catalog on a miss; "" when no such lookup was recorded.
        /// </summary>
        public string GetReferenceObjectApiName(string sfObjectType, string baseObjectName)
        {
            sfObjectType = GetObjectName(sfObjectType);
            if (_allObjectsInfo.ContainsKey(sfObjectType))
            {
                if (_allObjectsInfo[sfObjectType].RefrencesObjToColumnApiName.ContainsKey(baseObjectName))
                {
                    return _allObjectsInfo[sfObjectType].RefrencesObjToColumnApiName[baseObjectName];
                }
            }
            else
            {
                var objectInfo = new SalesforceObjectInfo();
                var refrencesObjToColumnApiName = new Dictionary<string, string>();
                InnerGetObjectFields(sfObjectType, ref objectInfo, ref refrencesObjToColumnApiName);
                objectInfo.RefrencesObjToColumnApiName = refrencesObjToColumnApiName;
                _allObjectsInfo[sfObjectType] = objectInfo;
                if (_allObjectsInfo[sfObjectType].RefrencesObjToColumnApiName.ContainsKey(baseObjectName))
                {
                    return _allObjectsInfo[sfObjectType].RefrencesObjToColumnApiName[baseObjectName];
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the child object recorded in LandevoFieldName, building the catalog first if
        /// needed; "" when there is none.
        /// </summary>
        public string GetLandevoRelatedObject(string sfObjectType)
        {
            if (!_allObjectsInfo.ContainsKey(sfObjectType))
            {
                GetObjectFields(sfObjectType);
            }
            if (_allObjectsInfo.ContainsKey(sfObjectType))
            {
                return _allObjectsInfo[sfObjectType].LandevoFieldName;
            }
            return "";
        }

        /// <summary>
        /// GetObjectFields builds the catalog when it is missing, and an object with no fields is
        /// reported as having no line item.
        /// </summary>
        public bool HasLineItem(string objectType, out string lineItemType)
        {
            lineItemType = "";
            // The label is converted to the API name the cache uses before it is read.
            objectType = GetObjectName(objectType);
            if (GetObjectFields(objectType).Count > 0 && !string.IsNullOrEmpty(_allObjectsInfo[objectType].LineItemObject))
            {
                lineItemType = _allObjectsInfo[objectType].LineItemObject;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks only the object's own columns, comparing type names without regard to case, e.g.
        /// "DATE" matches "date"; any failure gives false.
        /// </summary>
        public bool IsObjectContainFieldType(string sfObjectType, string type)
        {
            try
            {
                var fields = GetObjectDirectFields(sfObjectType);
                foreach (var field in fields.Values)
                {
                    if (field.Type.ToLower() == type.ToLower())
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first object whose key prefix starts the id. Null, empty or ids shorter than
        /// five characters give "", and no match makes First throw, which is caught and also gives
        /// "".
        /// </summary>
        public string GetObjectTypeOfInstanceId(string parentObjectId)
        {
            if (string.IsNullOrEmpty(parentObjectId) || parentObjectId.Length < 5)
            {
                return "";
            }
            try
            {
                return DescribeGlobalResult.sobjects.First(objectResult => objectResult.keyPrefix != null && parentObjectId.StartsWith(objectResult.keyPrefix)).name;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reverse of GetObjectName, but an unknown API name gives "" instead of the input.
        /// </summary>
        public string GetObjectLabel(string baseObject)
        {
            if (string.IsNullOrEmpty(baseObject))
            {
                return "";
            }
            foreach (var dgsor in DescribeGlobalResult.sobjects)
            {
                if (baseObject == dgsor.name)
                {
                    return dgsor.label;
                }
            }
            return "";
        }

        /// <summary>
        /// Both key and value are the label; duplicate labels appear once.
        /// </summary>
        public Dictionary<string, string> GetAllObjectsLabel()
        {
            var res = new Dictionary<string, string>();
            foreach (var dgsor in DescribeGlobalResult.sobjects)
            {
                if (!res.ContainsKey(dgsor.label))
                {
                    res.Add(dgsor.label, dgsor.label);
                }
            }
            return res;
        }

        /// <summary>
        /// Describes the base object afresh on each call, without the cache. "__c" is stripped from
        /// the custom object name, which is then compared with field labels, e.g. "Invoice__c"
        /// matches a field labelled "Invoice". Null when nothing matches.
        /// </summary>
        public Field GetCustomFieldDescriptionOfBaseObject(string baseObjectName, string customObjectName)
        {
            var resultBaseObject = _core.ServiceManager.SFService.describeSObject(baseObjectName);
            foreach (var field in resultBaseObject.fields)
            {
                var fieldName = customObjectName;
                if (fieldName.EndsWith("__c"))
                {
                    fieldName = fieldName.Replace("__c", "");
                }
                if (field.label == fieldName)
                {
                    return field;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks a dotted chain pair by pair: "A.B.C" queries "A.B" with the given id, then "B.C"
        /// with the id found. Each found id and type is appended to a fresh list. The walk stops at
        /// the first empty id and leaves the entries found so far.
        /// </summary>
        public void GetChainObjectsInfo(string chainObjects, string objectInstanceId, ref List<ObjectInstnaceInfo> listInfo)
        {
            listInfo = new List<ObjectInstnaceInfo>();
            var chainObjectArr = chainObjects.Split('.');
            for (var i = 0; i < chainObjectArr.Length - 1; i++)
            {
                var innerObject = chainObjectArr[i] + "." + chainObjectArr[i + 1];
                var rc = Consts.ReturnCode.Success;
                string objectType = "";
                var innerObjectId = "";
                GetInnerObjectInfo(innerObject, "", objectInstanceId, ref objectType, ref innerObjectId, ref rc);
                if (string.IsNullOrEmpty(innerObjectId))
                {
                    Logger.WriteDebug("innerObjectInstanceId is empty");
                    return;
                }
                objectInstanceId = innerObjectId;
                listInfo.Add(new ObjectInstnaceInfo()
                {
                    Id = innerObjectId,
                    TypeName = objectType
                });
            }
        }

        /// <summary>
        /// Reads the id of the record one hop away from a dotted path. A path without a dot passes
        /// the given id straight through. The type name starts as the whole path and is replaced by
        /// the key-prefix lookup on a successful query.
        /// </summary>
        public bool GetInnerObjectInfo(string targetObject, string targetObjectInstanceName, string targetObjectInstanceId, ref string innerObjectTypeName, ref string innerObjectInstanceId, ref Consts.ReturnCode rc)
        {
            innerObjectTypeName = targetObject;
            rc = Consts.ReturnCode.Success;
            var targetObjectArr = targetObject.Split('.');
            if (targetObjectArr.Length > 1)
            {
                var tempString = targetObjectArr[0];
                var sql = targetObject;
                // Example: "Account.Parent__c" becomes "Parent__r", giving "select Parent__r.Id
                // from Account where Id = ..."; a standard hop such as "Opportunity.Account" gives
                // "select AccountId from Opportunity ...".
                sql = sql.Replace("__c", "__r");
                sql = sql.Replace(tempString + ".", "");
                var escapedInstanceId = EscapeSoqlLiteral(targetObjectInstanceId);
                if (sql.EndsWith("__r"))
                {
                    sql = "select " + sql + ".Id from " + tempString + " where Id = '" + escapedInstanceId + "'";
                }
                else
                {
                    sql = "select " + sql + "Id from " + tempString + " where Id = '" + escapedInstanceId + "'";
                }
                Logger.WriteDebug("SFDC SQL:" + sql);
                var qr = _core.ServiceManager.SFService.query(sql);
                // Exactly one record is required; no record, several records or a null result set
                // rc to ErrorUnknown and return false.
                if (qr is { records: { Length: 1 } })
                {
                    // Takes the first element of the record and removes its element name from its
                    // text to get the id.
                    innerObjectInstanceId = qr.records[0].Any[0].InnerText.Replace(qr.records[0].Any[0].LocalName, "");
                    innerObjectTypeName = GetObjectTypeOfInstanceId(innerObjectInstanceId);
                    if (string.IsNullOrEmpty(innerObjectInstanceId))
                    {
                        Logger.WriteInfo("Didn't find info for sql: " + sql);
                        // An empty id still counts as success; callers detect it by checking
                        // innerObjectInstanceId.
                        return true;
                    }
                }
                else
                {
                    rc = Consts.ReturnCode.ErrorUnknown;
                    return false;
                }
                return true;
            }
            innerObjectInstanceId = targetObjectInstanceId;
            return true;
        }

        private static string EscapeSoqlLiteral(string value)
        {
            // Backslashes are doubled before quotes are escaped, so the backslash added for a
            // quote is not doubled again, e.g. O'Brien becomes O\'Brien; null stays null.
            return value?.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Asks the proxy to describe the type; on failure, HandleSalesforceError fills message and
        /// rc, and false is returned.
        /// </summary>
        public bool IsObjectTypeExist(string objectTypeName, ref Consts.ReturnCode rc, ref string message)
        {
            message = "";
            rc = Consts.ReturnCode.Success;
            try
            {
                _core.SalesforceProxy.DescribeObject(_core.ServiceManager.SFService, objectTypeName);
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                _core.HandleSalesforceError(e, ref message, ref rc, objectTypeName);
                return false;
            }
        }
    }
}
