using System.Collections.Generic;
using System.Linq;
using Solbetia.PartnerServices.CDS.Entities;
using System.Diagnostics;
using System.Reflection;


namespace Solbetia.PartnerServices.CDS.IServiceAgent
{
    public class ServiceAgentCreator
    {
        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this overload are removed from builds without
        /// DEBUG, and the agent passed by ref then keeps whatever value it had before.
        /// </summary>
        [Conditional("DEBUG")]
        public static void CreateCDSServiceAgent(ref IServiceAgent agent)
        {
            // The library name has no path, so it is looked up relative to the process's current
            // directory.
            agent = CreateCDSServiceAgent("Solbetia.PartnerServices.CDS.ServiceAgent.dll", @"Solbetia.PartnerServices.CDS.ServiceAgent.ServiceAgent");
        }

        /// <summary>
        /// Both arguments must be non-null; the assembly is loaded into the load-from context each
        /// time this is called.
        /// </summary>
        public static IServiceAgent CreateCDSServiceAgent(string assemblyName, string typeName)
        {
            // The assembly path is resolved against the current directory unless it is absolute,
            // and CreateInstance returns null when the type name is not found, so the result can
            // be null.
            dynamic instance = Assembly.LoadFrom(assemblyName).CreateInstance(typeName);
            // The dynamic instance is converted to IServiceAgent only at runtime, so a loaded type
            // that does not implement the interface throws RuntimeBinderException here, not at
            // compile time.
            return instance;
        }
    }
    public interface IServiceAgent
    {
        /// <summary>
        /// Set's all the Credential information needed for communications with CDS services
        /// </summary>
        void SetCredentials(string userName, string password, System.Net.IWebProxy webProxy);

        /// <summary>
        /// Get the status of all the services that are used to process the current transaction
        /// </summary>
        ServicesStatus GetServicesStatus(string transactionId);

        /// <summary>
        /// Submit's the Transaction for IPv6 Assessment
        /// </summary>
        bool SubmitIPv6Request(string transactionId);

        /// <summary>
        /// Returns the raw byte[] from the IPv6Assesment Report
        /// </summary>
        byte[] GetIpv6AssesmentReport(string transactionId);

        /// <summary>
        /// Returns the IPv6 Scorecard for the given transaction
        /// </summary>
        IPv6ScorecardResponse GetIpv6Scorecard(string transactionId);

        /// <summary>
        /// Cancels any running Download 
        /// </summary>
        void CancelDownLoad();

        /// <summary>
        /// Cancels any in-progress Uploads
        /// </summary>
        void CancelUploadLoad();

        /// <summary>
        /// Mark's the business logic that uploading of information is complete. 
        /// Any uploaded data is ready to be processed after this call has been made
        /// </summary>
        string UploadComplete(string transactionId);


        /// <summary>
        /// Get's the current Status for the given transaction
        /// </summary>
        string GetTransactionStatus(string transactionId);

        /// <summary>
        /// Results come back through out parameters, so callers must declare the variables before
        /// the call and read them after it returns.
        /// </summary>
        void GetTransactionData(string transactionId, IEnumerable<string> deviceIds, out IEnumerable<ITransactionDeviceData> devicesData);

        /// <summary>
        /// The dictionaries are keyed by string, presumably device id, and the end-of-life details
        /// are returned separately from the device records.
        /// </summary>
        void GetHardwareData(string transactionId, IEnumerable<string> deviceIds, out IDictionary<string, IHardwareDeviceData> devicesHW, out IDictionary<string, IHardwareEoxInfo> hwEoXInfo);

        void GetFNData(string transactionId, IEnumerable<string> deviceIds, out IDictionary<string, IEnumerable<IFNDeviceData>> devicesFN, out IDictionary<string, IFNInfo> fnInfo);

        void GetSoftwareData(string transactionId, IEnumerable<string> deviceIds, out IDictionary<string, IEnumerable<ISoftwareDeviceData>> devicesSW, out IDictionary<string, ISoftwareEoxInfo> swEoXInfo);

        /// <summary>
        /// Each device maps to several advisory records, while the advisory details are given once
        /// per key in the second dictionary.
        /// </summary>
        void GetPsirtData(string transactionId, IEnumerable<string> deviceIds, out IDictionary<string, IEnumerable<IPsirtDeviceData>> devicesPsirt, out IDictionary<string, IPsirtInfo> psirtsInfo);

        /// <summary>
        /// The returned string is the id that later transaction calls take.
        /// </summary>
        string CreateTransaction(string customerRegistrationId, ITransactionRequest req);

        /// <summary>
        /// Abort's the given Transaction
        /// </summary>
        string AbortTransaction(string transactionId);

        /// <summary>
        /// Purge's the given transaction
        /// </summary>
        string PurgeTransaction(string transactionId);

        /// <summary>
        /// Submit device information for Medianet Assessment
        /// </summary>
        /// <param name="transactionId">Transaction Name</param>
        /// <param name="medianetDevices">List of Medianet Devices</param>
        /// <returns>Success (True|False)</returns>
        bool SubmitMedianetRequest(string transactionId, System.Collections.Generic.IEnumerable<IMedianetInfo> medianetDevices);

        /// <summary>
        /// Retrieves Medianet Assessment report for given transaction.
        /// Should be called when GetServicesStatus(transactionId) returns success
        /// </summary>
        IEnumerable<IMedinetDataObj> GetMedianetAssesmentReport(string transactionId);


        /// <summary>
        /// Call's the CDS Service to find matching customer(s).
        /// </summary>
        IEnumerable<ISearchInfo> FindCustomers(ISearchInfo searchInfo);


        /// <summary>
        /// Call's the CDS Service to register the given customer.
        /// </summary>
        string RegisterCustomer(IRegistrationInfo registrationInfo);

        /// <summary>
        /// Validated whether a given user has authization
        /// </summary>
        bool IsUserAuthorizedByNetAuth(string regId);
   }
}
