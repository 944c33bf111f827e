// Stands in for the host's string class of its psmisc library: a string the host hands out, read
// with ucs2(). The struct holds the handle of a string kept by the host (NativeHeap.NewString).
namespace psmisc
{
    public unsafe struct UString
    {
        public int Handle;

        public char* ucs2()
        {
            return Host.NativeHeap.Chars(Handle);
        }

        /// <summary>A new host string holding the value.</summary>
        public static UString* Make(string value)
        {
            UString* s = (UString*)Host.NativeHeap.Alloc((uint)sizeof(UString));
            s->Handle = Host.NativeHeap.NewString(value);
            return s;
        }
    }
}
