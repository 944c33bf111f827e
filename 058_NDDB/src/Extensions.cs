/*
 * Turns a DataTable into a dictionary that maps one column's value to another's. A duplicate or
 * null key throws, and so does a value that cannot be cast to the requested type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace NDDB
{
    public static class Extensions
    {
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this System.Data.DataTable dt, string keyColumnName, string valColumnName)
        {
            return dt.AsEnumerable().ToDictionary<DataRow, TKey, TValue>(dr => dr.Field<TKey>(keyColumnName), dr => dr.Field<TValue>(valColumnName));
        }


    }
}
