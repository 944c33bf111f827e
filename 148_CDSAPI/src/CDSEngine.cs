using System;
using System.Data;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using System.Security;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Linq;
using System.Text;
using ProxySettingHelper;

using CDSAPI.CDSRequests;
using CDSAPI.EoXService;
using CDSAPI.TransactionService;
using CDSAPI.FNService;
using CDSAPI.PsirtService;

using Solbetia.PartnerServices.CDS.DTO;
using Solbetia.PartnerServices.CDS.IAppInterface;
using Solbetia.PartnerServices.CDS.Utils;
using System.Text.RegularExpressions;

namespace CDSAPI
{
    public class CDSEngine : IDisposable
    {
        /// <summary>
        /// Polling request manager created by InitRequestMngr; several transaction methods call
        /// UpdateRequestQueue on it after changing the database so the queue reflects the new
        /// status.
        /// </summary>
        private CDSAsyncReqManager _AsyncManager;
        private CDSDBManager _DBMngr;
        /// <summary>
        /// Parsed CDSUrls.xml: the root's children name each service and hold its base URL for
        /// GetUrl, and the root's attributes carry the settings read in InitFromCDSUrlXml.
        /// </summary>
        private XmlDocument _UrlsDoc;
        private CDSTransaction _Transaction;
        /// <summary>
        /// Engine's own credentials and proxy source, copied from the static reader at
        /// construction; GetNetworkCredentials falls back to the static reader when this one yields
        /// nothing.
        /// </summary>
        private CDSCredentialsReader _CredentialReader;
        /// <summary>
        /// Replacement filter loaded from CDSConfigFilter.txt and used by HidePasswords; left null
        /// when loading fails, in which case text passes through unchanged.
        /// </summary>
        private RegExService _PasswordProtector;
        /// <summary>
        /// Maps raw error text to descriptions from ErrorCodes.csv for the ErrorMessage getter;
        /// null when that file fails to load.
        /// </summary>
        private CDSErrorReader _ErrorsReader;
        private static CDSRegSetting _regSetting;
        /// <summary>
        /// Roots under the roaming application data folder for upload chunks, downloaded per-device
        /// XML and stored reports; each gets one subfolder per transaction id.
        /// </summary>
        private string _uploadXmlPath;
        private string _downloadXmlPath;
        private string _reportsXmlPath;
        /// <summary>
        /// Static so the static WriteLogToFile can reach it; assigned by the constructor.
        /// </summary>
        private static string _logFilePath;
        /// <summary>
        /// Reference id to the hardware bulletins found for that device, filled by FillHwInfo and
        /// turned into XML by GetSerializedHwEoxBulletins.
        /// </summary>
        private Dictionary<string, HardwareEoXBulletin[]> _hwInfoMap;
        private Dictionary<string, HardwareEoXMigPIDDetails[]> _hwMigPIDInfoMap;
        /// <summary>
        /// FN id to its details; it also records which ids were already fetched, so FillFnInfo
        /// skips them on later calls.
        /// </summary>
        private Dictionary<string, FNDetails> _fnInfoMap;
        /// <summary>
        /// Reference id to the device's FN match entry, kept until LoadTransactionResponse applies
        /// and removes it.
        /// </summary>
        private Dictionary<string, DeviceFN> _fnDataMap;
        private Dictionary<string, DeviceSoftwareEoX[]> _swDeviceDataMap;
        private Dictionary<string, SoftwareEoXBulletin[]> _swInfoMap;
        private Dictionary<string, PSIRTDetails> _PsirtInfoMap;
        private Dictionary<string, DevicePSIRT> _PsirtDataMap;
        /// <summary>
        /// PSIRT or FN id to the number of devices that cited it during the matching Fill method.
        /// </summary>
        private Dictionary<string, long> _PsirtCountMap;
        private Dictionary<string, long> _FNCountMap;
        /// <summary>
        /// Caches keyed by bulletin or EoX id that outlive single FillHwInfo and FillSWInfo calls,
        /// so a bulletin fetched once is reused instead of requested again.
        /// </summary>
        private Dictionary<string, HardwareEoXBulletin> _HwBullitinsMap;
        private Dictionary<string, SoftwareEoXBulletin> _SwBullitinsMap;
        private Dictionary<string, HardwareEoXMigPIDDetails> _HwMigPIDDetailsMap;
        /// <summary>
        /// Product id to hardware EoX id, written by FillHwInfo and read by AssignHwBullitins and
        /// AssignHwMigPIDDetails to tell which entry belongs to the device itself rather than to a
        /// child.
        /// </summary>
        private Dictionary<string, string> _mapIdToDevice;
        /// <summary>
        /// Reference id to the IPv6 status text set by LoadIPv6Data; FillDeviceInfo copies it onto
        /// each device, so LoadIPv6Data has to run first.
        /// </summary>
        private Dictionary<string, string> _mapIdToIPv6Status;
        private List<string> _TelnetAttributesList;
        /// <summary>
        /// Attribute name as given to the same name without the CLI attribute prefix, built by
        /// InitTelnetAttributes and handed to CDSDevice.CreateXML.
        /// </summary>
        private Dictionary<string, string> _TelnetFixedAttributesList;
        /// <summary>
        /// Reference id to the full path of its downloaded XML file, filled by
        /// StoreTransactionResponce.
        /// </summary>
        private Dictionary<string, string> _refIdsToXmlFile;
        /// <summary>
        /// Stop flags that this class only stores and exposes through StopPressedService and
        /// StopPressedInvoker.
        /// </summary>
        private bool _bStopPressedService;
        private bool _bStopPressedInvoker;

        /// <summary>
        /// Set by FireStopPressedEvent and checked by FillHwInfo when a service call fails; every
        /// service client property getter and CdsInterface reset it to false.
        /// </summary>
        public bool Canceled { get; set; }
        public string proxyPath { get; private set; }
        /// <summary>
        /// These values come from attributes of CDSUrls.xml in InitFromCDSUrlXml; when that file is
        /// absent they stay at zero or false.
        /// </summary>
        public int UploadChunkSize { get; private set; }
        public int DownloadChunkSize { get; private set; }
        public int UploadTimeout { get; private set; }
        public int UploadResponseTimeout { get; private set; }
        public bool WaitForUploadReponce { get; private set; }
        public int PollingTime { get; private set; }
        public int RecursiveCountPort { get; private set; }
        /// <summary>
        /// Static, so handlers receive events from whichever engine raises them;
        /// FireDownloadTransactionEvent raises it and sets the download lock.
        /// </summary>
        public static event TransactionCompletedEventHandler TransactionComplete;
        /// <summary>
        /// Null until InitResultMaps has run.
        /// </summary>
        public Dictionary<String, String> RefIdsToXmlFile
        {
            get
            {
                return _refIdsToXmlFile;
            }
        }
        /// <summary>
        /// Guards Dispose so the database manager is released once.
        /// </summary>
        private bool disposed = false;
        private object _syncObj = new object();
        private string _ErrorMsg = string.Empty;
        public void WriteToLog(string msg)
        {
            _log.WriteDebug(msg);
        }

        public static string CertPassword
        {
            get { return string.Format(Resource.IDS_CERT_PASSWORD); }
        }

        public static bool ShowAlertForm
        {
            get { return _showAlertForm; }
            set { _showAlertForm = value; }
        }

        public static CDSRegSetting RegSetting
        {
            get { return _regSetting; }
            set { _regSetting = value; }
        }

        public bool StopPressedInvoker
        {
            get { return _bStopPressedInvoker; }
            set { _bStopPressedInvoker = value; }
        }

        public bool StopPressedService
        {
            get { return _bStopPressedService; }
            set { _bStopPressedService = value; }
        }

        public event StatusChangesEventHandler StatusChanges;
        public event StatusDevicesUploadedEventHandler DeviceUploaded;
        public event StopPressedEventHandler StopPressed;
        public event StepProgressbarEventHandler StepStatusProgressbar;
        public static event DownloadCompletedEventHandler DownloadComplete;
        //Log
        private static JalreTix.interfaces.ILogger _log = JalreTix.ElterixLogger.Instance.DefaultLogger;

        /// <summary>
        /// The getter translates the stored raw text through the error reader and returns that
        /// description when it is non-empty, otherwise the raw text; the setter stores raw text
        /// only, so descriptions are looked up on every read.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                if (_ErrorMsg.Equals(String.Empty))
                    return String.Empty;

                if (_ErrorsReader != null)
                {
                    string result = _ErrorsReader.ErrorDescription(_ErrorMsg);
                    if (!result.Equals(string.Empty))
                        return result;
                }

                return _ErrorMsg;
            }
            set
            {
                _ErrorMsg = value;
            }
        }

        public string ServerVersion { get; set; }  // for support backward compatibility
        public int ExpiringInDays { get; set; }
        public bool ChangeCulture { get; set; }

        public CDSTransaction Transaction
        {
            get { return _Transaction; }
            set { _Transaction = value; }
        }

        /// <summary>
        /// Asks the current engine's credentials reader for an HTTPS proxy; returns null when no
        /// engine exists, and the service client getters then assign that null as their proxy.
        /// </summary>
        public static IWebProxy GetProxy()
        {
            CDSEngine engine = CDSEngine.CurrentEngine;
            if (engine != null)
            {
                return engine._CredentialReader.GetProxy(ProxySettingHelper.Utils.ProxyType.Https);
            }
            return null;
        }
        /// <summary>
        /// Tries the engine's reader first, then the static reader set by InitCDSEngine, and
        /// finally returns a credential object with empty user name and password, so callers never
        /// receive null.
        /// </summary>
        public static System.Net.NetworkCredential GetNetworkCredentials()
        {
            CDSEngine engine = CDSEngine.CurrentEngine;
            if (engine != null && engine._CredentialReader != null)
            {
                NetworkCredential cred = engine._CredentialReader.GetAppCridentials();
                if (cred != null)
                    return cred;
            }
            //If the _CredentialReader fails, use the static _CredentialReader:
            if (s_CredentialsReader != null)
            {
                NetworkCredential cred = s_CredentialsReader.GetAppCridentials();
                if (cred != null)
                    return cred;
            }
            return new System.Net.NetworkCredential("", "");

        }

        /// <summary>
        /// Affects only the calling thread and does nothing when no engine can be obtained; pair it
        /// with RestoreDefaultCulture, which puts back the culture captured when the engine was
        /// built.
        /// </summary>
        public static void SetEnglishCulture()
        {
            //We want to make sure that decimal is always formated
            //using '.'
            if (CDSEngine.CurrentEngine != null)
                CDSEngine.CurrentEngine.SetEnglishCultureInternal();
        }
        public static void RestoreDefaultCulture()
        {
            if (CDSEngine.CurrentEngine != null)
                CDSEngine.CurrentEngine.RestoreDefaultCultureInternal();
        }
        private void SetEnglishCultureInternal()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
        }
        private void RestoreDefaultCultureInternal()
        {
            Thread.CurrentThread.CurrentCulture = _SystemInfo;
        }
        /// <summary>
        /// Builds the single engine on first access only: s_IsInit is set before construction, so
        /// if the constructor throws or the database manager fails to initialize, every later
        /// access logs an error and returns null instead of retrying. On success it starts the
        /// request manager, then loads the password filter and the error list, in that order.
        /// </summary>
        public static CDSEngine CurrentEngine
        {
            get
            {
                if (s_curEngine != null)
                {
                    //CDSEngine was Initialized
                    return s_curEngine;
                }
                else if (s_IsInit)
                {
                    _log.WriteError("Could not initialize the first time", "CDSAPI", "CDSEngine", "get_CurrentEngine");
                    return null;
                }

                // Set before construction so that a failure below is never retried by later
                // accesses.
                s_IsInit = true;
                try
                {
                    s_curEngine = new CDSEngine();
                }
                catch (Exception ex)
                {
                    _log.WriteError(ex);
                    return null;
                }

                // A database manager that is missing or whose Init returns false discards the
                // engine, so the helpers below only run for a usable instance.
                if (s_curEngine == null)
                {
                    _log.WriteError("Error in CDSEngine ctor", "CDSAPI", "CDSEngine", "get_CurrentEngine");
                }
                else if (s_curEngine.DBManager == null || (s_curEngine.DBManager != null && !s_curEngine.DBManager.Init()))
                {
                    _log.WriteFatal("Could not initialize DBManager", "CDSAPI", "CDSEngine", "get_CurrentEngine");
                    s_curEngine = null;
                }

                // The request manager starts polling at once, using the PollingTime read from
                // CDSUrls.xml.
                if (s_curEngine != null)
                {
                    s_curEngine.InitRequestMngr();
                    s_curEngine.InitPasswordProtector();
                    s_curEngine.InitErrorsReader();
                }

                return s_curEngine;
            }
        }

        /// <summary>
        /// Loads replacement patterns from CDSConfigFilter.txt in the configuration folder; any
        /// load error drops the filter, so HidePasswords falls back to copying text unchanged.
        /// </summary>
        private void InitPasswordProtector()
        {
            _PasswordProtector = RegExService.GetRegExService();
            if (_PasswordProtector != null)
            {
                try
                {
                    // GetXMLFilesPath ends with a directory separator, so plain concatenation
                    // forms a valid path.
                    _PasswordProtector.InitRegEx2ReplaceList(GetXMLFilesPath() + "CDSConfigFilter.txt");
                }
                catch (Exception ex)
                {
                    _log.WriteError(ex);
                    _PasswordProtector = null;
                }
            }
        }

        /// <summary>
        /// Loads ErrorCodes.csv the same way; a load error leaves ErrorMessage returning raw text.
        /// </summary>
        private void InitErrorsReader()
        {
            _ErrorsReader = CDSErrorReader.GetCDSErrorReader();
            if (_ErrorsReader != null)
            {
                try
                {
                    _ErrorsReader.InitErrorList(GetXMLFilesPath() + "ErrorCodes.csv");
                }
                catch (Exception ex)
                {
                    _log.WriteError(ex);
                    _ErrorsReader = null;
                }
            }
        }

        /// <summary>
        /// outStr receives the filtered text when the filter loaded, otherwise an exact copy of
        /// inStr.
        /// </summary>
        public void HidePasswords(string inStr, ref string outStr)
        {
            if (_PasswordProtector != null)
            {
                _PasswordProtector.ReplaceAllMatches(inStr, ref outStr);
                return;
            }
            outStr = inStr;
        }

        /// <summary>
        /// Stores the reader before touching CurrentEngine because the constructor copies
        /// s_CredentialsReader into the new engine; returns whether an engine exists. Calling it
        /// after the engine was built only changes the static fallback used by
        /// GetNetworkCredentials.
        /// </summary>
        public static bool InitCDSEngine(CDSCredentialsReader CredentialsReader)
        {
            s_CredentialsReader = CredentialsReader;
            return CurrentEngine != null;
        }

        /// <summary>
        /// Maps each attribute name to the name without the CLI attribute prefix, or to itself when
        /// the prefix is absent; duplicate names share one entry. Must run before
        /// CreareXMLForDeviceList, which passes this map to every device.
        /// </summary>
        public void InitTelnetAttributes(List<string> attributes)
        {
            _TelnetAttributesList = attributes;
            _TelnetFixedAttributesList = new Dictionary<string, string>();
            foreach (string attr in _TelnetAttributesList)
            {
                string prefix = string.Format(Resource.IDS_CLI_ATTR_PREFIX);
                if (attr.StartsWith(prefix))
                    _TelnetFixedAttributesList[attr] = attr.Substring(prefix.Length);
                else
                    _TelnetFixedAttributesList[attr] = attr;
            }
        }

        /// <summary>
        /// Writes every device's XML under one root and saves it as &lt;uploadsCounter&gt;.xml in
        /// the transaction's upload folder; the counter rises by one per device that wrote XML, so
        /// the file name is the running device total. Example: starting at 20 with 15 devices
        /// writing XML gives 35.xml and leaves the counter at 35. Returns false for a null list or
        /// a failed save.
        /// </summary>
        public bool CreareXMLForDeviceList(string transactionID, List<CDSDevice> deviceList, ref int uploadsCounter)
        {
            XmlDocument outputXml = new XmlDocument();
            outputXml.LoadXml("<" + string.Format(Resource.IDS_HEADER_DATA) + "/>");
            // Per-chunk numbering passed by reference to each device, starting at 1.
            int deviceCounter = 1;
            if (deviceList == null)
                return false;

            // One timestamp shared by every device in this chunk.
            long ticks = DateTime.Now.Ticks;
            int startCounter = uploadsCounter;
            foreach (CDSDevice dev in deviceList)
            {
                if (dev.CreateXML(_TelnetFixedAttributesList, outputXml, ticks, ref deviceCounter))
                    uploadsCounter = uploadsCounter + 1;
            }
            // A chunk that adds no device would reuse the previous file name, so nothing is saved.
            if (uploadsCounter == startCounter && uploadsCounter > 0)
                return true;
            // With the counter still at zero, a chunk that added nothing is written anyway as
            // 0.xml.
            try
            {
                _log.WriteDebug("Start save upload Xml");
                SaveUploadXmlToDisk(transactionID, uploadsCounter, outputXml);
            }
            catch (Exception ex)
            {
                _log.WriteError("save xml failed", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the per-transaction folder when needed and overwrites any earlier file with the
        /// same counter name.
        /// </summary>
        private void SaveUploadXmlToDisk(string transactionID, int uploadsCounter, XmlDocument outputXml)
        {
            string transactionDir = Path.Combine(_uploadXmlPath, transactionID);
            Directory.CreateDirectory(transactionDir);
            string fileName = Path.Combine(transactionDir, uploadsCounter.ToString() + ".xml");
            outputXml.Save(fileName);
        }

        /// <summary>
        /// Resolves the path under the current user's roaming application data folder.
        /// </summary>
        public static string GetXmlPath(string file)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), file);
        }

        /// <summary>
        /// Sends each chunk file of the transaction in the order GetFiles returns them and stops at
        /// the first empty or "No response" reply. The finally block deletes the folder whether or
        /// not the upload succeeded, so a retry has to regenerate the chunks; a missing folder
        /// makes GetFiles throw, which is logged and returns false.
        /// </summary>
        public bool UploadTransaction(string transactionID)
        {
            string transactionDir = Path.Combine(_uploadXmlPath, transactionID);
            try
            {
                string[] files = Directory.GetFiles(transactionDir);
                int uploadCounter = 0;
                for (int i = 0; i < files.Length; i++)
                {
                    string response = UploadDeviceXML(transactionID, files[i], uploadCounter);
                    if (string.IsNullOrEmpty(response))
                        return false;
                    if (response == "No response")
                        return false;
                    // Progress event raised once per chunk sent.
                    if (StepStatusProgressbar != null)
                        StepStatusProgressbar();
                }
                return true;
            }
            catch (Exception ex)
            {
                _log.WriteError("Upload Transaction failed", ex);
                return false;
            }
            finally
            {
                DeleteXmlFiles(transactionDir);
            }
        }

        /// <summary>
        /// Does nothing unless logging was enabled in InitFromCDSUrlXml; otherwise writes the
        /// message into a yyyy-MM-dd subfolder of the log path as ClientRequest or ServerResponse,
        /// then the method name and an hh_mm_ss time, joined by underscores with an .xml extension.
        /// </summary>
        public static void WriteLogToFile(string methodName, string message, bool bClientRequest)
        {
            if (!_bEnableLogging)
                return;

            string date = DateTime.Now.ToString("yyyy-MM-dd");
            string time = DateTime.Now.ToString("hh_mm_ss");
            string prefix = bClientRequest ? "ClientRequest" : "ServerResponse";
            string logDir = Path.Combine(_logFilePath, date);
            Directory.CreateDirectory(logDir);
            string fileName = string.Format("{0}_{1}_{2}.xml", prefix, methodName, time);
            StringToFile(Path.Combine(logDir, fileName), message);
        }

        public bool ProceedResponseXML(string fileName, List<CDSDevice> deviceList)
        {
            return true;
        }

        /// <summary>
        /// ASCII encoding turns any character above code 127 into '?'.
        /// </summary>
        public static byte[] StrToByteArray(string str)
        {
            return new ASCIIEncoding().GetBytes(str);
        }

        /// <summary>
        /// Wraps the chunk file in a SOAP envelope, posts it to the transportService URL with the
        /// current credentials and returns the reply text. On any exception it stores the inner
        /// exception's message, or the exception's own when there is none, in ErrorMessage and
        /// returns an empty string, which UploadTransaction treats as failure.
        /// </summary>
        public string UploadDeviceXML(string transactionId, string fileName, int uploadCounter)
        {
            try
            {
                RequestParams requestParams = new RequestParams();
                requestParams.request = CreatedRequestStr(transactionId, fileName);
                requestParams.credentials = GetNetworkCredentials();
                requestParams.url = GetUrl("transportService");
                string response = string.Empty;
                RequestParams.InvokeRequest(requestParams, out response);
                return response;
            }
            catch (Exception ex)
            {
                if (null != ex.InnerException)
                {
                    this.ErrorMessage = ex.InnerException.Message;
                }
                else
                {
                    this.ErrorMessage = ex.Message;
                }
                Trace.WriteLine(this.ErrorMessage);
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds Envelope, a Header holding a transaction element with actor and mustUnderstand=1
        /// attributes in the SOAP namespace and the transaction id inside it, and a Body whose
        /// transport element receives the chunk's root element.
        /// </summary>
        private string CreatedRequestStr(string transactionId, string fileName)
        {
            XmlDocument doc = new XmlDocument();
            XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", null, null);
            doc.AppendChild(declaration);

            string soapNs = "http://schemas.xmlsoap.org/soap/envelope/";
            XmlElement envelope = doc.CreateElement("soapenv:Envelope", soapNs);
            doc.AppendChild(envelope);
            envelope.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            envelope.SetAttribute("xmlns:xsi", "http://www.ws.org/2001/XMLSchema-instance");

            XmlElement header = doc.CreateElement("soapenv:Header", soapNs);
            envelope.AppendChild(header);

            string transactionNs = "http://cisco.cds/transaction";
            XmlElement transaction = doc.CreateElement("t:transaction", transactionNs);
            header.AppendChild(transaction);
            transaction.SetAttribute("actor", soapNs, "http://cisco.cds/transportservice");
            transaction.SetAttribute("mustUnderstand", soapNs, "1");

            XmlElement transactionIdElem = doc.CreateElement("t:transactionId", transactionNs);
            transaction.AppendChild(transactionIdElem);
            transactionIdElem.InnerText = transactionId;

            XmlElement body = doc.CreateElement("soapenv:Body", soapNs);
            envelope.AppendChild(body);

            XmlElement transport = doc.CreateElement("transport", "http://www.cisco.com/transport");
            body.AppendChild(transport);

            XmlDocument deviceXml = new XmlDocument();
            deviceXml.Load(fileName);
            // ImportNode with deep=true is required because a node owned by another XmlDocument
            // cannot be appended directly; the whole device tree is copied.
            transport.AppendChild(transport.OwnerDocument.ImportNode(deviceXml.DocumentElement, true));

            return doc.OuterXml;
        }

        /// <summary>
        /// Configuration folder beside the executing assembly; the trailing separator in CDS_PATH
        /// lets callers append file names by concatenation.
        /// </summary>
        public static string GetXMLFilesPath()
        {
            return Path.Combine(GetAppPath(), CDS_PATH);
        }

        public static string GetAppPath()
        {
            return Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        }

        public string GetTransactionID(string projectName)
        {
            return null;
        }

        /// <summary>
        /// Disposes and forgets the engine but leaves s_IsInit set, so a later CurrentEngine access
        /// logs and returns null instead of building a new engine. Returns true even when no engine
        /// existed.
        /// </summary>
        public static bool ExitCDSEngine()
        {
            if (s_curEngine != null)
            {
                s_curEngine.Dispose();
                s_curEngine = null;
            }
            return true;
        }

        public CDSDBManager DBManager
        {
            get { return _DBMngr; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed cleanup runs only through Dispose(); the finalizer path just marks the object as
        /// disposed, and the flag makes repeated calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    _DBMngr.Dispose();
                }
                disposed = true;
            }
        }

        ~CDSEngine()
        {
            Dispose(false);
        }

        /// <summary>
        /// Private so instances come only from CurrentEngine. It fixes the data folders, copies the
        /// static credentials reader and records the thread's culture for RestoreDefaultCulture;
        /// when CDSUrls.xml is absent it returns early, so no URLs or settings are loaded and the
        /// TLS 1.2 setting is not applied.
        /// </summary>
        [DebuggerNonUserCode]
        private CDSEngine()
        {
            _DBMngr = new CDSDBManager();
            _UrlsDoc = new XmlDocument();
            _CredentialReader = null;

            // Serves only as an existence test for CDSUrls.xml in the configuration folder.
            string[] arrUrl = Directory.GetFiles(GetXMLFilesPath(), @"CDSUrls.xml");

            _uploadXmlPath = GetXmlPath(UPLOAD_XML_PATH);
            _downloadXmlPath = GetXmlPath(DOWNLOAD_XML_PATH);
            _reportsXmlPath = GetXmlPath(REPORTS_XML_PATH);
            _logFilePath = GetXmlPath(LOG_PATH);
            CredentialsReader = s_CredentialsReader;
            // _SystemInfo is static, so each construction overwrites the culture that
            // RestoreDefaultCulture returns to.
            _SystemInfo = CultureInfo.CurrentCulture;

            // this empty try is a work around for a mysterious crash. Please do not remove!
            try
            {
                throw new Exception();              
            }
            catch
            {
            }
            if (arrUrl.Length != 0)
                _UrlsDoc.Load(GetXMLFilesPath() + @"CDSUrls.xml");
            else
                return;

            InitFromCDSUrlXml();
            // Process-wide setting: every later connection made through ServicePointManager, not
            // just this engine's, is limited to TLS 1.2.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// A missing attribute or text that is not a whole number yields the default; for example
        /// uploadChunkSize="abc" gives 20.
        /// </summary>
        private int GetNumericAttr(XmlNode node, int defaultVal)
        {
            int value;
            if (node == null || !int.TryParse(node.Value, out value))
                value = defaultVal;

            return value;
        }

        /// <summary>
        /// Reads settings from attributes of the servicesURLs root; flags treat only the text "1"
        /// as true. Absent attributes keep their defaults: upload response waiting on, chunk sizes
        /// 20, both upload timeouts 120, expiringInDays 30, pollingTime 300 and RecursiveCountPort
        /// 0.
        /// </summary>
        private void InitFromCDSUrlXml()
        {
            if (null == _UrlsDoc.SelectSingleNode("servicesURLs"))
            {
                return;
            }
            XmlAttributeCollection xmlAttributes = _UrlsDoc.SelectSingleNode("servicesURLs").Attributes;

            if (xmlAttributes == null)
                return;

            XmlNode node = xmlAttributes["enableLogging"];
            if (node != null)
                _bEnableLogging = node.Value.Equals("1") ? true : false;

            // If logging is not enabled, enable it when the application's .config file exists.
            if (!_bEnableLogging)
            {
                _bEnableLogging = System.IO.File.Exists(Path.Combine(CDSEngine.GetAppPath(), @"Netedit.exe.config"));
            }

            node = xmlAttributes["waitForUploadResponce"];
            // Absent means true; present with any value other than "1" means false.
            WaitForUploadReponce = (node != null) ? (node.Value.Equals("1") ? true : false) : true;

            node = xmlAttributes["proxyPath"];
            if (node != null)
                proxyPath = node.Value;


            node = xmlAttributes["version"];
            // GetUrl appends this value to every service URL.
            if (node != null)
                this.ServerVersion = node.Value;

            node = xmlAttributes["splitFailedChunks"];
            if (node != null)
                _bSplitFailedChunks = node.Value.Equals("1") ? true : false;

            UploadChunkSize = GetNumericAttr(xmlAttributes["uploadChunkSize"], 20);
            DownloadChunkSize = GetNumericAttr(xmlAttributes["downloadChunkSize"], 20);
            UploadTimeout = GetNumericAttr(xmlAttributes["uploadTimeout"], 120);
            UploadResponseTimeout = GetNumericAttr(xmlAttributes["UploadResponceTimeout"], 120);
            ExpiringInDays = GetNumericAttr(xmlAttributes["expiringInDays"], 30);
            PollingTime = GetNumericAttr(xmlAttributes["pollingTime"], 300);
            RecursiveCountPort = GetNumericAttr(xmlAttributes["RecursiveCountPort"], 0);
        }


        /// <summary>
        /// Each access builds a new client with the current URL, credentials and proxy, makes that
        /// proxy the process default for WebRequest, and resets Canceled and ErrorMessage, so each
        /// service call starts with cancellation off and no error text.
        /// </summary>
        private TransactionService_2_0 MyTransactionService
        {
            get
            {
                TransactionService_2_0 webService = new TransactionService_2_0();
                webService.Url = GetUrl(string.Format(Resource.IDS_TRANSACTION_SERVICE));
                webService.Credentials = GetNetworkCredentials();
                webService.Proxy = GetProxy();
                WebRequest.DefaultWebProxy = webService.Proxy;
                Canceled = false;
                ErrorMessage = String.Empty;
                return webService;
            }
        }

        /// <summary>
        /// Same construction as MyTransactionService, pointed at the PSIRT service URL.
        /// </summary>
        private PsirtService_2_0 MyPsirtService
        {
            get
            {
                PsirtService_2_0 webService = new PsirtService_2_0();
                webService.Url = GetUrl(string.Format(Resource.IDS_PSIRT_SERVICE));
                webService.Credentials = GetNetworkCredentials();
                webService.Proxy = GetProxy();
                WebRequest.DefaultWebProxy = webService.Proxy;
                Canceled = false;
                ErrorMessage = String.Empty;
                return webService;
            }
        }

        /// <summary>
        /// Same construction as MyTransactionService, pointed at the EoX service URL.
        /// </summary>
        private EoXService_2_0 MyEoXService
        {
            get
            {
                EoXService_2_0 webService = new EoXService_2_0();
                webService.Url = GetUrl(string.Format(Resource.IDS_EOX_SERVICE));
                webService.Credentials = GetNetworkCredentials();
                webService.Proxy = GetProxy();
                WebRequest.DefaultWebProxy = webService.Proxy;
                Canceled = false;
                ErrorMessage = String.Empty;
                return webService;
            }
        }

        /// <summary>
        /// Same construction as MyTransactionService, pointed at the FN service URL.
        /// </summary>
        private FNService_2_0 MyFNService
        {
            get
            {
                FNService_2_0 webService = new FNService_2_0();
                webService.Url = GetUrl(string.Format(Resource.IDS_FN_SERVICE));
                webService.Credentials = GetNetworkCredentials();
                webService.Proxy = GetProxy();
                WebRequest.DefaultWebProxy = webService.Proxy;
                Canceled = false;
                ErrorMessage = String.Empty;
                return webService;
            }
        }


        /// <summary>
        /// Loads the application interface once from the module path and class named in
        /// CDSConfiguration, checking again inside the lock so concurrent first callers create it
        /// only once. A creation failure is logged and returns null, and the next access tries
        /// again; every access also resets Canceled.
        /// </summary>
        public ICDSAppInterface CdsInterface
        {
            get
            {
                try
                {
                    if (_cdsInterface == null)
                    {
                        lock (_syncObj)
                        {
                            if (_cdsInterface == null)
                            {
                                _log.WriteDebug("AppInterfaceCreator.CreateCDSAppInterface: ICDSAppInterface " +
                                     CDSConfiguration.Instance.AppInterface.Module + " " +
                                     CDSConfiguration.Instance.AppInterface.Class);

                                _cdsInterface = AppInterfaceCreator.CreateCDSAppInterface(Path.GetFullPath( CDSConfiguration.Instance.AppInterface.Module),
                                       CDSConfiguration.Instance.AppInterface.Class);
                            }
                        }
                    }
                    Canceled = false;
                    return _cdsInterface;
                }
                catch (Exception ex)
                {
                    _log.WriteError("Create CDS AppInterface Failed", ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Looks up the child of the URLs root named serviceName and appends ServerVersion to its
        /// text: text "base/" with version "2_0" yields "base/2_0". A name with no matching element
        /// makes SelectSingleNode return null and the call throw.
        /// </summary>
        public string GetUrl(string serviceName)
        {
            return _UrlsDoc.DocumentElement.SelectSingleNode(serviceName).InnerText + ServerVersion;
        }
        /// <summary>
        /// Creates the polling manager with PollingTime and starts its timer immediately;
        /// CurrentEngine calls this once the database manager has initialized.
        /// </summary>
        [STAThread]
        public void InitRequestMngr()
        {
            _AsyncManager = new CDSAsyncReqManager(this.PollingTime);
            StartRequestMngr();
        }

        public void StartRequestMngr()
        {
            _AsyncManager.TimerPollingStart();
        }

        public void StopRequestMngr()
        {
            _AsyncManager.TimerPollingStop();
        }

        public bool PerformRegistration(out string retStr)
        {
            CDSRegistrationRequest request = new CDSRegistrationRequest();
            return request.PerformRegistration(_regSetting, out retStr);
        }

        public IEnumerable<ISearchCustomerInfo> GetCustomerNames(CustomerSearchDetails searchDetails)
        {
            CDSRegistrationRequest request = new CDSRegistrationRequest();
            IEnumerable<Solbetia.PartnerServices.CDS.DTO.ISearchCustomerInfo> RetVal = request.GetCustomerNames(searchDetails);

            return RetVal;
        }

        /// <summary>
        /// Clears tbl first, so a null search result leaves it empty and returns false. Null fields
        /// become empty strings, and BeginLoadData/EndLoadData suspend notifications and constraint
        /// checks while rows are added; tbl must already define the twelve columns written below.
        /// </summary>
        public bool GetCustomersNames(CustomerSearchDetails searchDetails, DataTable tbl)
        {
            tbl.Clear();
            IEnumerable<Solbetia.PartnerServices.CDS.DTO.ISearchCustomerInfo> customers = GetCustomerNames(searchDetails);
            if (customers == null)
            {
                return false;
            }
            tbl.BeginLoadData();
            foreach (Solbetia.PartnerServices.CDS.DTO.ISearchCustomerInfo customer in customers)
            {
                DataRow r = tbl.NewRow();
                r["AddrLine1"] = customer.AddressLine1 != null ? customer.AddressLine1 : string.Empty;
                r["AddrLine2"] = customer.AddressLine2 != null ? customer.AddressLine2 : string.Empty;
                r["AddrLine3"] = customer.AddressLine3 != null ? customer.AddressLine3 : string.Empty;
                r["City"] = customer.City != null ? customer.City : string.Empty;
                r["Country"] = customer.Country != null ? customer.Country : string.Empty;
                r["County"] = customer.County != null ? customer.County : string.Empty;
                r["CustomerName"] = customer.Name != null ? customer.Name : string.Empty;
                r["PostalCode"] = customer.PostalCode != null ? customer.PostalCode : string.Empty;
                r["State"] = customer.State != null ? customer.State : string.Empty;
                r["VerticalMarket"] = customer.VerticalMarket != null ? customer.VerticalMarket : string.Empty;
                r["MarketSegment"] = customer.MarketSegment != null ? customer.MarketSegment : string.Empty;
                r["CustomerTheatre"] = customer.CustomerTheatre != null ? customer.CustomerTheatre : string.Empty;
                tbl.Rows.Add(r);
            }
            tbl.EndLoadData();

            return true; ;
        }

        private void ActionBegin()
        {
        }
        private void ActionEnd()
        {
        }

        /// <summary>
        /// Short-circuits: the interface is queried, with a fresh Login, only for an existing
        /// transaction that is a brand protection project, asking whether its registration id is
        /// authorized.
        /// </summary>
        public bool IsEntitledToUploadBrandProtectedInfo(CDSTransaction transaction)
        {
            bool retVal = (transaction != null) && transaction.IsCiscoBrandProtectionProject && this.CdsInterface.IsUserAuthorizedByNetAuth(new Login(), transaction.RegId);
            return retVal;
        }

        /// <summary>
        /// Asks the transaction service for a new id, then records the transaction in the database
        /// (add data, insert id, persist) and refreshes the request queue so polling picks it up.
        /// Any failure stores the message in ErrorMessage and returns false, with the database
        /// steps that already ran left in place.
        /// </summary>
        public bool CreateTransaction(CDSTransaction transaction)
        {
            try
            {
               
                // RegSetting.TransactionName is used when set and non-empty; otherwise the name is
                // "Test".
                string transName = ((RegSetting != null) && (!String.IsNullOrEmpty(RegSetting.TransactionName))) ? RegSetting.TransactionName : "Test";
                // Entitled transactions send "NetAuth-Test" when ServiceType equals "Test/Lab
                // Inventory Transaction" ignoring case, else "NetAuth"; others send ServiceType
                // unchanged.
                string transactionType = transaction.IsEntitledToUploadBrandProtectedInfo
                                            ? (transaction.ServiceType.Equals("Test/Lab Inventory Transaction", StringComparison.InvariantCultureIgnoreCase) ? "NetAuth-Test" : "NetAuth") : transaction.ServiceType;
                string enabledKTNValue = transaction.EnableKTN ? "Y" : "N";
                transaction.TransactionId = this.MyTransactionService.createNewTransaction_2_0(_sApplicationId , transaction.RegId, transName, transactionType, enabledKTNValue);

                FireLogEvent("TransactionID = " + transaction.TransactionId);

                _DBMngr.AddTransactionData(transaction, 0);
                _DBMngr.InsertTransaction(transaction.TransactionId);
                _DBMngr.UpdateTransactionData();
                _AsyncManager.UpdateRequestQueue();

                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.StackTrace);
                if (null != ex.InnerException)
                {
                    this.ErrorMessage = ex.InnerException.Message;
                }
                else
                {
                    this.ErrorMessage = ex.Message;
                }
                return false;
            }
        }

        public void ActivateLogWindow()
        {
            _AsyncManager.ActivateLogWindow();
        }

        /// <summary>
        /// Appends a line break and forwards to the request manager's log; the message is dropped
        /// when the request manager has not been created.
        /// </summary>
        public void FireLogEvent(String message)
        {
            Trace.WriteLine("Fire event = " + Thread.CurrentThread.ManagedThreadId.ToString());
            if (_AsyncManager != null)
                _AsyncManager.FireLogEvent(message + "\r\n");
        }

        /// <summary>
        /// Overwrites the file; write errors are logged and swallowed.
        /// </summary>
        static internal void StringToFile(String filePath, String toWrite)
        {
            try
            {
                File.WriteAllText(filePath, toWrite);
            }
            catch (Exception ex)
            {
                _log.WriteError("Write CDS Log To File Error", ex);
            }
        }

        /// <summary>
        /// Tells the service the upload finished, marks the StatusCDS column as processing and
        /// refreshes the queue so polling looks for the result. If any step throws, UploadFailed
        /// marks the transaction failed and drops its queued request, and false is returned.
        /// </summary>
        public bool UploadComplete(string transactionId)
        {
            try
            {
                
                this.MyTransactionService.uploadComplete_2_0(_sApplicationId, transactionId);
                _DBMngr.UpdateTransactionStatus(transactionId, Resource.IDS_STATUS_PROCESS,"StatusCDS");
                _DBMngr.UpdateTransactionData();
                if (null != _AsyncManager)
                    _AsyncManager.UpdateRequestQueue();


                FireLogEvent("\r\n\nUpload Complete, transactionId = " + transactionId);
            }
            catch (Exception ex)
            {
                FireLogEvent("\r\nUploadComplete Failed, transactionId = " + transactionId);
                UploadFailed(transactionId);
                if (null != ex.InnerException)
                {
                    this.ErrorMessage = ex.InnerException.Message;
                }
                else
                {
                    this.ErrorMessage = ex.Message;
                }
                Trace.WriteLine(this.ErrorMessage);
                return false;
            }

            return true;
        }
        /// <summary>
        ///  Sends a request to CDS Server for IPv6 Reports.
        /// </summary>
        /// <param name="transactionId"> The transaction Id of the processed data.</param>
        public IPv6SendStatus RequestForIpv6Reports(string transactionId)
        {
            // Returns NotSent without touching the database when the project is not IPv6-enabled.
            // Otherwise a true reply from SubmitIPv6Request marks the IPv6 column as processing
            // and refreshes the queue, while a false reply, a missing interface or an exception
            // marks it as error and returns Failed.
            bool bSent = false;
            try
            {     
                if (!ProjectNeedToSubmitIpv6(transactionId))
                {
                    return IPv6SendStatus.NotSent;
                }

                if (CdsInterface != null)
                    bSent = CdsInterface.SubmitIPv6Request(new Login(), transactionId);
            }
            catch (Exception ex)
            {
                if (null != ex.InnerException)
                {
                    this.ErrorMessage = ex.InnerException.Message;
                }
                else
                {
                    this.ErrorMessage = ex.Message;
                }
                _log.WriteError(ex);
            }
            if (bSent)
            {
                _DBMngr.UpdateTransactionStatus(transactionId, Resource.IDS_STATUS_PROCESS, Resource.IDS_STATUS_IPV6_UI);
                _AsyncManager.UpdateRequestQueue();
                return IPv6SendStatus.Sent;
            }
            else
            {
                _DBMngr.UpdateTransactionStatus(transactionId, Resource.IDS_STATUS_ERROR, Resource.IDS_STATUS_IPV6_UI);
                return IPv6SendStatus.Failed;
            }
        }

        private bool ProjectNeedToSubmitIpv6(string transactionId)
        {
            return _DBMngr.TransactionIpv6Enabled(transactionId);
        }
        private bool CheckIfNeedToDownloadIPv6(string transactionId)
        {
            return _DBMngr.CheckIfNeedToDownloadIPv6(transactionId);
        }

        /// <summary>
        /// Starts the re-profile call asynchronously without waiting for its outcome, marks
        /// StatusCDS as processing, resubmits IPv6 through RequestForIpv6Reports, whose result is
        /// only recorded in the database, then persists and refreshes the queue.
        /// </summary>
        public bool ReprofileTransaction(string transactionId)
        {
            try
            {
                this.MyTransactionService.reProfileTransaction_2_0Async(_sApplicationId, transactionId);
                _DBMngr.UpdateTransactionStatus(transactionId, string.Format(Resource.IDS_STATUS_PROCESS),"StatusCDS");

                //Re-Profile Ipv6 
                RequestForIpv6Reports(transactionId);


                _DBMngr.UpdateTransactionData();
                if (null != _AsyncManager)
                    _AsyncManager.UpdateRequestQueue();
                FireLogEvent("\r\n\n Re-profile Transaction, transactionId = " + transactionId);
            }
            catch (Exception ex)
            {
                FireLogEvent("\r\nReprofile Transaction Failed, transactionId = " + transactionId);
                if (null != ex.InnerException)
                {
                    ErrorMessage = ex.InnerException.Message;
                }
                else
                {
                    ErrorMessage = ex.Message;
                }
                Trace.WriteLine(ErrorMessage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Marks StatusCDS as upload failed and removes the transaction from the request manager so
        /// polling stops tracking it; errors are written to the log window and return false.
        /// </summary>
        public bool UploadFailed(string transactionId)
        {
            try
            {
                _DBMngr.UpdateTransactionStatus(transactionId, String.Format(Resource.IDS_STATUS_UPLOAD_FAILED),"StatusCDS");
                _DBMngr.UpdateTransactionData();
                 
                if (null != _AsyncManager)
                    _AsyncManager.DeleteRequest(transactionId);

                FireLogEvent("\r\n\nUpload Failed, transactionId = " + transactionId);

                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.StackTrace);
                FireLogEvent("\\\\\\\\\\\\\\\\\\\\\r\n" + ex.Message + "\r\n\\\\\\\\\\\\\\\\\\\\");
                return false;
            }
        }

        /// <summary>
        /// Replaces the whole content of outputXml with the XML form of data, so a document reused
        /// across calls holds only the last result; the serializer is built for the given type.
        /// </summary>
        public static void SerializeOutput(Type type, Object data, ref XmlDocument outputXml)
        {

            XmlSerializer serializer = new XmlSerializer(type);
            StringWriter stringWriter = new StringWriter();
            serializer.Serialize(stringWriter, data, null);
            outputXml.LoadXml(stringWriter.ToString());
        }

        /// <summary>
        /// Returns null, after logging, on any parse error or type mismatch, so callers test the
        /// result with as and a null check.
        /// </summary>
        public static Object DeSerializeOutput(Type type, string inputXML)
        {
            try
            {
                using (StringReader textReader = new StringReader(inputXML))
                {
                    using (XmlReader xmlReader = XmlReader.Create(textReader))
                    {

                        XmlSerializer serializer = new XmlSerializer(type);
                        return serializer.Deserialize(xmlReader);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WriteError(ex);
                return null;
            }
        }

        /// <summary>
        /// Replaces every per-transaction map and bulletin cache with an empty one; must run before
        /// StoreTransactionResponce, LoadIPv6Data and the Fill methods, which write into these
        /// maps.
        /// </summary>
        public void InitResultMaps()
        {
            _hwInfoMap = new Dictionary<string, HardwareEoXBulletin[]>();
            _swInfoMap = new Dictionary<string, SoftwareEoXBulletin[]>();
            _fnInfoMap = new Dictionary<string, FNDetails>();
            _fnDataMap = new Dictionary<string, DeviceFN>();
            _swDeviceDataMap = new Dictionary<string, DeviceSoftwareEoX[]>();
            _PsirtInfoMap = new Dictionary<string, PSIRTDetails>();
            _PsirtDataMap = new Dictionary<string, DevicePSIRT>();
            _PsirtCountMap = new Dictionary<string, long>();
            _FNCountMap = new Dictionary<string, long>();
            _HwBullitinsMap = new Dictionary<string, HardwareEoXBulletin>();
            _SwBullitinsMap = new Dictionary<string, SoftwareEoXBulletin>();
            _mapIdToDevice = new Dictionary<string, string>();
            _HwMigPIDDetailsMap = new Dictionary<string, HardwareEoXMigPIDDetails>();
            _hwMigPIDInfoMap = new Dictionary<string, HardwareEoXMigPIDDetails[]>();

            _mapIdToIPv6Status = new Dictionary<string, string>();

            _refIdsToXmlFile = new Dictionary<string, String>();
        }
        /// <summary>
        /// Same as InitResultMaps, so it also empties the bulletin caches.
        /// </summary>
        public void ResetPersistentMaps()
        {
            InitResultMaps();
        }

        /// <summary>
        /// This method fills the attributes information of the CDSDevice objects in the devMap out of deviceData.
        /// </summary>
        /// <param name="deviceData">deviceData - An array of DeviceData objects</param>
        /// <param name="bLoadKtn"></param>
        /// <param name="devMap"> devMap - A map (deviceReferenceId ---> CDSDevice)</param>
        private void FillDeviceInfo(DeviceData[] deviceData, bool bLoadKtn, Dictionary<string, CDSDevice> devMap, string[] refIds)
        {
            // Create a map from deviceId to DeviceData
            Dictionary<string, string> successMap = new Dictionary<string, string>();
            // Entries are applied only when their partyReferenceId is in devMap; each such id is
            // recorded in successMap, and one with no physical section marks its device as an
            // error device. For the chosen chassis it sets catalog number, extra models, family,
            // type, serial, IPv6 status, first software, KTN fields and then the module tree.
            if ((deviceData != null) && (deviceData.Length > 0))
            {
                // Go over each DeviceData
                foreach (DeviceData data in deviceData)
                {
                    // TryGetValue both limits entries to known devices and fetches the device to
                    // fill; entries without a reference id are ignored.
                    CDSDevice dev;
                    // If a device found in the deviceMap matching the deviceReferenceId of the DeviceData, fill in this CDSDevice object
                    if (data != null && data.partyReferenceId != null && devMap.TryGetValue(data.partyReferenceId, out dev))
                    {
                        successMap[data.partyReferenceId] = data.partyReferenceId;
                        if (data.physical == null)
                        {
                            dev.ErrorDevice = true;
                            continue;
                        }
                        // GetChassi picks the top-level chassis when several physical elements are
                        // returned.
                        Chassis chassis = GetChassi(data.physical.physicalElements);
                        if (chassis != null)
                        {
                            if (!String.IsNullOrEmpty(data.urlInfo))
                                dev.SetLocalAttrVal("", "CDSKTNURL", data.urlInfo);

                            if (chassis.productID != null && chassis.productID.Length > 0)
                            {
                                // The first product id becomes the catalog number only when the
                                // device has none yet and the id is not "NOT-APPLICABLE".
                                if (String.IsNullOrEmpty(dev.CatalogNum) && !chassis.productID[0].productId.Equals("NOT-APPLICABLE"))
                                {
                                    dev.CatalogNum = chassis.productID[0].productId;
                                }
                                // Remaining product ids are joined with ", ": ids A, B, C give "B,
                                // C"; with a single id the string stays empty and no attribute is
                                // set.
                                string sAdditionalMatchingModels = "";
                                for (int i = 1; i < chassis.productID.Length; i++)
                                {
                                    sAdditionalMatchingModels += chassis.productID[i].productId + ", ";
                                }
                                if (sAdditionalMatchingModels.Length > 2)
                                {
                                    sAdditionalMatchingModels = sAdditionalMatchingModels.Substring(0, sAdditionalMatchingModels.Length - 2);
                                    dev.SetLocalAttrVal("HwEox", "Additional matching models", sAdditionalMatchingModels);
                                }
                            }
                            else if (chassis.physicalElementName != null && chassis.physicalElementName.EndsWith("hassis"))
                            {
                                // A chassis without product ids whose element name ends in
                                // "hassis" (so both Chassis and chassis) has its catalog number
                                // cleared.
                                dev.CatalogNum = String.Empty;
                            }

                            if (!string.IsNullOrEmpty(chassis.productFamilyName))
                            {
                                // The family number is the text from the first digit up to the
                                // next space: "Series 3900 Chassis" gives "3900". Because Index
                                // must be above 0, a name starting with a digit such as "2900
                                // Series", or one with no digit, keeps the whole name as its
                                // number.
                                string Family = chassis.productFamilyName;
                                string Number = Family;
                                int Index = Family.IndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
                                if (Index > 0)
                                {
                                    Number = Family.Substring(Index);
                                    Index = Number.IndexOf(" ");
                                    if (Index > 0)
                                        Number = Number.Substring(0, Index);
                                }
                                dev.SetLocalAttrVal("HwEox", "Product Family Name", Family);
                                dev.SetLocalAttrVal("HwEox", "Product Family Number", Number);
                            }
                            if (!string.IsNullOrEmpty(chassis.productTypeName))
                            {
                                // Type text containing "Routers" or "Switches" is reduced to that
                                // word; other text is kept as is.
                                string type = chassis.productTypeName;
                                if (type.Contains("Routers"))
                                    type = "Routers";
                                else if (type.Contains("Switches"))
                                    type = "Switches";

                                dev.SetLocalAttrVal("HwEox", "Product Type Name", type);
                            }

                            // The serial is only written when the service also reported a
                            // confidence level for it.
                            if (!string.IsNullOrEmpty(chassis.serialNum) && !string.IsNullOrEmpty(chassis.serialNoConfidenceLevel))
                            {
                                dev.SetLocalAttrVal(string.Empty, "Serial Number", chassis.serialNum);
                            }
                            if (this._mapIdToIPv6Status != null &&
                                this._mapIdToIPv6Status.ContainsKey(data.partyReferenceId))
                            {
                                dev.SetLocalAttrVal("Misc", "IPv6Support", this._mapIdToIPv6Status[data.partyReferenceId]);
                            }

                            // Only the first software entry of the chassis is added.
                            Software[] softwareArr = chassis.software;
                            if ((softwareArr != null) && (softwareArr.Length > 0))
                            {
                                dev.AddSoftware(softwareArr[0].softwareVersionNum,
                                                softwareArr[0].softwareTypeCd,
                                                softwareArr[0].softwareElementName);
                            }
                            SetChassisKTNData(chassis, bLoadKtn, dev);

                            // Go over each module of the chassis
                            Module[] modules = chassis.module;
                            if ((modules != null) && (modules.Length > 0))
                            {
                                for (int i = 0; i < modules.Length; i++)
                                    SetModuleData(modules[i], bLoadKtn, dev);
                            }
                        }
                    }
                }
            }
            // Every requested id missing from the response is marked as an error device, which
            // lets callers tell which devices returned no data.
            if (refIds != null && refIds.Length > 0)
            {
                foreach (var refId in refIds)
                {
                    string temp;
                    CDSDevice failedDevice;
                    if (!successMap.TryGetValue(refId, out temp)
                        && devMap.TryGetValue(refId, out failedDevice))
                    {
                        failedDevice.ErrorDevice = true;
                    }

                }
            }
        }
        /// <summary>
        ///  This method goes over array of chassis and trys to find the parent chassis.
        /// </summary>
        /// <param name="chassisArr">Array of Chassis</param>
        /// <returns>The parent Chassis</returns>
        private Chassis GetChassi(Chassis[] chassisArr)
        {
            if (chassisArr == null || chassisArr.Length == 0)
                return null;

            // With several elements, the last one without a parent id wins; when every element has
            // a parent, the first element is kept.
            Chassis chassis = chassisArr[0];

            if (chassisArr.Length > 1)
            {
                foreach (var curChassi in chassisArr)
                {
                    if (string.IsNullOrEmpty(curChassi.parentPhysicalElementId))
                    {
                        chassis = curChassi;
                    }
                }
            }
            return chassis;
        }

        /// <summary>
        /// Sets the KTN data of a chassis in the CDSDevice.
        /// </summary>
        /// <param name="chassis">The containr of the KTN data</param>
        /// <param name="bKeepKTN">Set to true if we want to keep the KTN data, otherwise set to false. </param>
        /// <param name="dev">CDSDevice the KTN data will be set in (object reference).</param>
        private void SetChassisKTNData(Chassis chassis, bool bKeepKTN, CDSDevice dev)
        {
            // When KTN data is not kept, the chassis object itself loses its ship date, coverage,
            // contract and service fields, so later use of the same object no longer carries them.
            if (bKeepKTN)
            {
                // Dates go through ToShortDateString, so their format follows the calling thread's
                // culture, which SetEnglishCulture changes.
                if (chassis.shipDate != null && !chassis.shipDate.Equals(string.Empty))
                    dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_PART_SHIP_DATE_KTN), chassis.shipDate.Value.ToShortDateString());

                if (chassis.contractNum != null && !chassis.contractNum.Equals(string.Empty))
                    dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_CONTRACT_NUMBER_KTN), chassis.contractNum);

                if (chassis.serviceLevelDesc != null && !chassis.serviceLevelDesc.Equals(string.Empty))
                    dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_SERVICE_LEVEL_KTN), chassis.serviceLevelDesc);

                if (chassis.contractStatusDesc != null && !chassis.contractStatusDesc.Equals(string.Empty))
                    dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_CONTRACT_STATUS_KTN), chassis.contractStatusDesc);

                if (chassis.covStartDate != null && !chassis.covStartDate.Equals(string.Empty))
                    dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_COVERAGE_START_DATE_KTN), chassis.covStartDate.Value.ToShortDateString());

                if (chassis.covEndDate != null && !chassis.covEndDate.Equals(string.Empty))
                    dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_COVERAGE_END_DATE_KTN), chassis.covEndDate.Value.ToShortDateString());
            }
            else
            {
                // Clean KTN data
                chassis.shipDate = null;
                chassis.covStartDate = chassis.covEndDate = null;
                chassis.serviceLevelDesc = chassis.contractNum = chassis.contractStatusDesc = null;
            }

        }


        /// <summary>
        /// Sets the KTN data of a sub dircetory in the CDSDevice.
        /// </summary>
        /// <param name="module">The containr of the KTN data</param>
        /// <param name="bKeepKTN">Set to true if we want to keep the KTN data, otherwise set to false. </param>
        /// <param name="dev">CDSDevice the KTN data will be set in (object reference).</param>
        private void SetModuleKTNData(Module module, bool bKeepKTN, CDSDevice dev)
        {
            // Mirror of SetChassisKTNData for a module, writing onto the module's child device.
            if (bKeepKTN)
            {
                if (module.shipDate != null && !module.shipDate.Equals(string.Empty))
                    dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_PART_SHIP_DATE_KTN), module.shipDate.Value.ToShortDateString());

                if (module.contractNum != null && !module.contractNum.Equals(string.Empty))
                    dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_CONTRACT_NUMBER_KTN), module.contractNum);

                if (module.serviceLevelDesc != null && !module.serviceLevelDesc.Equals(string.Empty))
                    dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_SERVICE_LEVEL_KTN), module.serviceLevelDesc);

                if (module.contractStatusDesc != null && !module.contractStatusDesc.Equals(string.Empty))
                    dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_CONTRACT_STATUS_KTN), module.contractStatusDesc);

                if (module.covStartDate != null && !module.covStartDate.Equals(string.Empty))
                    dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_COVERAGE_START_DATE_KTN), module.covStartDate.Value.ToShortDateString());

                if (module.covEndDate != null && !module.covEndDate.Equals(string.Empty))
                    dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_COVERAGE_END_DATE_KTN), module.covEndDate.Value.ToShortDateString());
            }
            else
            {
                // Clean KTN data
                module.shipDate = null;
                module.covStartDate = module.covEndDate = null;
                module.serviceLevelDesc = module.contractNum = module.contractStatusDesc = null;
            }
        }

        /// <summary>
        ///  This method sets the attributes of a Module in the CDSDevice
        /// </summary>
        /// <param name="module">The containr of the module data</param>
        /// <param name="bLoadKtn">True if we want to keep the KTN data, false otherwise.</param>
        /// <param name="dev">CDSDevice the Module data will be set in (object reference).</param>
        private void SetModuleData(Module module, bool bLoadKtn, CDSDevice dev)

        {

            // Each module becomes a child of dev named by its first product id, or by its SNMP
            // name (or "UNKNOWN") when it has no usable id. Extra ids, family name, serial and KTN
            // data go on that child, and submodules recurse beneath it, so the device tree follows
            // the module nesting.
            if (dev == null)
                return;
            string catalogNum = (module.snmpName != null && !module.snmpName.Equals(string.Empty)) ? module.snmpName : "UNKNOWN";
            CDSDevice curDev = null;

            if (module.productID != null && module.productID.Length > 0)
            {
                if (!module.productID[0].productId.Equals("NOT-APPLICABLE"))
                {
                    curDev = dev.AddChild(module.productID[0].productId, true);
                }
                else
                {
                    curDev = dev.AddChild(catalogNum, true);
                }
            }
            else
            {
                curDev = dev.AddChild(catalogNum, true);
            }


            if (module.productID != null && module.productID.Length > 1)
            {
                string sAdditionalMatchingModels = "";
                for (int i = 1; i < module.productID.Length; i++)
                {
                    sAdditionalMatchingModels += module.productID[i].productId + ", ";
                }
                if (sAdditionalMatchingModels.Length > 2)
                {
                    sAdditionalMatchingModels = sAdditionalMatchingModels.Substring(0, sAdditionalMatchingModels.Length - 2);
                    curDev.SetLocalAttrVal("HwEox", "Additional matching models", sAdditionalMatchingModels);
                }
            }
            if (module.productFamilyName != null && !module.productFamilyName.Equals(string.Empty))
            {
                curDev.SetLocalAttrVal("HwEox", ".productFamilyName", module.productFamilyName);
            }

            // When the child stands for more than one identical module, the new serial goes before
            // those already stored: an existing "S1" becomes "S2,S1".
            if (module.serialNum != null && module.serialNoConfidenceLevel != null)
            {
                string sSerial = module.serialNum;
                if (curDev.Quantity > 1)
                {
                    string sDeviceSerial = curDev.GetLocalAttrVal("", "Serial Number");
                    if (sDeviceSerial != null)
                    {
                        sSerial += "," + sDeviceSerial;
                    }
                }
                curDev.SetLocalAttrVal("", "Serial Number", sSerial);
            }
            if (bLoadKtn)
            {
                SetModuleKTNData(module, bLoadKtn, curDev);
            }

            //Go over each submodule in the module
            Module[] subModules = module.module;
            if ((subModules != null) && (subModules.Length > 0))
            {
                for (int i = 0; i < subModules.Length; i++)
                    SetModuleData(subModules[i], bLoadKtn, curDev);
            }
        }

        /// <summary>
        /// Collects hardware EoX records for the reference ids in batches of 40, then for each
        /// record gathers its EoX ids, reuses cached bulletins and migration PID details, fetches
        /// the rest in batches of 40, caches them and stores the combined arrays by reference id.
        /// With a devMap the results are also written onto the devices. Returns false when no
        /// record came back.
        /// </summary>
        public bool FillHwInfo(string transactionId, string[] refList, Dictionary<string, HardwareEoXBulletin[]> hwInfo, Dictionary<string, HardwareEoXMigPIDDetails[]> _hwMigPIDInfoMap, Dictionary<string, CDSDevice> devMap)
        {

            List<HardwareEoX> hwEoXItemList = new List<HardwareEoX>();
            try
            {
                // Batches walk the list 40 at a time until Skip runs past the end: 95 ids are sent
                // as 40, 40 and 15, and the fourth pass finds nothing and stops.
                for (int i = 0; ; i += 40)
                {
                    string[] curRefId = refList.Skip(i).Take(40).ToArray();
                    if (curRefId.Length == 0)
                    {
                        break;
                    }
                    var responce = this.MyEoXService.getHardwareEoX_2_0(transactionId, curRefId);
                    if (responce != null)
                    {
                        hwEoXItemList.AddRange(responce);
                    }
                }
            }
            catch (Exception)
            {
                // A failed call ends the batching; records gathered so far are still processed
                // unless the user cancelled, in which case a new exception reaches the caller.
                if (Canceled)
                    throw new Exception();

            }
            int count = hwEoXItemList.Count;
            if (count == 0)
                return false;
            var hwEoxItemArr = hwEoXItemList.ToArray();
            for (int i = 0; i < count; i++)
            {
                DeviceHardwareEoX[] deviceHardware = hwEoxItemArr[i].deviceHardwareEoX;

                if (deviceHardware != null && deviceHardware.Length > 0)
                {
                    // Product id to EoX id pairs recorded here let AssignHwBullitins find which
                    // bulletin belongs to the chassis.
                    string[] curRefId = new string[deviceHardware.Length];
                    for (int j = 0; j < deviceHardware.Length; j++)
                    {
                        curRefId[j] = deviceHardware[j].hardwareEoXId;
                        if (curRefId[j] != null && curRefId.Length > 0)
                        {
                            _mapIdToDevice[deviceHardware[j].productId] = curRefId[j];
                        }
                    }
                    List<string> listForCall = new List<string>();
                    List<HardwareEoXBulletin> listWithFullInfo = new List<HardwareEoXBulletin>();
                    // Ids already cached go straight into the result; only the rest are requested.
                    for (int j = 0; j < curRefId.Length; j++)
                    {
                        if (_HwBullitinsMap.ContainsKey(curRefId[j]))
                        {
                            listWithFullInfo.Add(_HwBullitinsMap[curRefId[j]]);
                        }
                        else
                        {
                            listForCall.Add(curRefId[j]);
                        }
                    }

                    HardwareEoXBulletin[] bulletinsArr = listWithFullInfo.ToArray();
                    List<HardwareEoXBulletin> fullBulletinList = new List<HardwareEoXBulletin>();

                    int currRefNum = 0;
                    // Walks the uncached ids in steps of 40 until Skip yields an empty batch.
                    while (listForCall.Count > 0)
                    {
                        string[] curRefIdInternal = listForCall.Skip(currRefNum).Take(40).ToArray();

                        if (curRefIdInternal.Length == 0)
                        {
                            break;
                        }

                        var Responce = this.MyEoXService.getHardwareEoXBulletin_2_0(curRefIdInternal);
                        if (Responce != null)
                        {
                            fullBulletinList.AddRange(Responce);
                        }
                        currRefNum += 40;
                    }
                    if (fullBulletinList.Count > 0)
                    {
                        var fullBulletinsArr = fullBulletinList.ToArray();
                        // The result holds cached bulletins first and fetched ones after them at
                        // offset listWithFullInfo.Count: with 2 cached and 3 fetched, the fetched
                        // ones land at indexes 2 to 4.
                        Array.Resize<HardwareEoXBulletin>(ref bulletinsArr, bulletinsArr.Length + fullBulletinsArr.Length);

                        for (int j = 0; j < fullBulletinsArr.Length; j++)
                        {
                            _HwBullitinsMap[fullBulletinsArr[j].hardwareEoXId] = fullBulletinsArr[j];
                            bulletinsArr[listWithFullInfo.Count + j] = fullBulletinsArr[j];
                        }
                    }
                    // Stored even when the array is empty, so the reference id is still present in
                    // hwInfo.
                    hwInfo[hwEoxItemArr[i].partyReferenceId] = bulletinsArr;
                    if (bulletinsArr != null && bulletinsArr.Length > 0 && devMap != null)
                    {
                        AssignHwBullitins(bulletinsArr, devMap[hwEoxItemArr[i].partyReferenceId]);
                    }

                    //Handle the migration PID.
                    List<string> _listForCall = new List<string>();
                    List<HardwareEoXMigPIDDetails> _listWithFullInfo = new List<HardwareEoXMigPIDDetails>();

                    for (int j = 0; j < curRefId.Length; j++)
                    {
                        if (_HwMigPIDDetailsMap.ContainsKey(curRefId[j]))
                        {
                            _listWithFullInfo.Add(_HwMigPIDDetailsMap[curRefId[j]]);
                        }
                        else
                        {
                            _listForCall.Add(curRefId[j]);
                        }
                    }

                    HardwareEoXMigPIDDetails[] _PIDDetailsArr = _listWithFullInfo.ToArray();
                    List<HardwareEoXMigPIDDetails> _fullPIDDetailsList = new List<HardwareEoXMigPIDDetails>();

                    currRefNum = 0;
                    while (_listForCall.Count > 0)
                    {
                        string[] curRefIdInternal = _listForCall.Skip(currRefNum).Take(40).ToArray();

                        if (curRefIdInternal.Length == 0)
                        {
                            break;
                        }

                        var Responce = this.MyEoXService.getHWEoxMigrationPIDs_2_0(_sApplicationId, transactionId, curRefIdInternal);
                        if (Responce != null)
                        {
                            _fullPIDDetailsList.AddRange(Responce);
                        }
                        currRefNum += 40;
                    }
                    if (_fullPIDDetailsList.Count > 0)
                    {
                        var _fullPidDetailsArr = _fullPIDDetailsList.ToArray();
                        Array.Resize<HardwareEoXMigPIDDetails>(ref _PIDDetailsArr, _PIDDetailsArr.Length + _fullPidDetailsArr.Length);

                        for (int j = 0; j < _fullPidDetailsArr.Length; j++)
                        {
                            // The cache key is the numeric EoX id turned into text, matching the
                            // string ids looked up above.
                            _HwMigPIDDetailsMap[_fullPidDetailsArr[j].hardwareEOXId.ToString()] = _fullPidDetailsArr[j];
                            _PIDDetailsArr[_listWithFullInfo.Count + j] = _fullPidDetailsArr[j];
                        }
                        _hwMigPIDInfoMap[hwEoxItemArr[i].partyReferenceId] = _PIDDetailsArr;

                        if (_PIDDetailsArr != null && _PIDDetailsArr.Length > 0 && devMap != null)
                        {
                            AssignHwMigPIDDetails(_PIDDetailsArr, devMap[hwEoxItemArr[i].partyReferenceId]);
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// The bulletin whose id equals the EoX id recorded for the device's catalog number goes on
        /// the device itself; each other bulletin goes to the child whose id equals its bulletin
        /// PID, and nothing is written when GetChild returns null.
        /// </summary>
        private void AssignHwBullitins(HardwareEoXBulletin[] fullBulletinsArr, CDSDevice dev)
        {
            if (dev != null)
            {
                string idVal = string.Empty;
                if (_mapIdToDevice.ContainsKey(dev.CatalogNum))
                {
                    idVal = _mapIdToDevice[dev.CatalogNum];
                }
                for (int i = 0; i < fullBulletinsArr.Length; i++)
                {
                    if (fullBulletinsArr[i].hardwareEoXId == idVal)
                    {
                        SetEoXBulletinAttributes(dev, fullBulletinsArr[i]);
                    }
                    else
                    {
                        String splittedPidStr = fullBulletinsArr[i].bulletinPID;
                        CDSDevice childDev = dev.GetChild(splittedPidStr);
                        SetEoXBulletinAttributes(childDev, fullBulletinsArr[i]);
                    }
                }
            }
        }
        /// <summary>
        /// Same split as AssignHwBullitins, comparing the numeric EoX id as text and using each
        /// entry's PID to find the child.
        /// </summary>
        private void AssignHwMigPIDDetails(HardwareEoXMigPIDDetails[] fullMigPIDDetailsArr, CDSDevice dev)
        {
            if (dev != null)
            {
                string idVal = string.Empty;
                if (_mapIdToDevice.ContainsKey(dev.CatalogNum))
                {
                    idVal = _mapIdToDevice[dev.CatalogNum];
                }
                for (int i = 0; i < fullMigPIDDetailsArr.Length; i++)
                {
                    if (fullMigPIDDetailsArr[i].hardwareEOXId.ToString() == idVal)
                    {
                        SetEoXMigPIDDetailsAttributes(dev, fullMigPIDDetailsArr[i]);
                    }
                    else
                    {
                        String splittedPidStr = fullMigPIDDetailsArr[i].PID;
                        CDSDevice childDev = dev.GetChild(splittedPidStr);
                        SetEoXMigPIDDetailsAttributes(childDev, fullMigPIDDetailsArr[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches FN matches for all reference ids in one call, keeps each device's first entry in
        /// _fnDataMap, applies it when devMap holds the device, counts how many devices cite each
        /// FN id into fnCountMap, and fetches details only for ids not yet in _fnInfoMap, storing
        /// them in map.
        /// </summary>
        private void FillFnInfo(string transactionID, string[] refIds, Dictionary<string, FNDetails> map, Dictionary<string, long> fnCountMap,
                            Dictionary<string, CDSDevice> devMap)
        {
            var fnArrRes = this.MyFNService.getFN_2_0(transactionID, refIds);

            if (fnArrRes == null)
                return;
            // Largest number of ids sent in one details request; longer lists are split into
            // groups of this size below.
            int maxDownLoadFN = Int32.Parse(Resource.IDS_MAX_DOWNLOAD_CHUNK);
            int fnArrLen = fnArrRes.Length;
            if (fnArrLen == 0)
                return;

            // Ids already seen in this call; a repeat sighting increments the count instead of
            // requesting details again.
            Dictionary<string, string> tempFNMap = new Dictionary<string, string>();

            for (int i = 0; i < fnArrLen; i++)
            {
                DeviceFN[] curfnArr = fnArrRes[i].deviceFN;
                // Check if more than device is included
                if (curfnArr != null && curfnArr.Length > 0 && curfnArr[0].fnId != null && curfnArr[0].fnId.Length > 0)
                {
                    _fnDataMap[fnArrRes[i].partyRefId] = curfnArr[0];

                    CDSDevice dev = null;
                    if (devMap != null && devMap.ContainsKey(fnArrRes[i].partyRefId))
                    {
                        dev = devMap[fnArrRes[i].partyRefId];
                    }
                    // SetFNs blanks the ids marked NOTVUL inside the entry, so the empty-id test
                    // below skips them; without a device those ids are still counted and fetched.
                    if (dev != null)
                    {
                        SetFNs(curfnArr[0], dev);
                    }


                    List<string> refId = new List<string>();

                    // Go over each of the FNs in fnId array
                    for (int j = 0; j < curfnArr[0].fnId.Length; j++)
                    {
                        if (!tempFNMap.ContainsKey(curfnArr[0].fnId[j]))
                        {
                            if (!curfnArr[0].fnId[j].Equals(String.Empty))
                            {
                                if (!_fnInfoMap.ContainsKey(curfnArr[0].fnId[j]))
                                {
                                    // If it is the first occurance of this FN, add it to the refId list:
                                    refId.Add(curfnArr[0].fnId[j]);
                                    fnCountMap[curfnArr[0].fnId[j]] = 1;
                                }
                                tempFNMap[curfnArr[0].fnId[j]] = curfnArr[0].fnId[j];
                            }
                        }
                        else
                        {
                            fnCountMap[curfnArr[0].fnId[j]] = fnCountMap[curfnArr[0].fnId[j]] + 1;
                        }
                    }

                    // Create a list of refId that don't have a valid FN information already in _fnInfo,
                    // and use it to create array for getFNDetails, then execute it:
                    string[] refIdArr = refId.ToArray();

                    if ((refIdArr != null) && (refIdArr.Length > 0))
                    {
                        FNDetails[] fnDetailsArr = null;
                        if (refIdArr.Length <= maxDownLoadFN)
                        {
                            fnDetailsArr = this.MyFNService.getFNDetails_2_0(refIdArr);
                        }
                        else
                        {
                            fnDetailsArr = new FNDetails[refIdArr.Length];
                            int s = 0;
                            // The loop runs once per group, rounding up: 25 ids with a limit of 10
                            // run three times, copying 10, 10 and 5 ids into each request.
                            for (int pos = 0; pos < ((double)refIdArr.Length / (double)maxDownLoadFN); pos++)
                            {
                                string[] refIdArr2 = new string[(refIdArr.Length - (maxDownLoadFN * s)) >= maxDownLoadFN ? maxDownLoadFN : refIdArr.Length - (maxDownLoadFN * s)];
                                for (int i1 = 0; i1 < refIdArr2.Length; i1++)
                                {
                                    refIdArr2[i1] = refIdArr[i1 + (maxDownLoadFN * s)];
                                }
                                var fnDetailsRes = this.MyFNService.getFNDetails_2_0(refIdArr2);


                                for (int i2 = 0; i2 < refIdArr2.Length; i2++)
                                {
                                    fnDetailsArr[i2 + (maxDownLoadFN * s)] = fnDetailsRes[i2];
                                }

                                s++;
                            }
                        }
                        if (fnDetailsArr != null && fnDetailsArr.Length > 0)
                        {
                            for (int j = 0; j < fnDetailsArr.Length; j++)
                            {
                                map[fnDetailsArr[j].fnId] = fnDetailsArr[j];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ids not marked NOTVUL are listed in numeric order in the device-FN attribute, while the
        /// confidence attribute keeps response order with a label per id; NOTVUL ids are blanked in
        /// deviceFN itself. Example: 63 (VUL) and 7 (POTVUL) give "7, 63" and "FN63_Vulnerable,
        /// FN7_Potentially Vulnerable, ". Ids must parse as integers.
        /// </summary>
        private void SetFNs(DeviceFN deviceFN, CDSDevice dev)
        {
            SortedDictionary<int, string> FNMap = new SortedDictionary<int, string>();
            int j = 0;

            string sVul = "";
            string finalVulnerability = "";
            for (j = 0; j < deviceFN.fnId.Length; j++)
            {
                if (!deviceFN.matchConfidence[j].Equals("NOTVUL"))
                {
                    FNMap.Add(Int32.Parse(deviceFN.fnId[j]), deviceFN.fnId[j]);
                    string sMatch = deviceFN.matchConfidence[j].Equals("POTVUL") ? "Potentially Vulnerable" : "Vulnerable";
                    sVul += "FN" + deviceFN.fnId[j] + "_" + sMatch + ", ";
                }
                else
                {
                    deviceFN.fnId[j] = String.Empty;
                }
            }

            foreach (var item in FNMap)
            {
                finalVulnerability += item.Value + ", ";
            }

            if (finalVulnerability.Length > 2)// Remove the last comma
                finalVulnerability = finalVulnerability.Substring(0, finalVulnerability.Length - 2);

            dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_DEVICE_FN), finalVulnerability);
            dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_CONFIDENCE_FN), sVul);
        }

        /// <summary>
        /// Appends one attribute-only CDSDevice per stored FN detail so report code can list every
        /// FN with its device count; dates are added only when present.
        /// </summary>
        public void GetFnData(List<CDSDevice> deviceList)
        {
            if (deviceList == null || _fnInfoMap == null)
                return;
            foreach (var fn in _fnInfoMap)
            {
                CDSDevice dev = new CDSDevice();
                dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_FN_CAVEAT), fn.Value.caveat);
                dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_FN_DISTRIBUTION_CODE), fn.Value.distributionCode);
                dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_FN_NAME), fn.Value.fieldNoticeName);
                if (fn.Value.firstPublishDate != null)
                {
                    dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_FN_FIRST_PUBLISH_DATE), fn.Value.firstPublishDate.Value.ToShortDateString());
                }
                dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_FN_TYPE_CODE), fn.Value.fieldNoticeTypeCode);
                if (fn.Value.lastRevisionDate != null)
                {
                    dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_FN_LAST_REVISION_DATE), fn.Value.lastRevisionDate.Value.ToShortDateString());
                }
                dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_FN_URL), fn.Value.fieldNoticeURL);
                dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_FN_ID), fn.Value.fnId);
                dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_FN_IS_SERIAL_NUMBER_AVAILABE_CODE), fn.Value.isSerialNumberAvailableCode);
                dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_FN_PUBLISH_USER_ID), fn.Value.publishUserId);
                if (this._FNCountMap.ContainsKey(fn.Key))
                {
                    dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_PSIRT_DEVICE_COUNT), this._FNCountMap[fn.Key].ToString());
                }
                dev.SetLocalAttrVal("FN", string.Format(Resource.IDS_FN_STATUS), fn.Value.status);

                deviceList.Add(dev);
            }
        }

        /// <summary>
        /// Unlike AssignHwBullitins, matches the bulletin PID directly against the device catalog
        /// number; other bulletins go to the child with that PID.
        /// </summary>
        private void SetEoxBulletins(HardwareEoXBulletin[] bulletins, CDSDevice dev)
        {
            if (dev == null || bulletins == null || bulletins.Length == 0)
            {
                return;
            }

            for (int i = 0; i < bulletins.Length; i++)
            {
                if (bulletins[i].bulletinPID == dev.CatalogNum)
                {
                    SetEoXBulletinAttributes(dev, bulletins[i]);
                }
                else
                {
                    String splittedPidStr = bulletins[i].bulletinPID;
                    CDSDevice childDev = dev.GetChild(splittedPidStr);
                    SetEoXBulletinAttributes(childDev, bulletins[i]);
                }
            }
        }

        /// <summary>
        /// A null dev is ignored, which lets callers pass the result of GetChild directly.
        /// </summary>
        private void SetEoXBulletinAttributes(CDSDevice dev, HardwareEoXBulletin bulletin)
        {
            if (dev == null)
                return;

            dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_BULLETIN_NUMBER), bulletin.bulletinNumber);
            dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_BULLETIN_NAME), bulletin.bulletinName);
            dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_BULLETIN_URL), bulletin.bulletinURL);

            if (bulletin.endOfSaleDate != null)
            {
                dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_BULLETIN_ENDOFSALE), bulletin.endOfSaleDate.Value.ToShortDateString());
            }
            if (bulletin.endOfLastDateOfSupport != null)
            {
                dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_BULLETIN_ENDOFSUPPORT), bulletin.endOfLastDateOfSupport.Value.ToShortDateString());
            }
            if (bulletin.endOfHardwareRoutineFailureAnalysisDate != null)
            {
                dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_BULLETIN_ENDOF_HARDWARE_ROUTINE_FAILURE_ANALYSIS_DATE), bulletin.endOfHardwareRoutineFailureAnalysisDate.Value.ToShortDateString());
            }
            if (bulletin.endOfHardwareServiceContractRenewalDate != null)
            {
                dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_BULLETIN_ENDOF_HARDWARE_SERVICE_CONTRACT_RENEWAL_DATE), bulletin.endOfHardwareServiceContractRenewalDate.Value.ToShortDateString());
            }
            if (bulletin.endOfLifeExternalAnnouncementDate != null)
            {
                dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_BULLETIN_ENDOFLIFE_EXTERNAL_ANNOUNCEMENT_DATE), bulletin.endOfLifeExternalAnnouncementDate.Value.ToShortDateString());
            }
            if (bulletin.endOfSoftwareMaintenanceReleasesDate != null)
            {
                dev.SetLocalAttrVal("HwEox", string.Format(Resource.IDS_BULLETIN_ENDOF_ENGINEERING_DATE), bulletin.endOfSoftwareMaintenanceReleasesDate.Value.ToShortDateString());
            }
        }

        /// <summary>
        /// Joins every migration PID with ", ": entries X, Y, Z give "X, Y, Z"; no attribute is
        /// written when the list is missing or empty.
        /// </summary>
        private void SetEoXMigPIDDetailsAttributes(CDSDevice dev, HardwareEoXMigPIDDetails MigPID)
        {

            if (dev == null || MigPID == null)
            {
                return;
            }

            MigrationPIDObject[] MigPIDObj = MigPID.migrationPIDObjects;

            if (MigPIDObj == null || (MigPIDObj != null && MigPIDObj.Length == 0))
                return;

            String delimiter = ", ";
            String splittedMigPIDVal = String.Empty;

            foreach (var _MigPID in MigPIDObj)
            {
                splittedMigPIDVal = String.IsNullOrEmpty(splittedMigPIDVal) ? (splittedMigPIDVal + _MigPID.migrationPID) : (splittedMigPIDVal + delimiter + _MigPID.migrationPID);
            }

            dev.SetLocalAttrVal("Misc", Resource.IDS_MIGRATION_PID_VAL, splittedMigPIDVal);
        }

        /// <summary>
        /// Same batch-of-40 pattern as FillHwInfo for software EoX: stores each device's software
        /// entries and combined bulletins by reference id, fetching only bulletins missing from
        /// _SwBullitinsMap, and applies them to the device when devMap contains it. Service errors
        /// are not caught here and reach the caller.
        /// </summary>
        private void FillSWInfo(string transactionId, string[] refList, Dictionary<string, SoftwareEoXBulletin[]> swInfo, Dictionary<string, DeviceSoftwareEoX[]> swDeviceDataMap, Dictionary<String, CDSDevice> devMap)
        {
            List<SoftwareEoX> swEoXItemList = new List<SoftwareEoX>();

            for (int i = 0; ; i += 40)
            {
                string[] curRefId = refList.Skip(i).Take(40).ToArray();
                if (curRefId.Length == 0)
                {
                    break;
                }
                var swEoXItemsRes = this.MyEoXService.getSoftwareEoX_2_0(transactionId, curRefId);
                if (swEoXItemsRes != null)
                {
                    swEoXItemList.AddRange(swEoXItemsRes);
                }
            }
            SoftwareEoX[] swEoxItemArr = swEoXItemList.ToArray();

            if (swEoxItemArr == null)
                return;

            int count = swEoxItemArr.Length;
            if (count == 0)
                return;

            // Check all System ID
            for (int i = 0; i < count; i++)
            {
                DeviceSoftwareEoX[] deviceSW = swEoxItemArr[i].deviceSoftwareEoX;
                if (deviceSW != null)
                {
                    string[] curRefId = new string[deviceSW.Length];
                    for (int j = 0; j < deviceSW.Length; j++)
                    {
                        curRefId[j] = deviceSW[j].swEOXId;
                    }
                    // A device with an empty software list gets no map entries.
                    if (curRefId.Length != 0)
                    {
                        swDeviceDataMap[swEoxItemArr[i].partyReferenceId] = swEoxItemArr[i].deviceSoftwareEoX;

                        List<string> listForCall = new List<string>();
                        List<SoftwareEoXBulletin> listWithFullInfo = new List<SoftwareEoXBulletin>();
                        for (int j = 0; j < curRefId.Length; j++)
                        {
                            // Null EoX ids are neither looked up nor requested.
                            if (curRefId[j] != null)
                            {
                                if (_SwBullitinsMap.ContainsKey(curRefId[j]))
                                {
                                    listWithFullInfo.Add(_SwBullitinsMap[curRefId[j]]);
                                }
                                else
                                {
                                    listForCall.Add(curRefId[j]);
                                }
                            }
                        }

                        SoftwareEoXBulletin[] bulletinsArr = listWithFullInfo.ToArray();
                        List<SoftwareEoXBulletin> fullBulletinList = new List<SoftwareEoXBulletin>();

                        int currRefNum = 0;
                        while (listForCall.Count > 0)
                        {
                            string[] curRefIdInternal = listForCall.Skip(currRefNum).Take(40).ToArray();

                            if (curRefIdInternal.Length == 0)
                            {
                                break;
                            }

                            var Responce = this.MyEoXService.getSoftwareEoXBulletin_2_0(curRefIdInternal);
                            if (Responce != null)
                            {
                                fullBulletinList.AddRange(Responce);
                            }
                            currRefNum += 40;
                        }

                        if (fullBulletinList.Count > 0)
                        {
                            var fullBulletinsArr = fullBulletinList.ToArray();

                            Array.Resize<SoftwareEoXBulletin>(ref bulletinsArr, bulletinsArr.Length + fullBulletinsArr.Length);
                            for (int j = 0; j < fullBulletinsArr.Length; j++)
                            {
                                _SwBullitinsMap[fullBulletinsArr[j].softwareEoXId] = fullBulletinsArr[j];
                                bulletinsArr[listWithFullInfo.Count + j] = fullBulletinsArr[j];
                            }
                        }
                        swInfo[swEoxItemArr[i].partyReferenceId] = bulletinsArr;
                        CDSDevice dev = null;
                        if (devMap != null && devMap.ContainsKey(swEoxItemArr[i].partyReferenceId))
                        {
                            dev = devMap[swEoxItemArr[i].partyReferenceId];
                        }

                        if (dev != null)
                        {
                            SetSoftwareAttributes(swEoxItemArr[i].deviceSoftwareEoX, bulletinsArr, dev);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each pairing of a bulletin with a device software entry that shares its EoX id adds that
        /// software to the device and writes the bulletin fields on it, so a bulletin matching two
        /// entries is written twice. A missing bulletin number shows as "N/A".
        /// </summary>
        private void SetSoftwareAttributes(DeviceSoftwareEoX[] softwareEoX, SoftwareEoXBulletin[] bulletins, CDSDevice dev)
        {
            if (bulletins == null || softwareEoX == null || dev == null)
            {
                return;
            }
            for (int i = 0; i < bulletins.Length; i++)
            {
                for (int j = 0; j < softwareEoX.Length; j++)
                {
                    if (softwareEoX[j].swEOXId == bulletins[i].softwareEoXId)
                    {
                        CDSDevice curDev = dev.AddSoftware(softwareEoX[j].softwareVersion,
                                    softwareEoX[j].softwareType, "");
                        if (curDev != null)
                        {
                            string bulletinNumber = bulletins[i].bulletinNumber;
                            if (bulletinNumber == null || bulletinNumber.Equals(string.Empty))
                                bulletinNumber = "N/A";
                            curDev.SetLocalAttrVal("SwEox", string.Format(Resource.IDS_BULLETIN_NUMBER), bulletinNumber);

                            curDev.SetLocalAttrVal("SwEox", string.Format(Resource.IDS_BULLETIN_URL), bulletins[i].bulletinURL);

                            if (bulletins[i].endOfEngineeringDate != null)
                            {
                                curDev.SetLocalAttrVal("SwEox", string.Format(Resource.IDS_BULLETIN_ENDOF_ENGINEERING_DATE), bulletins[i].endOfEngineeringDate.Value.ToShortDateString());
                            }

                            if (bulletins[i].endOfSaleDate != null)
                            {
                                curDev.SetLocalAttrVal("SwEox", string.Format(Resource.IDS_BULLETIN_ENDOFSALE), bulletins[i].endOfSaleDate.Value.ToShortDateString());
                            }
                            if (bulletins[i].endOfLifeDate != null)
                            {
                                curDev.SetLocalAttrVal("SwEox", string.Format(Resource.IDS_BULLETIN_ENDOFSUPPORT), bulletins[i].endOfLifeDate.Value.ToShortDateString());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects PSIRT matches in batches of 40, keeps each device's first entry in
        /// _PsirtDataMap, applies it when devMap holds the device, counts devices per PSIRT id into
        /// psirtCountMap and fetches details only for ids not yet in _PsirtInfoMap, storing them in
        /// map.
        /// </summary>
        private void FillPsirtInfo(string transactionId, string[] refList, Dictionary<string, PSIRTDetails> map, Dictionary<string, long> psirtCountMap, Dictionary<String, CDSDevice> devMap)
        {
            List<PSIRT> psirtItemList = new List<PSIRT>();
            for (int i = 0; ; i += 40)
            {
                string[] curRefId = refList.Skip(i).Take(40).ToArray();
                if (curRefId.Length == 0)
                {
                    break;
                }
                var psirtItemsRes = this.MyPsirtService.getPSIRT_2_0(transactionId, curRefId);
                if (psirtItemsRes != null)
                {
                    psirtItemList.AddRange(psirtItemsRes);
                }
            }
            if (psirtItemList.Count == 0)
                return;

            // Details are requested 40 ids at a time; lists longer than this limit are first cut
            // into limit-sized groups, each then sent in batches of 40.
            int maxPsirtDownLoad = Int32.Parse(Resource.IDS_MAX_DOWNLOAD_CHUNK);
            int psirtArrLen = psirtItemList.Count;
            if (psirtArrLen == 0)
                return;

            Dictionary<string, string> tempPsirtMap = new Dictionary<string, string>();

            for (int i = 0; i < psirtArrLen; i++)
            {
                DevicePSIRT[] currPsirtArr = psirtItemList[i].devicePsirt;
                // Check if more than device is included
                if (currPsirtArr != null && currPsirtArr.Length > 0 && currPsirtArr[0].psirtId != null && currPsirtArr[0].psirtId.Length != 0)
                {
                    _PsirtDataMap[psirtItemList[i].partyRefId] = currPsirtArr[0];

                    CDSDevice dev = null;
                    if (devMap != null && devMap.ContainsKey(psirtItemList[i].partyRefId))
                    {
                        dev = devMap[psirtItemList[i].partyRefId];
                    }
                    // As in FillFnInfo, SetPSIRTs blanks NOTVUL ids first, so when a device is
                    // present they are neither counted nor fetched.
                    if (dev != null)
                    {
                        SetPSIRTs(currPsirtArr[0], dev);
                    }
                    List<string> refId = new List<string>();

                    // Go over each of the PSIRTd in psirtId array
                    for (int j = 0; j < currPsirtArr[0].psirtId.Length; j++)
                    {
                        if (!tempPsirtMap.ContainsKey(currPsirtArr[0].psirtId[j]))
                        {
                            if (!currPsirtArr[0].psirtId[j].Equals(String.Empty))
                            {
                                if (!_PsirtInfoMap.ContainsKey(currPsirtArr[0].psirtId[j]))
                                {
                                    // If it is the first occurance of this PSIRTd, add it to the refId list:
                                    refId.Add(currPsirtArr[0].psirtId[j]);
                                    psirtCountMap[currPsirtArr[0].psirtId[j]] = 1;
                                }
                                tempPsirtMap[currPsirtArr[0].psirtId[j]] = currPsirtArr[0].psirtId[j];
                            }
                        }
                        else
                        {
                            psirtCountMap[currPsirtArr[0].psirtId[j]] = psirtCountMap[currPsirtArr[0].psirtId[j]] + 1;
                        }
                    }

                    // Create a list of refId that don't have a valid PSIRT information already in _psirtInfo,
                    // and use it to create array for getPSIRTDetails, then execute it:
                    string[] refIdArr = refId.ToArray();

                    if ((refIdArr != null) && (refIdArr.Length > 0))
                    {
                        PSIRTDetails[] psirtDetailsArr = null;
                        if (refIdArr.Length <= maxPsirtDownLoad)
                        {
                            List<PSIRTDetails> psirtDetailsList = new List<PSIRTDetails>();

                            for (int x = 0; ; x += 40)
                            {
                                string[] curRefId = refIdArr.Skip(x).Take(40).ToArray();
                                if (curRefId.Length == 0)
                                {
                                    break;
                                }
                                var psirtDetailsRes = this.MyPsirtService.getPSIRTDetails_2_0(curRefId);
                                if (psirtDetailsRes != null)
                                {
                                    psirtDetailsList.AddRange(psirtDetailsRes);
                                }
                            }

                            psirtDetailsArr = psirtDetailsList.ToArray();
                        }
                        else
                        {
                            psirtDetailsArr = new PSIRTDetails[refIdArr.Length];
                            int s = 0;

                            for (int pos = 0; pos < ((double)refIdArr.Length / (double)maxPsirtDownLoad); pos++)
                            {
                                string[] refIdArr2 = new string[(refIdArr.Length - (maxPsirtDownLoad * s)) >= maxPsirtDownLoad ? maxPsirtDownLoad : refIdArr.Length - (maxPsirtDownLoad * s)];
                                for (int i1 = 0; i1 < refIdArr2.Length; i1++)
                                {
                                    refIdArr2[i1] = refIdArr[i1 + (maxPsirtDownLoad * s)];
                                }
                                List<PSIRTDetails> psirtDetailsList = new List<PSIRTDetails>();

                                for (int x = 0; ; x += 40)
                                {
                                    string[] curRefId = refIdArr2.Skip(x).Take(40).ToArray();
                                    if (curRefId.Length == 0)
                                    {
                                        break;
                                    }
                                    var psirtDetailsRes = this.MyPsirtService.getPSIRTDetails_2_0(curRefId);
                                    if (psirtDetailsRes != null)
                                    {
                                        psirtDetailsList.AddRange(psirtDetailsRes);
                                    }
                                }

                                var psirtDetailsResInter = psirtDetailsList.ToArray();

                                // Results are written back by position, in the order the ids were
                                // requested.
                                if (psirtDetailsResInter.Length > 0)
                                {
                                    for (int i2 = 0; i2 < refIdArr2.Length; i2++)
                                    {
                                        psirtDetailsArr[i2 + (maxPsirtDownLoad * s)] = psirtDetailsResInter[i2];
                                    }
                                }

                                s++;
                            }
                        }
                        if (psirtDetailsArr != null && psirtDetailsArr.Length > 0)
                        {
                            for (int j = 0; j < psirtDetailsArr.Length; j++)
                            {
                                map[psirtDetailsArr[j].psirtId] = psirtDetailsArr[j];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as SetFNs with a "P" prefix in both attributes: 12 (VUL) and 3 (POTVUL) give
        /// "P3, P12" and "P12_Vulnerable, P3_Potentially Vulnerable, ". Ids must parse as integers.
        /// </summary>
        private void SetPSIRTs(DevicePSIRT psirts, CDSDevice dev)
        {
            SortedDictionary<int, string> psirtMap = new SortedDictionary<int, string>();
            int j = 0;

            string sVul = "";
            string finalVulnerability = "";

            for (j = 0; j < psirts.psirtId.Length; j++)
            {
                if (!psirts.matchConfidence[j].Equals("NOTVUL"))
                {
                    psirtMap.Add(Int32.Parse(psirts.psirtId[j]), psirts.psirtId[j]);
                    string sMatch = (psirts.matchConfidence[j].Equals("POTVUL") ? "Potentially Vulnerable" : "Vulnerable");
                    sVul += "P" + psirts.psirtId[j] + "_" + sMatch + ", ";
                }
                else
                {
                    psirts.psirtId[j] = String.Empty;
                }
            }

            foreach (var item in psirtMap)
            {
                finalVulnerability += "P" + item.Value + ", ";
            }

            if (finalVulnerability.Length > 2)
                finalVulnerability = finalVulnerability.Substring(0, finalVulnerability.Length - 2);

            dev.SetLocalAttrVal("PSIRT", string.Format(Resource.IDS_PSIRT_VUL), finalVulnerability);
            dev.SetLocalAttrVal("PSIRT", string.Format(Resource.IDS_PSIRT_CONFIDENCE), sVul);
        }

        /// <summary>
        /// Appends one attribute-only CDSDevice per stored PSIRT detail, with its device count when
        /// counted.
        /// </summary>
        public void GetPSIRTData(List<CDSDevice> deviceList)
        {
            if (deviceList == null || _PsirtInfoMap == null)
                return;

            string[] PsirtApdding = new string[] { "", "0", "00", "000", "0000", "00000" };
            foreach (var psirt in _PsirtInfoMap)
            {
                CDSDevice dev = new CDSDevice();
                dev.SetLocalAttrVal("PSIRT", string.Format(Resource.IDS_PSIRT_DISTRIBUTION_TYPE), psirt.Value.distributionType);
                dev.SetLocalAttrVal("PSIRT", string.Format(Resource.IDS_PSIRT_DOCUMENT_NUMBER), psirt.Value.documentNumber);
                dev.SetLocalAttrVal("PSIRT", string.Format(Resource.IDS_PSIRT_EXTERNAL_URL), psirt.Value.externalURL);
                if (psirt.Value.firstPublished != null)
                {
                    dev.SetLocalAttrVal("PSIRT", string.Format(Resource.IDS_PSIRT_FIRST_PUBLISHED), psirt.Value.firstPublished.Value.ToShortDateString());
                }
                dev.SetLocalAttrVal("PSIRT", string.Format(Resource.IDS_PSIRT_HEADLINE), psirt.Value.headline);
                if (psirt.Value.lastUpdated != null)
                {
                    dev.SetLocalAttrVal("PSIRT", string.Format(Resource.IDS_PSIRT_LAST_UPDATED), psirt.Value.lastUpdated.Value.ToShortDateString());
                }
                dev.SetLocalAttrVal("PSIRT", string.Format(Resource.IDS_PSIRT_PSIRTID), psirt.Value.psirtId);

                // Pads the id with zeros to six characters for reports: id "123" picks entry 3,
                // "000", giving "000123"; ids must be one to six characters long.
                dev.SetLocalAttrVal("PSIRT", string.Format(Resource.IDS_PSIRT_PSIRTID_FOR_REPORT), string.Format("{0}{1}", PsirtApdding[PsirtApdding.Length - psirt.Value.psirtId.Length], psirt.Value.psirtId));
                dev.SetLocalAttrVal("PSIRT", string.Format(Resource.IDS_PSIRT_REVISION_NUMBER), psirt.Value.revisionNumber);

                if (this._PsirtCountMap.ContainsKey(psirt.Key))
                {
                    dev.SetLocalAttrVal("PSIRT", string.Format(Resource.IDS_PSIRT_DEVICE_COUNT), this._PsirtCountMap[psirt.Key].ToString());
                }
                deviceList.Add(dev);
            }
        }

        /// <summary>
        /// Fills _mapIdToIPv6Status from the interface's four id lists when the database says IPv6
        /// data is due; an id in several lists keeps the status of the later one, in the order
        /// capable, not capable, requires upgrade, further analysis. Must precede FillDeviceInfo,
        /// which reads the map; errors set ErrorMessage and keep entries added so far.
        /// </summary>
        public void LoadIPv6Data(string transactionId)
        {
            _log.WriteInfo("Start load ipv6 Data");
            if (!CheckIfNeedToDownloadIPv6(transactionId))
                return;
            if (CdsInterface != null)
            {
                try
                {
                    var ipv6 = CdsInterface.GetIPv6Info(new Login(), transactionId);
                    if (ipv6 != null)
                    {
                        if (ipv6.IPv6Capable != null)
                        {
                            foreach (var devId in ipv6.IPv6Capable)
                            {
                                this._mapIdToIPv6Status[devId] = Resource.IDS_IPV6_SUPPORTED;
                            }
                        }
                        if (ipv6.IPv6NotCapable != null)
                        {
                            foreach (var devId in ipv6.IPv6NotCapable)
                            {
                                this._mapIdToIPv6Status[devId] = Resource.IDS_IPV6_NOT_SUPPORTED;
                            }
                        }
                        if (ipv6.IPv6ReqUpgrade != null)
                        {
                            foreach (var devId in ipv6.IPv6ReqUpgrade)
                            {
                                this._mapIdToIPv6Status[devId] = Resource.IDS_IPV6_REQUIRES_UPGRADE;
                            }
                        }
                        if (ipv6.IPv6FurtherAnalysis != null)
                        {
                            foreach (var devId in ipv6.IPv6FurtherAnalysis)
                            {
                                this._mapIdToIPv6Status[devId] = Resource.IDS_IPV6_FA;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log.WriteError(ex);
                    if (null != ex.InnerException)
                    {
                        this.ErrorMessage = ex.InnerException.Message;
                    }
                    else
                    {
                        this.ErrorMessage = ex.Message;
                    }
                }
            }
        }

        /// <summary>
        /// Wraps each device's bulletin array as XML text in a new CDSDevice named by reference id;
        /// one XmlDocument is reused, and OuterXml is read before the next serialization replaces
        /// it. Returns true when devList is non-empty afterwards, counting entries it already had.
        /// </summary>
        public bool GetSerializedHwEoxBulletins(List<CDSDevice> devList)
        {

            if (_hwInfoMap == null || _hwInfoMap.Count == 0)
            {
                return false;
            }
            XmlDocument Xml = new XmlDocument();
            foreach (var kvp in _hwInfoMap)
            {
                SerializeOutput(kvp.Value.GetType(), kvp.Value, ref Xml);
                CDSDevice dev = new CDSDevice(kvp.Key);

                dev.SetLocalAttrVal("HwEox", "HwEox", Xml.OuterXml);

                devList.Add(dev);
            }
            return devList.Count == 0 ? false : true;
        }


        /// <summary>
        /// Same as the hardware version, adding the device's software entries as a second XML
        /// attribute when _swDeviceDataMap has them.
        /// </summary>
        public bool GetSerializedSwEoxBulletins(List<CDSDevice> devList)
        {
            if (_swInfoMap == null || _swInfoMap.Count == 0)
            {
                return false;
            }
            XmlDocument Xml = new XmlDocument();
            foreach (var kvp in _swInfoMap)
            {
                SerializeOutput(kvp.Value.GetType(), kvp.Value, ref Xml);
                var dev = new CDSDevice(kvp.Key);
                dev.SetLocalAttrVal("SwEox", "SwEox", Xml.OuterXml);
                if (_swDeviceDataMap.ContainsKey(kvp.Key))
                {
                    SerializeOutput(typeof(DeviceSoftwareEoX[]), _swDeviceDataMap[kvp.Key], ref Xml);
                    dev.SetLocalAttrVal("SwEox", "SwEoxData", Xml.OuterXml);
                }

                devList.Add(dev);

            }
            return devList.Count == 0 ? false : true;

        }


        /// <summary>
        /// Rebuilds devices from saved report files: each file under
        /// Reports\&lt;transaction&gt;\DeviceData is matched to a reference id through
        /// storedXMLlist, keyed by full path, filled with KTN data kept, then given hardware
        /// bulletins from HwMap and software data when both SwMap and SwDataMap name files for it.
        /// </summary>
        public bool LoadStoredCDSDevices(Dictionary<string, string> storedXMLlist, Dictionary<string, string> HwMap, Dictionary<string, string> SwDataMap, Dictionary<string, string> SwMap, Dictionary<String, CDSDevice> deviceList, string transactionId)
        {
            if (string.IsNullOrEmpty(transactionId))
            {
                _log.WriteWarning("Load stored CDSDevices failed , transactionId is null");
                return false;
            }

            string reportsDeviceDataDir = GetReportsDir(transactionId, "DeviceData");

            bool bOldXmlVersions = false;

            string[] arrDevice = Directory.GetFiles(reportsDeviceDataDir);
            DeviceData[] dataArr = new DeviceData[1];


            for (int i = 0; i < arrDevice.Length; i++)
            {
                string sFileContent = ReadXmlFile(arrDevice[i]);
                string iD;
                storedXMLlist.TryGetValue(arrDevice[i], out iD);

                // Only the first file decides whether the whole set uses an older namespace; the
                // regex then rewrites, for example, "transaction1_3.suta" to "transaction2_0.suta"
                // in each file so the current serializer types accept them.
                if (i == 0 && Regex.IsMatch(sFileContent, "transaction" + OLD_CDS_VERSION_REGEX_SUFFFIX))
                {
                    bOldXmlVersions = true;
                }

                string sFileContentNew = bOldXmlVersions
                    ? Regex.Replace(sFileContent, "transaction" + OLD_CDS_VERSION_REGEX_SUFFFIX, "transaction" + CURRENT_CDS_VERSION_NAMESPACE_SUFFIX)
                    : sFileContent;

                dataArr[0] = DeSerializeOutput(typeof(DeviceData), sFileContentNew) as DeviceData;
                CDSDevice dev = new CDSDevice(iD);
                // The device is registered before filling so FillDeviceInfo finds it in deviceList
                // by its id.
                deviceList[iD] = dev;

                string[] reqRefId = new string[] { iD };

                if (dataArr[0] != null)
                {
                    FillDeviceInfo(dataArr, true, deviceList, reqRefId);
                }

                String sHwPath, sSwPath, sSwDataPath;
                if (HwMap.TryGetValue(iD, out sHwPath))
                {
                    string sRes = ReadXmlFile(sHwPath);
                    if (bOldXmlVersions)
                    {
                        sRes = Regex.Replace(sRes, "eoxreport" + OLD_CDS_VERSION_REGEX_SUFFFIX, "eoxreport" + CURRENT_CDS_VERSION_NAMESPACE_SUFFIX);
                    }
                    HardwareEoXBulletin[] hwrArr = DeSerializeOutput(typeof(HardwareEoXBulletin[]), sRes) as HardwareEoXBulletin[];
                    SetEoxBulletins(hwrArr, dev);
                }
                if (SwMap.TryGetValue(iD, out sSwPath) && SwDataMap.TryGetValue(iD, out sSwDataPath))
                {
                    string sRes = ReadXmlFile(sSwPath);
                    if (bOldXmlVersions)
                    {
                        sRes = Regex.Replace(sRes, "eoxreport" + OLD_CDS_VERSION_REGEX_SUFFFIX, "eoxreport" + CURRENT_CDS_VERSION_NAMESPACE_SUFFIX);
                    }
                    SoftwareEoXBulletin[] swrArr = DeSerializeOutput(typeof(SoftwareEoXBulletin[]), sRes) as SoftwareEoXBulletin[];

                    if (swrArr != null && swrArr.Length > 0)
                    {
                        sRes = ReadXmlFile(sSwDataPath);
                        if (bOldXmlVersions)
                        {
                            sRes = Regex.Replace(sRes, "eoxreport" + OLD_CDS_VERSION_REGEX_SUFFFIX, "eoxreport" + CURRENT_CDS_VERSION_NAMESPACE_SUFFIX);
                        }
                        DeviceSoftwareEoX[] swrDataArr = DeSerializeOutput(typeof(DeviceSoftwareEoX[]), sRes) as DeviceSoftwareEoX[];
                        SetSoftwareAttributes(swrDataArr, swrArr, dev);
                    }
                }

            }
            return true;
        }

        private string GetReportsDir(string transactionId, string currDir)
        {
            return Path.Combine(Path.Combine(this._reportsXmlPath, transactionId), currDir);
        }
        //Static due to backward compartibily reasons.
        public static string ReadXmlFile(string path)
        {
            // Returns null when the file cannot be read, after logging the path.
            try
            {
                return File.ReadAllText(path);
            }
            catch (Exception ex)
            {
                _log.WriteError("Read xml file - " + path + " failed", ex);
                return null;
            }
        }
        //Static due to backward compartibily reasons.
        public static void SaveStringToFile(string path, string content)
        {
            try
            {
                 File.WriteAllText(path, content);
            }
            catch (Exception ex)
            {
                _log.WriteError("Save string to file - " + path + " failed", ex);
            }
        }
        //Static due to backward compartibily reasons.
        public static bool SaveXmlNodeToFile(string path, XmlNode data)
        {
            // A null encoding makes XmlTextWriter write UTF-8; failures are logged and return
            // false instead of throwing.
            try
            {
                using (XmlTextWriter tw = new XmlTextWriter(path, null))
                {
                    data.WriteTo(tw);
                    tw.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                _log.WriteError("Failed to save file -" + path, ex);
                return false;
            }
        }

        /// <summary>
        /// Creates the reports subfolder when needed and returns its full path.
        /// </summary>
        public string CreateReportsDirectory(string file)
        {
            string currPath = Path.Combine(_reportsXmlPath, file);
            Directory.CreateDirectory(currPath);
            return currPath;
        }

        /// <summary>
        /// Stops polling first and leaves it stopped on success, since LoadTransactionResponse
        /// restarts it, so the two must be called in that order; a failure restarts polling here.
        /// Saves each DeviceData element as its own file and fills the hardware, software and, when
        /// enabled, FN and PSIRT maps without a device map, leaving devices to be filled later.
        /// </summary>
        public bool StoreTransactionResponce(CDSTransaction transaction, string[] refIds)
        {
            try
            {
                StopRequestMngr();

                var deviceDataRes = this.MyTransactionService.getTransactionData_2_0(_sApplicationId, transaction.TransactionId, refIds, "ALL");
                var deviceDataSerialized = new XmlDocument();

                SerializeOutput(deviceDataRes.GetType(), deviceDataRes, ref deviceDataSerialized);
                // When the array root is missing or empty no files are written, but the EoX steps
                // below still run.
                XmlNode deviceDataArrNode = deviceDataSerialized[Resource.IDS_DEVICE_DATA_ARR_NODE];
                if (deviceDataArrNode != null && deviceDataArrNode.HasChildNodes)
                {
                    string transactionDir = Path.Combine(_downloadXmlPath, transaction.TransactionId);
                    Directory.CreateDirectory(transactionDir);

                    foreach (XmlNode node in deviceDataArrNode.ChildNodes)
                    {
                        XmlElement refId = node[Resource.IDS_REFERENCE_ID_ATTR];
                        if (refId != null && !String.IsNullOrEmpty(refId.InnerText))
                        {
                            string s = "{0}.xml";
                            // Only the text before the first colon of the reference id names the
                            // file: "abc:7" is saved as abc.xml.
                            string[] args1 = refId.InnerText.Split(new char[] { ':' });

                            string fileName = String.Format(s, args1);
                            string fileFullPathname = Path.Combine(transactionDir, fileName);
                            // Add throws for a reference id already present, which aborts the
                            // store through the catch.
                            _refIdsToXmlFile.Add(refId.InnerText, fileFullPathname);
                            SaveXmlNodeToFile(fileFullPathname, node);
                        }
                    }
                }

                FillHwInfo(transaction.TransactionId, refIds, _hwInfoMap, _hwMigPIDInfoMap, null);

                if (transaction.EnableFN)
                {
                    FillFnInfo(transaction.TransactionId, refIds, _fnInfoMap, _FNCountMap, null);
                }

                FillSWInfo(transaction.TransactionId, refIds, _swInfoMap, _swDeviceDataMap, null);

                if (transaction.EnablePSIRTs)
                {
                    FillPsirtInfo(transaction.TransactionId, refIds, _PsirtInfoMap, _PsirtCountMap, null);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.StackTrace);
                if (ex.InnerException != null)
                {
                    this.ErrorMessage = ex.InnerException.Message;
                }
                else
                {
                    this.ErrorMessage = ex.Message;
                }
                StartRequestMngr();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Removes the transaction's downloaded XML folder.
        /// </summary>
        public void DeleteDownLoadXmlFiles(String transactionId)
        {
            _log.WriteDebug("Delete xml files of " + transactionId);
            DeleteXmlFiles(Path.Combine(_downloadXmlPath, transactionId));
        }

        /// <summary>
        /// Deletes each transaction subfolder of the reports root; files directly in the root are
        /// kept.
        /// </summary>
        public void DeleteReportsXmlFiles()
        {
            _log.WriteDebug("Delete reports xml files");
            DirectoryInfo topDir = new DirectoryInfo(Path.Combine(_reportsXmlPath));

            DirectoryInfo[] childDirArr = topDir.GetDirectories();

            foreach (var child in childDirArr)
            {
                DeleteXmlFiles(child.FullName);
            }
        }

        /// <summary>
        /// Removes the folder and everything in it; any error, including a missing folder, is only
        /// logged.
        /// </summary>
        static void DeleteXmlFiles(string dir)
        {
            try
            {
                string[] files = Directory.GetFiles(dir);

                foreach (string file in files)
                {
                    File.Delete(file);
                }

                Directory.Delete(dir, true);
            }
            catch (Exception ex)
            {
                _log.WriteError("Delete Files Failed", ex);
            }
        }

        /// <summary>
        /// Only deserialization errors are caught and return null; an error opening the file
        /// propagates.
        /// </summary>
        private DeviceData DeSerializeDeviceData(string file)
        {
            using (FileStream fs = System.IO.File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(DeviceData));
                    return serializer.Deserialize(fs) as DeviceData;
                }
                catch (Exception ex)
                {
                    _log.WriteError("DeSerialize DeviceData failed", ex);
                    return null;
                }

            }
        }

        /// <summary>
        /// Reads every file saved by StoreTransactionResponce, fills devices with KTN data
        /// according to EnableKTN, then for each requested device not marked as an error applies
        /// its stored migration PID, FN, software and PSIRT data. Migration, FN and PSIRT entries
        /// are removed once applied, software entries stay; finally polling is restarted.
        /// </summary>
        public bool LoadTransactionResponse(CDSTransaction transaction, string[] refIds, Dictionary<String, CDSDevice> devMap)
        {
            string tranDownloadDir = Path.Combine(_downloadXmlPath, transaction.TransactionId);
            // A missing folder gives an empty array, so FillDeviceInfo then marks every requested
            // device as an error device.
            string[] filesForTran = Directory.Exists(tranDownloadDir) ? Directory.GetFiles(tranDownloadDir) : new string[0];
            DeviceData[] dataArr = new DeviceData[filesForTran.Length];

            for (int i = 0; i < dataArr.Length; i++)
            {
                dataArr[i] = DeSerializeDeviceData(filesForTran[i]);
            }

            FillDeviceInfo(dataArr, transaction.EnableKTN, devMap, refIds);

            if (refIds != null && refIds.Length > 0)
            {
                for (int i = 0; i < refIds.Length; i++)
                {
                    if (devMap.ContainsKey(refIds[i]))
                    {
                        CDSDevice dev = null;
                        dev = devMap[refIds[i]];
                        if (dev != null && !dev.ErrorDevice)
                        {
                            HardwareEoXMigPIDDetails[] _PIDDetailsArr = _hwMigPIDInfoMap.ContainsKey(refIds[i]) ? _hwMigPIDInfoMap[refIds[i]] : null;
                            if (_PIDDetailsArr != null && _PIDDetailsArr.Length > 0)
                            {
                                AssignHwMigPIDDetails(_PIDDetailsArr, dev);
                                _hwMigPIDInfoMap.Remove(refIds[i]);
                            }

                            DeviceFN devfn = null;
                            if (_fnDataMap.ContainsKey(refIds[i]))
                            {
                                devfn = _fnDataMap[refIds[i]];
                            }
                            if (devfn != null)
                            {
                                SetFNs(devfn, dev);
                                _fnDataMap.Remove(refIds[i]);
                            }

                            var swEoxRes = _swInfoMap.ContainsKey(refIds[i]) ? _swInfoMap[refIds[i]] : null;
                            var deviceSoftwareRes = _swDeviceDataMap.ContainsKey(refIds[i]) ? _swDeviceDataMap[refIds[i]] : null;

                            SetSoftwareAttributes(deviceSoftwareRes, swEoxRes, dev);

                            DevicePSIRT devPsirt = null;
                            if (_PsirtDataMap.ContainsKey(refIds[i]))
                            {
                                devPsirt = _PsirtDataMap[refIds[i]];
                            }
                            if (devPsirt != null)
                            {
                                _PsirtDataMap.Remove(refIds[i]);
                                SetPSIRTs(devPsirt, dev);
                            }

                        }
                    }
                }
            }

            StartRequestMngr();
            return true;
        }

        /// <summary>
        /// The database record is removed only when the request manager reports a successful purge;
        /// with no manager, or a failed purge, it returns true and keeps the record.
        /// </summary>
        public bool PurgeTransaction(string transactionID, bool bAsynch, bool bAbort)
        {
            if (_AsyncManager != null)
                if (_AsyncManager.PurgeTransaction(transactionID, bAsynch, bAbort))
                    return RemoveTransaction(transactionID);

            return true;
        }

        public bool RemoveTransaction(string transactionID)
        {
            try
            {
                _DBMngr.RemoveTransaction(transactionID);
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// A full finish marks both the StatusCDS and IPv6 columns as download completed; a partial
        /// one only marks the IPv6 column as partially downloaded.
        /// </summary>
        public bool FinishDownloadTransaction(string transactionID, bool fullFinish)
        {
            try
            {
                _log.WriteError("Enter Finish download");
                if (fullFinish)
                {
                    _DBMngr.UpdateTransactionStatus(transactionID, Resource.IDS_STATUS_DOWNLOAD_COMPLETED, "StatusCDS");
                    _DBMngr.UpdateTransactionStatus(transactionID, Resource.IDS_STATUS_DOWNLOAD_COMPLETED, Resource.IDS_STATUS_IPV6_UI);
                }
                else
                {
                    _DBMngr.UpdateTransactionStatus(transactionID, Resource.IDS_STATUS_PARTIALLY_DOWNLOADED, Resource.IDS_STATUS_IPV6_UI);

                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.StackTrace);
                _log.WriteError("Finish download error", ex);
                return false;
            }
        }
        /// <summary>
        /// Always marks StatusCDS as waiting for download, and the IPv6 column too only for
        /// IPv6-enabled projects.
        /// </summary>
        public bool PostponeDownloadTransaction(string transactionID)
        {
            try
            {
                _log.WriteError("Enter to PostponeDownloadTransaction of transactionID :" + transactionID);

                _DBMngr.UpdateTransactionStatus(transactionID, Resource.IDS_STATUS_WAITING_FOR_DOWNLOAD, "StatusCDS");

                if (ProjectNeedToSubmitIpv6(transactionID))
                {
                    _DBMngr.UpdateTransactionStatus(transactionID, Resource.IDS_STATUS_WAITING_FOR_DOWNLOAD, Resource.IDS_STATUS_IPV6_UI);

                }

                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.StackTrace);
                _log.WriteError("PostponeDownloadTransaction error", ex);
                return false;
            }
        }

        /// <summary>
        /// Clears the flag set by FireDownloadTransactionEvent so the next download event can be
        /// raised.
        /// </summary>
        public void ReleaseDownloadLock()
        {
            _log.WriteDebug("Enter ReleaseDownloadLock");
            _AsyncManager.LockDownloadTransaction = false;
        }

        /// <summary>
        /// Returns false while a previous download holds the lock; otherwise sets the lock before
        /// calling handlers, which must later call ReleaseDownloadLock. With no subscribers it
        /// returns true without locking.
        /// </summary>
        public bool FireDownloadTransactionEvent(CDSTransaction transaction, bool bSilent)
        {
            _log.WriteDebug("Enter FireDownloadTransactionEvent for trasactionId:" + transaction.TransactionId);
            if (_AsyncManager.LockDownloadTransaction)
            {
                _log.WriteDebug("FireDownloadTransactionEvent return false because LockDownloadTransaction set to true ");
                return false;
            }

            if (CDSEngine.TransactionComplete != null)
            {
                _log.WriteDebug("set DownloadLock to true");
                _AsyncManager.LockDownloadTransaction = true;
                CDSEngine.TransactionComplete(this,
                    new TransactionCompletedEventArgs(transaction, bSilent));

            }
            return true;
        }

        public void FireDownloadComplete(bool bStatus)
        {
            _log.WriteDebug("Enter FireDownloadComplete");
            if (CDSEngine.DownloadComplete != null)
                CDSEngine.DownloadComplete(bStatus);
        }

        /// <summary>
        /// Returns an empty string when the lookup throws.
        /// </summary>
        public string GetTransactionStatus(string TransactionId)
        {
            string sStatus = string.Empty;
            try
            {
                sStatus = _DBMngr.GetTransactionStatus(TransactionId);
            }
            catch (Exception ex)
            {
                _log.WriteError(ex);
            }
            return sStatus;
        }
        /// <summary>
        /// Any status text containing "PROCESS" counts as in process.
        /// </summary>
        public bool IsTransactionInProcess(string TransactionId)
        {
            var status = GetTransactionStatus(TransactionId);

            return status != null && status.Contains("PROCESS");
        }

        public bool GetActiveTransactionsForProject(string projectPath, List<string> transactions)
        {
            return _DBMngr.GetActiveTransactionsForProject(projectPath, transactions);

        }
        /// <summary>
        /// Prefixes the message with the local time in long format and " - ".
        /// </summary>
        public void FireStatusUpdateEvent(String message)
        {
            if (StatusChanges != null)
            {
                StatusChanges(this, new StatusChangesEventArgs(DateTime.Now.ToLongTimeString() + " - " + message));
            }
        }
        /// <summary>
        /// An empty completed count sends {-1, -1}; text that does not parse as an integer raises
        /// no event.
        /// </summary>
        public void FireStatusDevicesProccessEvent(String numOfDevicesCompleted, String numOfDevicesUploaded)
        {
            if (DeviceUploaded != null)
            {
                if (string.IsNullOrEmpty(numOfDevicesCompleted))
                {
                    DeviceUploaded(this, new int[] { -1, -1 });
                    return;
                }

                int completedNum = 0;
                int uploadedNum = 0;

                try
                {
                    uploadedNum = Convert.ToInt32(numOfDevicesUploaded);
                    completedNum = Convert.ToInt32(numOfDevicesCompleted);
                    DeviceUploaded(this, new int[] { completedNum, uploadedNum });
                }
                catch
                {
                }
            }
        }

        public void FireStepProgressbarEvent()
        {
            if (StepStatusProgressbar != null)
            {
                StepStatusProgressbar();
            }
        }


        /// <summary>
        /// Canceled is set only when a handler is subscribed.
        /// </summary>
        public void FireStopPressedEvent()
        {
            if (StopPressed != null)
            {
                Canceled = true;
                StopPressed(this);
            }
        }

        /// <summary>
        /// Stops the timer so polling cannot overlap, refreshes the queue and sends pending
        /// requests, then restarts polling.
        /// </summary>
        public void SendRequests()
        {
            if (_AsyncManager == null)
                return;
            _AsyncManager.TimerPollingStop();
            _AsyncManager.UpdateRequestQueue();
            _AsyncManager.SendRequests();
            _AsyncManager.TimerPollingStart();

        }

        /// <summary>
        /// Set in InitFromCDSUrlXml from enableLogging, or from the presence of the application's
        /// .config file.
        /// </summary>
        private static bool _bEnableLogging = false;
        /// <summary>
        /// Read from splitFailedChunks in InitFromCDSUrlXml; true when that attribute is absent.
        /// </summary>
        private static bool _bSplitFailedChunks = true;

        //Set this file in order to get Cds Application Error callbacks
        private static ICDSAppInterface _cdsInterface = null;
        /// <summary>
        /// Thread culture captured by the constructor for RestoreDefaultCulture.
        /// </summary>
        private static CultureInfo _SystemInfo = null;

        /// <summary>
        /// Sent as the application id on transaction and migration PID calls.
        /// </summary>
        public static String _sApplicationId = "123456789";
        private static bool _showAlertForm = true;
        /// <summary>
        /// Namespace suffix of the current XML types; the regex below matches the older 1_x
        /// suffixes that LoadStoredCDSDevices rewrites to it.
        /// </summary>
        private static readonly String CURRENT_CDS_VERSION_NAMESPACE_SUFFIX = "2_0.suta";
        private static readonly String OLD_CDS_VERSION_REGEX_SUFFFIX = @"1_\d{1}.suta";
        private static readonly string UPLOAD_XML_PATH = @"Solbetia\DesignXpert\CDS\Upload";
        private static readonly String DOWNLOAD_XML_PATH = @"Solbetia\DesignXpert\CDS\Download";
        private static readonly String REPORTS_XML_PATH = @"Solbetia\DesignXpert\CDS\Reports";
        private static readonly String CDS_PATH = @"db\cds\";
        private static readonly String LOG_PATH = @"Solbetia\DesignXpert\log\WS\";

        /// <summary>
        /// s_IsInit stays true after the first construction attempt, which is how CurrentEngine
        /// avoids building a second engine.
        /// </summary>
        private static CDSEngine s_curEngine = null;
        private static bool s_IsInit = false;
        private static CDSCredentialsReader s_CredentialsReader = null;

        /// <summary>
        /// Set by the constructor from s_CredentialsReader; replacing it changes where GetProxy and
        /// GetNetworkCredentials look first.
        /// </summary>
        public CDSCredentialsReader CredentialsReader
        {
            get { return _CredentialReader; }
            set { _CredentialReader = value; }
        }
    }
}
