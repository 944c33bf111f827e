/*
 * Provides a service proxy that runs a TSService in the same process. It either wraps a service
 * supplied by the caller or builds one by reflection from the full class name a TSServiceName
 * gives. createService loads that class and prefers a constructor taking the TSServiceName,
 * falling back to the no-argument constructor; reflection failures come out as TSServiceException.
 * Each proxied call then forwards to the held service, with level-3 debug messages around it. The
 * reflective calls share one lazily created CallerID.
 */
namespace com.soldetro.service.client
{
	using System;

	[global::IKVM.Attributes.ImplementsAttribute(new global::System.String[] { "com.soldetro.service.client.TSIServiceProxy" })]
	[global::IKVM.Attributes.SourceFileAttribute(null)]
	public class TSIDirectServiceProxy : global::java.lang.Object, TSIServiceProxy
	{

		// The service every proxied call forwards to; set once by a constructor and not replaced
		// afterwards.
		private	TSService service;

		// Shared by all instances and created on first use by GetCallerId; it is passed to each
		// reflective call in createService.
		private static global::ikvm.@internal.CallerID callerId;

		// Builds the service for the TSServiceName constructor. It is virtual, so a subclass can
		// change how the instance is made, and it runs during construction.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual TSService createService(TSServiceName tssn)
		{
			TSService result = null;
			global::com.soldetro.util.TSSystem.println(new global::java.lang.StringBuilder().append("TSIDirectServiceProxy debug: Starting constructor execution with name ").append(tssn).append(".").toString(), 3);
			global::com.soldetro.util.TSSystem.println(new global::java.lang.StringBuilder().append(getClass().getSimpleName()).append(" debug: About to try to allocate a service.").toString(), 3);
			global::System.String the_full_service_name = tssn.getServiceFullClassName();
			global::com.soldetro.util.TSSystem.println(new global::java.lang.StringBuilder().append(getClass().getSimpleName()).append(" debug: Creating Service ").append("class ").append(the_full_service_name).append(".").toString(), 3);
			try
			{
				// Both names are registered on every call, whichever class tssn names.
				global::com.soldetro.util.TSSystem.useReflection("com.soldetro.service.analysis.server.TSAnalysisService");
				global::com.soldetro.util.TSSystem.useReflection("com.soldetro.service.layout.server.SynoFenService");
				getLoaderClass();
				// A missing class raises ClassNotFoundException, which the outer handler wraps in
				// TSServiceException.
				global::java.lang.Class the_class = global::java.lang.Class.forName(the_full_service_name, GetCallerId());
				global::com.soldetro.util.TSSystem.println((("TSIDirectServiceProxy debug: reflection service class is ." + (the_class) == null) ? "Null" : "Not Null"), 3);
				try
				{
					// Looks for a public constructor taking exactly one TSServiceName, so that
					// tssn is passed on to the new instance.
					global::java.lang.reflect.Constructor the_constructor = the_class.getConstructor(new global::java.lang.Class[] { global::ikvm.@internal.ClassLiteral<TSServiceName>.Value }, GetCallerId());
					if ((global::java.lang.Object)(the_constructor) != null)
					{
						result = (TSService)the_constructor.newInstance(new global::System.Object[] { tssn }, GetCallerId());
					}
				}
				catch (global::java.lang.SecurityException)
				{
					// No usable TSServiceName constructor: fall back to the no-argument
					// constructor.
					result = (TSService)the_class.newInstance(GetCallerId());
				}
				catch (global::java.lang.NoSuchMethodException)
				{
					result = (TSService)the_class.newInstance(GetCallerId());
				}
				catch (global::java.lang.IllegalArgumentException ex)
				{
					// Argument mismatches and exceptions thrown inside the constructor are both
					// wrapped, so callers see only TSServiceException.
					throw new TSServiceException(ex);
				}
				catch (global::java.lang.reflect.InvocationTargetException ex)
				{
					throw new TSServiceException(ex);
				}
				finally
				{
					// Runs on every exit from the inner try, so a path that left result null ends
					// with a no-argument instance. It also runs while a wrapped exception is
					// leaving, and that exception still propagates.
					if (result == null)
					{
						result = (TSService)the_class.newInstance(GetCallerId());
					}
				}
			}
			catch (global::java.lang.ClassNotFoundException save0)
			{
				throw new TSServiceException(save0);
			}
			catch (global::java.lang.IllegalAccessException save1)
			{
				// IllegalAccessException and InstantiationException can come from any newInstance
				// call above, including the one in the finally block.
				throw new TSServiceException(save1);
			}
			catch (global::java.lang.InstantiationException save2)
			{
				throw new TSServiceException(save2);
			}
			global::com.soldetro.util.TSSystem.println("TSIDirectServiceProxy debug: Allocated a service class without any exceptions.", 3);
			return result;
		}

		// Returns the runtime class of this proxy; a subclass can override it to return another
		// class.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual global::java.lang.Class getLoaderClass()
		{
			return getClass();
		}

		// Creates the service immediately through createService, so a bad name fails here with
		// TSServiceException rather than at the first call.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "com.soldetro.service.TSServiceException" })]
		public TSIDirectServiceProxy(TSServiceName tssn)
		{

			this.service = createService(tssn);
		}

		// Wraps an existing service without reflection; tss is stored as given, and every
		// forwarding method dereferences it.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSIDirectServiceProxy(TSService tss)
		{

			this.service = tss;
		}

		// Forwards to the service and logs the returned text at level 3 before returning it
		// unchanged.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::System.String getTextDescription()
		{
			global::com.soldetro.util.TSSystem.println("TSIDirectServiceProxy debug: About to redirect getTextDescription call to actual service.", 3);
			global::System.String value = this.service.getTextDescription();
			global::com.soldetro.util.TSSystem.println("TSIDirectServiceProxy debug: Have returned from getTextDescription call, value is:", 3);
			global::com.soldetro.util.TSSystem.println(value, 3);
			return value;
		}

		// Returns the service's input description as is; only the call is logged, not the value.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.util.option.TSOptionItemDescriptionManager getInputDescription()
		{
			global::com.soldetro.util.TSSystem.println("TSIDirectServiceProxy debug: About to redirect getInputDescription call to actual service.", 3);
			global::com.soldetro.util.option.TSOptionItemDescriptionManager value = this.service.getInputDescription();
			global::com.soldetro.util.TSSystem.println("TSIDirectServiceProxy debug: Have returned from getInputDescription call.", 3);
			return value;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.util.option.TSOptionItemDescriptionManager getOutputDescription()
		{
			global::com.soldetro.util.TSSystem.println("TSIDirectServiceProxy debug: About to redirect getOutputDescription call to actual service.", 3);
			global::com.soldetro.util.option.TSOptionItemDescriptionManager value = this.service.getOutputDescription();
			global::com.soldetro.util.TSSystem.println("TSIDirectServiceProxy debug: Have returned from getOutputDescription call.", 3);
			return value;
		}

		// Hands both data holders to the service, which fills tssod; a TSServiceException from the
		// service passes through unchanged.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "com.soldetro.service.TSServiceException" })]
		public virtual void run(TSServiceInputData tssid, TSServiceOutputData tssod)
		{
			global::com.soldetro.util.TSSystem.println("TSIDirectServiceProxy debug: About to redirect run call to actual service.", 3);
			this.service.run(tssid, tssod);
			global::com.soldetro.util.TSSystem.println("TSIDirectServiceProxy debug: Have returned from run call.", 3);
		}

		// Creates the shared CallerID the first time it is needed and returns that same instance
		// afterwards.
		private static global::ikvm.@internal.CallerID GetCallerId()
		{
			if ((global::java.lang.Object)(callerId) == null)
				callerId = new DefaultCallerId();
			return callerId;
		}

		// Empty CallerID subclass whose only use is being passed to the reflective calls.
		private sealed class DefaultCallerId : global::ikvm.@internal.CallerID
		{
			internal DefaultCallerId()
			{
			}
		}
	}
}
