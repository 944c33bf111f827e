/*
 * Routes progress callbacks from ElterixAPI through the host window. InitProgressIndicator
 * installs Invoke and Invoke1 as the ElterixAPI.ProgressIndicator delegates, and
 * DestroyProgressIndicator clears both of them. Invoke1 wraps the supplied work in
 * BeginOperationInPlace and EndOperationInPlace only when DoBase returns a window that IsInternal
 * accepts. Init and Destroy forward to other members of this partial class.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using static Module1;

namespace GUIAdapter
{
    public partial class Adapter
    {
        public Adapter() { }

        public static void DestroiProgressHook()
        {
            unsafe
            {
                ElterixAPI.ProgressCallbackMethod.CallbackMethod = null;
            }
        }

        public static void Init(string caption, string msg)
        {
            // Passes a null third argument; the ValueType cast fixes which overload receives it.
            Init(caption, msg, (ValueType)null);
        }

        public static void Destroy()
        {
            DestroyNative();
        }

        public static void InitProgressIndicator()
        {
            // Invoke covers the plain case; Invoke1 also takes a flag that moves the work onto a
            // thread-pool task.
            ElterixAPI.ProgressIndicator.Method = new Func<Func<bool>, bool>(Invoke);
            ElterixAPI.ProgressIndicator.MethodWithTask = new Func<Func<bool>, bool, bool>(Invoke1);
        }

        public static void DestroyProgressIndicator()
        {
            ElterixAPI.ProgressIndicator.Method = null;
            ElterixAPI.ProgressIndicator.MethodWithTask = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected static bool Invoke(Func<bool> method)
        {
            return Invoke1(method, false);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe static bool Invoke1(Func<bool> method, [MarshalAs(UnmanagedType.U1)] bool WithTask)
        {
            GMainHostWnd* num = DoBase();
            if (num != null && IsInternal(num))
            {
                // The window stays in its in-place busy mode until EndOperationInPlace. If method
                // throws, that end call is still reached.
                BeginOperationInPlace(num);
                bool result;
                try
                {
                    if (WithTask)
                    {
                        var task = System.Threading.Tasks.Task.Run(method);
                        // Polls in 500 ms steps until the task ends; the loop body is empty, and
                        // task.Result rethrows a failure wrapped in AggregateException.
                        while (!task.Wait(500))
                        {

                        }
                        result = task.Result;
                    }
                    else
                    {
                        result = method();
                    }
                }
                finally
                {
                    EndOperationInPlace(num);
                }
                return result;
            }
            // With no accepted window, the work runs directly on the calling thread, even when
            // WithTask is true.
            return method();
        }
    }
}
