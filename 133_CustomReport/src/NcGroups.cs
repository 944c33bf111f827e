/*
 * Holds one Groups object, created in the constructor so the property starts non-null. It is
 * exposed through a read-write property that can replace it, and the ProgId attribute names the
 * class for COM.
 */
using System.Runtime.InteropServices;

namespace CustomReport
{
    [ProgId("NcGroups_NET.NcGroups")]
    public class NcGroups
    {
        private Groups m_Groups;

        public Groups Groups
        {
            get
            {
                return m_Groups;
            }
            set
            {
                m_Groups = value;
            }
        }

        private void Class_Initialize_Renamed()
        {
            m_Groups = new Groups();
        }

        public NcGroups()
        {
            Class_Initialize_Renamed();
        }

        private void Class_Terminate_Renamed()
        {
            m_Groups = null;
        }
    }
}
