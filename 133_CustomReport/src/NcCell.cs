/*
 * Plain mutable holder for a cell position given by X and Y plus a flag saying whether the cell is
 * a master; the constructor sets all three, and the properties read and write the fields directly
 * with no checks.
 */
namespace CustomReport
{
    public class NcCell
    {
        private int m_x;
        private int m_y;
        private bool m_bIsMaster;

        public int X
        {
            get
            {
                return m_x;
            }
            set
            {
                m_x = value;
            }
        }

        public int Y
        {
            get
            {
                return m_y;
            }
            set
            {
                m_y = value;
            }
        }

        public bool IsMaster
        {
            get
            {
                return m_bIsMaster;
            }
            set
            {
                m_bIsMaster = value;
            }
        }

        public NcCell(int X, int Y, bool isMaster)
        {
            m_x = X;
            m_y = Y;
            m_bIsMaster = isMaster;
        }
    }
}
