/*
 * Connects application callbacks to the macOS application menu through Java reflection, with no
 * compile-time reference to com.apple.eawt. setHandler creates the shared Application object once,
 * wraps an adapter in a java.lang.reflect.Proxy implementing ApplicationListener, and registers
 * it. The platform then calls invoke for every listener method, and each adapter acts only on the
 * one method name it was built with. The quit and about helpers call the target method with no
 * arguments, while the file helper's FileOpenAdapter passes it the event's file name. Failures are
 * written to standard error rather than thrown.
 */
using System;
namespace com.soldetro.util
{
	public class TSOSXAdapter:System.Object, java.lang.reflect.InvocationHandler
	{
		/// <summary>
		/// The object and method called back when the matching listener method fires;
		/// proxySignature is that listener method's name.
		/// </summary>
		protected internal System.Object targetObject;
		protected internal java.lang.reflect.Method targetMethod;
		protected internal System.String proxySignature;
		/// <summary>
		/// Single Application instance shared by all adapters, created by the first setHandler call
		/// that finds the class.
		/// </summary>
		internal static System.Object ApplicationInstance;
		
		protected internal TSOSXAdapter(System.String proxySignature, System.Object target, java.lang.reflect.Method handler)
		{
			this.proxySignature = proxySignature;
			this.targetObject = target;
			this.targetMethod = handler;
		}
		
		public virtual System.Object invoke(System.Object obj, java.lang.reflect.Method method, System.Object[] args)
		{
            // Calls for other listener methods, or with an argument count other than one, do
            // nothing and return null.
            if (isCorrectMethod(method, args))
            {
                bool handled = callTarget(args[0]);
                setApplicationEventHandled(args[0], handled);
            }
            return null;
		}
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual  bool callTarget(System.Object appleEvent)
        {
            // The target is invoked with no arguments; a null result, as from a void method,
            // counts as handled, otherwise the result's text is parsed as a boolean, so only a
            // case-insensitive "true" counts.
            System.Object status = targetMethod.invoke(targetObject, (System.Object[])null);
            if (status == null)
            {
                return true;
            }
            return java.lang.Boolean.parseBoolean(status.ToString());
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual  bool isCorrectMethod(java.lang.reflect.Method method, System.Object[] args)
        {
            // A null targetMethod means this adapter never handles any event.
            return (targetMethod != null && proxySignature.Equals(method.getName()) && args.Length == 1);
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual  void  setApplicationEventHandled(System.Object event_Renamed, bool handled)
        {
            if (event_Renamed != null)
            {
                try
                {
                    // getDeclaredMethod only sees methods declared on the event's own class; if
                    // setHandled is absent or fails, the error is printed and the event is left as
                    // it was.
                    java.lang.reflect.Method setHandledMethod = ikvm.runtime.Util.getClassFromObject(event_Renamed).getDeclaredMethod("setHandled", new java.lang.Class[] { java.lang.Boolean.TYPE });
                    setHandledMethod.invoke(event_Renamed, new System.Object[] { java.lang.Boolean.valueOf(handled) });
                }
                catch (System.Exception ex)
                {
                    System.Console.Error.WriteLine("TSOSXAdapter was unable to handle an ApplicationEvent: " + event_Renamed);
                    System.Console.Error.WriteLine(ex);
                }
            }
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static  void setHandler(TSOSXAdapter adapter)
        {
            try
            {
                java.lang.Class applicationClass = java.lang.Class.forName("com.apple.eawt.Application");
                // Created once, so later calls register additional listeners on the same object;
                // each call adds a new proxy, even for a method name already registered.
                if (ApplicationInstance == null)
                {
                    ApplicationInstance = applicationClass.getConstructor((java.lang.Class[])null).newInstance((System.Object[])null);
                }
                java.lang.Class applicationListenerClass = java.lang.Class.forName("com.apple.eawt.ApplicationListener");
                java.lang.reflect.Method addListenerMethod = applicationClass.getDeclaredMethod("addApplicationListener", new java.lang.Class[] { applicationListenerClass });
                // The proxy implements ApplicationListener with this adapter as its handler and is
                // created through TSOSXAdapter's class loader.
                System.Object osxAdapterProxy = java.lang.reflect.Proxy.newProxyInstance(ikvm.runtime.Util.getClassFromTypeHandle(typeof(TSOSXAdapter).TypeHandle).getClassLoader(), new java.lang.Class[] { applicationListenerClass }, adapter);
                addListenerMethod.invoke(ApplicationInstance, new System.Object[] { osxAdapterProxy });
            }
            catch (java.lang.ClassNotFoundException cnfe)
            {
                // When the EAWT classes cannot be found, nothing is registered and only a message
                // is printed.
                System.Console.Error.WriteLine("This version of Mac OS X does not support the Apple EAWT.  ApplicationEvent handling has been disabled (" + cnfe + ")");
            }
            catch (System.Exception ex)
            {
                System.Console.Error.WriteLine("TSOSXAdapter could not talk to EAWT:");
                System.Console.Error.WriteLine(ex);
            }
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static  void setQuitHandler(System.Object target, java.lang.reflect.Method quitHandler)
        {
            setHandler(new TSOSXAdapter("handleQuit", target, quitHandler));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void setAboutHandler(System.Object target, java.lang.reflect.Method aboutHandler)
        {
            // The About menu is enabled only when both a target and a method are given; a null for
            // either disables it without registering a handler.
            bool enableAboutMenu = (target != null && aboutHandler != null);
            if (enableAboutMenu)
            {
                setHandler(new TSOSXAdapter("handleAbout", target, aboutHandler));
            }
            try
            {
                // This call needs ApplicationInstance, which only setHandler creates; any
                // exception is printed rather than thrown.
                java.lang.reflect.Method method = ikvm.runtime.Util.getClassFromObject(ApplicationInstance).getDeclaredMethod("setEnabledAboutMenu", new java.lang.Class[] { java.lang.Boolean.TYPE });
                method.invoke(ApplicationInstance, new System.Object[] { java.lang.Boolean.valueOf(enableAboutMenu) });
            }
            catch (System.Exception ex)
            {
                System.Console.Error.WriteLine("OSXAdapter could not access the About Menu");
                System.Console.Error.WriteLine(ex);
            }
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static  void setFileHandler(System.Object target, java.lang.reflect.Method fileHandler)
        {
            // FileOpenAdapter passes the event's file name to the handler as its single argument.
            setHandler(new FileOpenAdapter("handleOpenFile", target, fileHandler));
        }
	}
	
	/// <summary>
	/// Adapter whose callback receives the file name read from the event instead of no arguments.
	/// </summary>
	internal sealed class FileOpenAdapter : TSOSXAdapter
	{
		internal FileOpenAdapter(System.String proxySignature, System.Object target, java.lang.reflect.Method handler):base(proxySignature, target, handler)
		{
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override  bool callTarget(System.Object appleEvent)
        {
            // Reads the name through the event's own getFilename method; any reflection or handler
            // failure is swallowed, and true is returned in every case, so the event is always
            // reported handled.
            if (appleEvent != null)
            {
                try
                {
                    java.lang.reflect.Method getFileNameMethod = ikvm.runtime.Util.getClassFromObject(appleEvent).getDeclaredMethod("getFilename", (java.lang.Class[])null);
                    System.String retValue = (System.String)getFileNameMethod.invoke(appleEvent, (System.Object[])null);
                    targetMethod.invoke(targetObject, new System.Object[] { retValue });
                }
                catch (System.Exception)
                {
                }
            }
            return true;
        }
	}
}
