using System.Collections.Generic;
using System.Data;
using JalreTix;

namespace PriceListSelectionDataAccess
{
    public partial class DataAccessManager
    {
        // Generic class for caching dataTables (usually query results)
        // The keys maybe Taples of values, so the class is Generic on key
        // Key being used in the generic collection must implement IEquatable
        private class DataCache<Key> where Key : System.IEquatable<Key>
        {
            // here will be stored mapping from keys to datatable rows
            private Dictionary<Key, DataTable> _map;
            // array of coulmn name strings
            private string[] _params;

            // create new DataTable with preconfigured rows
            DataTable CreateNew()
            {
                DataTable dataTable = new DataTable();
                // Every column is added as a string column, so cached values come back as text and
                // must be converted, as ObjectToInt does.
                foreach (string str in _params)
                {
                    dataTable.Columns.Add(str);
                }
                return dataTable;
            }
            public delegate Key ConvertKey(object obj);
            public delegate Key GenerateKeyMethod(DataRow row);

            // The constructor gets an sq lexecutable query data and allows generating the key from the row
            // Additionally the constructor gets the names of all the columns we're interested in caching
            // And optionally the comparator used to compare keys (should be based on Generic type of key)
            public DataCache( DataAccessManager mng, 
                              bool bLib, 
                              string sql, 
                              GenerateKeyMethod method, 
                              string[] paramList,
                              IEqualityComparer<Key> comparer = null)
            {
                // dictionary initialization
                _map = new Dictionary<Key, DataTable>(comparer);
                _params = paramList;
                try
                {
                    // query could be run on both Mdb and Libnlr
                    DataTable dt = bLib ? mng.RunQueryOnLibnlr(sql) : mng.RunQueryOnMdb(sql);

                    // iterate through all result rows and fill up the cache
                    if (dt != null)
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            // Rows are grouped under their key in query order, so the ORDER BY of
                            // the query carries over into each group.
                            Key key = method.Invoke(row);
                            DataTable valueTable = null ;
                            // if key already occured, do multiple insert
                            if (_map.ContainsKey(key))
                            {
                                valueTable = _map[key];
                            }
                            // else create a new record
                            else
                            {
                                valueTable = CreateNew();
                                _map.Add(key, valueTable);
                            }
                            // add all column combinations
                            DataRow valueRow = valueTable.NewRow();
                            foreach (string str in _params)
                            {
                                valueRow[str] = row[str];
                            }
                            valueTable.Rows.Add(valueRow);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // A failed query leaves an empty map, and every Get then returns an empty
                    // table rather than null.
                    ElterixLogger.Instance.DefaultLogger.WriteError(e);
                }
            }
            // Accessing cached values based on key
            public DataTable Get(Key key)
            {
                if (!_map.ContainsKey(key))
                    return CreateNew();
                // A copy is returned so that callers' changes never reach the cached table.
                return _map[key].Copy();
            }
        }
    }
}
