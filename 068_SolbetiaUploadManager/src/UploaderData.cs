/*
 * Describes a pending file upload (path, project, user info, retry count, whether to delete
 * afterwards) and keeps a list of such uploads that is saved to and loaded from disk. Load records
 * the file path in a static field and reads the encrypted file through the Solbetia.Encryption
 * extension methods. SaveToFile later writes back to that same path, so Load has to run first.
 * Both saving methods hold one static lock, so writes from any instance happen one at a time. Load
 * failures are logged and become a null result rather than an exception.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Solbetia.Encryption;
using log4net;
using Solbetia.DXHubDAL.Model;

namespace Solbetia.UploadManager
{
    public class UploadData
    {
        public string FilePath { get; set; }
        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public int RetryNum { get; set; }
        public UserInfoType UserInfoTypeData { get; set; }
        public bool DeleteUponCompletion { get; set; }
        /// <summary>
        /// Neither constructor sets this, so it stays DateTime.MinValue unless assigned.
        /// </summary>
        public DateTime TimeStamp { get; set; }

        public UploadData()
        {
            RetryNum = 0;
        }

        public UploadData(string filePath, string projectId, string projectName, UserInfoType userInfoType,
            bool deleteUponCompletion)
        {
            RetryNum = 0;
            FilePath = filePath;
            ProjectId = projectId;
            ProjectName = projectName;
            UserInfoTypeData = userInfoType;
            DeleteUponCompletion = deleteUponCompletion;
        }

        /// <summary>
        /// One-line summary for log output; UserInfoTypeData is not included.
        /// </summary>
        public override string ToString()
        {
            return String.Format(
                "<ProjectName = {0}> <ProjectId = {1}> <TimeStamp={2}> <FilePath = {3}> <RetryNum = {4}> <DeleteUponCompletion = {5}>",
                ProjectName,
                ProjectId,
                TimeStamp,
                FilePath,
                RetryNum,
                DeleteUponCompletion);
        }
    }

    [Serializable]
    public class PersistUploaderData
    {
        /// <summary>
        /// The static fields are shared by all instances and are not part of the saved data.
        /// </summary>
        [XmlIgnore] private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        [XmlIgnore] private static string _path;

        [XmlIgnore] private static readonly object _saveObj = new object();

        /// <summary>
        /// Nothing in this class assigns the list, so AddItem and RemoveItem need it set
        /// beforehand, for example by loading.
        /// </summary>
        public List<UploadData> UploadDataList;

        public void AddItem(UploadData item)
        {
            // Allows at most one entry per ProjectId: adding a second upload for project "A" while
            // one is already listed is silently ignored.
            if (UploadDataList.Find(x => (x.ProjectId == item.ProjectId)) == null)
            {
                UploadDataList.Add(item);
            }
        }

        public void RemoveItem(UploadData item)
        {
            // List.Remove compares by reference because UploadData does not override Equals, so
            // the argument must be the object held in the list, not an equal copy.
            UploadDataList.Remove(item);
        }

        public static PersistUploaderData Load(string mainPath)
        {
            // Stored statically for SaveToFile; a later Load with another path redirects all later
            // saves.
            _path = mainPath;
            return LoadEncryptedPersistData(_path);
        }

        private static PersistUploaderData LoadEncryptedPersistData(string fileName)
        {
            _log.InfoFormat("Loading persist data. <Path = {0}>", fileName);

            if (!File.Exists(fileName))
            {
                // A missing file gives null, the same as a failed load, so callers cannot tell the
                // two apart.
                return null;
            }

            try
            {
                object obj;
                var fileInfo = new FileInfo(fileName);
                // The result comes back through the out parameter; the as cast gives null if it is
                // of another type.
                fileInfo.DeserializeAndDecrypt<PersistUploaderData>(out obj);
                return obj as PersistUploaderData;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Load PersistUploaderData failed, <fileName = {0}> <Exception = {1}>", fileName,
                    ex.Message);
                return null;
            }
        }

        private static PersistUploaderData LoadPersistData(string fileName)
        {
            _log.InfoFormat("Loading persist data. <Path = {0}>", fileName);

            if (!File.Exists(fileName))
            {
                return null;
            }
            try
            {
                var serializer = new XmlSerializer(typeof (PersistUploaderData));
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var reader = System.Xml.XmlReader.Create(fs))
                {
                    // CanDeserialize checks the root element, so a file with a different root
                    // gives null instead of an exception.
                    if (serializer.CanDeserialize(reader))
                        return serializer.Deserialize(reader) as PersistUploaderData;
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Load PersistUploaderData failed <fileName = {0}> <Exception = {1}>", fileName,
                    ex.Message);
            }
            return null;
        }

        private bool Save(string fileName)
        {
            bool bRet = true;
            try
            {
                lock (_saveObj)
                {
                    var xmlSerializer = new XmlSerializer(typeof (PersistUploaderData));
                    // This StreamWriter constructor overwrites any existing file.
                    using (var textWriter = new StreamWriter(fileName))
                    {
                        xmlSerializer.Serialize(textWriter, this);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Save PersistUploaderData failed, <fileName = {0}> <Exception = {1}>", fileName,
                    ex.Message);

                bRet = false;
            }

            return bRet;
        }

        public bool SaveToFile()
        {
            // Uses the path from the most recent Load; before any Load, _path is still null.
            return SaveEncrypted(_path);
        }

        private bool SaveEncrypted(string fileName)
        {
            bool bRet = true;
            try
            {
                lock (_saveObj)
                {
                    // Any exception from the encryption step is caught below and reported as
                    // false.
                    this.SerializeAndEncrypted(fileName);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Save PersistUploaderData failed, <fileName = {0}> <Exception = {1}>", fileName,
                    ex.Message);

                bRet = false;
            }

            return bRet;
        }
    }
}
