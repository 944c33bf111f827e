namespace ADODB
{
    
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Machine generated interop class.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Machine generated interop class.")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TlbImp", "7.0.3300.0")]
    [System.Runtime.InteropServices.GuidAttribute("0000057C-0000-0010-8000-00AA006D2EA4")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute("b691e011-1797-432e-907a-4d8c69339129", "ADODB.SaveOptionsEnum")]
    public enum SaveOptionsEnum
    {
        
        adSaveCreateNotExist = 1,
        
        adSaveCreateOverWrite = 2,
    }


    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Machine generated interop class.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Machine generated interop class.")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TlbImp", "7.0.3300.0")]
    [System.Runtime.InteropServices.GuidAttribute("00000565-0000-0010-8000-00AA006D2EA4")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _Stream
    {
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        ADODB.ConnectModeEnum Mode {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            set;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        void SaveToFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [System.Runtime.InteropServices.InAttribute()] ADODB.SaveOptionsEnum Options = ADODB.SaveOptionsEnum.adSaveCreateNotExist);
    }

    public enum ConnectModeEnum
    {
        adModeUnknown = 0,
        adModeRead = 1,
        adModeWrite = 2,
        adModeReadWrite = 3,
        adModeShareDenyRead = 4,
        adModeShareDenyWrite = 8,
        adModeShareExclusive = 12,
        adModeShareDenyNone = 16,
        adModeRecursive = 4194304,
    }

    [System.Runtime.InteropServices.GuidAttribute("00000565-0000-0010-8000-00AA006D2EA4")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(StreamClass))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface Stream : _Stream
    {
    }

    [System.Runtime.InteropServices.GuidAttribute("00000566-0000-0010-8000-00AA006D2EA4")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class StreamClass
    {
    }
}
