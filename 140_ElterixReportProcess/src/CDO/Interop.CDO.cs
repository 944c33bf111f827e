namespace CDO
{
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Machine generated interop class.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Machine generated interop class.")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TlbImp", "7.0.3300.0")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute("cd000000-8b95-11d1-82db-00c04fb1625d", "CDO.CdoMHTMLFlags")]
    public enum CdoMHTMLFlags
    {
        
        cdoSuppressNone = 0,
        
        cdoSuppressImages = 1,
        
        cdoSuppressBGSounds = 2,
        
        cdoSuppressFrames = 4,
        
        cdoSuppressObjects = 8,
        
        cdoSuppressStyleSheets = 16,
        
        cdoSuppressAll = 31,
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Machine generated interop class.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Machine generated interop class.")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TlbImp", "7.0.3300.0")]
    [System.Runtime.InteropServices.GuidAttribute("CD000020-8B95-11D1-82DB-00C04FB1625D")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IMessage
    {
        
        [System.Runtime.InteropServices.DispIdAttribute(110)]
        bool MimeFormatted {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(110)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(110)]
            set;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(152)]
        void CreateMHTMLBody([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string URL, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(CDO.CdoMHTMLFlags.cdoSuppressNone)] CDO.CdoMHTMLFlags Flags, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string UserName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Password);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(159)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ADODB.Stream GetStream();
    }

    [System.Runtime.InteropServices.GuidAttribute("CD000020-8B95-11D1-82DB-00C04FB1625D")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(MessageClass))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface Message : IMessage
    {
    }

    [System.Runtime.InteropServices.GuidAttribute("CD000001-8B95-11D1-82DB-00C04FB1625D")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class MessageClass
    {
    }
}
