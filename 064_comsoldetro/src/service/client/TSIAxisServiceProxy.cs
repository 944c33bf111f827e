/*
 * Runs a service through a proxy. run converts the input data to a string with the service name's
 * serializer, hands that string to runRemote, and passes the returned string back through the same
 * serializer into the output data, together with the object table produced during input
 * conversion. The constructor stores the service name and parses the URL, so a malformed URL
 * string fails at construction rather than at the first call. The three description getters
 * forward to the held service object, and a label can be stored and read back.
 */
using com.soldetro.util;
using IKVM.Attributes;
using java.lang;
using java.net;

namespace com.soldetro.service.client
{
	[Implements(new string[] { "com.soldetro.service.client.TSIServiceProxy" })]
	internal class TSIAxisServiceProxy : Object, TSIServiceProxy
	{
		// Target of the three description getters; the constructor leaves it null.
		private TSService service;

		private TSServiceName serviceName;

		private URL url;

		[NameSig("call", "Lorg.apache.axis.client.Call;")]
		private object call;

		private string serviceLabel;

		[Throws(new string[] { "com.soldetro.service.TSServiceException" })]
		protected internal virtual string runRemote(string input)
		{
			TSSystem.println("TSIAxisServiceProxy debug: Starting run using strings.", 3);
			throw new NoClassDefFoundError("org.apache.axis.client.Service");
		}

		// Throws TSServiceException with code 81 and the parser's message when urlstr is not a
		// valid URL; service and call both start as null.
		[Throws(new string[] { "com.soldetro.service.TSServiceException" })]
		public TSIAxisServiceProxy(TSServiceName serviceName, string urlstr)
			: base()
		{
			service = null;
			this.serviceName = serviceName;
			url = null;
			call = null;
			try
			{
				url = new URL(urlstr);
			}
			catch (MalformedURLException ex)
			{
				throw new TSServiceException(81, ex.getMessage());
			}
			TSSystem.println("TSIAxisServiceProxy debug: Have allocated a url without any exceptions.", 3);
		}

		[Throws(new string[] { "com.soldetro.service.TSServiceException" })]
		public virtual void run(TSServiceInputData input, TSServiceOutputData output)
		{
			TSSystem.println("TSIAxisServiceProxy debug: About convert input data to string.", 3);
			StringBuffer inputBuffer = new StringBuffer();
			// The returned object table is kept so that outputDataFromString below receives the
			// same table that input conversion produced.
			com.soldetro.util.xml.TSObjectTable objectTable = serviceName.getSerializer().inputDataToString(input, inputBuffer, serviceName);
			TSSystem.println(new StringBuilder().append("TSIAxisServiceProxy debug: About to redirect run call to actual remote service with converted input string:\n").append(inputBuffer.toString())
				.append("\n.")
				.ToString(), 3);
			// Holds the serialized output returned by runRemote, which the serializer then decodes
			// into output.
			string inputString = runRemote(inputBuffer.toString());
			TSSystem.println(new StringBuilder().append("TSIAxisServiceProxy debug: Have returned from runRemote call with output:\n").append(inputString)
				.ToString(), 3);
			serviceName.getSerializer().outputDataFromString(inputString, objectTable, output, serviceName);
		}

		public virtual string getTextDescription()
		{
			TSSystem.println("TSIAxisServiceProxy debug: About to redirect getTextDescription call to actual service.", 3);
			string desc = service.getTextDescription();
			TSSystem.println(new StringBuilder().append("TSIAxisServiceProxy debug: Have returned from getTextDescription call, value is:\n").append(desc)
				.ToString(), 3);
			return desc;
		}

		public virtual com.soldetro.util.option.TSOptionItemDescriptionManager getInputDescription()
		{
			TSSystem.println("TSIAxisServiceProxy debug: About to redirect getInputDescription call to actual service.", 3);
			com.soldetro.util.option.TSOptionItemDescriptionManager inputDesc = service.getInputDescription();
			TSSystem.println("TSIAxisServiceProxy debug: Have returned from getInputDescription call.", 3);
			return inputDesc;
		}

		public virtual com.soldetro.util.option.TSOptionItemDescriptionManager getOutputDescription()
		{
			TSSystem.println("TSIAxisServiceProxy debug: About to redirect getOutputDescription call to actual service.", 3);
			com.soldetro.util.option.TSOptionItemDescriptionManager outputDesc = service.getOutputDescription();
			TSSystem.println("TSIAxisServiceProxy debug: Have returned from getOutputDescription call.", 3);
			return outputDesc;
		}

		// The label is only stored here and returned by GetServiceLabel; it is null until set.
		internal virtual void SetServiceLabel(string label)
		{
			serviceLabel = label;
		}

		internal virtual string GetServiceLabel()
		{
			return serviceLabel;
		}
	}
}
