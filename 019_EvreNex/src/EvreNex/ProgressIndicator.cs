/*
 * Two static delegate slots, each taking a bool-returning function and returning a bool.
 */
namespace ElterixAPI
{
    using System;
    using System.Runtime.CompilerServices;

    public class ProgressIndicator
    {
        public static Func<Func<bool>, bool> Method;

        public static Func<Func<bool>, bool, bool> MethodWithTask;
    }
}
