/*
 * Wraps several SOAP services behind one agent object. Each public call builds a BasicHttpBinding
 * from a shared template, adjusts its timeouts and size limits, points it at a URL from
 * CDSConfiguration, adds the stored username and password plus one shared endpoint behavior, then
 * calls the service and maps the proxy types into entity objects. The bulk device lookups split
 * the device ids into batches of MAX_DEVICES_PER_REQUEST and run one task per batch on a single
 * shared client. After waiting for all of them, they fetch detail records for the distinct ids
 * collected, in a second round. Credentials and Proxy are read each time a binding or client is
 * built, so they must be set before any call. Every download task carries the _ctsDownload token,
 * which CancelDownLoad cancels and replaces.
 */
namespace Solbetia.PartnerServices.CDS.ServiceAgent
{
    using Solbetia.PartnerServices.CDS.Entities;
    using Solbetia.PartnerServices.CDS.Utils;
    using Solbetia.PartnerServices.CDS.ServiceAgent.EoXService_2_0;
    using Solbetia.PartnerServices.CDS.ServiceAgent.FNService_2_0;
    using Solbetia.PartnerServices.CDS.ServiceAgent.MedianetService;
    using Solbetia.PartnerServices.CDS.ServiceAgent.PartyRegistrationService_2_0;
    using Solbetia.PartnerServices.CDS.ServiceAgent.PsirtService_2_0;
    using Solbetia.PartnerServices.CDS.ServiceAgent.TransactionService_2_0;
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Text;
    using System.Net;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    using System.ServiceModel.Channels;
    using CDS = Solbetia.PartnerServices.CDS;
    using System.ServiceModel.Security;
    using System.Threading.Tasks;
    using System.Threading;
    using System.Text.RegularExpressions;
    using System.Diagnostics;


	/// <summary>
	/// Each instance holds its own credentials, proxy and cancellation sources. The endpoint
	/// behavior is static, so every instance shares it.
	/// </summary>
	public class ServiceAgent : IServiceAgent.IServiceAgent
    {
        /// <summary>
        /// Sent as the application id on most requests in this class. Not every call sends it:
        /// getHardwareEoX_2_0, getFN_2_0, getSoftwareEoX_2_0 and getPSIRT_2_0 take only the
        /// transaction id and device ids.
        /// </summary>
        private const string APP_ID = "123456789";
        /// <summary>
        /// Batch size for device-id and detail-id requests. For example, 120 ids split into batches
        /// of 50, 50 and 20, which makes three concurrent tasks. PSIRT details use their own batch
        /// size of 40.
        /// </summary>
        private const int MAX_DEVICES_PER_REQUEST = 50;
        /// <summary>
        /// Request type passed to abortTransaction_2_0.
        /// </summary>
        private const string REQUEST_TYPE_CLIENT = "CLIENT";
        /// <summary>
        /// The three sizes are 65,536, 524,288 and 4,194,304 bytes. They are used for
        /// MaxBufferSize, and the large one also sets the reader quotas for string and array
        /// length.
        /// </summary>
        private const int SMALL_MESSAGE_SIZE_BUFFER = 1024*64;
        private const int MEDIUM_MESSAGE_SIZE_BUFFER = 1024*512;
        private const int LARGE_MESSAGE_SIZE_BUFFER = 1024*1024*4;
		#region Public Properties
		/// <summary>
		/// Copied into each client's WCF credentials when that client is built. A client that
		/// already exists keeps the values it was given.
		/// </summary>
		public Credentials Credentials
		{ 
			get;
			set;
		}

		/// <summary>
		/// Applied process-wide through WebRequest.DefaultWebProxy whenever a binding is built. It
		/// is also set directly on the HttpWebRequest in IsUserAuthorizedByNetAuth.
		/// </summary>
		public IWebProxy Proxy  
		{ 
			get;
			set;
		} 
		#endregion
		/// <summary>
		/// Built once per process and added to every endpoint this class creates. It carries the
		/// optional request logger and the validator.
		/// </summary>
		private static readonly IEndpointBehavior _customBehvior;

		static ServiceAgent()
		{
			// The static constructor runs only once, so IsDebugMode is read a single time. If it
			// is false at that moment, a null logger is passed and request logging stays off for
			// the life of the process, even if the setting changes later.
			LogHandler logRequestsDel = CDSConfiguration.Instance.IsDebugMode ? new LogHandler(RequestLogger) : null;
			RequestValidationHandler requestValidationDel = RequestValidator;
			_customBehvior = new ClientEndPointCustomBehavior(logRequestsDel, requestValidationDel);
		}

		/// <summary>
		/// The token of _ctsDownload is passed to every Task.Factory.StartNew in the Get*Data
		/// methods. CancelDownLoad swaps in a new source, which is why the field is not readonly.
		/// </summary>
		CancellationTokenSource _ctsDownload = new CancellationTokenSource();
		CancellationTokenSource _ctsUpload = new CancellationTokenSource();
		public ServiceAgent()
		{
			// Starts with an empty Credentials object so that SetCredentials and
			// SetServiceCredentials can dereference it without a null check.
			Credentials = new Credentials();
		}

		/// <summary>
		/// Copies the current username and password into the WCF client credentials. It must run
		/// before the channel or client makes its first call, because the credentials are taken
		/// when the channel opens.
		/// </summary>
		private void SetServiceCredentials(ClientCredentials clientCredentials)
		{
			clientCredentials.UserName.UserName = Credentials.Username;
			clientCredentials.UserName.Password = Credentials.Password;
		}
		private void SetServiceBehivors(ServiceEndpoint endPoint)
		{
			// Adds the same static behavior instance to the given endpoint.
			endPoint.Behaviors.Add(_customBehvior);
		}

        private BasicHttpBinding GetBasicHttpBindingElement()
        {
			// This line sets the process-wide default proxy, which affects every WebRequest in the
			// process, not only this agent. The binding picks it up because UseDefaultWebProxy is
			// true.
			WebRequest.DefaultWebProxy = Proxy;
            // This is the template binding: HTTPS with Basic authentication, text/UTF-8 encoding,
            // buffered transfer and 64 KB messages. Callers override the timeouts and sizes on the
            // returned object before they use it.
            BasicHttpBinding serviceBinding = new BasicHttpBinding();
            serviceBinding.CloseTimeout = TimeSpan.FromMinutes(1);
            serviceBinding.OpenTimeout = TimeSpan.FromMinutes(1);
            serviceBinding.ReceiveTimeout = TimeSpan.FromMinutes(10);
            serviceBinding.SendTimeout = TimeSpan.FromMinutes(1);
            serviceBinding.AllowCookies = false;
            serviceBinding.BypassProxyOnLocal = false;
            serviceBinding.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
            serviceBinding.MaxBufferSize = SMALL_MESSAGE_SIZE_BUFFER; //buffer size per element
            serviceBinding.MaxBufferPoolSize = 1024*512; //overall buffer
            serviceBinding.MaxReceivedMessageSize = 1024*64; //should be same as buffer size per element    
            serviceBinding.MessageEncoding = WSMessageEncoding.Text;
            serviceBinding.TextEncoding = System.Text.Encoding.UTF8;
            serviceBinding.TransferMode = TransferMode.Buffered;
            serviceBinding.UseDefaultWebProxy = true;
            // The reader quotas allow strings and arrays of up to 4 MB. This lets the methods that
            // raise MaxReceivedMessageSize to 4 MB read large payloads without also changing the
            // quotas.
            serviceBinding.ReaderQuotas = new XmlDictionaryReaderQuotas() {MaxDepth = 32, MaxStringContentLength = LARGE_MESSAGE_SIZE_BUFFER, MaxArrayLength = LARGE_MESSAGE_SIZE_BUFFER, MaxBytesPerRead = 4096, MaxNameTableCharCount = 16384 };
            // Transport mode means HTTPS, with the username and password sent as HTTP Basic
            // credentials. The Message block is only read by the message-level security modes.
            serviceBinding.Security = new BasicHttpSecurity() {
                Mode = BasicHttpSecurityMode.Transport,
                Transport = new HttpTransportSecurity() {
                    ClientCredentialType = HttpClientCredentialType.Basic,
                    ProxyCredentialType = HttpProxyCredentialType.None,
                    Realm=""
                },
                Message = new BasicHttpMessageSecurity() { 
                    ClientCredentialType = BasicHttpMessageCredentialType.UserName,
                    AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default
                }
            };
            return serviceBinding;
        }

        #region IServiceAgent Members

		/// <summary>
		/// Stores the username, password and proxy. Clients built after this call use the new
		/// values.
		/// </summary>
		public void SetCredentials(string userName, string password, IWebProxy webProxy)
		{
			Credentials.Username = userName;
			Credentials.Password = password;
			Proxy = webProxy;
		}
        /// <summary>
        /// Returns a ServicesStatus whose fields stay at their defaults when the service faults or
        /// when a status string does not parse. Exceptions other than FaultException, such as
        /// timeouts or communication errors, reach the caller.
        /// </summary>
        public Solbetia.PartnerServices.CDS.Entities.ServicesStatus GetServicesStatus(string transactionId)
        {
            Solbetia.PartnerServices.CDS.Entities.ServicesStatus serviceStatus = new Solbetia.PartnerServices.CDS.Entities.ServicesStatus();

            BasicHttpBinding serviceBinding = GetBasicHttpBindingElement();

            EndpointAddress serviceEndPointAddress = new EndpointAddress(CDSConfiguration.Instance.StatusServiceUrl);
						using (ChannelFactory<IStatusServices> serviceChannelFactory = new ChannelFactory<IStatusServices>(serviceBinding, serviceEndPointAddress))
            {
                SetServiceCredentials(serviceChannelFactory.Credentials);
                SetServiceBehivors(serviceChannelFactory.Endpoint);

                IStatusServices serviceChannel = serviceChannelFactory.CreateChannel();
                try
                {
                    GetServiceStatusResponseWrapper serviceStatusResponse = serviceChannel.GetServiceStatus(new GetServiceStatusRequest() { TransactionId = transactionId });
                    CDS.Entities.ServiceStatusType serviceType;
                    // The parse ignores case, so a string that differs from an enum member name
                    // only in letter case still matches. Enum.TryParse also accepts numeric
                    // strings: "2" yields the value 2 even if no member has that value.
                    if (Enum.TryParse(serviceStatusResponse.ServiceStatusResponse.CosStatus, true, out serviceType))
                        serviceStatus.CosStatus = serviceType;
                    serviceType = 0;
                    if (Enum.TryParse(serviceStatusResponse.ServiceStatusResponse.IPv6Status, true, out serviceType))
                        serviceStatus.IPv6Status = serviceType;
                    serviceType = 0;
                    if (Enum.TryParse(serviceStatusResponse.ServiceStatusResponse.MedianetStatus, true, out serviceType))
                        serviceStatus.MedianetStatus = serviceType;
                }
                catch (System.ServiceModel.FaultException)
                {
                }
            }
            return serviceStatus;
        }

		/// <summary>
		/// Submits an IPv6 report request with a 3-minute send timeout. It returns true for SUCCESS
		/// or SUBMITTED, and also on a timeout. It returns false on a fault or any other status.
		/// </summary>
		public Boolean SubmitIPv6Request(string transactionId)
		{
            BasicHttpBinding serviceBinding = GetBasicHttpBindingElement();
            serviceBinding.SendTimeout = TimeSpan.FromMinutes(3);

            EndpointAddress serviceEndPointAddress = new EndpointAddress(CDSConfiguration.Instance.IPv6ServiceUrl);

						using (ChannelFactory<IIPv6SubmitReportService> serviceChannelFactory =
							new ChannelFactory<IIPv6SubmitReportService>(serviceBinding, serviceEndPointAddress))
			{
				SetServiceCredentials(serviceChannelFactory.Credentials);
                SetServiceBehivors(serviceChannelFactory.Endpoint);

                IIPv6SubmitReportService serviceChannel = serviceChannelFactory.CreateChannel();

				try
				{
					// The last two constructor arguments of the request wrapper are passed as
					// null.
					SubmitReportResponse response = serviceChannel.SubmitReport(new SubmitReportRequestObjectWrapper(APP_ID, transactionId, null, null));
					return response.Status == SubmitReportResponseStatus.SUCCESS || response.Status == SubmitReportResponseStatus.SUBMITTED;
				}
				catch (TimeoutException)
				{
					// A client-side timeout gives the same true as an accepted submission, so the
					// caller cannot tell the two apart from the return value.
					return true;
				}
				catch (FaultException)
				{
				}
			}
			return false;
		}


        /// <summary>
        /// Downloads the IPv6 assessment report as raw bytes, or returns null on a FaultException.
        /// Other exceptions reach the caller.
        /// </summary>
        public byte[] GetIpv6AssesmentReport(string transactionId)
        {
            BasicHttpBinding serviceBinding = GetBasicHttpBindingElement();
            // Timeouts are 20 minutes in both directions, and messages up to 4 MB are accepted. In
            // buffered mode MaxBufferSize must equal MaxReceivedMessageSize, which is why both are
            // 4 MB here.
            serviceBinding.ReceiveTimeout = TimeSpan.FromMinutes(20);
            serviceBinding.SendTimeout = TimeSpan.FromMinutes(20);
            serviceBinding.MaxBufferSize = LARGE_MESSAGE_SIZE_BUFFER;
            serviceBinding.MaxBufferPoolSize = 1024 * 1024 * 8;
            serviceBinding.MaxReceivedMessageSize = 1024 * 1024 * 4;

            EndpointAddress serviceEndPointAddress = new EndpointAddress(CDSConfiguration.Instance.IPv6ServiceUrl);

						using (ChannelFactory<IIPv6AssesmentReportService> serviceChannelFactory =
							new ChannelFactory<IIPv6AssesmentReportService>(serviceBinding, serviceEndPointAddress))
            {
                SetServiceCredentials(serviceChannelFactory.Credentials);
                SetServiceBehivors(serviceChannelFactory.Endpoint);

                IIPv6AssesmentReportService serviceChannel = serviceChannelFactory.CreateChannel();
                try
                {
                    IPv6AssesmentReportResponse response = serviceChannel.GetIpv6AssesmentReport(
                        new IPv6AssesmentReportRequestObject() {
                            ApplicationId = APP_ID,
                            TransactionId = transactionId,
                            UserId = "?"
                        });
                    return response.WordReport;
                }
                catch (FaultException)
                {
                }
            }
            return null;
        }


        /// <summary>
        /// Same binding setup as GetIpv6AssesmentReport. Returns the response's Response object, or
        /// null on a FaultException.
        /// </summary>
        public CDS.Entities.IPv6ScorecardResponse GetIpv6Scorecard(string transactionId)
        {
            BasicHttpBinding serviceBinding = GetBasicHttpBindingElement();
            serviceBinding.ReceiveTimeout = TimeSpan.FromMinutes(20);
            serviceBinding.SendTimeout = TimeSpan.FromMinutes(20);
            serviceBinding.MaxBufferSize = LARGE_MESSAGE_SIZE_BUFFER;
            serviceBinding.MaxBufferPoolSize = 1024 * 1024 * 8;
            serviceBinding.MaxReceivedMessageSize = 1024 * 1024 * 4;

            EndpointAddress serviceEndPointAddress = new EndpointAddress(CDSConfiguration.Instance.IPv6ServiceUrl);

						using (ChannelFactory<IIPv6ScorecardService> serviceChannelFactory =
							new ChannelFactory<IIPv6ScorecardService>(serviceBinding, serviceEndPointAddress))
            {
                SetServiceCredentials(serviceChannelFactory.Credentials);
                SetServiceBehivors(serviceChannelFactory.Endpoint);

                IIPv6ScorecardService serviceChannel = serviceChannelFactory.CreateChannel();
                try
                {
                    IPv6ScorecardResponseWrapper response = serviceChannel.GetIpv6Scorecard(
                        new IPv6ScorecardRequest()
                        {
                            ApplicationId = APP_ID,
                            TransactionId = transactionId,
                            UserId = "?"
                        });
                    return response.Response;
                }
                catch (FaultException)
                {
                }
            }
            return null;
        }



        /// <summary>
        /// Builds a Medianet client using the template 64 KB limits and a 10-minute receive
        /// timeout. Exceptions during setup are caught here, not passed to the caller.
        /// </summary>
        private MedianetServiceClient GetMedianetServiceClient()
        {
            MedianetServiceClient serviceClient = null;
            try
            {
                BasicHttpBinding serviceBinding = GetBasicHttpBindingElement();
                serviceBinding.ReceiveTimeout = TimeSpan.FromMinutes(10);

                EndpointAddress serviceEndPointAddress = new EndpointAddress(CDSConfiguration.Instance.MediaNetServiceUrl);
                serviceClient = new MedianetServiceClient(serviceBinding, serviceEndPointAddress);
                SetServiceCredentials(serviceClient.ClientCredentials);
                SetServiceBehivors(serviceClient.Endpoint);
            }
            catch
            {
                if (serviceClient != null) serviceClient.Close();
            }
            return serviceClient;
        }

        /// <summary>
        /// Submiting a request for MediaNet. Since medianet does not use transactions, only one request can be submited for 
        /// each client at a time.
        /// </summary>
        /// <param name="medianetDevices">The devices to assess, each with its device id, focus area and place in network.</param>
        /// <returns>Returns true if the operation succeeded</returns>
        public bool SubmitMedianetRequest(string transactionId, IEnumerable<IMedianetInfo> medianetDevices)
        {
            // The using block disposes the client even when the call throws.
            using (MedianetServiceClient serviceClient = GetMedianetServiceClient())
            {
                try
                {
                    List<runMedianetAssessmentRequestQuestionnaireDevice> devices = new List<runMedianetAssessmentRequestQuestionnaireDevice>();
                    // Each device becomes one questionnaire entry with a single focus area.
                    // FocusArea and PlaceInNetwork go over the wire as their ToString() text,
                    // which for enums is the member name. A null medianetDevices throws before any
                    // request is sent.
                    foreach (IMedianetInfo info in medianetDevices)
                        devices.Add(new runMedianetAssessmentRequestQuestionnaireDevice()
                        {
                            deviceId = info.DeviceId,
                            focusAreas = new string[] { info.FocusArea.ToString() },
                            pin = info.PlaceInNetwork.ToString()
                        });

                    serviceClient.runMedianetAssessment(
                            new runMedianetAssessmentRequest()
                            {
                                applicationId = APP_ID,
                                transactionId = transactionId,
                                questionnaire = new runMedianetAssessmentRequestQuestionnaire()
                                {
                                    devices = devices.ToArray()
                                }
                            });
                    // This method only ever returns true. A FaultException is rethrown unchanged,
                    // and every other exception also reaches the caller.
                    return true;
                }
                catch (FaultException)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns one MedinetDataObj per device in the report. It returns null when the service
        /// returns no report, or when any exception occurs, including faults and mapping errors.
        /// </summary>
        public IEnumerable<IMedinetDataObj> GetMedianetAssesmentReport(string transactionId)
        {
            using (MedianetServiceClient serviceClient = GetMedianetServiceClient())
            {
                // The binding object the client was built with is changed before any call is made
                // on the client. It is raised to the same 4 MB limits as the other report
                // downloads.
                BasicHttpBinding serviceBinding = serviceClient.ChannelFactory.Endpoint.Binding as BasicHttpBinding;
                serviceBinding.MaxBufferSize = LARGE_MESSAGE_SIZE_BUFFER;
                serviceBinding.MaxBufferPoolSize = 1024 * 1024 * 8;
                serviceBinding.MaxReceivedMessageSize = 1024 * 1024 * 4;

                try
                {
                    List<CDS.Entities.MedinetDataObj> retDevices = new List<CDS.Entities.MedinetDataObj>();
                    deviceList assessmentReport = serviceClient.getMedianetReport(APP_ID, transactionId);
                    if (assessmentReport == null)
                        return null;
                    // An empty devices array gives an empty list. A null devices array throws
                    // here, and that exception ends in the catch below, which returns null.
                    foreach (CDS.ServiceAgent.MedianetService.deviceDTO deviceInfo in assessmentReport.devices)
                    {
                        CDS.Entities.MedinetDataObj dataObj = new CDS.Entities.MedinetDataObj();

                        dataObj.DeviceId = deviceInfo.deviceId;
                        dataObj.FocusArea = deviceInfo.focusArea;
                        dataObj.MedianetEnabled = deviceInfo.medianetEnabled;
                        dataObj.Pin = deviceInfo.pin;
                        dataObj.Ipaddress = deviceInfo.ipAddress;
                        dataObj.ProductFamily = deviceInfo.productFamily;
                        dataObj.RecommendedPackage = deviceInfo.recommendedPackage;
                        dataObj.ManagedDeviceId = deviceInfo.managedDeviceId;
                        dataObj.PhysicalElementId = deviceInfo.physicalElementId;
                        dataObj.SoftwareElementId = deviceInfo.softwareElementId;
                        dataObj.SoftwareVersion = deviceInfo.softwareVersion;
                        dataObj.TrxnId = deviceInfo.trxnId;
                        retDevices.Add(dataObj);
                    }

                    return retDevices;
                }
                catch (FaultException)
                {
                    return null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

		public void CancelDownLoad()
		{
			// Cancels the token held by tasks already queued, then installs a new source so later
			// calls start uncancelled. A task cancelled before it starts never runs. The task
			// bodies never check the token, so a task that is already running finishes its service
			// call anyway. The caller of WaitAll then receives an AggregateException that contains
			// the cancellations.
			_ctsDownload.Cancel();
			_ctsDownload = new CancellationTokenSource();
		}

		public void CancelUploadLoad()
		{
			// Does the same swap for the upload source.
			_ctsUpload.Cancel();
			_ctsUpload = new CancellationTokenSource();
		}
        /// <summary>
        /// Transaction client with a 10-minute receive timeout and 4 MB messages, which must equal
        /// MaxBufferSize in buffered mode. Its buffer pool is 64 KB.
        /// </summary>
        private TransactionService_2_0Client GetTransactionServiceClient()
        {
            TransactionService_2_0Client serviceClient = null;
            try
            {
                BasicHttpBinding serviceBinding = GetBasicHttpBindingElement();
                serviceBinding.ReceiveTimeout = TimeSpan.FromMinutes(10);
                serviceBinding.MaxBufferSize = LARGE_MESSAGE_SIZE_BUFFER;
                serviceBinding.MaxBufferPoolSize = 1024 * 64;
                serviceBinding.MaxReceivedMessageSize = 1024 * 1024 * 4; 

                EndpointAddress serviceEndPointAddress = new EndpointAddress(CDSConfiguration.Instance.TransactionServiceUrl);
                serviceClient = new TransactionService_2_0Client(serviceBinding, serviceEndPointAddress);
                SetServiceCredentials(serviceClient.ClientCredentials);
                SetServiceBehivors(serviceClient.Endpoint);
            }
            catch
            {
                if (serviceClient != null) serviceClient.Close();
                serviceClient = null;
            }
            return serviceClient;
        }

        /// <summary>
        /// EoX client with 4 MB messages and an 8 MB buffer pool. GetHardwareData and
        /// GetSoftwareData share one instance of it across their tasks.
        /// </summary>
        private EoXService_2_0Client GetEoXServiceClient()
        {
            EoXService_2_0Client serviceClient = null;
            try
            {
                BasicHttpBinding serviceBinding = GetBasicHttpBindingElement();
                serviceBinding.ReceiveTimeout = TimeSpan.FromMinutes(10);
                serviceBinding.MaxBufferSize = LARGE_MESSAGE_SIZE_BUFFER;
                serviceBinding.MaxBufferPoolSize = 1024 * 1024 * 8;
                serviceBinding.MaxReceivedMessageSize = 1024 * 1024 * 4; 

                EndpointAddress serviceEndPointAddress = new EndpointAddress(CDSConfiguration.Instance.EoXServiceUrl);
                serviceClient = new EoXService_2_0Client(serviceBinding, serviceEndPointAddress);
                SetServiceCredentials(serviceClient.ClientCredentials);
                SetServiceBehivors(serviceClient.Endpoint);
            }
            catch
            {
                if (serviceClient != null) serviceClient.Close();
            }
            return serviceClient;
        }

        /// <summary>
        /// FN client with a 4-minute send timeout and 4 MB messages.
        /// </summary>
        private FNService_2_0Client GetFNServiceClient()
        {
            FNService_2_0Client serviceClient = null;
            try
            {
                BasicHttpBinding serviceBinding = GetBasicHttpBindingElement();
                serviceBinding.ReceiveTimeout = TimeSpan.FromMinutes(10);
                serviceBinding.SendTimeout = TimeSpan.FromMinutes(4);
                serviceBinding.MaxBufferSize = LARGE_MESSAGE_SIZE_BUFFER;
                serviceBinding.MaxBufferPoolSize = 1024 * 128;
                serviceBinding.MaxReceivedMessageSize = 1024 * 1024 * 4; 

                EndpointAddress serviceEndPointAddress = new EndpointAddress(CDSConfiguration.Instance.FNServiceUrl);
                serviceClient = new FNService_2_0Client(serviceBinding, serviceEndPointAddress);
                SetServiceCredentials(serviceClient.ClientCredentials);
                SetServiceBehivors(serviceClient.Endpoint);
            }
            catch
            {
                if (serviceClient != null) serviceClient.Close();
            }
            return serviceClient;
        }

        /// <summary>
        /// PSIRT client that keeps the 64 KB message limit. Every PSIRT response must therefore fit
        /// in 64 KB.
        /// </summary>
        private PsirtService_2_0Client GetPsirtServiceClient()
        {
            PsirtService_2_0Client serviceClient = null;
            try
            {
                BasicHttpBinding serviceBinding = GetBasicHttpBindingElement();
                serviceBinding.ReceiveTimeout = TimeSpan.FromMinutes(10);
                serviceBinding.MaxBufferSize = SMALL_MESSAGE_SIZE_BUFFER;
                serviceBinding.MaxBufferPoolSize = 1024 * 128;
                serviceBinding.MaxReceivedMessageSize = 1024 * 64; 


                EndpointAddress serviceEndPointAddress = new EndpointAddress(CDSConfiguration.Instance.PsirtServiceUrl);
                serviceClient = new PsirtService_2_0Client(serviceBinding, serviceEndPointAddress);
                SetServiceCredentials(serviceClient.ClientCredentials);
                SetServiceBehivors(serviceClient.Endpoint);
            }
            catch
            {
                if (serviceClient != null) serviceClient.Close();
            }
            return serviceClient;
        }


        /// <summary>
        /// Tells the transaction service that the upload is finished and returns its reply string.
        /// Faults reach the caller.
        /// </summary>
        public String UploadComplete(string transactionId)
        {
            using (TransactionService_2_0Client client = GetTransactionServiceClient())
            {
                return client.uploadComplete_2_0(APP_ID, transactionId);
            }
        }

        /// <summary>
        /// Returns the transaction status string. On a fault it returns the fault's message
        /// instead, so the caller gets one or the other without any marker telling which.
        /// </summary>
        public String GetTransactionStatus(string transactionId)
        {
            using (TransactionService_2_0Client client = GetTransactionServiceClient())
            {
                try
                {
                    return client.getTransactionStatus_2_0(APP_ID, transactionId).transactionStatus;
                }
                catch (FaultException e)
                {
                    return e.Message;
                }
            }
        }


		/// <summary>
		/// Fetches device inventory in batches of MAX_DEVICES_PER_REQUEST, all concurrently on one
		/// client. Only devices that have a reference id and a top-level (chassis) physical element
		/// are kept, and the result order does not follow deviceIds. The out parameter is assigned
		/// only after every batch succeeds. If any batch faults or is cancelled, the flattened
		/// AggregateException propagates.
		/// </summary>
		public void GetTransactionData(string transactionId, IEnumerable<string> deviceIds, out IEnumerable<ITransactionDeviceData> devicesData)
		{
			// deviceIds is enumerated again for each Count() and Skip() in the loop, so it must
			// yield the same items every time.
			List<ITransactionDeviceData> ret = new List<ITransactionDeviceData>(deviceIds.Count());

			using (TransactionService_2_0Client client = GetTransactionServiceClient())
			{
				int startCount = 0;
				List<Task> tasks = new List<Task>();
				// Guards ret: the tasks run on pool threads and List<T> is not thread-safe.
				Object syncObj = new Object();
				while (startCount < deviceIds.Count())
				{
					// ids is declared inside the loop, so each task's closure captures its own
					// batch and not a shared variable.
					String[] ids = deviceIds.Skip(startCount).Take(MAX_DEVICES_PER_REQUEST).ToArray();
					startCount += MAX_DEVICES_PER_REQUEST;
					tasks.Add(Task.Factory.StartNew(() =>
					{
                                        // "ALL" is passed as the fourth argument of
                                        // getTransactionData_2_0.
                                        var res = client.getTransactionData_2_0(APP_ID, transactionId, ids, "ALL");
						if (res != null)
						{
							var tmp = new List<ITransactionDeviceData>(res.Count());
							for (int i = 0; i < res.Count(); i++)
							{
                                var curRes = res[i];
								// Entries without a reference id or without physical elements are
								// dropped without any error.
								if (curRes.partyReferenceId != null  && curRes.physical != null && curRes.physical.physicalElements != null && curRes.physical.physicalElements.Count() > 0)
								{
									// The chassis is taken to be the first physical element with a
									// null or empty parent id. If there is none, the device is
									// dropped, because tmp.Add happens only inside the chassis
									// branch.
									var chasis = curRes.physical.physicalElements.Where(p=>String.IsNullOrEmpty(p.parentPhysicalElementId)).FirstOrDefault();
									TransactionDeviceData obj = new TransactionDeviceData()
									{
										Id = curRes.partyReferenceId,
										Url = curRes.urlInfo
									};
									if (chasis != null)
									{
										obj.ProductTypeName = chasis.productTypeName;
										obj.SerialNumber = chasis.serialNum;
										// Module trees are copied recursively. A chassis with no
										// modules gets a null Modules value, not an empty list.
										var modules = CreateModule(chasis.module);
										obj.Modules = modules;
										// The greedy Name group backs off until a space, digits
										// and another space follow. For example, "Edge Router 2900
										// Series" gives Name "Edge Router" and Number "2900". With
										// several numbers, the last number followed by a space
										// wins. A name with no such pattern leaves ProductFamily
										// unset.
										var m = Regex.Match(chasis.productFamilyName, @"(?<Name>(\w|\s)*)\s(?<Number>\d*)\s.*");
										if (m.Success)
										{
											obj.ProductFamily = new ProductFamily() { Name = m.Groups["Name"].Value, Number = m.Groups["Number"].Value };
										}
										obj.Contract = new Contract()
										{
											Number = chasis.contractNum,
											Status = chasis.contractStatusDesc,
											StartDate = chasis.covStartDate,
											EndDate = chasis.covEndDate,
											ShipDate = chasis.shipDate,
											ServiceLevel = chasis.serviceLevelDesc
										};
										// Parsed as an integer using en-US rules, with 0 when the
										// value is null. For example, "524288" becomes 524288, but
										// "1,024" throws a FormatException, which faults the whole
										// batch.
										obj.MemorySize = ((chasis.installedMemoryAmt != null) ? long.Parse(chasis.installedMemoryAmt, CultureInfo.GetCultureInfo("en-Us")) : 0);
										obj.CatalogNumber = chasis.physicalElementName;
										tmp.Add(obj);
									}
								}
							}

							// Each task builds its results in a local list and takes the lock only
							// once, to append them.
							lock (syncObj)
								ret.AddRange(tmp);
						}
					}, _ctsDownload.Token));
				}
				try
				{
					// WaitAll throws if any task faulted or was cancelled. Flatten merges nested
					// AggregateExceptions into one level before rethrowing.
					Task.WaitAll(tasks.ToArray());
				}
				catch (AggregateException ae)
				{
					throw ae.Flatten();
				}
			}
			// This is reached only when every batch completed, so on failure the caller gets an
			// exception and no partial data.
			devicesData = ret;
		}

		

        /// <summary>
        /// Converts a proxy module array into entity modules, recursing into each module's children
        /// depth-first. A null array returns null, so leaf modules end up with null Modules.
        /// </summary>
        private static List<Module> CreateModule(CDS.ServiceAgent.TransactionService_2_0.Module[] modules)
        {
            List<Module> retModule = new List<Module>();
            if (modules == null)
                return null;

            foreach (CDS.ServiceAgent.TransactionService_2_0.Module module in modules)
            {
                var retModuleInternal = CreateModuleInternal(module);
                retModuleInternal.Modules = CreateModule(module.module);
                retModule.Add(retModuleInternal);
            }
            return retModule;
        }
        /// <summary>
        /// Maps one module's contract, identity and serial fields. ProductID is a lazy query over
        /// the proxy array that skips null ids, and it is evaluated again each time it is
        /// enumerated.
        /// </summary>
        private static Module CreateModuleInternal(CDS.ServiceAgent.TransactionService_2_0.Module mo)
        {
            var mod = new Module()
            {
                Contruct = new Contract()
                {
                    Number = mo.contractNum,
                    Status = mo.contractStatusDesc,
                    StartDate = mo.covStartDate,
                    EndDate = mo.covEndDate,
                    ShipDate = mo.shipDate,
                    ServiceLevel = mo.serviceLevelDesc
                },
                ProductFamilyName = mo.productFamilyName,
                SerialNoConfidenceLevel = mo.serialNoConfidenceLevel,
                SerialNumber = mo.serialNum,
                SnmpName = mo.snmpName,
                ProductID = mo.productID.Where(p => p.productId != null).Select(p => p.productId)
            };
            return mod;
        }
        /// <summary>
        /// Collects hardware EoX ids per device in concurrent batches. It then fetches the bulletin
        /// and the migration details for the distinct EoX ids, in further concurrent batches.
        /// Devices without EoX entries are absent from devicesHW. Migration data is attached only
        /// to ids that also returned a bulletin.
        /// </summary>
        public void GetHardwareData(String transactionId, IEnumerable<string> deviceIds, out IDictionary<string, IHardwareDeviceData> devicesHW, out IDictionary<string, IHardwareEoxInfo> hwEoXInfo)
        {
            IDictionary<string, IHardwareDeviceData> ret;
            // Beyond one batch, several tasks write into ret at the same time, so a
            // ConcurrentDictionary is used. Its concurrency level is count / 50; for example, 120
            // ids give level 2 and capacity 120. With 50 or fewer ids there is one task, so a
            // plain Dictionary is enough.
            if (deviceIds.Count() > MAX_DEVICES_PER_REQUEST)
                ret = new ConcurrentDictionary<String, IHardwareDeviceData>(deviceIds.Count() / MAX_DEVICES_PER_REQUEST, deviceIds.Count());
            else
                ret = new Dictionary<String, IHardwareDeviceData>(deviceIds.Count());
            hwEoXInfo = new Dictionary<string, IHardwareEoxInfo>();

            using (EoXService_2_0Client client = GetEoXServiceClient())
            {
                int startCount = 0;
                List<Task> tasks = new List<Task>();
                while (startCount < deviceIds.Count())
                {
                    String[] ids = deviceIds.Skip(startCount).Take(MAX_DEVICES_PER_REQUEST).ToArray();
                    startCount += MAX_DEVICES_PER_REQUEST;
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            // Unlike the migration call, this request carries only the transaction
                            // id and the device ids.
                            var res = client.getHardwareEoX_2_0(transactionId, ids);

                            // Devices whose EoX list is null or empty produce no element, so they
                            // get no key.
                            var tmp =
                                from dev in res
                                where dev.deviceHardwareEoX != null && dev.deviceHardwareEoX.Count() > 0
                                select new { ID = dev.partyReferenceId, HW = new HardwareDeviceData()
                                                                                {
                                                                                    ProductId = dev.deviceHardwareEoX.Where(p => p.productId != null).Select(p => p.productId),
                                                                                    HWEoXId = dev.deviceHardwareEoX.Where(d => d.hardwareEoXId != null).Select(d => d.hardwareEoXId)
                                                                                }
                                };
                            // Keys are written with the indexer, so a device id repeated across
                            // batches keeps whichever batch wrote last.
                            foreach (var k in tmp)
                                ret[k.ID] = new HardwareDeviceData() { HWEoXId = k.HW.HWEoXId, ProductId = k.HW.ProductId };
                        }
                        catch (Exception e)
                        {
                            // Debug.WriteLine is compiled only into debug builds. The exception is
                            // rethrown so the task still faults and WaitAll reports it.
                            Debug.WriteLine(e);
                            throw;
                        }

                    }, _ctsDownload.Token));
                }
                try
                {
                    Task.WaitAll(tasks.ToArray());

                }
                catch (AggregateException ae)
                {
                    throw ae.Flatten();
                }
                // Copies into a plain Dictionary, so the caller always gets a Dictionary, never
                // the ConcurrentDictionary.
                devicesHW = new Dictionary<String, IHardwareDeviceData>(ret.Count);
                List<String> HWEoXIds = new List<string>();
                foreach (var p in ret)
                {
                    devicesHW[p.Key] = p.Value;
                    // Enumerating HWEoXId runs its lazy null-filtering query over the proxy array
                    // at this point.
                    HWEoXIds.AddRange(p.Value.HWEoXId);
                }
                if (HWEoXIds.Count > 0)
                {

                    // Duplicate EoX ids shared by several devices are requested only once.
                    var ids = HWEoXIds.Distinct().ToArray();
                    List<Task<HardwareEoXBulletin[]>> bulletinTasks = new List<Task<HardwareEoXBulletin[]>>();
                    List<Task<HardwareEoXMigPIDDetails[]>> migrationTasks = new List<Task<HardwareEoXMigPIDDetails[]>>();
                    // For example, 120 distinct ids start batches at 0, 50 and 100, which gives
                    // three bulletin tasks and three migration tasks, all running together.
                    for (int eoxStart = 0; ids.Count() > eoxStart; eoxStart += MAX_DEVICES_PER_REQUEST)
                    {
                        // idsk is computed outside the lambdas, so each pair of tasks uses its own
                        // batch and not the changing eoxStart.
                        var idsk = ids.Skip(eoxStart).Take(MAX_DEVICES_PER_REQUEST).ToArray();
                        bulletinTasks.Add(Task.Factory.StartNew(() =>
                        {
                            return client.getHardwareEoXBulletin_2_0(idsk);

                        }, _ctsDownload.Token));
                        migrationTasks.Add(Task.Factory.StartNew(() =>
                        {
                            return client.getHWEoxMigrationPIDs_2_0(APP_ID, transactionId, idsk);
                        }, _ctsDownload.Token));
                    }
                    try
                    {
                        Task.WaitAll(bulletinTasks.Concat<Task>(migrationTasks).ToArray());
                    }
                    catch (AggregateException ae)
                    {
                        throw ae.Flatten();
                    }
                    foreach (var tsk1 in bulletinTasks)
                    {
                        if (tsk1.IsFaulted || tsk1.IsCanceled)
                            continue;
                        foreach (var res in tsk1.Result)
                        {
                            // Keyed by the bulletin's EoX id. A repeated id overwrites the earlier
                            // entry.
                            hwEoXInfo[res.hardwareEoXId]
                            = new HardwareEoxInfo()
                            {
                                Id = res.hardwareEoXId,
                                Url = res.bulletinURL,
                                Number = res.bulletinNumber,
                                Name = res.bulletinName,
                                PID = res.bulletinPID,
                                EndOfLifeExternalAnnouncement = res.endOfLifeExternalAnnouncementDate,
                                EndOfRoutineFailureAnalysis = res.endOfHardwareRoutineFailureAnalysisDate,
                                EndOfSale = res.endOfSaleDate,
                                EndOfServiceContractRenewal = res.endOfHardwareServiceContractRenewalDate,
                                EndOfSoftwareMaintenanceReleases = res.endOfSoftwareMaintenanceReleasesDate,
                                EndOfSupport = res.endOfLastDateOfSupport
                            };
                        }
                    }
                    foreach (var tsk2 in migrationTasks)
                    {
                        if (tsk2.IsFaulted || tsk2.IsCanceled)
                            continue;
                        foreach (var res in tsk2.Result)
                        {
                            // The migration record's id is converted to a string so it can match
                            // the bulletin keys. Records whose id got no bulletin are skipped.
                            var keyEox = res.hardwareEOXId.ToString();
                            if (res.migrationPIDObjects != null && hwEoXInfo.ContainsKey(keyEox))
                            {
                                // MigrationPId is assigned as a lazy Select over the proxy
                                // objects, so it is rebuilt each time it is enumerated.
                                hwEoXInfo[keyEox]
                                .MigrationPId = res.migrationPIDObjects.Select(d => new HardwareEoxMigrationInfo()
                                {
                                    PAICode = d.migrationPAICode,
                                    PAIDesc = d.migrationPAIDesc,
                                    PAIText = d.migrationPAIText,
                                    PID = d.migrationPID,
                                    ProductDataUrl = d.migrationProductDataUrl,
                                    ProductModel = d.migrationProductModel,
                                    ProductPageUrl = d.migrationProductPageUrl,
                                    ProductPaperUrl = d.migrationProductPaperUrl,
                                    ProductSeries = d.migrationProductSeries,
                                    PromotionText = d.migrationPromotionText,
                                    PromotionUrl = d.migrationPromotionUrl
                                });
                            }
                        }
                    }
                }
            }


        }
        /// <summary>
        /// Fetches field-notice matches per device in concurrent batches, then fetches the details
        /// for the distinct notice ids, also in batches. fnInfo stays null when no device has a
        /// match, so the caller has to handle null as well as an empty dictionary.
        /// </summary>
        public void GetFNData(String transactionId, IEnumerable<string> deviceIds, out IDictionary<string, IEnumerable<IFNDeviceData>> devicesFN, out IDictionary<string,  IFNInfo> fnInfo)
        {
            IDictionary<string, IEnumerable<IFNDeviceData>> ret;
            if (deviceIds.Count() > MAX_DEVICES_PER_REQUEST)
                ret = new ConcurrentDictionary<String, IEnumerable<IFNDeviceData>>(deviceIds.Count() / MAX_DEVICES_PER_REQUEST, deviceIds.Count());
            else
                ret = new Dictionary<String, IEnumerable<IFNDeviceData>>(deviceIds.Count());
            fnInfo = null;
            using (FNService_2_0Client client = GetFNServiceClient())
            {
                int startCount = 0;
                List<Task> tasks = new List<Task>();
                while (startCount < deviceIds.Count())
                {
                    String[] ids = deviceIds.Skip(startCount).Take(MAX_DEVICES_PER_REQUEST).ToArray();
                    startCount += MAX_DEVICES_PER_REQUEST;
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        // Each device's deviceFN entries hold parallel arrays. matchReason and
                        // matchConfidence are read at the same index as fnId, so they must be at
                        // least as long as fnId, or the batch faults with an
                        // IndexOutOfRangeException.
                        var res = client.getFN_2_0(transactionId, ids);
                        foreach (var fn in res)
                        {
                            if (fn.partyRefId != null && fn.deviceFN != null && fn.deviceFN.Length > 0)
                            {
                                var lst = new List<IFNDeviceData>();
                                foreach (var dev in fn.deviceFN)
                                {
                                    for (int i = 0; i < dev.fnId.Length; i++)
                                    {
                                        lst.Add(new FNDeviceData() { Id = dev.fnId[i], MatchReason = dev.matchReason[i], MatchConfidence = dev.matchConfidence[i] });
                                    }
                                }

                                // All deviceFN entries for one device are merged into a single
                                // list under its party reference id.
                                ret[fn.partyRefId] = lst ;
                            }
                        }
                    }, _ctsDownload.Token));
                }
                try
                {
                    Task.WaitAll(tasks.ToArray());
                }
                catch (AggregateException ae)
                {
                    throw ae.Flatten();
                }
                catch (OperationCanceledException e)
                {
                    throw e;
                }
                devicesFN = ret;
                // FNIds is a lazy query over devicesFN. Count, Distinct and Skip each re-run it.
                IEnumerable<String> FNIds = devicesFN.Values.SelectMany(devices => devices).Select(d => d.Id);
                if (FNIds.Count() > 0)
                {
                    FNIds = FNIds.Distinct();
                    int detailsStart = 0;
                    fnInfo = new Dictionary<string, IFNInfo>();
                    List<Task<FNDetails[]>> detailTasks = new List<Task<FNDetails[]>>();
                    while (FNIds.Count() > detailsStart)
                    {
                        // For example, 75 distinct ids are requested as batches of 50 and 25.
                        String[] ids = FNIds.Skip(detailsStart).Take(MAX_DEVICES_PER_REQUEST).ToArray();
                        detailsStart += MAX_DEVICES_PER_REQUEST;
                        detailTasks.Add(Task.Factory.StartNew(() =>
                            {
                                return client.getFNDetails_2_0(ids.ToArray());
                            }, _ctsDownload.Token));
        
                    }
                    try
                    {
                        Task.WaitAll(detailTasks.ToArray());
                    }
                    catch (AggregateException ae)
                    {
                        throw ae.Flatten();
                    }
                    foreach (var task in detailTasks)
                    {
                        if (task.IsFaulted || task.IsCanceled)
                            continue;
                        foreach (var res in task.Result)
                        {
                            // Details without a notice name are left out. A notice id can
                            // therefore appear in devicesFN without having an entry in fnInfo.
                            if (res.fieldNoticeName != null)
                            {
                                fnInfo[res.fnId] = new FNInfo()
                                {
                                    Id = res.fnId,
                                    Name = res.fieldNoticeName,
                                    Url = res.fieldNoticeURL,
                                    DistributionCode = res.distributionCode,
                                    FirstPublishDate = res.firstPublishDate,
                                    LastRevision = res.lastRevisionDate,
                                    PublishUser = res.publishUserId,
                                    Status = res.status
                                };
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Collects software EoX records per device in concurrent batches, then fetches the
        /// bulletins for all distinct software EoX ids. swEoXInfo is always a dictionary, which is
        /// empty when there is nothing to look up.
        /// </summary>
        public void GetSoftwareData(String transactionId, IEnumerable<string> deviceIds, out IDictionary<string, IEnumerable<ISoftwareDeviceData>> devicesSW, out IDictionary<string, ISoftwareEoxInfo> swEoXInfo)
        {
            IDictionary<string, IEnumerable<ISoftwareDeviceData>> ret;
            if (deviceIds.Count() > MAX_DEVICES_PER_REQUEST)
                ret = new ConcurrentDictionary<String, IEnumerable<ISoftwareDeviceData>>(deviceIds.Count() / MAX_DEVICES_PER_REQUEST, deviceIds.Count());
            else
                ret = new Dictionary<String, IEnumerable<ISoftwareDeviceData>>(deviceIds.Count());
            swEoXInfo = new Dictionary<string, ISoftwareEoxInfo>();

            using (EoXService_2_0Client client = GetEoXServiceClient())
            {
                int startCount = 0;
                List<Task> tasks = new List<Task>();
                while (startCount < deviceIds.Count())
                {
                    String[] ids = deviceIds.Skip(startCount).Take(MAX_DEVICES_PER_REQUEST).ToArray();
                    startCount += MAX_DEVICES_PER_REQUEST;
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        var res = client.getSoftwareEoX_2_0(transactionId, ids);

                        foreach (var sw in res)
                        {
                            if (sw.partyReferenceId != null && sw.deviceSoftwareEoX != null && sw.deviceSoftwareEoX.Length > 0)
                            {
                                var lst = new List<ISoftwareDeviceData>();
                                foreach (var s in sw.deviceSoftwareEoX)
                                {
                                    // One SoftwareDeviceData is added per EoX record. A device
                                    // with several software records gets several entries.
                                    lst.Add(new SoftwareDeviceData() { Version = s.softwareVersion, Type = s.softwareType, SWEoXId = s.swEOXId });
                                }
                                ret[sw.partyReferenceId] = lst;
                            }
                        }
                    }, _ctsDownload.Token));
                }
                try
                {
                    Task.WaitAll(tasks.ToArray());
                }
                catch (AggregateException ae)
                {
                    throw ae.Flatten();
                }
                devicesSW = ret;
                var SWEoXIds = devicesSW.Values.SelectMany(devices => devices).Select(d=>d.SWEoXId);
                if (SWEoXIds.Count() > 0 )
                {
                    SWEoXIds = SWEoXIds.Distinct();
                    
                    // Unlike the hardware and FN lookups, all distinct ids go out in one unbatched
                    // request, so that response must fit within the EoX client's 4 MB limit.
                    var swInfo = client.getSoftwareEoXBulletin_2_0(SWEoXIds.ToArray());
                    foreach (var info in swInfo)
                    {
                        // Keyed by the bulletin's software EoX id. A repeated id overwrites the
                        // earlier entry.
                        swEoXInfo[info.softwareEoXId] =
                        new SoftwareEoxInfo()
                        {
                            Id = info.softwareEoXId,
                            Number = info.bulletinNumber,
                            Url = info.bulletinURL,
                            EndofLife = info.endOfLifeDate,
                            EndofSale = info.endOfSaleDate,
                            EndofEngineering = info.endOfEngineeringDate
                        };

                    }
                }


            }

        }
        /// <summary>
        /// Fetches security-advisory matches per device in concurrent batches, then the advisory
        /// details in batches of 40, with tasks writing into one shared dictionary under a lock.
        /// psirtsInfo stays null when no device has a match.
        /// </summary>
        public void GetPsirtData(String transactionId, IEnumerable<string> deviceIds, out IDictionary<string, IEnumerable<IPsirtDeviceData>> devicesPsirt, out IDictionary<string, IPsirtInfo> psirtsInfo)
        {
            IDictionary<string, IEnumerable<IPsirtDeviceData>> ret;
            if (deviceIds.Count() > MAX_DEVICES_PER_REQUEST)
                ret = new ConcurrentDictionary<String, IEnumerable<IPsirtDeviceData>>(deviceIds.Count() / MAX_DEVICES_PER_REQUEST, deviceIds.Count());
            else
                ret = new Dictionary<String, IEnumerable<IPsirtDeviceData>>(deviceIds.Count());
            psirtsInfo = null;

            using (PsirtService_2_0Client client = GetPsirtServiceClient())
            {
                int startCount = 0;
                List<Task> tasks = new List<Task>();
                while (startCount < deviceIds.Count())
                {
                    String[] ids = deviceIds.Skip(startCount).Take(MAX_DEVICES_PER_REQUEST).ToArray();
                    startCount += MAX_DEVICES_PER_REQUEST;
                    tasks.Add(Task.Factory.StartNew(() =>
                    {
                        var res = client.getPSIRT_2_0(transactionId, ids);

                        foreach (var psirt in res)
                        {
                            if (psirt.partyRefId != null && psirt.devicePsirt != null && psirt.devicePsirt.Length > 0)
                            {
                                var lst = new List<IPsirtDeviceData>();
                                foreach (var dev in psirt.devicePsirt)
                                {
                                    // psirtId, matchReason and matchConfidence are parallel arrays
                                    // read at the same index, so the second and third must be at
                                    // least as long as psirtId.
                                    for (int i = 0; i < dev.psirtId.Length; i++)
                                    {
                                        lst.Add(new PsirtDeviceData() { Id = dev.psirtId[i], MatchReason = dev.matchReason[i], MatchConfidence = dev.matchConfidence[i] });
                                    }
                                 // This runs once per devicePsirt entry, but each time it stores
                                 // the same growing list. The final value therefore holds the
                                 // entries of every devicePsirt item.
                                 ret[psirt.partyRefId] = lst;    
                                }
                                
                            }
                        }
                    }, _ctsDownload.Token));
                }
                try
                {
                    Task.WaitAll(tasks.ToArray());
                }
                catch (AggregateException ae)
                {
                    throw ae.Flatten();
                }

                devicesPsirt = ret;
                
                
                IEnumerable<String> psirtIds = devicesPsirt.Values.SelectMany(devices => devices).Select(d => d.Id);
                if (psirtIds.Count() > 0)
                {
                    psirtIds = psirtIds.Distinct();
                    var info = new Dictionary<String, IPsirtInfo>();
                    int detailsStart = 0;
                    List<Task> tsks = new List<Task>();
                    while (psirtIds.Count() > detailsStart)
                    {
                        // Batches of 40 are used here, not MAX_DEVICES_PER_REQUEST. For example,
                        // 90 ids become requests of 40, 40 and 10.
                        String[] ids = psirtIds.Skip(detailsStart).Take(40).ToArray();
                        detailsStart += 40;
                        tsks.Add(Task.Factory.StartNew(() =>
                        {
                            var psirtInfo = client.getPSIRTDetails_2_0(ids.ToArray());
                            foreach (var psirt in psirtInfo)
                            {
                                if (psirt.documentNumber != null)
                                {
                                    // info is a plain Dictionary written by several tasks, so
                                    // every write takes this lock.
                                    lock (info)
                                    {
                                        info[psirt.psirtId] = new PsirtInfo()
                                        {
                                            Id = psirt.psirtId,
                                            DocNumber = psirt.documentNumber,
                                            Headline = psirt.headline,
                                            Revision = psirt.revisionNumber,
                                            Url = psirt.externalURL,
                                            Published = psirt.firstPublished,
                                            LastUpdated = psirt.lastUpdated
                                        };
                                    }
                                }
                            }
                        }, _ctsDownload.Token));
                    }
                    // The out parameter is assigned before the wait. A failure in WaitAll still
                    // ends the method with an exception.
                    psirtsInfo = info;
                    try
                    {
                        Task.WaitAll(tsks.ToArray());
                    }
                    catch (AggregateException ae)
                    {
                        throw ae.Flatten();
                    }

                }
            }
        }
        /// <summary>
        /// Creates a transaction and returns the service's reply string. The request type is sent
        /// as its enum name, and the report flag as "Y" or "N".
        /// </summary>
        public String CreateTransaction(string customerRegistrationId, ITransactionRequest req)
        {
            using (TransactionService_2_0Client client = GetTransactionServiceClient())
            {
                return client.createNewTransaction_2_0(APP_ID, customerRegistrationId, req.Name, req.Type.ToString(), req.RequestKtnReport ? "Y" : "N");
            }
        }
        /// <summary>
        /// Aborts the transaction, marking the request as a CLIENT request, and returns the service
        /// reply.
        /// </summary>
        public String AbortTransaction(string transactionId)
        {
            using (TransactionService_2_0Client client = GetTransactionServiceClient())
            {
                return client.abortTransaction_2_0(APP_ID, transactionId, REQUEST_TYPE_CLIENT);
            }
        }

        /// <summary>
        /// Purges the transaction's data and returns the service reply.
        /// </summary>
        public String PurgeTransaction(string transactionId)
        {
            using (TransactionService_2_0Client client = GetTransactionServiceClient())
            {
                return client.purgeTransactionData_2_0(APP_ID, transactionId);
            }
        }
        #region Party registration
        /// <summary>
        /// Party registration client with 512 KB messages (equal to MaxBufferSize, as buffered mode
        /// requires) and a 1 MB buffer pool.
        /// </summary>
        private PartyRegistrationService_2_0Client GetPartyRegistrationServiceClient()
        {
            PartyRegistrationService_2_0Client serviceClient = null;
            try
            {
                BasicHttpBinding serviceBinding = GetBasicHttpBindingElement();
                serviceBinding.ReceiveTimeout = TimeSpan.FromMinutes(10);

                serviceBinding.MaxBufferSize = MEDIUM_MESSAGE_SIZE_BUFFER; //buffer size per element
                serviceBinding.MaxBufferPoolSize = 1024*1024; //overall buffer
                serviceBinding.MaxReceivedMessageSize = 1024*512; //should be same as buffer size per element    

                EndpointAddress serviceEndPointAddress = new EndpointAddress(CDSConfiguration.Instance.PartyRegistrationServiceUrl);
                serviceClient = new PartyRegistrationService_2_0Client(serviceBinding, serviceEndPointAddress);
                SetServiceCredentials(serviceClient.ClientCredentials);
                SetServiceBehivors(serviceClient.Endpoint);
            }
            catch
            {
                if (serviceClient != null) serviceClient.Close();
                serviceClient = null;
            }
            return serviceClient;
        }
        /// <summary>
        /// Maps the three handled PartnerType members to fixed contact type strings. Any other
        /// value, including an undefined integer cast to the enum, throws ArgumentException.
        /// </summary>
        private String GetFormatedContactType(CDS.Entities.PartnerType partnerType)
        {
            switch (partnerType)
            {
                case CDS.Entities.PartnerType.CiscoSE:
                    return "Cisco Sales Engineer";
                case CDS.Entities.PartnerType.Partner:
                    return "Partner";
                case CDS.Entities.PartnerType.Customer:
                    return "Customer";
                default:
                    throw new ArgumentException("CiscoCDSWebService.GetFormatedContactType() Unknown PartnerType '" + partnerType + "'");
            }
        }
        /// <summary>
        /// Builds the registration request. The user name fills both partnerName and name.
        /// applnSpecific is a fixed name/value pair. The request has one address carrying only the
        /// country, and one classification. Optional contact parts are added only when their source
        /// values are non-null.
        /// </summary>
        private PartyRegistrationRequest GeneratePartyRegistrationRequest(IRegistrationInfo info)
        {
            PartyRegistrationRequest req = new PartyRegistrationRequest()
            {
                applicationId = APP_ID,
                party = new Party()
                {
                    partnerName = info.UserInfo.Name,
                    name = info.UserInfo.Name,
                    customerTheater = info.UserInfo.CustomerTheater,
                    emailNotification = info.UserInfo.EnableEmailNotification ? "Y" : "N",
                    applnSpecific = new ApplicationSpecific()
                    {
                        name = "Network Description",
                        value = "Test"
                    },
                    contacts = new CDS.ServiceAgent.PartyRegistrationService_2_0.Contacts(),
                    locations = new Locations()
                    {
                        addresses = new Addresses() 
                        {
                            address = new Address() {
                                country = new Country() {
                                    name = info.Address.CountryName
                                }
                             }
                        }
                    },
                    partyClassifications = new PartyClassifications()
                    {
                        partyClassification = new PartyClassification[] { 
							new PartyClassification() {
								categoryCode = info.UserInfo.Classification.Code,
								categoryName = info.UserInfo.Classification.Name
							} 
						}
                    }
                }
            };
            //Setting the state/province
            if(!String.IsNullOrEmpty(info.Address.StateName))
            {
				req.party.locations.addresses.address.stateOrProvince = new StateOrProvince();
                // The country comparison is exact and case-sensitive. For example, "Canada" with a
                // state name set does not match here and ends in the ArgumentException below. An
                // empty state name skips this block entirely, for any country.
                if (info.Address.CountryName == "CANADA")
                {
                    req.party.locations.addresses.address.stateOrProvince.province = new Province()
                                  {
                                      name = info.Address.StateName
                                  };
                }
                else if (info.Address.CountryName == "UNITED STATES")
                {
                    req.party.locations.addresses.address.stateOrProvince.state = new State()
                    {
                        name = info.Address.StateName
                    };
                }
                else
                    throw new ArgumentException("CiscoCDSWebService.RegisterEndUser() Country/State mismatch");
            }

            //Setting the contacts
			List<CDS.ServiceAgent.PartyRegistrationService_2_0.PartyContact> lstContacts = new List<CDS.ServiceAgent.PartyRegistrationService_2_0.PartyContact>();
			// GetFormatedContactType can throw for an unknown contact type, which aborts the whole
			// request before anything is sent.
			foreach (IEndUserContact contact in info.UserInfo.Contacts)
			{
				var c = new CDS.ServiceAgent.PartyRegistrationService_2_0.PartyContact()
				{
					primaryFlag = contact.IsPrimary ? "Yes" : "No",
					type = GetFormatedContactType(contact.ContactType),
					userAccess = "Read and Write"
				};
				if (contact.Id != null)
				{
					c.contactId = new ContactId() { id = contact.Id, idType = contact.IdType };
				}
				if (contact.RoleName != null)
				{
					c.contactRoles = new ContactRoles() { roles = new Role() { name = contact.RoleName } };
				}

				if (contact.FirstName != null)
				{
					// The person profile is added only when FirstName is set. A contact with only
					// a LastName gets no profile.
					c.personProfile = new PersonProfile() { familyName = contact.LastName, givenName = contact.FirstName };
				}
				if (contact.Email != null)
				{
					c.internetAddresses = new InternetAddresses() { internetAddress = new InternetAddress() { emailAddress = contact.Email } };
				}
				lstContacts.Add(c);
			}
			req.party.contacts.partyContact = lstContacts.ToArray();
            return req;
        }

		/// <summary>
		/// Searches customers by name and address. The result is a deferred Select, but it reads
		/// only the already-received custArray, so enumerating it after the client is disposed
		/// still works. A null custArray makes Select throw before this method returns.
		/// </summary>
		public System.Collections.Generic.IEnumerable<CDS.Entities.ISearchInfo> FindCustomers(CDS.Entities.ISearchInfo searchInfo)
		{

			using (PartyRegistrationService_2_0Client client = GetPartyRegistrationServiceClient())
			{
				// Changes the send timeout on the client's own binding before its first call, so
				// it applies to this search.
				client.Endpoint.Binding.SendTimeout = TimeSpan.FromMinutes(4);
				try
				{
					CustomerResponse retVal = client.getCustomerNames_2_0(
																			searchInfo.Name,
																			searchInfo.AddressLine1,
																			searchInfo.City,
																			searchInfo.State,
																			searchInfo.Country,
																			searchInfo.PostalCode);
							
					var batchCR = retVal.custArray.Select(item =>
						new CDS.Entities.SearchInfo()
						{
							Name = item.customerName,
							City = item.city,
							County = item.county,
							Country = item.country,
							State = item.state,
							PostalCode = item.postalCode,
							AddressLine1 = item.addressLine1,
							AddressLine2 = item.addressLine2,
							AddressLine3 = item.addressLine3,
							CustomerTheatre = item.customerTheatre,
							VerticalMarket = item.verticalMarket,
							MarketSegment = item.marketSegment
						});
					return batchCR;
				}
				catch (FaultException)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Builds the registration request before any service call, so ArgumentExceptions from it
		/// reach the caller without contacting the service. Returns the service reply string.
		/// </summary>
		public String RegisterCustomer(CDS.Entities.IRegistrationInfo registrationInfo)
		{
			using (PartyRegistrationService_2_0Client client = GetPartyRegistrationServiceClient())
			{
				client.Endpoint.Binding.SendTimeout = TimeSpan.FromMinutes(4);
				try
				{
					PartyRegistrationRequest req = GeneratePartyRegistrationRequest(registrationInfo);

					return client.registerParty_2_0(req);
				}
				catch (FaultException)
				{
					throw;
				}
			}
		}

        /// <summary>
        /// Issues a plain HTTP GET outside WCF, passing the stored username and the given
        /// registration id in the query string. It returns true only when the whole body equals
        /// "TRUE" ignoring case: "true" gives true, while "TRUE" followed by a newline gives false,
        /// because nothing is trimmed. HTTP errors reach the caller as WebException from
        /// GetResponse.
        /// </summary>
        public bool IsUserAuthorizedByNetAuth(string regId)
        {
            string userId = Credentials.Username;
            String strUrl = String.Format("{0}/isUserAuthorizedByNetAuth?userId={1}&registrationId={2}", CDSConfiguration.Instance.CiscoBrandProtectionServiceUrl, userId, regId);
            HttpWebRequest myRequest = WebRequest.Create(strUrl) as HttpWebRequest;
			// This request gets the proxy directly, not through the process-wide default that the
			// WCF bindings use.
			myRequest.Proxy = Proxy;

            myRequest.Credentials = new NetworkCredential(this.Credentials.Username, this.Credentials.Password);
            myRequest.Method = "GET";
            // With KeepAlive false, the connection is closed after this response and not reused.
            myRequest.KeepAlive = false;
            using (WebResponse myResponse = myRequest.GetResponse())
            {
                using (Stream stream = myResponse.GetResponseStream())
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        string result = reader.ReadToEnd();
                        if ((String.IsNullOrEmpty(result)) || !result.Equals("TRUE", StringComparison.InvariantCultureIgnoreCase))
                            return false;
                        return true;
                    }
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Debug-mode request logger that the shared endpoint behavior calls. Each message is
        /// written to its own .xml file in a per-day folder under the application-data folder. All
        /// exceptions are swallowed, so a logging failure never interrupts a service call.
        /// </summary>
        public static void  RequestLogger(string requestTitle, string requestMessage)
        {
            try
            {
                // The folder is named by date in yyyy-MM-dd form, and the file by the title plus
                // the time. For example, title "GetFN" at 14:05:09 gives "GetFN_14_05_09.xml".
                string dir = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solbetia\\DesignXpert\\log\\WS", DateTime.Now.ToString("yyyy-MM-dd"));
                Directory.CreateDirectory(dir);
                // WriteAllText overwrites, so two messages with the same title in the same second
                // leave only the later one.
                File.WriteAllText(Path.Combine(dir, requestTitle + DateTime.Now.ToString("_HH_mm_ss")) + ".xml", requestMessage);
            }
            catch
            {
                //eat it bad!
            }
        }
        /// <summary>
        /// Handed to the endpoint behavior as its validation handler. It returns true for every
        /// request.
        /// </summary>
        public static bool RequestValidator(string request)
        {
            return true;
        }
	}
}
