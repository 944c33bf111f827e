/*
 * Carries a find result table, the results tab id and the originating query to GotResults
 * subscribers.
 */
using System.Windows.Forms;
using System.Data;
using System;
using MitaVel;

namespace SoldaLin.Find
{

    public class FindResultsEventArgs : EventArgs
    {
        public FindResultsEventArgs(DataTable dt, int nResultTabId, QueryObject queryObj)
        {
            DataSource = dt;
            ResultsTab = nResultTabId;
            // Any search type other than the favorites resource string, library included, becomes
            // FindInProject; queryObj must not be null here.
            Type = (queryObj.SearchType.Equals(Resource.IDS_SEARCH_TYPE_FAVORITES)) ? FindType.FindInFavorites : FindType.FindInProject;
            QueryObj = queryObj;

        }

        public DataTable DataSource { get; private set; }
        public int ResultsTab { get; private set; }
        public FindType Type { get; private set; }
        public QueryObject QueryObj  { get; private set; }
    }
}
