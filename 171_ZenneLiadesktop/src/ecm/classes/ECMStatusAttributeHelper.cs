/*
 * Reads and writes one status attribute of the project in the given Context, addressed by the
 * group and attribute names passed to the constructor.
 */
using ZenneLia.desktop.ecm.interfaces;
using RenveRix.common;
using System.Diagnostics.CodeAnalysis;

namespace ZenneLia.desktop.ecm.classes
{
    [ExcludeFromCodeCoverage]
    internal class ECMStatusAttributeHelper : IECMStatusAttributeHelper
    {
        private Context _context;
        private readonly string _groupName;
        private readonly string _stautsAttributeName;

        public ECMStatusAttributeHelper(Context context,string groupName,string stautsAttributeName)
        {
            _context = context;
            _groupName = groupName;
            _stautsAttributeName = stautsAttributeName;
        }
        public string StatusAttributeValue {
            get
            {
                return _context.Project.GetAttributeValue(_groupName, _stautsAttributeName);
            }
            // A null value is stored as an empty string, so this setter never passes null to the
            // project.
            set
            {
                var val = "";
                if (value != null)
                    val = value;

                _context.Project.SetAttributeValue(_groupName, _stautsAttributeName, val);
            }
        }
    }
}
