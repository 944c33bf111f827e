// Stands in for the host's DxAPI members the query manager of NNetDX (152) calls on the library and
// the project: the vendor folders of the device library (one per vendor of its entries), and SQL on
// the open project's database, which the stand-in's projects (XML files) do not have: no table comes
// back, as for a failed query. Compiled into DxAPI.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Host;

namespace DxAPI
{
    public partial class QueryResultsHelper
    {
        public void GetVendorsFromFolders(List<string> folders)
        {
            DeviceLibrary library = NativeHost.Project != null ? NativeHost.Project.Library : DeviceLibrary.LoadDefault();
            folders.AddRange(library.Entries.Select(e => e.Vendor).Where(v => !string.IsNullOrEmpty(v)).Distinct().OrderBy(v => v));
        }
    }

    public partial class Project
    {
        public DataTable InvokeSelectSQL(string sql)
        {
            return null;
        }
    }
}
