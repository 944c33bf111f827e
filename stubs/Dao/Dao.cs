// Stand-in for the Access DAO type library (Microsoft.Office.Interop.Access.Dao): plainest COM declarations of
// the types 083's embedded Database/TableDefs/_DBEngine copies name, with only the members the callers use.
// COM does not run under Mono: creating DBEngineClass throws there, and the caller logs it.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Access.Dao
{
    [ComImport, Guid("0000000A-0000-0010-8000-00AA006D2EA4")]
    public interface _DAO { }

    [ComImport, Guid("000000A2-0000-0010-8000-00AA006D2EA4")]
    public interface _DynaCollection { }

    [ComImport, Guid("0000003D-0000-0010-8000-00AA006D2EA4")]
    public interface Workspaces { }

    [ComImport, Guid("00000049-0000-0010-8000-00AA006D2EA4")]
    public interface TableDef
    {
        string Connect { get; set; }

        void RefreshLink();
    }

    [ComImport, Guid("CD7791B9-43FD-42C5-AE42-8DD2811F0419")]
    public class DBEngineClass { }
}
