// Stands in for the ATL CString members the DesignXpert glue (065) calls: a CString is one 4-byte slot
// holding the handle of a string the host keeps (Host.NativeHeap.NewString); handle 0 is "".
// Stored strings never change, so a copy shares the handle the way ATL shares a string's buffer.
using Host;

internal unsafe partial class Module1
{
    /// <summary>CSimpleStringT::GetString: the characters of the string the slot names.</summary>
    internal static char* GetString(ATL.gh* str)
    {
        return NativeHeap.Chars(*(int*)str);
    }

    /// <summary>CStringT(): an empty string.</summary>
    internal static ATL.eh* ejt(ATL.eh* str)
    {
        *(int*)str = 0;
        return str;
    }

    /// <summary>CStringT(const wchar_t*): a string with the given characters (null gives "").</summary>
    internal static ATL.eh* ejt(ATL.eh* str, char* chars)
    {
        *(int*)str = chars == null ? 0 : NativeHeap.NewString(new string(chars));
        return str;
    }

    /// <summary>~CStringT: the slot lets go of its string.</summary>
    internal static void Destruct(ATL.eh* str)
    {
        *(int*)str = 0;
    }

    /// <summary>CStringT::operator=(const CStringT&amp;).</summary>
    internal static ATL.eh* op_Assign(ATL.eh* str, ATL.eh* source)
    {
        *(int*)str = *(int*)source;
        return str;
    }
}
