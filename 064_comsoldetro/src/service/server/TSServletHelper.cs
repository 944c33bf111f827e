/*
 * Serves one serialized service request per instance: reads a service name and a string payload
 * from the input stream, creates the named service reflectively, runs it on the payload and writes
 * the result string back as a serialized object. The constructor supplies the server and both
 * streams, then run calls handleRequest, which orders the steps as fetch, create and run, then
 * store. The steps share state through fields and the server: fetchGraphData stores the service
 * name on the server and the payload in serviceData, and createHandingService and runRemote read
 * them back.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.soldetro.util;
using java.io;
using java.lang;
using java.lang.reflect;

namespace com.soldetro.service.server
{
	[Implements(new string[]
	{
		"java.lang.Runnable"
	})]
	[SourceFile(null)]
	public class TSServletHelper : System.Object, java.lang.Runnable
	{
		// Both streams come from the constructor; the shown methods wrap them but do not close
		// them.
		private java.io.InputStream @is;
		private java.io.OutputStream os;

		// Set from the service's runRemote result; storeGraphData writes it out.
		protected internal string outputDataString;

		protected internal TSServletServiceServerInterface server;

		protected internal string serviceData;

		// Resolves the class from the server's current service name, so fetchGraphData must
		// already have run; the class needs a public no-argument constructor, and the cast throws
		// ClassCastException if it is not a TSService.
		[Throws(new string[]
		{
			"java.lang.InstantiationException",
			"java.lang.IllegalAccessException",
			"java.lang.ClassNotFoundException",
			"java.lang.NoSuchMethodException",
			"java.lang.reflect.InvocationTargetException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual TSService createHandingService()
		{
			TSSystem.useReflection("com.soldetro.service.analysis.server.TSAnalysisService");
			TSSystem.useReflection("com.soldetro.service.layout.server.SynoFenService");
			TSSystem.checkReflection(getServer().getServiceName().getServiceFullClassName());
			Class serviceClass = Class.forName(getServer().getServiceName().getServiceFullClassName());
			Constructor constructor = serviceClass.getConstructor(new Class[0]);
			TSService tsservice = (TSService)constructor.newInstance(new object[0]);
			return tsservice;
		}

		// Expects exactly two objects in order, a TSServiceName and then a String.
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void fetchGraphData()
		{
			try
			{
				// Constructing an ObjectInputStream reads the stream header at once, blocking
				// until it arrives.
				java.io.ObjectInputStream objectInputStream = new ServiceRequestObjectInputStream(getInStream());
				TSServiceName serviceName = (TSServiceName)objectInputStream.readObject();
				getServer().setServiceName(serviceName);
				// A second object that is not a String throws ClassCastException here.
				setServiceData((string)objectInputStream.readObject());
			}
			catch (ClassNotFoundException e)
			{
				TSServiceException ex = new TSServiceException(80, e.getMessage());
				ex.setOriginalException(e);
				throw ex;
			}
		}

		protected internal virtual java.io.InputStream getInStream()
		{
			return @is;
		}

		protected internal virtual java.io.OutputStream getOutStream()
		{
			return os;
		}

		protected internal virtual string getOutputDataString()
		{
			return outputDataString;
		}

		protected internal virtual TSServletServiceServerInterface getServer()
		{
			return server;
		}

		public virtual string getServiceData()
		{
			return serviceData;
		}

		// IOException from reading or writing propagates unchanged; each reflection failure maps
		// to code 80 except IllegalAccessException, which maps to 81, and unlike fetchGraphData
		// these do not attach the original exception.
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void handleRequest()
		{
			this.fetchGraphData();
			try
			{
				TSService tsservice = this.createHandingService();
				this.setOutputDataString(tsservice.runRemote(this.getServiceData()));
				this.storeGraphData();
			}
			catch (InstantiationException ex)
			{
				throw new TSServiceException(80, ex.getMessage());
			}
			catch (IllegalAccessException ex)
			{
				throw new TSServiceException(81, ex.getMessage());
			}
			catch (ClassNotFoundException ex)
			{
				throw new TSServiceException(80, ex.getMessage());
			}
			catch (NoSuchMethodException ex)
			{
				throw new TSServiceException(80, ex.getMessage());
			}
			catch (InvocationTargetException ex)
			{
				throw new TSServiceException(80, ex.getMessage());
			}
		}

		protected internal virtual void setInStream(java.io.InputStream @is)
		{
			this.@is = @is;
		}

		protected internal virtual void setOutStream(java.io.OutputStream os)
		{
			this.os = os;
		}

		protected internal virtual void setOutputDataString(string str)
		{
			this.outputDataString = str;
		}

		protected internal virtual void setServer(TSServletServiceServerInterface tssssi)
		{
			this.server = tssssi;
		}

		protected internal virtual void setServiceData(string str)
		{
			this.serviceData = str;
		}

		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void storeGraphData()
		{
			// A new ObjectOutputStream writes its own stream header before the object, so the
			// reader must open a fresh ObjectInputStream for this reply.
			ObjectOutputStream objectOutputStream = new java.io.ObjectOutputStream(this.getOutStream());
			objectOutputStream.writeObject(this.getOutputDataString());
			objectOutputStream.flush();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSServletHelper(TSServletServiceServerInterface tssssi, java.io.InputStream @is, java.io.OutputStream os)
		{
			this.setServer(tssssi);
			this.setInStream(@is);
			this.setOutStream(os);
		}

		// IOException is printed and swallowed, so the thread ends quietly; any other exception
		// leaves run.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void run()
		{
			try
			{
				this.handleRequest();
			}
			catch (IOException e)
			{
				TSSystem.printException(e);
			}
		}

		// Object stream that resolves only service name classes; the service data that follows is a
		// String, which the stream reads without resolving a class.
		private sealed class ServiceRequestObjectInputStream : java.io.ObjectInputStream
		{
			internal ServiceRequestObjectInputStream(java.io.InputStream @is) : base(@is)
			{
			}

			protected override Class resolveClass(java.io.ObjectStreamClass desc)
			{
				Class requestClass = base.resolveClass(desc);
				// Accepts TSServiceName and its subclasses only; any other class met while
				// reading, including the class of a field inside the name object, is rejected
				// before an instance is built.
				if (!ikvm.runtime.Util.getClassFromTypeHandle(typeof(TSServiceName).TypeHandle).isAssignableFrom(requestClass))
				{
					throw new java.io.InvalidClassException(desc.getName(), "Unexpected class in service request.");
				}
				return requestClass;
			}
		}
	}
}
