/*
 * Keeps one key and response pair in an XML file at a fixed path and relays a finish callback.
 * StoreObject overwrites the whole file with the new pair; GetObjectFromFile returns the value
 * only when the stored key equals the requested one. Read and write errors are swallowed, so a
 * missing or unreadable file reads as null and a failed write goes unreported. The instance lock
 * serializes file access and guards the callback.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace BeldeTia
{
    public class StoredObjectFileContainer<KeyToCompare, Response> where KeyToCompare : class, ICloneable, IEquatable<KeyToCompare> where Response : class
    {
        private string fileNameToStore;
        private DownloadFinshed notifyMethod;

        public StoredObjectFileContainer(string filePath)
        {
            fileNameToStore = filePath;
            // Creates any missing parent folders so later writes to the path can succeed.
            CheckDirectory(fileNameToStore);
        }

        public void SetDownloadFinishedEvent(DownloadFinshed notifyMethod)
        {
            lock (this)
            {
                this.notifyMethod = notifyMethod;
            }
        }
        /// <summary>
        /// Walks the folder part of the path one backslash at a time. Example: for C:\a\b\f.xml it
        /// checks C:, then C:\a, then C:\a\b, creating each that is missing, and stops when no
        /// further backslash is found. A path with no backslash, or one only at index 0, is left
        /// alone.
        /// </summary>
        void CheckDirectory(string fileName)
        {
            try
            {
                int ix = 0;
                int jx = fileName.LastIndexOf("\\");
                if (jx <= 0)
                    return;
                var sdir = fileName.Substring(0, jx);
                do
                {
                    ix = sdir.IndexOf("\\", ix);
                    var aDir = ix > 0 ? sdir.Substring(0, ix) : sdir;
                    if (!Directory.Exists(aDir))
                    {
                        Directory.CreateDirectory(aDir);
                    }
                    ix++;
                }
                while (ix < sdir.Length && ix > 0);
            }
            catch { }

        }

		/// <summary>
		/// Get latest configuration file
		/// </summary>
		/// <param name="keyToCompare"></param>
		/// <param name="dt">Parameter to retrieved the latest modified date of configuration, if not null</param>
		/// <returns></returns>
        public Response GetObjectFromFile(KeyToCompare keyToCompare, ref DateTime? dt)
        {
            if (keyToCompare == null)
                return default(Response);
            if (string.IsNullOrEmpty(fileNameToStore))
                return default(Response);
            Response returnValue = null;
            lock (this)
            {
                // The file is read on every call; no parsed copy is kept in memory.
                var ot = XmlDeserializeFromFile(fileNameToStore, typeof(StoredObject<KeyToCompare, Response>)) as StoredObject<KeyToCompare, Response>;
                if (ot != null && ot.Key != null && ot.Key.Equals(keyToCompare))
                {
                    returnValue = ot.Value;
                }
                if (returnValue != null)
                {
                    try
                    {
                        // dt changes only when a value is returned; otherwise the caller's value
                        // is left as is.
                        dt = File.GetLastWriteTime(this.fileNameToStore);
                    }
                    catch { }
                }
            }
			return returnValue as Response;
        }

        public void StoreObject(KeyToCompare keyToCompare, Response obj)
        {
            StoredObject<KeyToCompare, Response> sobj = new StoredObject<KeyToCompare, Response>()
            {
                Key=keyToCompare,
                Value = obj
            };
            lock (this)
            {
                // Replaces the file contents, so only the most recent pair is kept.
                SerializeObject(sobj, fileNameToStore);
            }
        }

        public void NotifyFinish(bool status)
        {
            // The delegate is read under the lock but called outside it, so the callback runs on
            // the caller's thread without holding the lock.
            DownloadFinshed notifyMethodToInvoke = null;
            lock (this)
            {
                notifyMethodToInvoke = this.notifyMethod;
            }
            if (notifyMethodToInvoke!=null)
            {
                notifyMethodToInvoke(status);
            }
        }

        public static object XmlDeserializeFromFile(String filePath, Type type)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(type);
                using(StreamReader rd = new StreamReader(filePath))
                {
                    return serializer.Deserialize(rd);
                }
            }
            catch
            {
                return null;
            }
        }

        static void SerializeObject<T>(T toSerialize, String filePath)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());
                using( StreamWriter wr = new StreamWriter(filePath))
                {
                    xmlSerializer.Serialize(wr, toSerialize);
                }
                
            }
            catch { }

           
        }
    }
}
