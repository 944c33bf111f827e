namespace NnetRevisionControl
{
    /// <summary>
    /// The sort a view's grid had when the user left the view: the column key and its direction,
    /// restored when the view is shown again.
    /// </summary>
    internal class SortInfo
    {
        public string m_colName;
        public bool m_IsAscending;

        public SortInfo(string colName, bool isAscending)
        {
            m_colName = colName;
            m_IsAscending = isAscending;
        }
    }
}
