/*
 * Declares callback shapes for asynchronous SNMP replies: one table, several tables keyed by their
 * command parameters, or a name-to-value map. The single-table and value callbacks take an
 * optional dummyResponse flag that defaults to false.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Resources;
using System.Data;
using NDEngine.General;

namespace NDEngine
{
    public delegate void SnmpAsyncTblResponse(AsyncResult asyncResult, DataTable result, BaseRequest request, bool dummyResponse = false);
    public delegate void SnmpAsyncMultiTblResponse(AsyncResult asyncResult, Dictionary<SnmpTblCommandsParams, DataTable> result, BaseRequest request);
    public delegate void SnmpAsyncValuesResponse(AsyncResult asyncResult, Dictionary<string, object> result, BaseRequest request, bool dummyResponse = false);

    public enum SnmpValueType
    {
        /// <summary>
        /// Hex is the only value type declared.
        /// </summary>
        Hex
    }
}
