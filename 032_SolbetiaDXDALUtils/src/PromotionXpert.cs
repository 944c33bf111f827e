/*
 * Keeps a per-user SQLite store of alternate-SKU data in step with a remote WCF service, and
 * offers lock-guarded reads over it. CreateVxpDbaccess seeds the database from a template file
 * beside the assembly. Every data method goes through the shared VxPDbAccess.Instance while
 * holding VxPDbAccess.SyncObject. A download runs on a background task: it gets the customer name,
 * records customer info and server timestamps, and replaces the database file with the template.
 * It then unzips the service's XML, inserts its rows, stores the subscription flag read from its
 * errors section, and reports the outcome to the shared DownLoadVipInfo window.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Ionic.Zip;
using ZenraFen;
using Solbetia.DX.DAL.Utils.Solbetia.VxPIntegration.PromotionXpert;

namespace Solbetia.DX.DAL.Utils
{
    #region class Description

    /// <summary>
    /// Most state here is static and shared by every caller, including the public fields _cts and
    /// FavoritesPath that the suppressed rule refers to. An instance adds only the library access
    /// used by GetProductsDetailsByProductName.
    /// </summary>
    [SuppressMessage(
        "StyleCop.CSharp.MaintainabilityRules",
        "SA1401:FieldsMustBePrivate",
        Justification = "Reviewed. Suppression is OK here.")]

    
    public class PromotionXpert
    {
        public static readonly string CONFIG_FILE = "Db/Common/PromotionXpertConfig.xml";
        /// <summary>
        /// This path is relative to the folder of the executing assembly, not to the working
        /// directory, and uses Windows separators.
        /// </summary>
        private static readonly string DB_File_Template = "Db\\Files\\PartnerCentral\\PartnerCentral.sqlite";
        /// <summary>
        /// This path is relative to the roaming ApplicationData folder, so each Windows user gets
        /// their own database and XML copy under it.
        /// </summary>
        private static readonly string DB_FILE_PATH = "Solbetia\\DesignXpert\\PartnerCentral";
        private static readonly string DB_FILE_NAME = "PartnerCentral.sqlite";
        /// <summary>
        /// The XML is written next to the database by SaveXml and deleted again once the download
        /// has read it.
        /// </summary>
        public static readonly string XML_FILE = "PartnerCentral.xml";
        /// <summary>
        /// Only the connection-string constructor sets this field. With the parameterless
        /// constructor it stays null, and GetProductsDetailsByProductName then falls into its catch
        /// and returns null.
        /// </summary>
        private LibraryDbAccess _libDB;

        /// <summary>
        /// Replaced on each DownloadAlternateSKUInformation call. Its token is passed only to
        /// StartNew, so cancelling stops a task that has not started yet, and NotOnCanceled then
        /// skips the completion message. The download body never checks the token.
        /// </summary>
        public static CancellationTokenSource _cts;
        /// <summary>
        /// Shared by the background download and RefreshVipData. Completion messages go to
        /// whichever window was stored here last.
        /// </summary>
        private static DownLoadVipInfo _downLoadInfoWin = null;
        private static bool _promotionXpertEnable;
        /// <summary>
        /// Three states: null means not yet read from the database, true means subscribed, and
        /// false marks a demo user. IsDemoUser fills it lazily, and each download that reaches the
        /// XML reader overwrites it.
        /// </summary>
        private static bool? _userSubscribedToPartnerCentral; // PC9280

        /// <summary>
        /// Passed to ProjectXpert.LoadConfig when building the service client. A null config result
        /// makes GetServiceClient fall back to its built-in endpoint.
        /// </summary>
        public static string FavoritesPath;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PromotionXpert"/> class.
        /// </summary>
        public PromotionXpert()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PromotionXpert"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public PromotionXpert(string connectionString, dynamic logger = null)
        {
            // The library access is opened before the logger is set up, so a failure here is
            // thrown to the caller rather than logged.
            _libDB = LibraryDbAccess.GetLibrary(connectionString);
            if (logger != null)
            {
                LoggerWrapper.CreateInstance(logger);
            }

            // The boolean result is discarded. If the database can't be created, the failure is
            // only logged and the object is still constructed.
            CreateVxpDbaccess();
        }
        #endregion

        #region Methods
        public static void CloseVxPDbAccess()
        {
            // Takes the same lock as every query, so disposal can't run in the middle of another
            // thread's database call.
            lock (VxPDbAccess.SyncObject)
            {
                if (VxPDbAccess.Instance != null)
                {
                    VxPDbAccess.Instance.Dispose();
                }
            }
        }

        public static void DownloadAlternateSKUInformation(IWebProxy proxy, dynamic logger = null)
        {
            try
            {
                // The window is created only on the first call. Later calls keep it, along with
                // the proxy and logger it was built with.
                if (_downLoadInfoWin == null)
                {
                    _downLoadInfoWin = new DownLoadVipInfo(proxy, logger);
                }

                LoggerWrapper.CreateInstance(logger);
                // Marks any unobserved task exception as observed and logs each inner exception.
                // Handle returning true for all of them means none is rethrown when the task is
                // finalized.
                TaskScheduler.UnobservedTaskException +=
                    (sender, eventArgs) =>
                    {
                        eventArgs.SetObserved();
                        eventArgs.Exception.Handle(
                            ex =>
                            {
                                LoggerWrapper.WriteError($"Exception type: {ex.GetType()}", ex);
                                return true;
                            });
                    };

                _cts = new CancellationTokenSource();
                // The continuation runs on a pool thread, so Dispatcher.Invoke marshals Complete
                // onto the window's thread. A faulted task also counts as completed, which is why
                // IsFaulted is tested first. The private download rethrows its errors so that they
                // reach this faulted branch.
                Task.Factory.StartNew(() => { DownloadAlternateSKUXmlInfo(proxy, logger); }, _cts.Token).ContinueWith(ex =>
                {
                    if (ex.IsFaulted && _downLoadInfoWin != null)
                    {
                        _downLoadInfoWin.Dispatcher.Invoke(() =>
                            _downLoadInfoWin.Complete("Download failed"));
                        LoggerWrapper.WriteError("Vxp Download failed", ex.Exception);
                    }
                    else if (ex.IsCompleted && _downLoadInfoWin != null)
                        _downLoadInfoWin.Dispatcher.Invoke(() => _downLoadInfoWin.Complete("Download Completed"));
                }, TaskContinuationOptions.NotOnCanceled);
            }
            catch (Exception ex)
            {
                // Catches only errors raised while setting the task up. Failures inside the
                // download surface through the continuation instead.
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.PromotionXpert.DownloadAlternateSKUInformation() - Download alternate SKU information failed",
                    ex);
            }
        }

        /// <summary>
        /// The template is copied only when the database file is missing. For example, with
        /// ApplicationData at &lt;AppData&gt;, the file checked is
        /// &lt;AppData&gt;\Solbetia\DesignXpert\PartnerCentral\PartnerCentral.sqlite. Returns true
        /// only when VxPDbAccess.Create gives back a non-null object; errors are logged and yield
        /// false.
        /// </summary>
        public static bool CreateVxpDbaccess()
        {
            try
            {
                //Copy Dbfile to Directory.
                var filePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                var dbFilePath = Path.Combine(filePath, Path.Combine(DB_FILE_PATH, DB_FILE_NAME));
                if (!File.Exists(dbFilePath))
                {
                    CopyDBFile();
                }

                // The key literal must match the one CopyDBFile passes to VxPDbAccess.Protect, or
                // a freshly copied file could not be opened with it.
                return VxPDbAccess.Create(dbFilePath, "DB_PROTECTION_KEY") != null;
            }
            catch(Exception ex)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.PromotionXpert.CreateVxpDbaccess() - Create Vxp Db access failed",
                    ex);
                return false;
            }
        }

        /// <summary>
        /// For an assembly in &lt;dir&gt;, this yields
        /// &lt;dir&gt;\Db\Files\PartnerCentral\PartnerCentral.sqlite. Returns null only if building
        /// the path throws; whether that file exists is not checked here.
        /// </summary>
        private static string GetVxpDbTemplatePath()
        {
            try
            {
                var assemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                var assemblyDir = Path.GetDirectoryName(assemblyPath);
                var filePathTemplate = Path.Combine(assemblyDir, DB_File_Template);
                return filePathTemplate;
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.PromotionXpert.GetVxpDbTemplatePath() - Get Vxp Db TemplatePath failed",
                    ex);
                return null;
            }
        }

        /// <summary>
        /// Overwrites any existing database with the template (CopyTo with overwrite true). When
        /// the download calls it, this discards the previous rows before the new ones are inserted.
        /// A missing template throws from CopyTo, and that error is only logged.
        /// </summary>
        private static void CopyDBFile()
        {
            try
            {
                //Copy Dbfile to Directory.
                var filePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                var dbFilePath = Path.Combine(filePath, DB_FILE_PATH);
                var filePathTemplate = GetVxpDbTemplatePath();
                // A null path from GetVxpDbTemplatePath means its own error was already logged, so
                // nothing is copied.
                if (string.IsNullOrEmpty(filePathTemplate)) return;

                Directory.CreateDirectory(dbFilePath);
                var fileOriginalPath = new FileInfo(filePathTemplate);
                var fullPathCopyed = Path.Combine(dbFilePath, DB_FILE_NAME);
                var fileCopyed = new FileInfo(fullPathCopyed);
                fileOriginalPath.CopyTo(fullPathCopyed, true);

                // A copied file keeps the template's attributes, so the read-only flag is cleared
                // before the database is written to or protected.
                if(File.Exists(fullPathCopyed))
                {
                    //remove readonly for the file
                    fileCopyed.IsReadOnly = false;
                    // Protect the vxp dbaccess
                    VxPDbAccess.Protect(fullPathCopyed, "DB_PROTECTION_KEY");
                }
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.CopyDBFile() - ", ex);
            }
        }

        /// <summary>
        /// Despite its name, this returns true whenever no step throws; false comes only from the
        /// catch, which makes the caller skip the download. It also records the customer identity
        /// and the server and local timestamps. A null customerName throws on Equals, so a null
        /// name from the service ends up here as false.
        /// </summary>
        private static bool IsDownloadNeeded(
            Solbetia.VxPIntegration.PromotionXpert.ServiceClient client,
            string serialNumber,
            string customerName, 
            ref string lastUpdate)
        {
            try
            {
                CreateVxpDbaccess();

                // Check database content (PC9202) - check both customer info and download flag 
                DateTime lastUpdateLocal;
                GetLastUpdateTime(out lastUpdateLocal);
                string oldCustomerName = string.Empty;
                string oldSerialNumber = string.Empty;
                // Both strings start empty and keep that value if no database instance exists. On
                // a first run with an empty database, any non-empty name or serial therefore
                // counts as a change.
                GetCustomerInfo(ref oldCustomerName, ref oldSerialNumber);
                // Example: stored name "A" with serial "1", new name "A" with serial "2". The
                // serial differs, so both values are written again.
                var needDownload = !customerName.Equals(oldCustomerName) ||
                                   !serialNumber.Equals(oldSerialNumber);
                if (needDownload)
                    UpdateCustomerInfo(customerName, serialNumber);

                LoggerWrapper.WriteDebug("start get last update from Vxp server");
                // The raw string is handed back through the ref parameter. The caller writes it
                // again after the database file has been replaced from the template.
                lastUpdate = client.LastUpdate(serialNumber);
                LoggerWrapper.WriteDebug($" get last update from Vxp Server {lastUpdate}");
                DateTime lastUpdateDate;
                // Accepts only month/day/four-digit-year with a 12-hour clock and an AM/PM
                // designator, in invariant culture. If the string does not parse, no server date
                // is stored, but the local update date is still set below.
                if (DateTime.TryParseExact(lastUpdate, "M/d/yyyy h:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out lastUpdateDate))
                    UpdateLastUpdateDateFromServer(lastUpdateDate);
                UpdateLastUpdateLocalDate();

                return true;
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.IsDownloadNeeded - Vxp Is Download Needed failed", ex);
                return false;
            }
        }

        /// <summary>
        /// Returns an empty path unless a file named Netedit.exe.config sits beside the assembly,
        /// so other host processes keep no XML copy. ToArray copies the whole buffer whatever the
        /// stream position is.
        /// </summary>
        private static string SaveXml(MemoryStream ms)
        {
            var assemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            var assemblyDir = Path.GetDirectoryName(assemblyPath);

            if (!File.Exists(Path.Combine(assemblyDir, "Netedit.exe.config")))
                return string.Empty;

            var filePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var dbFilePath = Path.Combine(filePath, DB_FILE_PATH);

            try
            {
                Directory.CreateDirectory(dbFilePath);
                var xmlFilePath = Path.Combine(dbFilePath, XML_FILE);
                File.WriteAllBytes(xmlFilePath, ms.ToArray());

                // The caller deletes this file after reading the stream. An empty return makes its
                // File.Exists check false, so nothing is deleted.
                return xmlFilePath;
            }
            catch(Exception ex)
            {
                LoggerWrapper.WriteError(
                    "Solbetia.DX.DAL.Utils.PromotionXpert.SaveXml() - Vxp Save Xml failed",
                    ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Both public entry points pass true, so the payload is always read as
        /// CustomAlternateSKUInfoList rows.
        /// </summary>
        public static void DownloadCustomAlternateSKUXmlInfo(IWebProxy proxy, dynamic logger = null)
        {
            DownloadAlternateSKUXmlInfo(proxy, true, logger);
        }
        public static void DownloadAlternateSKUXmlInfo(IWebProxy proxy, dynamic logger = null)
        {
            // PC9710 - always download all the SKU
            DownloadAlternateSKUXmlInfo(proxy, true, logger);
        }

        /// <summary>
        /// Errors before the inner try, such as building the client or fetching the customer name,
        /// propagate unlogged to the caller. Errors inside it are logged and rethrown, so in either
        /// case the background task faults.
        /// </summary>
        private static void DownloadAlternateSKUXmlInfo(IWebProxy proxy, bool isCustomAlternate, object logger = null)
        {
            var licence = ZenraFen.DXUtils.GetDxLicense();
            LoggerWrapper.WriteDebug("Dx Licence retrieved");
            using (
                var client = GetServiceClient(proxy))
            {
                LoggerWrapper.WriteDebug("Start Get customer name from Vxp server");
                var customerName = client.GetCustomerName(licence);
                LoggerWrapper.WriteDebug($"Customer name received from Vxp server is - {customerName}");
                string lastUpdate = string.Empty;
                // A false result means IsDownloadNeeded already logged an error, so the method
                // returns without touching the rows.
                if (!IsDownloadNeeded(client, licence, customerName, ref lastUpdate))
                    return;

                try
                {
                    // The database is reset to the template before the new rows are fetched. A
                    // null response below therefore leaves an empty database.
                    CopyDBFile();
                    LoggerWrapper.WriteDebug("Start get alternate SKUList by SN");
                    var alternateInfoBytes = client.GetCombinedAlternateBySN(licence);
                    LoggerWrapper.WriteDebug(alternateInfoBytes != null
                        ? $"Received response from Vxp server {alternateInfoBytes.Length} bytes"
                        : "Received null  response from Vxp server");

                    if (alternateInfoBytes == null)
                        return;
                    var xmlFilePath = string.Empty;
                    using (var alternateStream = new MemoryStream(alternateInfoBytes))
                    {
                        using (var zipFile = ZipFile.Read(alternateStream))
                        {
                            zipFile.CompressionMethod = CompressionMethod.Deflate;

                            using (var ms = new MemoryStream())
                            {
                                // Only the first archive entry is read; an archive with no entries
                                // leaves the database as the reset template.
                                if (zipFile.Entries != null && zipFile.Entries.Count > 0)
                                {
                                    var entry = zipFile.Entries.First();
                                    entry.Extract(ms);
                                    // Extract leaves the position at the end, so the stream is
                                    // rewound here for saving and again before parsing.
                                    ms.Seek(0, SeekOrigin.Begin);

                                    xmlFilePath = SaveXml(ms);
                                    ms.Seek(0, SeekOrigin.Begin);

                                    var xmlSerializer =
                                        !isCustomAlternate
                                            ? new XmlSerializer(typeof(AlternateSKUInfoList))
                                            : new XmlSerializer(typeof(CustomAlternateSKUInfoList));


                                    using (var reader = XmlReader.Create(ms))
                                    {
                                        // Positions the reader on the rows element, so that
                                        // Deserialize starts at the element named by XmlRoot.
                                        if (reader.ReadToDescendant("rows"))
                                        {
                                            // A deserialization or insert failure is only logged.
                                            // The subscription flag and timestamps below are still
                                            // written.
                                            try
                                            {
                                                // PC9710 - always download all the SKU
                                                if (!isCustomAlternate)
                                                {
                                                    var alternateSKUInfoList =
                                                        xmlSerializer.Deserialize(reader) as AlternateSKUInfoList;
                                                    if (alternateSKUInfoList != null &&
                                                        alternateSKUInfoList.AlternatesMapping != null)
                                                    {
                                                        var alternateSkus = alternateSKUInfoList.AlternatesMapping;

                                                        InsertAll(alternateSkus);
                                                    }
                                                }
                                                else
                                                {
                                                    var alternateSKUInfoList =
                                                        xmlSerializer.Deserialize(reader) as CustomAlternateSKUInfoList;
                                                    if (alternateSKUInfoList != null &&
                                                        alternateSKUInfoList.AlternatesMapping != null)
                                                    {
                                                        var alternateSkus = alternateSKUInfoList.AlternatesMapping;

                                                        // A CustomAlternateSKUInfo[] is passed as
                                                        // IAlternateSKUInfo[] through array covariance. The
                                                        // boolean result of InsertAll is not checked.
                                                        InsertAll(alternateSkus);
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                LoggerWrapper.WriteError(
                                                    "Solbetia.DX.DAL.Utils.PromotionXpert.DownloadAlternateSKUXmlInfo - ",
                                                    ex);
                                            }
                                        }

                                        // PC9280
                                        _userSubscribedToPartnerCentral = true;
                                        // After Deserialize the reader can already sit on the
                                        // errors element, which ReadToDescendant would not find
                                        // from there, so the name is checked first. Example: an
                                        // errors block containing an error with code 1 sets the
                                        // flag to false, and IsDemoUser then reports true.
                                        if (reader.Name == "errors" || reader.ReadToDescendant("errors"))
                                        {
                                            try
                                            {
                                                var errors = new XmlDocument();
                                                // ReadSubtree confines the load to the errors
                                                // element and its children.
                                                errors.Load(reader.ReadSubtree());
                                                // Demo user = NOT 'no error has code 1'
                                                _userSubscribedToPartnerCentral = (errors.SelectSingleNode("//error/code[text() = '1']") == null);
                                            }
                                            catch (Exception ex)
                                            {
                                                LoggerWrapper.WriteError(
                                                    "Solbetia.DX.DAL.Utils.PromotionXpert.DownloadAlternateSKUXmlInfo - ",
                                                    ex);
                                            }
                                        }

                                        lock (VxPDbAccess.SyncObject)
                                        {
                                            if (VxPDbAccess.Instance != null)
                                            {
                                                // Comparing with true turns the nullable flag into a
                                                // plain bool for storage.
                                                VxPDbAccess.Instance.UpdateUserSubscriptionToPartnerCentral(_userSubscribedToPartnerCentral == true);
                                            }
                                        }

                                        // Written again because the database file was replaced
                                        // after IsDownloadNeeded stored these values.
                                        DateTime lastUpdateDate;
                                        if (DateTime.TryParseExact(lastUpdate, "M/d/yyyy h:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out lastUpdateDate))
                                            UpdateLastUpdateDateFromServer(lastUpdateDate);
                                        UpdateLastUpdateLocalDate();
                                    }

                                    if (File.Exists(xmlFilePath))
                                        AsposeWrapper.DeleteFile(xmlFilePath);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.DownloadAlternateSKUXmlInfo - Vxp Download error", e);
                    // Rethrowing lets the task fault, so the continuation shows "Download failed".
                    throw e;
                }
            }
        }

        /// <summary>
        /// The get service client.
        /// </summary>
        /// <param name="proxy">The proxy.</param>
        /// <returns>The <see cref="ServiceClient"/>.</returns>
        public static ServiceClient GetServiceClient(IWebProxy proxy)
        {
            // If no config loads from FavoritesPath, a fixed endpoint is used with nulls for the
            // other settings.
            var serviceData = ProjectXpert.LoadConfig(FavoritesPath) ??
                              new ConfigInfo("https://vxpservices.example/PromotionXpert/Service.svc", null, null); //PC1679

            var endpointAddress = new EndpointAddress(serviceData.PromotionXpertEndPointAdress);
            // Setting the default proxy affects every WebRequest in the process, not only this
            // client. A null proxy leaves the earlier default in place.
            if (proxy != null)
                WebRequest.DefaultWebProxy = proxy;
            // The binding is built without security and then switched to transport (HTTPS)
            // security. Both size limits are set to int.MaxValue (2147483647), so large zipped
            // payloads are not rejected for size.
            BasicHttpBinding basicHttpBinding = new BasicHttpBinding(BasicHttpSecurityMode.None);
            basicHttpBinding.MaxBufferPoolSize = 2147483647;
            basicHttpBinding.MaxReceivedMessageSize = 2147483647;
            basicHttpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
            var serviceClient = new ServiceClient(basicHttpBinding, endpointAddress);
            return serviceClient;
        }

        /// <summary>
        /// Returns null both when no database instance exists and when the query fails, so callers
        /// can't tell these cases apart.
        /// </summary>
        public Dictionary<string, Alternate> GetAlternateSku(string sku, string vendor)
        {
            try
            {
                lock (VxPDbAccess.SyncObject)
                {
                    if (VxPDbAccess.Instance != null)
                    {
                        return VxPDbAccess.Instance.GetAlternateSkus(sku, vendor);
                    }
                }

                return null;
            }
            catch (Exception e)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.GetAlternateSku - Get Alternate Sku failed", e);
                return null;
            }
        }

        public static bool IsAlternateSkuAvailable(string sku)
        {
            // The gate is off until the host sets PromotionXpertEnable, since the static bool
            // defaults to false.
            if (!PromotionXpertEnable) // PC9276
                return false;

            lock (VxPDbAccess.SyncObject)
            {
                if (VxPDbAccess.Instance != null)
                {
                    return VxPDbAccess.Instance.IsAlternateSkuAvailable(sku);
                }
            }

            return false;
        }

        /// <summary>
        /// Same gate and lock as the single-SKU overload, with the list passed unchanged to the
        /// database.
        /// </summary>
        public static bool IsAlternateSkuAvailable(List<string> skus)
        {
            if (!PromotionXpertEnable) // PC9276
                return false;

            lock (VxPDbAccess.SyncObject)
            {
                if (VxPDbAccess.Instance != null)
                {
                    return VxPDbAccess.Instance.IsAlternateSkuAvailable(skus);
                }
            }

            return false;
        }

        /// <summary>
        /// Has no try, so database errors reach the caller; in the download they land in the inner
        /// catch and are logged.
        /// </summary>
        public static bool InsertAll(IAlternateSKUInfo[] alternateData)
        {
            lock (VxPDbAccess.SyncObject)
            {
                if (VxPDbAccess.Instance != null)
                {
                    var result = VxPDbAccess.Instance.InsertAll(alternateData);
                    return result;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike its siblings, this rethrows after logging. Inside IsDownloadNeeded that turns
        /// into a false result; in the download it faults the task.
        /// </summary>
        public static bool UpdateLastUpdateDateFromServer(DateTime dt)
        {
            try
            {
                lock (VxPDbAccess.SyncObject)
                {
                    if (VxPDbAccess.Instance != null)
                    {
                        return VxPDbAccess.Instance.UpdateVxPLastUpdateDate(dt);
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.UpdateLastUpdateDateFromServer - Update LastUpdateDate From Server failed", ex);
                throw;
            }
        }

        //PC8664
        public static bool UpdateLastUpdateLocalDate()
        {
            // Stores the local clock time. IsVipInfoUpToDate subtracts it from DateTime.Now, so
            // both sides use local time.
            try
            {
                lock (VxPDbAccess.SyncObject)
                {
                    if (VxPDbAccess.Instance != null)
                    {
                        return VxPDbAccess.Instance.UpdateVxPLastUpdateLocalDate(DateTime.Now);
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.UpdateLastUpdateLocalDate - Update Last Update Local Date failed", ex);
                return false;
            }
        }

        // PC9202
        public static bool UpdateCustomerInfo(string customerName, string serialNumber)
        {
            // Both updates run even if the first fails. The result is true only when both succeed,
            // and exceptions propagate because there is no catch here.
            lock (VxPDbAccess.SyncObject)
            {
                if (VxPDbAccess.Instance != null)
                {
                    var result1 = VxPDbAccess.Instance.UpdateCustomerNameToPartnerCentral(customerName);
                    var result2 = VxPDbAccess.Instance.UpdateSerialNumberToPartnerCentral(serialNumber);
                    return result1 && result2;
                }
            }

            return false;
        }

        //PC8664
        public DataTable GetProductsDetailsByProductName(IEnumerable<string> productsName)
        {
            // Catching here also covers a null _libDB, which turns into a logged error and a null
            // result.
            try
            {
                return _libDB.GetProductsDetailsByProductName(productsName);
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.GetProductsDetailsByProductName - Get Products Details By Product Name failed", ex);
                return null;
            }
        }

        //PC8664
        public static bool GetLastUpdateTime(out DateTime date)
        {
            // Callers get DateTime.MinValue when no instance exists or the read throws; the
            // database call may set it otherwise.
            date = DateTime.MinValue;
            try
            {
                lock (VxPDbAccess.SyncObject)
                {
                    if (VxPDbAccess.Instance != null)
                    {
                        return VxPDbAccess.Instance.GetVxPLastUpdateDate(out date);
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.GetLastUpdateTime - Get Last Update Time failed", ex);
                return false;
            }
        }

        // PC9202
        public static bool GetCustomerInfo(ref string customerName, ref string serialNumber)
        {
            // The ref values are left as the caller passed them when there is no instance or the
            // read throws.
            try
            {
                lock (VxPDbAccess.SyncObject)
                {
                    if (VxPDbAccess.Instance != null)
                    {
                        return VxPDbAccess.Instance.GetVxPCustomerInfo(ref customerName, ref serialNumber);
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.GetCustomerInfo - Get Customer Info failed", ex);
                return false;
            }
        }
        /// <summary>
        /// VIPInfoIdBySku
        /// </summary>
        /// <param name="sku">sku</param>
        /// <returns>The <see cref="VipInfoData"/>.</returns>
        public static VipInfoData GetVIPInfoIdBySku(string sku)
        {
            // Returns null when there is no database instance or the lookup throws, as well as
            // whatever the database call itself returns.
            try
            {
                lock (VxPDbAccess.SyncObject)
                {
                    if (VxPDbAccess.Instance != null)
                    {
                        return VxPDbAccess.Instance.GetVIPInfoIdBySku(sku);
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.GetVIPInfoIdBySku - Get VIP Info Id By Sku failed", ex);
                return null;
            }
        }

        /// <summary>
        /// Gets the all original sku.
        /// </summary>
        /// <returns>The list of original sku.</returns>
        public static IEnumerable<OriginalSku> GetAllOriginalSku()
        {
            // Null here means no database or a failed query, which callers should not read as an
            // empty list.
            try
            {
                lock (VxPDbAccess.SyncObject)
                {
                    if (VxPDbAccess.Instance != null)
                    {
                        return VxPDbAccess.Instance.GetAllOriginalSku();
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.GetAllOriginalSku - All Original Skus failed", ex);
                return null;
            }
        }
        /// <summary>
        /// Refreshs the VIP data.
        /// </summary>
        /// <param name="proxy">The proxy.</param>
        public static void RefreshVipData(IWebProxy proxy, dynamic logger = null)
        {
            // Each call replaces the shared window, so later completion messages from a background
            // download go to this one. ShowDialog blocks until the window closes.
            _downLoadInfoWin = new DownLoadVipInfo(proxy, logger);
            _downLoadInfoWin.ShowDialog();
        }

        /// <summary>
        /// Gets the last update local time.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>a bool value.</returns>
        public static bool GetLastUpdateLocalTime(out DateTime date)
        {
            // Starts at MinValue for the same reasons as GetLastUpdateTime, and returns false on a
            // missing instance or an error.
            date = DateTime.MinValue;
            try
            {
                lock (VxPDbAccess.SyncObject)
                {
                    if (VxPDbAccess.Instance != null)
                    {
                        return VxPDbAccess.Instance.GetLastUpdateLocalTime(out date);
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                {
                    LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.GetLastUpdateLocalTime - Get Last UpdateLocalTime failed", ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the time elapsed since the last local update of the VIP information.
        /// </summary>
        /// <returns>The elapsed time.</returns>
        public static TimeSpan IsVipInfoUpToDate()
        {
            // Returns the elapsed time, not a flag. With no database it returns zero, so a caller
            // comparing against a threshold treats that case as freshly updated. Example: a stored
            // local time two hours ago yields about 02:00:00.
            if (VxPDbAccess.Instance == null)
            {
                return TimeSpan.Zero;
            }

            lock (VxPDbAccess.SyncObject)
            {
                DateTime lastUpdate;
                VxPDbAccess.Instance.GetLastUpdateLocalTime(out lastUpdate);
                return DateTime.Now - lastUpdate;
            }
        }
        /// <summary>
        /// Determines whether the user is a demo user.
        /// </summary>
        /// <returns>a bool value.</returns>
        public static bool IsDemoUser()
        {
            // Without a database instance the user is not treated as a demo user.
            try
            {
                if (VxPDbAccess.Instance == null)
                    return false;

                // PC9280
                lock (VxPDbAccess.SyncObject)
                {
                    // Execute only once to optimize processing time if no update is done after
                    if (!_userSubscribedToPartnerCentral.HasValue)
                        _userSubscribedToPartnerCentral = VxPDbAccess.Instance.IsUserSubscribedToPartnerCentral();
                }

                // The cached flag is reused until a download overwrites it. Anything other than
                // true, such as false, counts as a demo user.
                return _userSubscribedToPartnerCentral != true;
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.IsDemoUser() - Is Demo User failed", ex);
                return false;
            }
        }

        /// <summary>
        /// Determines whether the database is open.
        /// </summary>
        /// <returns>a bool value.</returns>
        public static bool IsDBOpen()
        {
            try
            {
                lock (VxPDbAccess.SyncObject)
                {
                    // Evaluated under the lock, so the instance can't be disposed between the null
                    // check and IsDbOpen.
                    return (VxPDbAccess.Instance != null) && VxPDbAccess.Instance.IsDbOpen();
                }
            }
            catch(Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.PromotionXpert.IsDBOpen() - Is DB Open failed", ex);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Gates only the two IsAlternateSkuAvailable overloads; the other queries ignore it.
        /// </summary>
        public static bool PromotionXpertEnable
        {
            get { return _promotionXpertEnable; }
            set { _promotionXpertEnable = value; }
        }

        #region Events
        public delegate void DownloadFinishedEvent(bool state);

        #endregion
        #region classes

        /// <summary>
        /// Maps a rows root with repeated row children into the array. With no row elements the
        /// array stays null, which the download checks before inserting.
        /// </summary>
        [Serializable]
        [XmlRoot(ElementName = "rows")]
        public class AlternateSKUInfoList
        {
            [XmlElement(ElementName = "row")]
            public AlternateSKUInfo[] AlternatesMapping { get; set; }
        }

        [Serializable]
        [XmlRoot(ElementName = "rows")]
        public class CustomAlternateSKUInfoList
        {
            [XmlElement(ElementName = "row")]
            public CustomAlternateSKUInfo[] AlternatesMapping { get; set; }
        }

        /// <summary>
        /// Each property maps one child element of a row; missing elements leave the property null.
        /// </summary>
        [Serializable]
        [XmlRoot(ElementName = "row")]
        public class AlternateSKUInfo : IAlternateSKUInfo
        {
            [XmlElement(ElementName = "sku")]
            public string SKU { get; set; }

            [XmlElement(ElementName = "alternate_sku")]
            public string AlternateSKU { get; set; }

            [XmlElement(ElementName = "rebate")]
            public string Rebate { get; set; }

            [XmlElement(ElementName = "dap")]
            public string Dap { get; set; }

            [XmlElement(ElementName = "track")]
            public string Track { get; set; }

            [XmlElement(ElementName = "subtrack")]
            public string SubTrack { get; set; }

            [XmlElement(ElementName = "vip_period")]
            public string VipPeriod { get; set; }

            [XmlElement(ElementName = "vip_start")]
            public string VipStart { get; set; }

            [XmlElement(ElementName = "vip_end")]
            public string VipEnd { get; set; }

            /// <summary>
            /// Returns an array of sring for datagrid.
            /// </summary>
            /// <returns>The list of field values.</returns>
            public string[] ToDataArray()
            {
                // Returns 9 values in a fixed order, with nulls kept for absent elements.
                return new[] { SKU, AlternateSKU, Rebate, Dap, Track, SubTrack, VipPeriod, VipStart, VipEnd };
            }
        }

        /// <summary>
        /// The original SKU's rebate and dap go to SKURebate and SKUDap. The interface's Rebate and
        /// Dap carry the alternate's values from alt_sku_rebate and alt_sku_dap.
        /// </summary>
        [Serializable]
        [XmlRoot(ElementName = "row")]
        public class CustomAlternateSKUInfo : IAlternateSKUInfo
        {
            [XmlElement(ElementName = "sku")]
            public string SKU { get; set; }

            [XmlElement(ElementName = "sku_vendor_name")]
            public string VendorName { get; set; }

            [XmlElement(ElementName = "sku_rebate")]
            public string SKURebate { get; set; }

            [XmlElement(ElementName = "sku_dap")]
            public string SKUDap { get; set; }

            [XmlElement(ElementName = "alt_sku")]
            public string AlternateSKU { get; set; }

            [XmlElement(ElementName = "alt_sku_vendor_name")]
            public string AltSKUVendorName { get; set; }

            [XmlElement(ElementName = "alt_sku_cisco_vip_sku_id")]
            public string AltSKUCiscoVipSkuId { get; set; }

            [XmlElement(ElementName = "alt_sku_rebate")]
            public string Rebate { get; set; }

            [XmlElement(ElementName = "alt_sku_dap")]
            public string Dap { get; set; }

            [XmlElement(ElementName = "vip_period_name")]
            public string VipPeriod { get; set; }

            [XmlElement(ElementName = "vip_period_start")]
            public string VipStart { get; set; }

            [XmlElement(ElementName = "vip_period_end")]
            public string VipEnd { get; set; }

            [XmlElement(ElementName = "reason")]
            public string Reason { get; set; }

            /// <summary>
            /// Returns an array of sring for datagrid.
            /// </summary>
            /// <returns>The list of field values.</returns>
            public string[] ToDataArray()
            {
                // Returns 13 values in the order of the XML columns, original SKU first, then
                // alternate, period and reason.
                return new[] { SKU, VendorName, SKURebate, SKUDap, AlternateSKU, AltSKUVendorName, AltSKUCiscoVipSkuId, Rebate, Dap, VipPeriod, VipStart, VipEnd, Reason };
            }
        }

        /// <summary>
        /// Shared by both row types so that InsertAll and the database layer accept either array.
        /// </summary>
        public interface IAlternateSKUInfo
        {
            string SKU { get; set; }

            string AlternateSKU { get; set; }

            string Rebate { get; set; }

            string Dap { get; set; }

            string VipPeriod { get; set; }

            string VipStart { get; set; }

            string VipEnd { get; set; }

            string[] ToDataArray();
        }
        #endregion
    }
}
