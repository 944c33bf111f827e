using System.Collections.Generic;
using System.Reflection;

namespace NnetGEventSink
{
    /// <summary>
    /// Plain list of fields with no behaviour of its own.
    /// </summary>
    [DefaultMember("Item")]
    public class DxAdvisorFields : List<IDxAdvisorField>, IDxAdvisorFields
    {
        public DxAdvisorFields()
        {
        }
    }
}
