/*
 * Holds a named group of fields in a Hashtable that the constructor creates empty, so Fields is
 * non-null on a new instance. The setter can replace it or set it to null, and its keys and values
 * are whatever callers store.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace CustomReport
{
    [ProgId("NcFieldsGroup_NET.NcFieldsGroup")]
    public class NcFieldsGroup
    {
        private Hashtable m_Fields;
        private string m_GroupName;

        public string GroupName
        {
            get
            {
                return m_GroupName;
            }
            set
            {
                m_GroupName = value;
            }
        }

        public Hashtable Fields
        {
            get
            {
                return m_Fields;
            }
            set
            {
                m_Fields = value;
            }
        }

        private void Class_Initialize_Renamed()
        {
            m_Fields = new Hashtable();
        }

        public NcFieldsGroup()
        {
            Class_Initialize_Renamed();
        }

        private void Class_Terminate_Renamed()
        {
            m_Fields = null;
        }
    }
}
