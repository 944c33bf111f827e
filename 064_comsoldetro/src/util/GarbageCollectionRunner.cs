/*
 * Runs a full collection pass as a java.lang.Runnable: run asks the Java runtime for garbage
 * collection, then finalization, then garbage collection again.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.util {

[IKVM.Attributes.InnerClass((string) null, global::IKVM.Attributes.Modifiers.Static)]
[IKVM.Attributes.SourceFile(null)]
[IKVM.Attributes.Implements(new string[] {
    "java.lang.Runnable"})]
[IKVM.Attributes.EnclosingMethod("com.soldetro.util.TSSystem", "runGarbageCollection", "(Z)V")]
internal sealed class GarbageCollectionRunner : java.lang.Object, java.lang.Runnable {
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal GarbageCollectionRunner() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void run() {
        java.lang.System.gc();
        // Finalizers run between the two gc calls, so the second call can reclaim objects whose
        // finalizers have just run.
        java.lang.System.runFinalization();
        java.lang.System.gc();
    }
}
}
