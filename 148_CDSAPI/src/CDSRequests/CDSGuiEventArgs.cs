using System;
using System.Data;

namespace CDSAPI.CDSRequests
{
    public delegate void CDSGUIRefreshEventHandler(object sender, CDSGUIEventArgs e);

    /// <summary>
    /// Carries a table to the GUI refresh handlers.
    /// </summary>
    public class CDSGUIEventArgs : EventArgs
    {
        private readonly DataTable _mTbl;

        public CDSGUIEventArgs(DataTable tbl)
        {
            // Copy duplicates both the schema and the rows, so GuiTable carries the data.
            _mTbl = tbl.Copy();
        }

        public CDSGUIEventArgs()
        {
        }

        public DataTable GuiTable
        {
            get
            {
                return _mTbl;
            }

        }
    }
}
