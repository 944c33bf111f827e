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
            // Clone copies only the schema, not the rows, so GuiTable is always empty of data.
            _mTbl = tbl.Clone();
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
