// The embedded (NoPIA) DAO DBEngine interface this assembly uses, lost with the rest of the embedded set at the end
// of PrivateContentHandler/SprintPrivateContentHandler.cs: it derives from that embedded _DBEngine, so it sits here;
// its COM class is in stubs/Dao. COM does not run under Mono (the Access path is followed in the README).
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Access.Dao
{
    [ComImport, Guid("00000021-0000-0010-8000-00AA006D2EA4"), CoClass(typeof(DBEngineClass))]
    public interface DBEngine : _DBEngine { }
}
