/*
 * Turns asynchronous SOAP calls into blocking ones, keeps an in-memory list of pending
 * asynchronous requests, and manages a local SQLite database of transactions. CDSASynchWebService
 * starts each call with InvokeAsync, then polls a shared result box every 100 ms while pumping the
 * Windows Forms message loop, until the completion callback marks it done, the engine's stop event
 * cancels it, or a limit tied to the upload timeout runs out. CDSDBManager must have Init called
 * before any database method: Init converts a legacy Access runtime file if needed, opens the
 * SQLite copy under the user's application data folder, and loads the id counter and the lookup
 * maps. The transaction table is then mirrored into TransactionData, which the status, removal and
 * lookup methods read and edit together with the database.
 */
using JalreTix.interfaces;
using JalreTix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web.Services;
using System.Windows.Forms;
using System.Data.SQLite;
using Solbetia.MDBToSQLiteProjConverter;

namespace CDSAPI
{
    /// <summary>
    /// Result box shared by the calling thread and the completion callback for one call; the
    /// callback fills content or ex and then sets done, and the poll loop reads done under the
    /// service's mySem.
    /// </summary>
    internal class MyObj
    {
        public object[] content = null;
        public Exception ex = null;
        public bool done = false;
    }

    /// <summary>
    /// SOAP client whose Invoke blocks the caller until the asynchronous call completes, is
    /// cancelled by the engine's stop event, or runs past its polling limit.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "TBD")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "TBD")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "CDSASynchWebService", Namespace = "urn:suta")]
    public class CDSASynchWebService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <summary>
        /// Guards inloop and every MyObj.done flag, which are written by the completion callback on
        /// another thread and read by the polling loop.
        /// </summary>
        private Semaphore mySem = new Semaphore(1, 1);
        /// <summary>
        /// Guards the static cancelled flag between engine_StopPressed and the polling loop.
        /// </summary>
        private Semaphore myCancelSem = new Semaphore(1, 1);
        private bool inloop = true;
        /// <summary>
        /// Static, so one stop press is seen by whichever instance's polling loop reads it first;
        /// that read resets it to false, so each press cancels at most one wait.
        /// </summary>
        private static bool cancelled = false;
        /// <remarks/>
        public CDSASynchWebService()
        {
            // The completion handler must be attached before any call is made, or
            // OnGetOperationCompleted would find no subscriber and the poll loop would never see
            // done.
            this.getCompleted += new getCompletedEventHandler(this.MyWebService_getCompleted);
            CDSEngine engine = CDSEngine.CurrentEngine != null ? CDSEngine.CurrentEngine : null;

            // StopPressedService on the engine lets only the first instance attach to StopPressed;
            // the static cancelled flag lets that single handler still cancel waits running in
            // later instances.
            if (engine != null && !engine.StopPressedService)
            {
                engine.StopPressed += new StopPressedEventHandler(this.engine_StopPressed);
                engine.StopPressedService = true;
            }
        }
        /// <remarks/>
        public event getCompletedEventHandler getCompleted;

        /// <remarks/>
        private void OnGetOperationCompleted(object arg)
        {
            // Runs on the completion of InvokeAsync and repackages the InvokeCompletedEventArgs so
            // MyWebService_getCompleted gets the results, the error, the cancel flag and the MyObj
            // user state.
            if ((this.getCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));

                this.getCompleted(this, new getCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        /// <summary>
        /// Retries exactly once: any exception from the first attempt, including a server error
        /// rethrown from myObj.ex, starts a second full call, and an exception from the second
        /// attempt reaches the caller.
        /// </summary>
        public Object[] Invoke(string name, Object[] param)
        {
            try
            {
                return InvokeInternal(name, param);
            }
            catch (Exception)
            {
                return InvokeInternal(name, param);
            }
        }
        
        /// <summary>
        /// Precondition: CDSEngine.CurrentEngine must be set, because the timeout and the polling
        /// limit are read from its UploadTimeout without a null check.
        /// </summary>
        private Object[] InvokeInternal(string name, Object[] param)
        {
            MyObj myObj = new MyObj();

            // inloop and the done flag of each call, set by the completion callback on another
            // thread, are read and written only under mySem.
            mySem.WaitOne();
            inloop = true;
            mySem.Release();

            if (Credentials != null)
            {
                string password = ((System.Net.NetworkCredential)(Credentials)).Password;
                string userName = ((System.Net.NetworkCredential)(Credentials)).UserName;
                string credentials = string.Format("User={0},Password=*****", userName, password);
            }

            // The engine's proxy is set on this client and also as the process-wide default for
            // every WebRequest created afterwards.
            Proxy = CDSEngine.GetProxy();

            System.Net.WebRequest.DefaultWebProxy = Proxy;

            // UploadTimeout is scaled by 1000 to milliseconds and doubled; for example an
            // UploadTimeout of 30 gives a request timeout of 60000 ms.
            Timeout = CDSEngine.CurrentEngine.UploadTimeout * (1000 * 2);
            
            // myObj travels as the user state and comes back in MyWebService_getCompleted, which
            // fills content or ex and sets its done flag to end the wait below.
            InvokeAsync(name, param, this.OnGetOperationCompleted, myObj);

            bool iloop = true;
            int cond = 0;
            // Each loop pass sleeps 100 ms, so UploadTimeout * 20 passes spans about twice the
            // upload timeout; with 30 that is 600 passes, about 60 seconds, matching the request
            // timeout above.
            int condMax = CDSEngine.CurrentEngine.UploadTimeout * (10 * 2);

            // For operation names ending in "Async" the caller gets null at once; the call keeps
            // running and its callback still fills myObj, which nothing reads afterwards.
            if (name.EndsWith("Async"))
            {
                mySem.WaitOne();
                inloop = false;
                mySem.Release();
                return null;
            }
            //in case of our own news... we might spin for up to 2x the upload timeout
            while (iloop && cond < condMax) 
            { 
                // DoEvents keeps the UI thread pumping messages during the wait, so the stop
                // button can raise StopPressed and the form stays responsive.
                Thread.Sleep(100);
                Application.DoEvents();
                mySem.WaitOne();
                iloop = !myObj.done;
                mySem.Release();
                // Reading and clearing the flag under one lock makes each stop press consumed by a
                // single loop pass.
                myCancelSem.WaitOne();
                bool Cancelled = cancelled;
                cancelled = false;
                myCancelSem.Release();
                cond++;
                // On cancel the pending request is aborted and content is cleared, so the method
                // returns null unless the callback had already stored an exception.
                if (Cancelled)
                {
                    Abort();
                    myObj.content = null;
                    break;
                }
            }
            
            // A server or transport error captured by the callback is rethrown on the calling
            // thread, which lets Invoke retry it once.
            if (myObj.ex != null)
            {
                throw myObj.ex;
            }

            return (myObj.content);
        }

        /// <remarks/>
        public class getCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
        {
            private Object[] results;

            /// <summary>
            /// Holds the result array beside the base class's error, cancel flag and user state.
            /// </summary>
            internal getCompletedEventArgs(Object[] results, System.Exception exception, bool cancelled, object userState) :
                    base(exception, cancelled, userState)
            {
                this.results = results;
            }

            /// <remarks/>
            public Object[] Result
            {
                get
                {
                    // Throws if the call failed or was cancelled, so reading Result is how
                    // MyWebService_getCompleted finds out about a failure.
                    this.RaiseExceptionIfNecessary();
                    return ((Object[])(this.results));
                }
            }
        }

        /// <summary>
        /// Stores either the result or the exception thrown by reading Result into the MyObj that
        /// travelled as the user state.
        /// </summary>
        private void MyWebService_getCompleted(object callbackObj, getCompletedEventArgs args)
        {     
            MyObj myObj = (MyObj)(args.UserState);

            try
            {
                myObj.content = args.Result;
            }
            catch (Exception ex)
            {
                myObj.ex = ex;
            }

            // done is set only after content or ex is stored, so the polling loop never sees
            // the end before the result is in place.
            mySem.WaitOne();
            myObj.done = true;
            mySem.Release();
        }
        /// <summary>
        /// Invoked by the engine's StopPressed event; it only raises the flag, and the polling loop
        /// does the aborting.
        /// </summary>
        private void engine_StopPressed(object sender)
        {
            myCancelSem.WaitOne();
            cancelled = true;
            myCancelSem.Release();
        }

        /// <remarks/>
        public delegate void getCompletedEventHandler(object sender, getCompletedEventArgs e);
    }
    
    /// <summary>
    /// List-backed queue of asynchronous requests in insertion order; lookups walk it linearly by
    /// transaction id.
    /// </summary>
    internal class CDSAsyncRequestQueue
    {

       #region Member_variables
            // This is the Queue
            private List<CDSRequests.CDSAsyncAbstractRequest> m_AsyncRequestList;
        #endregion
        #region Constructor
        public CDSAsyncRequestQueue()
        {
            m_AsyncRequestList = new List<CDSRequests.CDSAsyncAbstractRequest>();
        }
        #endregion
        #region Public_Methods

        /// <summary>
        /// Adds a request to the queue...
        /// </summary>
        /// <param name="req"></param>
        public void AddRequest(CDSRequests.CDSAsyncAbstractRequest  req )
        {
            m_AsyncRequestList.Add(req);
        }
        /// <summary>
        /// length of the queue..
        /// </summary>
        public int Length
        {
            get
            {
                // The list is created in the constructor, so -1 shows only if it has been cleared
                // to null.
                if (m_AsyncRequestList != null) return m_AsyncRequestList.Count;
                return -1;
            }
        }
        /// <summary>
        ///  LINEAR SEARCH
        /// </summary>
        /// <param name="req"></param>
        public bool DeleteRequest(CDSRequests.CDSAsyncAbstractRequest req )
        {
            // IndexOf uses the request object's own Equals, unlike FindRequest, which compares
            // TransactionId values; only the first match is removed.
            int index= m_AsyncRequestList.IndexOf(req);

            if(index < 0) 
                return false;
            else
            {
                m_AsyncRequestList.RemoveAt(index);
                return true;
            }
        }
        /// <summary>
        /// Get the next Request From Queue simply by index..
        /// </summary>
        /// <param name="index">O based index</param>
        /// <returns>Null if the index is out of bounds.</returns>
        public CDSRequests.CDSAsyncAbstractRequest GetRequestAt(int index)
        {
            // Valid only for non-negative indexes; any index at or past Count gives null instead
            // of an exception.
            if (m_AsyncRequestList != null && m_AsyncRequestList.Count > index)
                return m_AsyncRequestList[index];
            else
                return null;
        }

        /// <summary>
        /// Updates the CDSAsyncTransaction List of CDSTransactions which can 
        /// be queried by different CDSAPI clients to retrieve the LastError Codes
        /// etc..
        /// 
        /// This depends on the Equals of RequestTransactionId.. it does not depend 
        /// on the genericEquals of the Object, even if it is implemented
        /// </summary>
        /// <param name="request"></param>
        public void UpdateQueueList(CDSRequests.CDSAsyncAbstractRequest  request )
        {
            // Adds the request only when no entry has an equal TransactionId, so a second request
            // with the same id is ignored.
            if(FindRequest (request ) < 0 )
                this.m_AsyncRequestList.Add(request);
        }
        /// <summary>
        /// Method to find if the request is already in Queue
        /// Simple Linear Search.. Binary search is not possible.. insertion sort wont help 
        /// as the regular inserts and deletes need to be in chronological order
        /// 
        /// Note: This depends on the Equals method of the transactio ID.It does not 
        ///       seek the Equals method of the Object.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public int FindRequest(CDSRequests.CDSAsyncAbstractRequest request )
        {
            
            // Returns the index of the first entry whose TransactionId equals the request's, or -1
            // when there is none.
            for(int i =0 ; i < m_AsyncRequestList.Count ;i++)
            {
                if(m_AsyncRequestList[i].TransactionId.Equals(request.TransactionId))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Variant find request.. 
        /// Used by the GetRequest method which has same params to locate a transaction..
        /// Note: This depends on the Equals method of the transactio ID.It does not
        ///       seek the Equals method of the Object.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public int FindRequest(string transactionId)
        {
            
            // Same linear search keyed on a plain id string; the first match wins.
            for(int i =0 ; i < m_AsyncRequestList.Count ;i++)
            {
                if(m_AsyncRequestList[i].TransactionId.Equals(transactionId))
                    return i;
            }
            return -1;
        }
        #endregion
    }
    /// <summary>
    /// Owns the SQLite connection and the in-memory copies of the transaction table and status
    /// lookups; call Init before other methods and Dispose to close the connection.
    /// </summary>
    public class CDSDBManager: IDisposable
    {
        #region CONSTS
        /// <summary>
        /// CDS.sqlite is the shipped template copied for a fresh database; the .mdb name is the
        /// legacy file converted with the sqlite template; CDSRuntime.sqlite is the working
        /// database under the user's application data folder.
        /// </summary>
        private const string cdsTemplatePath = "CDS.sqlite";
        private const string legacyRuntimePath = "CDSruntime.mdb";
        private const string sqliteRuntimeDB = "CDSRuntime.sqlite";
        private const string CDSFolder = "Solbetia\\DesignXpert\\CDS";
        private const string sqlitetmpl = @"CDSRuntimetmpl.sqlite";
        #endregion

        #region PRIVATE MEMBERS

        private static readonly ILogger _log = ElterixLogger.Instance.DefaultLogger;

        //Members for the mapping
        private Hashtable m_CDSTransId2TransId;

        private SQLiteConnection m_DB;

        /// <summary>
        /// Status description to status id, built by InitStatus1To1 from TBL_LO_TRANSACTION_STATUS;
        /// the reverse map is filled from the same rows.
        /// </summary>
        private Hashtable m_StatusDesc2Id;

        private Hashtable m_StatusID2Desc;

        /// <summary>
        /// Last TRANSACTION_ID handed out; AddTransactionData pre-increments it, and -1 marks a
        /// failed initialisation, which makes InsertTransaction do nothing.
        /// </summary>
        private int m_transactionIDCount;

        /// <summary>
        /// Joins the status lookup table twice, once on STATUS_ID and once on IPv6_STATUS under an
        /// alias, and names the columns after resource strings so TransactionData columns can be
        /// read by those names; rows are ordered by CDS transaction id.
        /// </summary>
        private static readonly string UpdateTransactionDataQuery =
            "SELECT PROJECT_FILE AS " + Resource.IDS_PROJECT +
            ", TRANSACTION_NAME AS " + Resource.IDS_REQUEST_NAME +
            ", TRANSACTION_CDS_ID AS " + Resource.IDS_REQUEST_ID +
            ", TRANSACTION_DATE AS " + Resource.IDS_TIME_CREATED +
            ",TBL_LO_TRANSACTION_STATUS.STATUS_DESC AS " + Resource.IDS_STATUS +
            ",TBL_LO_TRANSACTION_STATUS.STATUS_DESC_CDS AS " + Resource.IDS_STATUS_CDS +
            ",TBL_LO_TRANSACTION_STATUS.STATUS_DESC_KTN AS " + Resource.IDS_STATUS_KTN +
            ",  TBL_LO_TRANSACTION_STATUS_1.STATUS_DESC AS " +
            Resource.IDS_STATUS_IPV6_UI +
            " , " + Resource.IDS_NUM_OF_DEVICES +
            ", KTN,FN,PSIRTs,IPv6 FROM TBL_TRANSACTION, TBL_LO_TRANSACTION_STATUS, TBL_LO_TRANSACTION_STATUS AS TBL_LO_TRANSACTION_STATUS_1 WHERE TBL_TRANSACTION.STATUS_ID = TBL_LO_TRANSACTION_STATUS.STATUS_ID AND TBL_LO_TRANSACTION_STATUS_1.STATUS_ID=TBL_TRANSACTION.IPv6_STATUS ORDER By TRANSACTION_CDS_ID";
        #endregion

        #region Constructor

        /// <summary>
        /// Only creates empty maps and an empty TransactionData; no database is opened until Init.
        /// </summary>
        public CDSDBManager()
        {
            m_StatusDesc2Id = new Hashtable();
            m_StatusID2Desc = new Hashtable();
            m_CDSTransId2TransId = new Hashtable();

            // The table gets its columns from the first reader loaded into it in
            // UpdateTransactionData.
            TransactionData = new DataTable(string.Format(Resource.IDS_TRANSACTION_DATA));
            var xmlData = new DataTable(String.Format(Resource.IDS_XML_DATA));
        }
        #endregion

        #region public properties

        public DataTable TransactionData
        {
            get;
        }

        #endregion
        #region CODE_ANALYSIS

        /// <summary>
        /// Closes and releases the database connection.
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed first, so a later failure during Close or Dispose still
            // leaves no pending finalizer for this object.
            GC.SuppressFinalize(this);
            if (m_DB != null)
            {
                if (m_DB.State != ConnectionState.Closed)
                {
                    m_DB.Close();
                }
                m_DB.Dispose();
            }
        }

        /// <summary>
        /// Exceptions are swallowed here because an exception escaping a finalizer would end the
        /// process.
        /// </summary>
        ~CDSDBManager()
        {
            try
            {
                Dispose();
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// Returns false, after logging any exception, when conversion, copying, opening the
        /// connection, or building the counter or maps fails; callers should not use the manager
        /// then.
        /// </summary>
        public bool Init()
        {
	        try
	        {
                // Conversion runs before the copy so an existing legacy database becomes the
                // runtime file, and the template copy below is then skipped because the file
                // already exists.
                ConvertDBifNeed();

                string src = GetFilePath(cdsTemplatePath);
	            var sqliteRuntimeFile = GetAppDataCDSPath(sqliteRuntimeDB);
	            // An existing runtime database is never overwritten; the attribute reset clears
	            // read-only or other attributes inherited from the installed template.
	            if(!File.Exists(sqliteRuntimeFile))
	            {
	                File.Copy(src, sqliteRuntimeFile ,true);
	                File.SetAttributes(sqliteRuntimeFile, FileAttributes.Normal);
	            }
                var builder = new SQLiteConnectionStringBuilder { DataSource = sqliteRuntimeFile, Version = 3 };
				m_DB = new SQLiteConnection(builder.ToString());
                m_DB.OpenAndReturn();

                // The counter is read before the maps, and both need the connection opened just
                // above.
                if (!InitTransactionIdCnt())
                {
                    return false;
                }
                if (!InitMaps())
                {
                    return false;
                }
		}
		catch (Exception ex)
		{
		    _log.WriteError(ex);
            return false;
		}
		return true;
	}

        /// <summary>
        /// Creates the folder under the user's application data if missing, then converts only when
        /// the legacy file exists in the application folder and no SQLite runtime file exists yet,
        /// so conversion happens at most once.
        /// </summary>
        private void ConvertDBifNeed()
        {
	    var sqliteRuntimeFile = GetAppDataCDSPath(sqliteRuntimeDB);
            var sqliteRuntimeFileDir = Path.GetDirectoryName(sqliteRuntimeFile);
            if (!Directory.Exists(sqliteRuntimeFileDir))
            {
                Directory.CreateDirectory(sqliteRuntimeFileDir);
            }
            var dbFilePath = GetFilePath(legacyRuntimePath);
	        if (!File.Exists(dbFilePath))
	        {
                return;
	        }
	        if(File.Exists(sqliteRuntimeFile))
	        {
                return;
            }
	        string sqliteTemplate = GetFilePath(sqlitetmpl);
	        Logic.Convert(dbFilePath, sqliteTemplate, sqliteRuntimeFile);
	    }


		/// <summary>
		/// Resolves a file name against the application's install folder.
		/// </summary>
		public string GetFilePath(string fileName)
		{
			return (Path.Combine(CDSEngine.GetAppPath(), fileName));
		}

	    /// <summary>
	    /// For example CDSRuntime.sqlite resolves to the roaming application data folder joined
	    /// with the CDS subfolder and the file name.
	    /// </summary>
	    public string GetAppDataCDSPath(string fileName)
	    {
	        var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(appDataPath, CDSFolder , fileName);
        }

        public void AddTransactionData (CDSTransaction transaction, int statusId)
        {
            // Named parameters keep the transaction's values out of the SQL text.
            const string query = "Insert into TBL_TRANSACTION (TRANSACTION_ID, TRANSACTION_CDS_ID, REGISTRATION_ID, STATUS_ID, PROJECT_FILE,TRANSACTION_DATE,KTN,FN,PSIRTS,IPv6,TRANSACTION_NAME,NUM_OF_DEVICES,IPV6_STATUS) VALUES (@transId, @cdsId, @regId, @statusId, @projectFile, @transDate, @ktn, @fn, @psirts, @ipv6, @transName, @numOfDevices, @ipv6Status)";

            const string date_format = "M/d/yyyy HH:mm:ss";

            using (var cmd = new SQLiteCommand(query, m_DB))
            {
                // Pre-increment gives the new row the next local id; with the counter at 7 the row
                // gets 8 and the counter stays 8, which InsertTransaction then maps.
                cmd.Parameters.AddWithValue("@transId", ++m_transactionIDCount);
                cmd.Parameters.AddWithValue("@cdsId", transaction.TransactionId);
                cmd.Parameters.AddWithValue("@regId", transaction.RegId);
                cmd.Parameters.AddWithValue("@statusId", statusId);
                cmd.Parameters.AddWithValue("@projectFile", transaction.ProjectPath);
                // Stored as text in month/day/year and 24-hour time using the current culture's
                // date separators, so the column order by date only matches this text form.
                cmd.Parameters.AddWithValue("@transDate", DateTime.Now.ToString(date_format));
                cmd.Parameters.AddWithValue("@ktn", transaction.EnableKTN ? 1 : 0);
                cmd.Parameters.AddWithValue("@fn", transaction.EnableFN ? 1 : 0);
                cmd.Parameters.AddWithValue("@psirts", transaction.EnablePSIRTs ? 1 : 0);
                cmd.Parameters.AddWithValue("@ipv6", transaction.EnableIpv6 ? 1 : 0);
                cmd.Parameters.AddWithValue("@transName", transaction.TransactionName);
                cmd.Parameters.AddWithValue("@numOfDevices", transaction.NumOfDevices);
                // The IPv6 status starts equal to the main status.
                cmd.Parameters.AddWithValue("@ipv6Status", statusId);
                cmd.ExecuteNonQuery();
            }

	}

        /// <summary>
        /// Reloads the joined query into TransactionData, derives the CDS and KTN status columns
        /// for every row, then keys the table on the request id column.
        /// </summary>
        public void UpdateTransactionData()
        {
            using (var cmd = new SQLiteCommand(UpdateTransactionDataQuery, m_DB))
            {
                using (var rdr = cmd.ExecuteReader())
                {
                    // Without a primary key Load appends rows; once a key is set by a previous
                    // call, OverwriteChanges updates rows whose key matches and adds the rest.
                    TransactionData.Load(rdr, LoadOption.OverwriteChanges);
                }
            }

            foreach (var row in TransactionData.Select())
            {
                SetStatusCDS_KTN(row);
            }


            try
            {
                // A failure here, such as duplicate request ids, is logged and the table is left
                // without a key, so later loads append instead of merging.
                var primaryKeys = new DataColumn[1];
                primaryKeys[0] = TransactionData.Columns[string.Format(Resource.IDS_REQUEST_ID)];
                TransactionData.PrimaryKey = primaryKeys;
            }
            catch (Exception ex)
            {
                _log.WriteError("CDS - Update PrimaryKey failed ", ex);
            }

            if (CDSEngine.CurrentEngine != null)
            {
                CDSEngine.CurrentEngine.
                    FireLogEvent("CDSDBManager.UpdateTransactionData: Data table rows number = " +
                                 TransactionData.Rows.Count);
            }
        }

        /// <summary>
        /// Splits the combined status into the CDS and KTN display columns; statuses matched by no
        /// branch keep the values read from the database.
        /// </summary>
        private void SetStatusCDS_KTN(DataRow row)
        {
            //Here we update the Status to CDS_STATUS and KTN_STATUS
            var isKTNEnabled = row[Resource.IDS_KTN].ToString().ToLower().Equals("true");
            var isIPV6Enabled = row[Resource.IDS_IPV6].ToString().ToLower().Equals("true");

            var resourceStatus = row[Resource.IDS_STATUS].ToString();

            var resourceStatusCDS = row[Resource.IDS_STATUS_CDS].ToString();
            var resourceStatusKTN = row[Resource.IDS_STATUS_KTN].ToString();
            //Calculate CDS status
            if (resourceStatus.Equals(String.Format(Resource.IDS_STATUS_WAITING_FOR_DOWNLOAD)))
            {
                resourceStatusCDS = resourceStatus;
                if (isKTNEnabled)
                {
                    resourceStatusKTN = resourceStatus;
                }
            }
            else if (resourceStatus.Equals(Resource.IDS_STATUS_PROCESS) ||
                resourceStatus.Equals(Resource.IDS_STATUS_ERROR) ||
                resourceStatus.Equals(Resource.IDS_STATUS_DELETED)
                || resourceStatus.Equals(Resource.IDS_STATUS_COMPLETE) ||
                     resourceStatus.Equals(Resource.IDS_STATUS_PARTIAL) ||
                     resourceStatus.Equals(Resource.IDS_STATUS_DOWNLOAD_COMPLETED) || resourceStatus.Equals(Resource.IDS_STATUS_PARTIALLY_DOWNLOADED))
            {
                resourceStatusCDS = resourceStatus;
                if (isKTNEnabled)
                {
                    resourceStatusKTN = resourceStatus;
                }
            }
            else if (resourceStatus.Equals(Resource.IDS_STATUS_READY) ||
                     resourceStatus.Equals(Resource.IDS_STATUS_UPLOAD_FAILED) ||
                     resourceStatus.Equals(Resource.IDS_STATUS_INCOMPLETE))
            {
                resourceStatusCDS = resourceStatus;
            }
            else if (resourceStatus.Equals(Resource.IDS_STATUS_PARTIAL_KTN_PENDING))
            {
                resourceStatusCDS = Resource.IDS_STATUS_PARTIAL;
                resourceStatusKTN = Resource.IDS_STATUS_PROCESS;
            }

            //Calculate KTN Status
            if (resourceStatus.Equals(Resource.IDS_STATUS_PARTIAL_KTN_ERROR))
            {
                resourceStatusCDS = Resource.IDS_STATUS_PARTIAL;
                resourceStatusKTN = Resource.IDS_STATUS_ERROR;
            }
            else if (resourceStatus.Equals(String.Format(Resource.IDS_STATUS_COMPLETE_KTN_PENDING)))
            {
                resourceStatusCDS = Resource.IDS_STATUS_COMPLETE;
                resourceStatusKTN = Resource.IDS_STATUS_PROCESS;
            }
            else if (resourceStatus.Equals(Resource.IDS_STATUS_COMPLETE_KTN_ERROR))
            {
                resourceStatusCDS = Resource.IDS_STATUS_COMPLETE;
                resourceStatusKTN = Resource.IDS_STATUS_ERROR;
            }

            row[Resource.IDS_STATUS_CDS] = resourceStatusCDS;
            row[Resource.IDS_STATUS_KTN] = resourceStatusKTN;

            // The IPv6 column keeps only five statuses; any other value is blanked so it shows as
            // empty.
            if (row[Resource.IDS_STATUS_IPV6_UI] != null)
            {

                if (!row[Resource.IDS_STATUS_IPV6_UI].ToString().Equals(Resource.IDS_STATUS_COMPLETE) &&
                    !row[Resource.IDS_STATUS_IPV6_UI].ToString().Equals(Resource.IDS_STATUS_ERROR) &&
                    !row[Resource.IDS_STATUS_IPV6_UI].ToString().Equals(Resource.IDS_STATUS_PROCESS) &&
                    !row[Resource.IDS_STATUS_IPV6_UI].ToString().Equals(Resource.IDS_STATUS_DOWNLOAD_COMPLETED) &&
                    !row[Resource.IDS_STATUS_IPV6_UI].ToString().Equals(Resource.IDS_STATUS_WAITING_FOR_DOWNLOAD))
                    row[Resource.IDS_STATUS_IPV6_UI] = string.Empty;
            }
        }

        /// <summary>
        /// Removes only the first row whose request id matches, and reports whether one was found.
        /// </summary>
        public bool DeleteUnusedRows(string transactionId)
        {

            for (var i = 0; i < TransactionData.Rows.Count; i++)
            {
                if (TransactionData.Rows[i][string.Format(Resource.IDS_REQUEST_ID)].ToString().Equals(transactionId))
                {
                    TransactionData.Rows.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Loads the table first if empty, then finds the row by request id and writes the new
        /// status through UpdateTransactionStatusInternal before changing the row; an unknown
        /// status description or missing row gives false.
        /// </summary>
        public bool UpdateTransactionStatus(string CDSTransactionId, string value, string statusField = "StatusCDS")
        {
            //After the sync with CDS we update the status
            if (TransactionData.Rows.Count <= 0)
            {
                UpdateTransactionData();
            }
            if (!m_StatusDesc2Id.ContainsKey(value))
            {
                return false;
            }

            var valueId = m_StatusDesc2Id[value].ToString();

            foreach (DataRow row in TransactionData.Rows)
            {
                if (row[Resource.IDS_REQUEST_ID].ToString().Equals(CDSTransactionId))
                {
                    // The current field value is compared with the status id string, while a
                    // successful update stores the description.
                    if (row[statusField] != null && row[statusField].ToString().Equals(valueId))
                    {
                        return true;
                    }
                    if (UpdateTransactionStatusInternal(CDSTransactionId, value, statusField))
                    {
                        row[statusField] = value;
                        // A CDS status change reloads the whole table so the derived CDS and KTN
                        // columns are recomputed.
                        if (statusField == "StatusCDS")
                            UpdateTransactionData();
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Needs the CDS id in m_CDSTransId2TransId and a known status description; it checks that
        /// exactly one row exists, updates it, then raises CDSGUIRefresh.
        /// </summary>
        public bool UpdateTransactionStatusInternal(string CDSTransactionId, string value, string statusField)
        {
            //After the sync with CDS we update the status
            if (!m_CDSTransId2TransId.ContainsKey(CDSTransactionId))
            {
                return false;
            }

            var transId = m_CDSTransId2TransId[CDSTransactionId].ToString();

            string selStr = "SELECT * FROM TBL_TRANSACTION WHERE TRANSACTION_ID=@transId";

            var tblTrans = new DataTable("TRANS_TBL");

            // The adapter opens its own connection from the connection string rather than using
            // m_DB.
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(selStr, m_DB.ConnectionString))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@transId", transId);
                adapter.Fill(tblTrans);
            }

            // Zero rows or more than one row with the local id stops the update.
            if (tblTrans.Rows.Count != 1)
            {
                return false;
            }

            if (!m_StatusDesc2Id.ContainsKey(value))
            {
                return false;
            }

            var valueId = m_StatusDesc2Id[value].ToString();

            // The column name is one of two fixed literals, so only the values go in as
            // parameters.
            var statusColumn = statusField.Equals(Resource.IDS_STATUS_CDS) ? "STATUS_ID" : "IPV6_STATUS";

            using (SQLiteCommand cmd = new SQLiteCommand("UPDATE TBL_TRANSACTION SET " + statusColumn + " = @valueId WHERE TRANSACTION_ID=@transId", m_DB))
            {
                cmd.Parameters.AddWithValue("@valueId", valueId);
                cmd.Parameters.AddWithValue("@transId", transId);
                // Any row count other than one is treated as failure and no refresh event is
                // raised.
                if (cmd.ExecuteNonQuery() != 1)
                {
                    return false;
                }
            }

            CDSGUIRefresh?.Invoke(this, new CDSRequests.CDSGUIEventArgs());
            return true;
        }

        public event CDSRequests.CDSGUIRefreshEventHandler CDSGUIRefresh;

        /// <summary>
        /// SELECT MAX returns one row even for an empty table, holding a null value; the counter
        /// then stays unchanged and the first insert gets 1 after the pre-increment.
        /// </summary>
        private bool InitTransactionIdCnt()
        {
            var tblMaxTransId = new DataTable("TRANSACTION_ID_TBL");

            var connString = m_DB.ConnectionString;

            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT MAX(TRANSACTION_ID) FROM TBL_TRANSACTION", connString))
            {
                adapter.Fill(tblMaxTransId);
            }

            var rows = tblMaxTransId.Rows;

            // More than one row marks the counter invalid with -1 and fails Init.
            if (rows.Count > 1)
            {
                m_transactionIDCount = -1;
                return false;
            }

            if (rows.Count == 0)
            {
                m_transactionIDCount = 1;
                return true;
            }

            var row = rows[0];

            // SQLite may return MAX as 32- or 64-bit; either is narrowed to int, so ids above
            // Int32.MaxValue would overflow here.
            if (row[0].GetType() == typeof(Int32) || row[0].GetType() == typeof(Int64))
            //SQLite
            {
                m_transactionIDCount = Convert.ToInt32(row[0]);
            }
            return true;
        }
        #region Private_Methods
        /// <summary>
        /// Function which intialises the DB, gets the transactionId, and the maps..
        /// </summary>
        private bool InitMaps()
        {
            if (m_StatusDesc2Id == null)
            {
                m_StatusDesc2Id = new Hashtable();
            }
            if (m_StatusID2Desc == null)
            {
                m_StatusID2Desc = new Hashtable();
            }
            // The status maps are built before the transaction map, and either failing ends Init
            // with false.
            if (!InitStatus1To1())
            {
                return false;
            }
            if (m_CDSTransId2TransId == null)
            {
                m_CDSTransId2TransId = new Hashtable();
            }
            if (!InitCDSTransId2TransId())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get the 1-1 mapping of Status
        /// TBL_LO_TRANSACTION_STATUS TABLE
        /// </summary>
        private bool InitStatus1To1()
        {
            var tblStatus = new DataTable("STATUS_TBL");

            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT * FROM TBL_LO_TRANSACTION_STATUS", m_DB.ConnectionString))
            {

                adapter.Fill(tblStatus);
            }

            // Each lookup row adds id to description and description to id; Hashtable.Add throws
            // on a duplicate key, which Init logs and turns into false.
            foreach (DataRow dr in tblStatus.Rows)
            {
                if (dr?[0] != null && dr[1] != null)
                {
                    m_StatusID2Desc.Add(dr[0], dr[1]);
                    m_StatusDesc2Id.Add(dr[1], dr[0]);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Get the mapping of CDS Transaction Id 
        /// </summary>
        private bool InitCDSTransId2TransId()
        {
            var tblTrans = new DataTable("TRANSACTION_TBL");
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT TRANSACTION_ID, TRANSACTION_CDS_ID FROM TBL_TRANSACTION", m_DB.ConnectionString))
            {
                adapter.Fill(tblTrans);
            }

            // Clearing first lets this run again without duplicate-key errors from entries already
            // loaded.
            m_CDSTransId2TransId.Clear();

            foreach (DataRow dr in tblTrans.Rows)
            {
                if (dr?[0] != null && dr[1] != null)
                {
                    // Keys are CDS transaction ids and values are local TRANSACTION_ID values; a
                    // duplicate CDS id throws from Add.
                    m_CDSTransId2TransId.Add(dr[1], dr[0]);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Maps a CDS id to the current counter value, which after AddTransactionData is the id
        /// just inserted; it does nothing when the counter is -1 or the id is already mapped.
        /// </summary>
        public void InsertTransaction(string transIdStr)
        {
            if (m_transactionIDCount >= 0 && !m_CDSTransId2TransId.ContainsKey(transIdStr))
            {
                // Values added here are strings while those loaded from the database keep their
                // column type; readers call ToString, so both forms work.
                m_CDSTransId2TransId.Add(transIdStr, m_transactionIDCount.ToString());
                CDSEngine.CurrentEngine.FireLogEvent("CDSDBManager.InsertTransaction: Hashtable size = " +
                                                     m_CDSTransId2TransId.Count.ToString());
            }
        }

        public void RemoveTransaction(string transIdStr)
        {
            // The in-memory table is touched only after the database delete succeeded.
            if (RemoveTransactionFromDB(transIdStr))
            {
                RemoveTransactionFromDT(transIdStr);
            }
        }

        /// <summary>
        /// Deletes every database row with the CDS id; if none are deleted the mapping is kept and
        /// false is returned.
        /// </summary>
        private bool RemoveTransactionFromDB(string transIdStr)
        {
            if (!m_CDSTransId2TransId.ContainsKey(transIdStr))
            {
                return false;
            }

            var delQuery = "delete from TBL_TRANSACTION where TRANSACTION_CDS_ID = @cdsId";

            using (SQLiteCommand cmd = new SQLiteCommand(delQuery, m_DB))
            {
                cmd.Parameters.AddWithValue("@cdsId", transIdStr);
                if (cmd.ExecuteNonQuery() <= 0)
                {
                    return false;
                }
                // After the delete the map entry and the first matching TransactionData row are
                // removed.
                m_CDSTransId2TransId.Remove(transIdStr);
                DeleteUnusedRows(transIdStr);
                CDSEngine.CurrentEngine.FireLogEvent("CDSDBManager.RemoveTransaction: Hashtable size = " +
                                             m_CDSTransId2TransId.Count.ToString());
                return true;
            }
        }

        private void RemoveTransactionFromDT(string transIdStr)
        {
            for (var i = 0; i < TransactionData.Rows.Count; i++)
            {
                if (TransactionData.Rows[i][Resource.IDS_STATUS] != null &&
                    TransactionData.Rows[i][Resource.IDS_STATUS].ToString().Equals(transIdStr))
                {
                    TransactionData.Rows.RemoveAt(i);
                    return;
                }
            }
        }

        public string GetTransactionStatus(string transIdStr)
        {
            // Apostrophes are doubled so the id stays one string literal in the filter; for
            // example a'b becomes 'a''b'.
            DataRow[] transRows = TransactionData.Select("TID = '" + (transIdStr ?? string.Empty).Replace("'", "''") + "'");

            if (transRows.Length == 0)
            {
                return string.Empty;
            }
            //Couln't find a better way to avoid dependency on the column name again
            return (transRows[0]["Status"].ToString());
        }

        /// <summary>
        /// Adds the TID of each row for the project whose status contains PROCESS to the caller's
        /// list; returns false and leaves the list unchanged when none match.
        /// </summary>
        public bool GetActiveTransactionsForProject(string projectPath, List<string> transactions)
        {
            // In a DataTable filter, * inside LIKE matches any run of characters, so any status
            // text containing PROCESS qualifies.
            DataRow[] transRows = TransactionData.Select(
                "ProjectName = '" + (projectPath ?? string.Empty).Replace("'", "''") + "' and Status like '*PROCESS*'");
            if (transRows.Length == 0)
            {
                return false;
            }
            transactions.AddRange(transRows.Select(row => row["TID"].ToString()));

            return true;
        }

        /// <summary>
        /// Parameters are positional: their order must match the question marks in the statement,
        /// and the names are ignored; any exception, including a null argument, gives false.
        /// </summary>
        public bool AddXML(string transIdStr, bool bUploadXML, string xml, string deviceId)
        {
            try
            {
                const string query =
                    "INSERT INTO TBL_XML_DATA(TRANSACTION_ID, DEVICE_ID,UPLOAD_XML, XML_DATA) VALUES (?, ?, ?,?)";
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_DB))
                {
                    cmd.Parameters.Add("TRANSACTION_ID", DbType.String, transIdStr.Length + 1).Value = transIdStr;
                    cmd.Parameters.Add("DEVICE_ID", DbType.String, deviceId.Length + 1).Value = deviceId;
                    cmd.Parameters.Add("UPLOAD_XML", DbType.Int32).Value = bUploadXML ? 1 : 0;
                    cmd.Parameters.Add("XML_DATA", DbType.String, xml.Length + 1).Value = xml;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public DataTable GetXML(string transIdStr, bool bUploadXML, string deviceId)
        {
            DataTable retVal = null;

            try
            {
                retVal = new DataTable("XML_DATA");
                // DEVICE_ID uses LIKE, so the caller may pass a SQL pattern such as % to get every
                // device of the transaction.
                const string query = "SELECT XML_DATA, DEVICE_ID FROM TBL_XML_DATA WHERE TRANSACTION_ID = ? AND UPLOAD_XML = ? AND DEVICE_ID LIKE ?";
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_DB))
                {
                    cmd.Parameters.Add("TRANSACTION_ID", DbType.String, transIdStr.Length + 1).Value = transIdStr;
                    cmd.Parameters.Add("UPLOAD_XML", DbType.Int32).Value = bUploadXML ? 1 : 0;
                    cmd.Parameters.Add("DEVICE_ID", DbType.String, deviceId.Length + 1).Value = deviceId;
                    using (var rdr = cmd.ExecuteReader())
                    {
                        retVal.Load(rdr, LoadOption.OverwriteChanges);
                    }
                }
            }
            catch (Exception)
            {
            }
            // On a failure the exception is dropped and the table is returned with whatever was
            // loaded before it, possibly empty.
            return retVal;
        }

        /// <summary>
        /// Return if the Transaction has IPv6 enabled
        /// </summary>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        public bool TransactionIpv6Enabled(string transactionId)
        {
            // LIKE lets the id carry SQL wildcards; DISTINCT with ExecuteScalar reads only the
            // first value found.
            var qry =
                "SELECT DISTINCT IPV6 FROM TBL_TRANSACTION WHERE TRANSACTION_CDS_ID LIKE @cdsId";

            using (SQLiteCommand cmd = new SQLiteCommand(qry, m_DB))
            {
                cmd.Parameters.AddWithValue("@cdsId", transactionId ?? string.Empty);
                // ExecuteScalar gives null when no row matches, which ObjToBool turns into false.
                var res = cmd.ExecuteScalar();

                return ObjToBool(res);
            }
        }

        /// <summary>
        /// Separate function to check IPv6 whether to write configs to the file or not
        /// </summary>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        public bool CheckIfNeedToDownloadIPv6(string transactionId)
        {
            // Only rows whose IPv6 status is one of the listed ids count; database errors are
            // logged and give false.
            var qry =
                "SELECT DISTINCT IPV6 FROM TBL_TRANSACTION WHERE TRANSACTION_CDS_ID LIKE @cdsId AND IPv6_STATUS IN (1, 8, 6, 4)";
            try
            {
                using (var cmd = new SQLiteCommand(qry, m_DB))
                {
                    cmd.Parameters.AddWithValue("@cdsId", transactionId ?? string.Empty);
                    object res = cmd.ExecuteScalar();
                    return ObjToBool(res);
                }
            }
            catch (Exception ex)
            {
                _log.WriteError("CheckIfNeedToDownloadIPv6 - DB failed" + ex);
                return false;
            }
        }

        /// <summary>
        /// Any positive integer text gives true: "1" is true, while "0", text that does not parse,
        /// or null give false.
        /// </summary>
        private bool ObjToBool(object res)
        {
            int IPv6Enabled=0;

            var retVal = false;
            if (res != null)
            {
                int.TryParse(res.ToString(), out IPv6Enabled);
                retVal = IPv6Enabled > 0;
            }
            return retVal;
        }

        #endregion
    }
}
