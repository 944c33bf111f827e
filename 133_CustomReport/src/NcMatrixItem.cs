/*
 * Describes one matrix item through plain read-write properties: row and column as text, a column
 * width, a merged-cell flag, and an NcCell held as ItemRange.
 */
namespace CustomReport
{
    class NcMatrixItem
    {
        private string mvarColumn;
        private string mvarRow;
        private NcCell mvarobjNewMember;
        private short mvarColumnWidth;
        private bool mvarMergedCell;

        public bool MergedCell
        {
            get
            {
                return mvarMergedCell;
            }
            set
            {
                mvarMergedCell = value;
            }
        }

        public short ColumnWidth
        {
            get
            {
                return mvarColumnWidth;
            }
            set
            {
                mvarColumnWidth = value;
            }
        }

        /// <summary>
        /// ItemRange is null until set. It keeps the NcCell object handed in, so changes made
        /// through either reference are seen by both.
        /// </summary>
        public NcCell ItemRange
        {
            get
            {
                return mvarobjNewMember;
            }
            set
            {
                mvarobjNewMember = value;
            }
        }

        public string Row
        {
            get
            {
                return mvarRow;
            }
            set
            {
                mvarRow = value;
            }
        }

        public string Column
        {
            get
            {
                return mvarColumn;
            }
            set
            {
                mvarColumn = value;
            }
        }

        /// <summary>
        /// A bool already defaults to false; the constructor sets MergedCell through the property
        /// anyway.
        /// </summary>
        private void Class_Initialize_Renamed()
        {
            MergedCell = false;
        }

        public NcMatrixItem()
        {
            Class_Initialize_Renamed();
        }
    }
}
