// Stand-in for ikvm.extensions.ExtensionMethods: Java methods callable on .NET strings and exceptions, and the
// (empty here) IKVM.Internal namespace some converted files import.
using System;

namespace ikvm.extensions
{
    public static class ExtensionMethods
    {
        public static string getMessage(this Exception x) => java.lang.Throwable.instancehelper_getMessage(x);
        public static string getLocalizedMessage(this Exception x) => java.lang.Throwable.instancehelper_getLocalizedMessage(x);
        public static void printStackTrace(this Exception x) => java.lang.Throwable.instancehelper_printStackTrace(x);
        public static Exception getCause(this Exception x) => java.lang.Throwable.instancehelper_getCause(x);
        public static int indexOf(this string s, string t) => java.lang.String.instancehelper_indexOf(s, t);
        public static int length(this string s) => s.Length;
        public static char charAt(this string s, int i) => java.lang.String.instancehelper_charAt(s, i);
        public static bool equals(this object o, object other) => java.lang.Object.instancehelper_equals(o, other);
        public static java.lang.Class getClass(this object o) => java.lang.Object.instancehelper_getClass(o);
    }
}

namespace IKVM.Internal
{
    internal static class Namespace { }
}
