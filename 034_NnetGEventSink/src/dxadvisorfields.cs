/*
 * A list of advisor fields that can also be searched by field name.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace NnetGEventSink
{
    [DefaultMember("Item")]
    public class DxAdvisorFields : List<IDxAdvisorField>, IDxAdvisorFields
    {
        public DxAdvisorFields()
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Contains(string Name)
        {
            // Names are compared with string ==, which is ordinal and case-sensitive; an empty
            // list gives false.
            return Exists(field => field.Name == Name);
        }
    }
}
