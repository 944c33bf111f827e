/*
 * Holds a mapping read from an XML element: a RequestStringInfo built from the first RequestString
 * element, and a set of ObjectMapping entries keyed and sorted by SourceId, each naming a target
 * object and attribute. Init fills both from XML and replaces any earlier contents. ObjectId,
 * GetObjectName and ObjectNameProjectAttribute then look up particular entries in that sorted
 * mapping.
 */
using System;
using System.Collections.Generic;
using System.Xml;
namespace RenveRix.common.xml
{
    public class RepositoryToDX
    {
        private ObjectMapping _dependencyObjectId;
        public ObjectMapping ObjectId
        {
            get
            {

                // A value set through the setter wins; otherwise the entry with SourceId 0 is
                // used. The dictionary is keyed by SourceId, so at most one such entry exists. It
                // is the one whose SourceID attribute was 0, missing or not a number, since
                // TryParse leaves 0 in those cases.
                if (_dependencyObjectId != null) return _dependencyObjectId;
                foreach (ObjectMapping om in _mapping.Values)
                {
                    if (om.SourceId == 0)
                    {
                        return om;
                    }
                }
                return null;
            }
            set { _dependencyObjectId = value; }
        }

        public ObjectMapping GetObjectName(string baseObject)
        {
            foreach (ObjectMapping om in _mapping.Values)
            {
                // Matches case-insensitively against the base object plus " name", so "Valve"
                // finds an entry whose TargetAttributeName is "VALVE NAME". With no match it
                // returns null.
                if (om.TargetAttributeName.ToLower() == baseObject.ToLower()+" name") return om;
            }
            return null;
        }
        private RequestStringInfo _requestString = null;
        private SortedDictionary<int, ObjectMapping> _mapping = null;
        private string _objectNameProjectAttribute = "";
        public RepositoryToDX()
        {
            _requestString = new RequestStringInfo();
            _mapping = new SortedDictionary<int, ObjectMapping>();

        }

        /// <summary>
        /// Init repository to dx from xml.
        /// </summary>
        /// <param name="xReopsitoryToDX">The x reopsitory to dx.</param>
        public void Init(XmlElement xReopsitoryToDX, string baseObjectName)
        {
            // Fresh collections are made on every call, so a second Init replaces the earlier
            // mapping instead of adding to it. A null element leaves both empty.
            _requestString = new RequestStringInfo();
            _mapping = new SortedDictionary<int, ObjectMapping>();


            if (xReopsitoryToDX == null) return;


            // GetElementsByTagName never returns null and searches all descendants, so this always
            // runs. With no RequestString element it passes null, and the request string keeps its
            // defaults.
            if (xReopsitoryToDX.GetElementsByTagName("RequestString") != null)
                _requestString.Init(xReopsitoryToDX.GetElementsByTagName("RequestString")[0] as XmlElement);
            if (xReopsitoryToDX.GetElementsByTagName("ObjectMapping") != null)
            {
                XmlNodeList nodes = xReopsitoryToDX.GetElementsByTagName("ObjectMapping");
                foreach (XmlElement item in nodes)
                {
                    ObjectMapping om = new ObjectMapping(baseObjectName);
                    om.Init(item);

                    // Add throws on a duplicate SourceId. Two ObjectMapping elements with the same
                    // SourceID, or two that both lack one and fall back to 0, make Init fail.
                    _mapping.Add(om.SourceId, om);

                }
            }
        }
        public string ObjectNameProjectAttribute
        {
            get
            {
                // The result is cached once non-empty, and a value given through the setter is
                // kept, including across later Init calls. Otherwise it is the TargetAttributeName
                // of the second entry in ascending SourceId order: with SourceIds 0, 5 and 9 it
                // comes from the entry with 5. Fewer than two entries give "".
                if (string.IsNullOrEmpty(_objectNameProjectAttribute))
                {
                    //Assuming the second object is the "LOGICAL_COMPONENT/COMPANY_DATA_COMPONENT_COMP_REPOSITORY"
                    if (_mapping != null && _mapping.Count > 1)
                    {
                        // This takes the second entry by position in SourceId order.
                        _objectNameProjectAttribute = new List<ObjectMapping>(_mapping.Values)[1].TargetAttributeName;
                    }
                    else _objectNameProjectAttribute = "";
                }
                return _objectNameProjectAttribute;
            }
            set { _objectNameProjectAttribute = value; }
        }
        public RequestStringInfo RequestString { get { return _requestString; } set { _requestString = value; } }
        public SortedDictionary<int, ObjectMapping> MappingObjects { get { return _mapping; } set { _mapping = value; } }

        public class ObjectMapping
        {
            /// <summary>
            /// Leaves SourceId at 0, both flags false and BaseObjectName empty, as set by the field
            /// initializers.
            /// </summary>
            public ObjectMapping(string attributeName, string attributeFriendlyName)
            {
                _targetAttr = attributeName;
                _targetAttrFriendlyName = attributeFriendlyName;
            }
            public ObjectMapping(string baseObjectName)
            {
                _sourceId = 0;
                _targetAttrGroup = _targetAttr = _targetObject = "";
                _isObjectId = false;
                _isObjectName = false;
                _baseObjectName = baseObjectName;
            }

            /// <summary>
            /// Init Object Mapping.
            /// </summary>
            /// <param name="xObjectMapping">The x object mapping.</param>
            public void Init(XmlElement xObjectMapping)
            {
                if (xObjectMapping == null) return;

                // A missing or non-numeric SourceID gives 0, the key that ObjectId looks for.
                int.TryParse(xObjectMapping.GetAttribute("SourceID"), out _sourceId);
                TargetObject = xObjectMapping.GetAttribute("TargetObj");
                TargetAttributeName = xObjectMapping.GetAttribute("TargetAttribute");
                TargetAttributeFriendlyName = xObjectMapping.GetAttribute("TargetAttributeFriendlyName");
                TargetAttrGroup = xObjectMapping.GetAttribute("TargetAttrGroup");
                IsObjectId = false;
                IsObjectName = false;
                bool tempBool = false;
                // GetAttribute returns an empty string, not null, for a missing attribute, so
                // these checks always pass. An empty or unparsable value fails TryParse and leaves
                // the flag false, while "true" in any letter case sets it.
                if (xObjectMapping.GetAttribute("IsObjectId") != null)
                {
                    if (!Boolean.TryParse(xObjectMapping.GetAttribute("IsObjectId"), out tempBool))
                        IsObjectId = false;
                    else
                        IsObjectId = tempBool;
                }
                if (xObjectMapping.GetAttribute("IsObjectName") != null)
                {
                    if (!Boolean.TryParse(xObjectMapping.GetAttribute("IsObjectName"), out tempBool))
                        IsObjectName = false;
                    else
                        IsObjectName = tempBool;
                }
            }
            private int _sourceId = 0;
            /// <summary>
            /// Gets the Base object name
            /// </summary>
            /// <value>The Base object name</value>
            public string BaseObjectName
            {
                get { return _baseObjectName; }
            }

            public int SourceId { get { return _sourceId; } set { _sourceId = value; } }
            private string _targetObject = "";
            public string TargetObject { get { return _targetObject; } set { _targetObject = value; } }
            private string _targetAttr = "";
            public string TargetAttributeName { get { return _targetAttr; } set { _targetAttr = value; } }

            private string _targetAttrFriendlyName = "";
            public string TargetAttributeFriendlyName { get { return _targetAttrFriendlyName; } set { _targetAttrFriendlyName = value; } }

            private string _targetAttrGroup = "";
            public string TargetAttrGroup { get { return _targetAttrGroup; } set { _targetAttrGroup = value; } }

            private bool _isObjectId = false;
            public bool IsObjectId { get { return _isObjectId; } set { _isObjectId = value; } }
            private bool _isObjectName = false;
            private string _baseObjectName = "";
            public bool IsObjectName { get { return _isObjectName; } set { _isObjectName = value; } }
        }
        public class RequestStringInfo
        {
            public RequestStringInfo()
            {
                _sourceSQL = "";
                _count = 0;
                _validateQuestion = "";
                _type = "";
                _buttons = "";
            }

            /// <summary>
            /// Init RequestString from xml.
            /// </summary>
            /// <param name="xRequestString">The x requeststring.</param>
            public void Init(XmlElement xRequestString)
            {

                if (xRequestString == null) return;

                SourceSQL = xRequestString.GetAttribute("sourceSQL");

                // A missing or non-numeric count leaves 0; the string attributes become "" when
                // absent.
                int.TryParse(xRequestString.GetAttribute("count"), out _count);
                ValidationQuestion = xRequestString.GetAttribute("validationQuestion");
                Type = xRequestString.GetAttribute("type");
                Buttons = xRequestString.GetAttribute("buttons");

            }
            private string _sourceSQL = "";
            public string SourceSQL { get { return _sourceSQL; } set { _sourceSQL = value; } }

            private int _count = 0;
            public int Count { get { return _count; } set { _count = value; } }
            private string _validateQuestion = "";
            public string ValidationQuestion { get { return _validateQuestion; } set { _validateQuestion = value; } }

            private string _type = "";
            public string Type { get { return _type; } set { _type = value; } }
            private string _buttons = "";
            public string Buttons { get { return _buttons; } set { _buttons = value; } }

        }
    }
}
