/*
 * Reads the runtime id through DxAPI's QueryResultsHelper, using a new helper on each read. It
 * returns an empty string when GetRunTimeID reports failure and logs the out value either way.
 */
using DxAPI;
using System.Diagnostics.CodeAnalysis;

namespace ZenneLia.desktop.utils
{
    public class DBLibNlrHelper : IDBHelper
    {
        [ExcludeFromCodeCoverage]
        public string RuntimeId
        {
            get
            {
                QueryResultsHelper qrh = new QueryResultsHelper();
                string runtimeId = string.Empty;
                var rId = qrh.GetRunTimeID(out runtimeId) ? runtimeId : string.Empty;
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("Get RuntimeID by DxAPI.QueryResultsHelper().GetRunTimeID(), RuntimeID: " + runtimeId);
                return rId;
            }
        }
    }
}
