// Stand-in for the Jet and Replication Objects type library (JRO): the JetEngine interface 083 casts to,
// with the one member it calls. COM does not run under Mono: the caller's Activator.CreateInstance throws there.
using System.Runtime.InteropServices;

namespace JRO
{
    [ComImport, Guid("9F63D980-FF25-11D1-BB6F-00C04FAE22DA")]
    public interface JetEngine
    {
        void CompactDatabase(string SourceConnection, string Destconnection);
    }
}
