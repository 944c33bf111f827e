/*
 * Internal callback contracts whose methods return nothing, except iph80bz.bz, which returns a
 * long, and iph80c5, which returns a string array and a bool. Four of them, iph80b7, iph80bh,
 * iph80bq and iph80bt, extend iph80c4, so whoever implements one of those must also supply bv and
 * bw. Many members share the name a and differ only in parameters, so the argument types decide
 * which overload is called.
 */
namespace nsoftware.core {
    internal interface iph80ak
    {
        void a(byte[] data, string text1, string text2, string text3, int value1, int value2);
        void a(byte[] data, string text1, string text2, string text3, bool flag);
        void a(string text, int value1, string detail, int value2);
        void a(int code, string message);
        void a(string errMsg);
    }

    internal interface iph80an
    {
        void a(string name, int code, string text);
        /// <summary>
        /// The bool[] parameter refers to the caller's own array, so an implementer can set an
        /// element and the caller sees that value after the call returns.
        /// </summary>
        void a(string name, int code, bool[] result);
        void a(string name, byte[] data, bool flag);
        void b(string name, int code, string text);
        void a(int code, string message);
        void a(string errMsg);
    }

    internal interface iph80b7 : iph80c4
    {
        void g(int code, string message);
        void h(int code, string message);
        void i(int code, string message);
        void c(byte[] data);
        void d(byte[] data);
    }

    internal interface iph80bh : iph80c4
    {
        void a(int code, string message);
        void a(string name, int code, string text);
        void a(string name, string value, bool flag, long size, string detail);
        void b(int code, string message);
        /// <summary>
        /// a(int) and b(int) sit beside the two-argument a and b of this interface; passing only a
        /// code selects these.
        /// </summary>
        void a(int code);
        void c(int code, string message);
        void b(int code);
        /// <summary>
        /// The offset is a long while the count is an int, so an offset may go past int range but a
        /// single call's count may not.
        /// </summary>
        void a(int code, long offset, int count, byte[] data);
    }

    internal interface iph80bk
    {
        void a(string name, int code, string text);
        void a(string name, int code, bool[] result);
        void a(string name, byte[] data, bool flag);
        void b(string name, int code, string text);
        void c(string name, int code, string text);
        void a(string name, string value);
        void a(string name, byte[] data, string text1, string text2, bool[] result);
    }

    internal interface iph80bq : iph80c4
    {
        void d(int code, string message);
        void e(int code, string message);
        void f(int code, string message);
        void a(byte[] data);
        void b(byte[] data);
    }

    internal interface iph80bt : iph80c4
    {
        void br(int code, string message);
        void bs(string name, int code, string text);
        void bt(int code, string message);
        void bu(int code, string message);
        void bx(string name, byte[] data);
        void by(string name, string value, bool flag, byte[] data);
    }

    internal interface iph80bz
    {
        long bz();
    }

    internal interface iph80c4
    {
        void bv(string text);
        void bw(byte[] data, string text1, string text2, bool[] result);
    }

    internal interface iph80c5
    {
        string[] a();
        bool b();
    }

    internal interface iph80c9
    {
        void a(int code, string message);
        void a(string name, int code, string text);
        void a(byte[] data, bool flag);
        void b(int code, string message);
        void c(int code, string message);
        void a();
    }

    internal interface iph80co
    {
        void a(int code);
    }
}
