/*
 * Routes long-operation and progress calls from anywhere in the code to one handler object.
 * ILongOperationHandler is a base class whose virtual members all do nothing, so a subclass
 * overrides only the calls it needs. LongOperationHandler's static methods fetch the handler with
 * GetILongOperationHandler and forward each call. They do nothing when it returns null. The two
 * static fields start as null and false.
 */
namespace ElterixAPI
{
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// An instance of this base class accepts every call and ignores it, since each member is an
    /// empty virtual.
    /// </summary>
    public class ILongOperationHandler
    {

        public virtual void BeginLongOperation()
        {
        }

        public virtual void BeginLongOperation(IWin32Window wndParent)
        {
        }

        public virtual void EndLongOperation()
        {
        }

        public virtual void BeginLongOperationAsynch(int interval, IWin32Window wndParent)
        {
        }

        public virtual void BeginLongOperationAsynch(IWin32Window wndParent)
        {
        }

        public virtual void BeginLongOperationAsynch()
        {
        }

        public virtual void EndLongOperationAsynch()
        {
        }

        public virtual void DisplayProgress()
        {
        }

        public virtual void SetDisplayProgessInterval(int interval)
        {
        }

        public virtual void Enable()
        {
        }

        public virtual void Disable()
        {
        }
    }

    public partial class LongOperationHandler
    {
        /// <summary>
        /// Shared by every static forwarder below; starts null.
        /// </summary>
        protected static ILongOperationHandler s_pILongOperationHandler = null;

        protected static bool s_bILongOperationHandlerInited = false;

        /// <summary>
        /// Calls the handler's one-argument overload with a null window, so a handler that
        /// overrides BeginLongOperation(IWin32Window) covers both static entry points. The
        /// handler's parameterless overload is not reached from here.
        /// </summary>
        public static void BeginLongOperation()
        {
            ILongOperationHandler longOperationHandler;
            longOperationHandler = GetILongOperationHandler();
            if (longOperationHandler != null)
            {
                longOperationHandler.BeginLongOperation((IWin32Window)null);
            }
        }

        public static void BeginLongOperation(IWin32Window wndParent)
        {
            ILongOperationHandler longOperationHandler;
            longOperationHandler = GetILongOperationHandler();
            if (longOperationHandler != null)
            {
                longOperationHandler.BeginLongOperation(wndParent);
            }
        }

        public static void EndLongOperation()
        {
            ILongOperationHandler longOperationHandler;
            longOperationHandler = GetILongOperationHandler();
            if (longOperationHandler != null)
            {
                longOperationHandler.EndLongOperation();
            }
        }

        /// <summary>
        /// interval is passed through unchanged, with no range check at this level.
        /// </summary>
        public static void BeginLongOperationAsynch(int interval, IWin32Window wndParent)
        {
            ILongOperationHandler longOperationHandler;
            longOperationHandler = GetILongOperationHandler();
            if (longOperationHandler != null)
            {
                longOperationHandler.BeginLongOperationAsynch(interval, wndParent);
            }
        }

        public static void BeginLongOperationAsynch(IWin32Window wndParent)
        {
            ILongOperationHandler longOperationHandler;
            longOperationHandler = GetILongOperationHandler();
            if (longOperationHandler != null)
            {
                longOperationHandler.BeginLongOperationAsynch(wndParent);
            }
        }

        /// <summary>
        /// Also forwards to the handler's one-argument asynchronous overload with null. The
        /// handler's parameterless BeginLongOperationAsynch is not reached through these static
        /// methods.
        /// </summary>
        public static void BeginLongOperationAsynch()
        {
            ILongOperationHandler longOperationHandler;
            longOperationHandler = GetILongOperationHandler();
            if (longOperationHandler != null)
            {
                longOperationHandler.BeginLongOperationAsynch((IWin32Window)null);
            }
        }

        public static void EndLongOperationAsynch()
        {
            ILongOperationHandler longOperationHandler;
            longOperationHandler = GetILongOperationHandler();
            if (longOperationHandler != null)
            {
                longOperationHandler.EndLongOperationAsynch();
            }
        }

        /// <summary>
        /// Without a handler, progress requests are dropped silently.
        /// </summary>
        public static void DisplayProgress()
        {
            ILongOperationHandler longOperationHandler;
            longOperationHandler = GetILongOperationHandler();
            if (longOperationHandler != null)
            {
                longOperationHandler.DisplayProgress();
            }
        }

        /// <summary>
        /// The interval is forwarded unchanged; whether it affects later DisplayProgress calls
        /// depends on the handler's override.
        /// </summary>
        public static void SetDisplayProgessInterval(int interval)
        {
            ILongOperationHandler longOperationHandler;
            longOperationHandler = GetILongOperationHandler();
            if (longOperationHandler != null)
            {
                longOperationHandler.SetDisplayProgessInterval(interval);
            }
        }

        /// <summary>
        /// Enable and Disable are forwarded like every other call; their effect on later calls
        /// depends entirely on the handler's overrides.
        /// </summary>
        public static void Enable()
        {
            ILongOperationHandler longOperationHandler;
            longOperationHandler = GetILongOperationHandler();
            if (longOperationHandler != null)
            {
                longOperationHandler.Enable();
            }
        }

        public static void Disable()
        {
            ILongOperationHandler longOperationHandler;
            longOperationHandler = GetILongOperationHandler();
            if (longOperationHandler != null)
            {
                longOperationHandler.Disable();
            }
        }
    }
}
