/*
 * Runs a service on a remote servlet by exchanging text over HTTP. run turns the input data into a
 * string with the service name's serializer. runRemote then posts the service name and that string
 * as Java serialized objects and reads one string back. The same serializer turns the reply into
 * output data, using an object table returned by the input conversion. Description queries are
 * answered by localService instead of the servlet, and replies are read through a stream that
 * refuses to resolve any class.
 */
using System;

namespace com.soldetro.service.client
{
	using System;

	[global::IKVM.Attributes.SourceFileAttribute(null)]
	[global::IKVM.Attributes.ImplementsAttribute(new global::System.String[] { "com.soldetro.service.client.TSIServiceProxy" })]
	internal class TSIServletServiceProxy : global::java.lang.Object, TSIServiceProxy
	{

		// Answers the three description methods; only run uses the servlet.
		private	TSService localService;

		// Written first in each request, and supplies the serializer used on both sides of run.
		private	TSServiceName serviceName;

		// Endpoint for every run; parsed once in the constructor.
		private	global::java.net.URL serviceServlet;

		// Sends one request per call: a new connection, the serialized service name, then the
		// input string, with one serialized string read back. Any IOException, including a class
		// refused in the reply, becomes TSServiceException code 81; ClassNotFoundException becomes
		// code 80.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "com.soldetro.service.TSServiceException" })]
		protected internal virtual global::System.String runRemote(global::System.String serviceInput)
		{
			global::com.soldetro.util.TSSystem.println("TSIServletServiceProxy debug: Starting run using strings.", 3);

			try
			{
				global::java.net.URLConnection connection = this.serviceServlet.openConnection();
				connection.setDoInput(true);
				connection.setDoOutput(true);
				// Caching is off so that each run reaches the servlet.
				connection.setUseCaches(false);
				connection.setRequestProperty("Content-Type", "application/java");
				global::java.io.OutputStream output_stream = connection.getOutputStream();
				global::java.io.ObjectOutputStream object_output = new global::java.io.ObjectOutputStream(output_stream);
				object_output.writeObject(this.serviceName);
				object_output.writeObject(serviceInput);
				// The request body must be complete before the reply stream is requested.
				object_output.flush();
				output_stream.close();
				// Java serialization writes strings without a class descriptor, so a String or
				// null reply is read without calling resolveClass. Any other object is rejected
				// with InvalidClassException.
				global::java.io.ObjectInputStream object_input = new StringOnlyObjectInputStream(connection.getInputStream());
				global::System.String service_output = (global::System.String)object_input.readObject();
				connection.getInputStream().close();
				return service_output;
			}
			catch (global::java.io.IOException ex)
			{
				throw new TSServiceException(81, ex.getMessage());
			}
			catch (global::java.lang.ClassNotFoundException ex)
			{
				throw new TSServiceException(80, ex.getMessage());
			}
		}

		// Only parses the URL; no connection is made until run. A malformed URL gives
		// TSServiceException code 81, the same code as a failed request.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "com.soldetro.service.TSServiceException" })]
		public TSIServletServiceProxy(TSServiceName tssn, global::System.String urlString)
		{

			this.serviceName = tssn;
			this.serviceServlet = null;
			try
			{
				this.serviceServlet = new global::java.net.URL(urlString);
			}
			catch (global::java.net.MalformedURLException save0)
			{
				throw new TSServiceException(81, save0.getMessage());
			}
			global::com.soldetro.util.TSSystem.println("TSIServletServiceProxy debug: Have allocated a url without any exceptions.", 3);
		}

		// The object table returned by inputDataToString must be handed to outputDataFromString,
		// so both conversions belong to the same call and the same serializer.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "com.soldetro.service.TSServiceException" })]
		public virtual void run(TSServiceInputData tssid, TSServiceOutputData tssod)
		{

			global::com.soldetro.util.TSSystem.println("TSIServletServiceProxy debug: About convert input data to string.", 3);
			// 16384 is only the starting capacity; the buffer grows for larger inputs.
			global::java.lang.StringBuffer service_input = new global::java.lang.StringBuffer(16384);
			global::com.soldetro.util.xml.TSObjectTable converted_tb = serviceName.getSerializer().inputDataToString(tssid, service_input, serviceName);
			// The check avoids building the full input text for the log when level 3 is off.
			if (global::com.soldetro.util.TSSystem.isDebugLevelOn(3))
			{
				global::com.soldetro.util.TSSystem.println(new global::java.lang.StringBuilder().append("TSIServletServiceProxy debug: About to redirect run call to actual remote service with converted input string:\n").append(service_input.toString()).append("\n.").toString(), 3);
			}
			global::System.String service_output = this.runRemote(service_input.toString());
			if (global::com.soldetro.util.TSSystem.isDebugLevelOn(3))
			{
				global::com.soldetro.util.TSSystem.println(new global::java.lang.StringBuilder().append("TSIServletServiceProxy debug: Have returned from runRemote call with output:\n").append(service_output).toString(), 3);
				// Logs the two lengths as input:output; for example, a 1200-character request and
				// a 3400-character reply print 1200:3400.
				global::com.soldetro.util.TSSystem.println(new global::java.lang.StringBuilder().append(service_input.length()).append(":").append(service_output.Length).toString(), 3);
			}
			serviceName.getSerializer().outputDataFromString(service_output, converted_tb, tssod, serviceName);
		}

		// Answered by localService, not the servlet; the returned text is logged at level 3.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::System.String getTextDescription()
		{
			global::com.soldetro.util.TSSystem.println("TSIServletServiceProxy debug: About to redirect getTextDescription call to actual service.", 3);
			global::System.String value = this.localService.getTextDescription();
			global::com.soldetro.util.TSSystem.println(new global::java.lang.StringBuilder().append("TSIServletServiceProxy debug: Have returned from getTextDescription call, value is:\n").append(value).toString(), 3);
			return value;
		}

		// Like getTextDescription, but only the call is logged, not the returned manager.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.util.option.TSOptionItemDescriptionManager getInputDescription()
		{
			global::com.soldetro.util.TSSystem.println("TSIServletServiceProxy debug: About to redirect getInputDescription call to actual service.", 3);
			global::com.soldetro.util.option.TSOptionItemDescriptionManager value = this.localService.getInputDescription();
			global::com.soldetro.util.TSSystem.println("TSIServletServiceProxy debug: Have returned from getInputDescription call.", 3);
			return value;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.util.option.TSOptionItemDescriptionManager getOutputDescription()
		{
			global::com.soldetro.util.TSSystem.println("TSIServletServiceProxy debug: About to redirect getOutputDescription call to actual service.", 3);
			global::com.soldetro.util.option.TSOptionItemDescriptionManager value = this.localService.getOutputDescription();
			global::com.soldetro.util.TSSystem.println("TSIServletServiceProxy debug: Have returned from getOutputDescription call.", 3);
			return value;
		}

		// Object stream for replies that fails on every class or proxy class descriptor, so only
		// data needing no class lookup can be read.
		private sealed class StringOnlyObjectInputStream : global::java.io.ObjectInputStream
		{
			internal StringOnlyObjectInputStream(global::java.io.InputStream input) : base(input)
			{
			}

			/// <summary>
			/// Reached for any object, array or enum descriptor in the reply; throwing here stops
			/// the read.
			/// </summary>
			protected override global::java.lang.Class resolveClass(global::java.io.ObjectStreamClass desc)
			{
				throw new global::java.io.InvalidClassException(desc.getName(), "Unexpected class in service response.");
			}

			protected override global::java.lang.Class resolveProxyClass(global::System.String[] interfaces)
			{
				throw new global::java.io.InvalidClassException("Unexpected proxy class in service response.");
			}
		}
	}
}
