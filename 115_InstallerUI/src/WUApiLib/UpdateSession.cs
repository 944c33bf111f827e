using System.Runtime.InteropServices;

namespace WUApiLib
{
    /// <summary>
    /// The Windows Update Agent's session (COM class UpdateSession of wuapi.dll), used to reach the
    /// update history searcher.
    /// </summary>
    [ComImport]
    [Guid("816858A4-260D-4260-933A-2585F1ABC76B")]
    [CoClass(typeof(UpdateSessionClass))]
    public interface UpdateSession : IUpdateSession
    {
    }

    [ComImport]
    [Guid("4CB43D7F-7EEE-4906-8698-60DA1C38F2FE")]
    [ClassInterface(ClassInterfaceType.None)]
    public class UpdateSessionClass
    {
    }

    /// <summary>
    /// IUpdateSession up to CreateUpdateSearcher, in the type library's order.
    /// </summary>
    [ComImport]
    [Guid("816858A4-260D-4260-933A-2585F1ABC76B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IUpdateSession
    {
        string ClientApplicationID { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        bool ReadOnly { get; }

        object WebProxy { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }

        [return: MarshalAs(UnmanagedType.Interface)]
        IUpdateSearcher CreateUpdateSearcher();
    }
}
