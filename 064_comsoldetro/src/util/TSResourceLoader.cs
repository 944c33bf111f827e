/*
 * Opens a classpath resource by name, resolving it through the TSSystem class's
 * getResourceAsStream and returning the resulting java.io.InputStream.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.lang;
using ikvm.runtime;
using java.io;
using java.util;
using java.net;
using java.security;

namespace com.soldetro.util {
[IKVM.Attributes.SourceFile(null)]
public class TSResourceLoader : java.lang.Object {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSResourceLoader() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static java.io.InputStream getResourceAsStream(string str) {
        java.io.InputStream stream = default(java.io.InputStream);
        // Under Class.getResourceAsStream, a name without a leading slash resolves against
        // TSSystem's package, and a missing resource yields null.
        stream = global::ikvm.@internal.ClassLiteral<TSSystem>.Value.getResourceAsStream(str);
        return stream;
    }
}
}
