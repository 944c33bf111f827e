/*
 * Exposes the CRM link attributes of the context's project for one base object. These are the
 * group attribute name read from the system XML at Context.SystemXmlPath, the base object's
 * mapping objects, and project attribute values looked up under that group. Values are loaded
 * lazily on first read and cached, and the setters replace the cache.
 */
using RenveRix.common;
using RenveRix.common.xml;
using static RenveRix.common.xml.RepositoryToDX;
using System.Collections.Generic;

namespace ZenneLia.desktop.crm.classes
{
    class CRMProjectLinkAttributes : interfaces.ICRMProjectLinkAttributes
    {
        private Context _context;
        private CRMXml.BaseObject _baseObject;
        private List<ObjectMapping> _projectAttributes;
        private string _linkObjectName;

        private string _groupAttributeName = "";

        public string GroupAttributeName
        {
            get
            {
                // An empty value, whether never loaded or empty in the XML, triggers a fresh read
                // of the XML file on every access.
                if (string.IsNullOrEmpty(_groupAttributeName))
                {
                    CRMXml crmXml = new CRMXml(_context.SystemXmlPath);
                    _groupAttributeName = crmXml.GroupAttributeName;
                }
                return _groupAttributeName;
            }
            set
            {
                _groupAttributeName = value;
            }
        }

        public CRMProjectLinkAttributes(Context context, CRMXml.BaseObject baseObject)
        {
            _context = context;
            _baseObject = baseObject;
        }

        public List<ObjectMapping> ProjectAttributes
        {
            get
            {
                // Built once from the values of the mapping dictionary; later reads return the
                // same list.
                if (_projectAttributes == null)
                {
                    _projectAttributes = new List<ObjectMapping>();
                    foreach (ObjectMapping objMapping in _baseObject.RepositoryToDX.MappingObjects.Values)
                        _projectAttributes.Add(objMapping);
                }
                return _projectAttributes;
            }
            set
            {
                _projectAttributes = value;
            }
        }

        public string GetAttributeValue(string attrName)
        {
            // The lookup always goes under the group attribute, so this call may first load
            // GroupAttributeName from the XML.
            return _context.Project.GetAttributeValue(GroupAttributeName, attrName);
        }

        public string CRMLinkedObjectName
        {
            get
            {
                // The attribute to read is named by the base object's ObjectNameProjectAttribute;
                // an empty result is looked up again on the next read.
                if (string.IsNullOrEmpty(_linkObjectName))
                {
                    _linkObjectName = _context.Project.GetAttributeValue(GroupAttributeName,
                        _baseObject.RepositoryToDX.ObjectNameProjectAttribute);
                }
                return _linkObjectName;
            }
            set
            {
                _linkObjectName = value;
            }
        }
    }
}
