/*
 * Holds three names for one field (a display name, an internal name and a DXName) as plain
 * read-write strings. The ProgId attribute gives the class a COM programmatic identifier, and all
 * three fields stay null until set.
 */
using System.Runtime.InteropServices;

namespace CustomReport
{
    [ProgId("NcField_NET.NcField")]
    public class NcField
    {
        private string m_DXName;
        private string m_InternalName;
        private string m_DisplayName;

        public NcField()
        {
        }

        public string DisplayName
        {
            get
            {
                return m_DisplayName;
            }
            set
            {
                m_DisplayName = value;
            }
        }

        public string InternalName
        {
            get
            {
                return m_InternalName;
            }
            set
            {
                m_InternalName = value;
            }
        }

        public string DXName
        {
            get
            {
                return m_DXName;
            }
            set
            {
                m_DXName = value;
            }
        }
    }
}
