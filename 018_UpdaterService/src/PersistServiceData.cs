using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using log4net;
using UpdaterServiceSetting;
using System.Reflection;
using Solbetia.Encryption;

namespace UpdaterService
{
	[Serializable]
	public class PersistServiceData
	{
		//====================================================
		// Properties
		//====================================================
		
		// Clients collection (GUID is the client unique ID)
		public SerializableSafeDictionary<Guid, ClientData> ClientDataDictionary { get; set; }

		// Updater Version
		public string UpdaterVersion { get; set; }
		
		// Updater Previous Version
		public string PreparedUpdaterVersion { get; set; }

		// Indication for updater version update (for Self Update)
		public bool SelfUpdateAvailable { get; set; }

		// indication for Fail Build counter
		public int SelfUpdateBuildFailCounter { get; set; }

		// indication for Fail Consume counter
		public int SelfUpdateConsumeFailCounter { get; set; }

		// Proxy information
		public ProxyInfo ProxyInfo { get; set; }
		public ScheduleInfo ScheduelInfo { get; set; }

		// OS INFO
		public OSInfo OsInfo { get; set; }
		public string UpdaterWorkingLocation { get; set; }
		public string UserModeStr { get; set; }
		public bool DisableResumeDownload { get; set; }

		//====================================================
		// Chared Data
		//====================================================
        [XmlIgnore]
        static readonly object _saveObj = new Object();

        [XmlIgnore]
		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [XmlIgnore]
        static string _mainPath;
        [XmlIgnore]
        static string _backupPath;
        
        /// <summary>
        /// Remembers both paths in statics so that SaveToFile writes to the same pair later; Load
        /// must run before any save. Returns null only when neither the main nor the backup file
        /// can be read.
        /// </summary>
        public static PersistServiceData Load(string mainPath, string backupPath)
        {
            _mainPath = mainPath;
            _backupPath = backupPath;

            PersistServiceData res = null;

            // Try to load from main location 1st
            res = LoadEncryptedPersistData(_mainPath);
            // on load failure try from backup location
            if (null == res)
            {
                // Try to load from backup location
                res = LoadEncryptedPersistData(_backupPath);
            }

            return res;
        }

        /// <summary>
        /// Opens the persist data file in encrypted mode
        /// </summary>
        /// <param name="fileName">File path to read</param>
        /// <returns>PersistServiceData instance if success, null otherwise</returns>
        private static PersistServiceData LoadEncryptedPersistData(string fileName)
        {
            _log.InfoFormat("Loading persist data. <Path = {0}>", fileName);
            PersistServiceData res = null;

            if (!File.Exists(fileName))
            {
                _log.ErrorFormat("File does not exist, can't load persist data. <File = {0}>", fileName);
            }
            else
            {
                try
                {
                    object obj;
                    // The empty string is passed as the key argument to the encryption helper;
                    // SaveEncrypted passes the same value, and both sides must match.
                    new FileInfo(fileName).DeserializeAndDecrypt<PersistServiceData>(out obj, "");
                    // A file that decrypts to a different type yields null, so Load falls back to
                    // the backup copy.
                    res = obj as PersistServiceData;
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Load PersistServiceData failed, <fileName = {0}> <Exception = {1}>", fileName, ex.Message);
                }
            }

            return res;
        }

        /// <summary>
        /// Opens the persist data file in plain text mode
        /// </summary>
        /// <param name="fileName">File path to read</param>
        /// <returns>PersistServiceData instance if success, null otherwise</returns>
        private static PersistServiceData LoadPersistData(string fileName)
        {
            _log.InfoFormat("Loading persist data. <Path = {0}>", fileName);

            if (!File.Exists(fileName))
            {
                _log.ErrorFormat("File does not exist, can't load persist data. <File = {0}>", fileName);
                return null;
			}

            var serializer = new XmlSerializer(typeof (PersistServiceData));

            try
            {
                using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var reader = XmlReader.Create(fs))
                {
                    if (serializer.CanDeserialize(reader))
                    {
                        return serializer.Deserialize(reader) as PersistServiceData;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Load PersistServiceData failed <fileName = {0}> <Exception = {1}>", fileName, ex.Message);
			}

            return null;
        }

        /// <summary>
        /// Save the data to a file in Text Mode
        /// </summary>
        private bool Save(string fileName)
        {
            // The file is kept read-only between saves, so the flag has to be cleared before
            // writing and set again afterwards, even when the write fails.
            SetReadOnlyProperty(fileName, false);
            bool res = true;

            try
            {
                lock (_saveObj)
                {
                    var serializer = new XmlSerializer(typeof(PersistServiceData));
                    using (var writer = new StreamWriter(fileName))
                    {
                        // Save to file
                        serializer.Serialize(writer, this);
                    }
                } 
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Save PersistServiceData failed, <fileName = {0}> <Exception = {1}>", fileName, ex.Message);
                res = false;
            }

            // Runs even after a failed write, so a half-written file also ends up read-only.
            SetReadOnlyProperty(fileName, true);
            return res;
        }

        /// <summary>
        /// Set or reset the IsReadyOnly property of the given file
        /// </summary>
        /// <param name="file">The file to set</param>
        /// <param name="isReadOnly">Indicate the Read-Only property (true - ReadOnly, false - ReadWrite)</param>
        private static void SetReadOnlyProperty(string file, bool isReadOnly)
        {
            try
            {
                FileInfo persistFileInfo = new FileInfo(file);
                if (persistFileInfo.Exists)
                {
                    persistFileInfo.IsReadOnly = isReadOnly;
                }
                else
                {
                    _log.InfoFormat("File does not exist. Cant set read only property. <File = {0}> <IsReadOnly = {1}>", file, isReadOnly);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to set read only property for file. <File = {0}> <IsReadOnly = {1}> <Exception = {2}>", file, isReadOnly, ex.Message);
            }
        }

		/// <summary>
		/// Save the data to a file in Encrypted Mode
		/// </summary>
		public bool SaveToFile()
		{
		    // The backup is written only once the main save succeeds, so a failed main write
		    // leaves the previous backup intact for Load to fall back on.
		    bool res = SaveEncrypted(_mainPath);

		    if (res)
		    {
                res = SaveEncrypted(_backupPath);
            }

		    return res;
		}

        /// <summary>
        /// Save the data to a file in Encrypted Mode
        /// </summary>
        private bool SaveEncrypted(string fileName)
        {
            SetReadOnlyProperty(fileName, false);
            bool res = true;
            try
            {
                lock (_saveObj)
                {
                    // The lock is static, so writes from every instance are serialised, not only
                    // writes from this one.
                    this.SerializeAndEncrypted(fileName, "");
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Save PersistServiceData failed, <fileName = {0}> <Exception = {1}>", fileName, ex.Message);
                res = false;
            }

            SetReadOnlyProperty(fileName, true);
			return res;
		}

	    public ClientData GetClientData(Guid id)
		{
            ClientData res;
            ClientDataDictionary.TryGetValue(id, out res);
			return res;
		}

        /// <summary>
        /// Creates and registers the entry when the id is new, so callers always receive a
        /// ClientData unless an exception is logged, in which case null comes back.
        /// </summary>
        public ClientData SetClientParams(Guid id, ClientParams newClientParams)
		{
			ClientData clientData = null;
			try
			{
				clientData = GetClientData(id);
				if (clientData == null)
				{
					clientData = new ClientData { ID = id };
					ClientDataDictionary[id] = clientData;
				}
				clientData.CurClientParams = newClientParams;
			}
			catch(Exception ex)
			{
				_log.ErrorFormat("SetClientParams failed for GUID: " + id, ex);
			}
			return clientData;
		}

		public bool RemoveClientData(Guid id)
		{
			// Returns false when the id is absent. Nothing is saved to disk here; the caller must
			// call SaveToFile.
			return ClientDataDictionary.Remove(id);
		}
	}
}
