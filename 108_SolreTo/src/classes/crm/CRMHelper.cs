using System.Diagnostics.CodeAnalysis;
using RenveRix.common.xml;

namespace SolreTo.classes.crm
{
    /// <summary>
    /// Reads CRM settings from the system XML and the project's base-object-type attribute to tell
    /// which base object, if any, the project is linked to. The CRM name and group attribute name
    /// are cached after the first non-empty read; the other XML-based members parse the file on
    /// each call. GetBaseObjectTypeAttributeName is the single place that builds the attribute name
    /// used by the detach, utils and update code.
    /// </summary>
    public class CRMHelper: interfaces.crm.ICRMHelper
    {
        private RenveRix.common.Context _context;
        private string _groupAttributeName;
        private string _crmName;

        [ExcludeFromCodeCoverage]
        public CRMHelper(RenveRix.common.Context ctx)
        {
            _context = ctx;
        }

        [ExcludeFromCodeCoverage]
        public string BaseObjectTypeAttributeName => GetBaseObjectTypeAttributeName(CRMName);

        [ExcludeFromCodeCoverage]
        public string GroupAttributeName
        {
            get
            {
                // An empty string counts as unset, so an empty XML value is read again on every
                // access; CRMName works the same way.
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

        [ExcludeFromCodeCoverage]
        public virtual CRMXml.BaseObject GetBaseObject(string objectTypeName)
        {
            CRMXml crm = new CRMXml(_context.SystemXmlPath);
            return crm.GetBaseObject(objectTypeName);
        }

        [ExcludeFromCodeCoverage]
        public Validate Validate
        {
            get
            {
                CRMXml crmXml = new CRMXml(_context.SystemXmlPath);
                return crmXml.Validate;
            }
        }

        [ExcludeFromCodeCoverage]
        public string CRMName
        {
            get
            {
                if (string.IsNullOrEmpty(_crmName))
                {
                    CRMXml crmXml = new CRMXml(_context.SystemXmlPath);
                    _crmName = crmXml.CRMName;
                }
                return _crmName;
            }
            set
            {
                _crmName = value;
            }
        }

        /// <summary>
        /// For example crmName "Dyn" gives ".DynBaseObjectType", while a name starting with the
        /// prefix tested below gives "BaseObjectType"; this match is case-sensitive, and a null
        /// name throws.
        /// </summary>
        public static string GetBaseObjectTypeAttributeName(string crmName)
        {
            string baseObjectTypeAttributeName = "." + crmName + "BaseObjectType";
            if (crmName.StartsWith("salesforce"))
            {
                baseObjectTypeAttributeName = "BaseObjectType";
            }

            return baseObjectTypeAttributeName;
        }

        /// <summary>
        /// Linked means the base-object-type attribute in the connector's default group holds a
        /// non-empty value.
        /// </summary>
        public bool IsLinked(RenveRix.common.interfaces.ICRM crm)
        {
            string baseObjectTypeAttributeName = GetBaseObjectTypeAttributeName(CRMName);
            string baseObjectTypeValue = _context.Project.GetAttributeValue(crm.DefaultGroupAttributeName, baseObjectTypeAttributeName);
            if (!string.IsNullOrEmpty(baseObjectTypeValue))
            {
                return true;
            }
            return false;
        }

        public string GetValidationQuestion(CRMXml.BaseObject baseObject)
        {
            string message = baseObject.RepositoryToDX.RequestString.ValidationQuestion;
            return  message;
        }

        /// <summary>
        /// Reads the type name from the group named in the XML, not the connector's default group,
        /// and resolves it on each read; the result depends on what CRMXml.GetBaseObject returns
        /// for an unknown or empty name.
        /// </summary>
        public CRMXml.BaseObject BaseObject
        {
            get
            {
                string baseObjectTypeAttributeName = GetBaseObjectTypeAttributeName(CRMName);
                string objectTypeName = _context.Project.GetAttributeValue(GroupAttributeName, baseObjectTypeAttributeName);
                CRMXml.BaseObject baseObject = GetBaseObject(objectTypeName);
                return baseObject;
            }
        }
    }
}
