/*
 * Runs a caller-supplied fetch on a background task and caches its response as an XML string,
 * keyed by a cloned request key. Invalidate clears the cache, records a fresh key clone as the
 * latest request and starts Invoke. Invoke stores its result only if that clone is still the
 * latest, so slower earlier fetches are dropped. GetObject deserializes the cached XML only for an
 * equal key. With a StoredObjectFileContainer attached, the latest result is also written to file
 * and NotifyFinish reports each finished fetch. All shared fields are guarded by locking on the
 * instance.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Threading.Tasks;

namespace BeldeTia
{
    public class AsyncInvoker<Request, KeyToCompare, Response> where Request : class where KeyToCompare : class, ICloneable, IEquatable<KeyToCompare> where Response : class
    {
        /// <summary>
        /// Response as XML text; null until a fetch for the latest key succeeds.
        /// </summary>
        private string buffer;
        private KeyToCompare storedKeyToCompare;
        /// <summary>
        /// Clone made by the most recent Invalidate; Invoke compares against it by reference, not
        /// Equals, so even an equal key from an older call counts as stale.
        /// </summary>
        private KeyToCompare requestedKey;
        private bool isDownloading;
        public delegate Response Method(Request req);
        /// <summary>
        /// Optional; null disables writing to file and the finish notification.
        /// </summary>
        StoredObjectFileContainer<KeyToCompare, Response> storeContainer;

        public AsyncInvoker()
        {
            this.storeContainer = null;
        }

        public AsyncInvoker(StoredObjectFileContainer<KeyToCompare, Response> storeContainer)
        {
            this.storeContainer = storeContainer;
        }

        public void Invalidate(Request request, KeyToCompare keyToCompare, Method method )
        {
            if (keyToCompare == null)
                return;
            // Cloning keeps later changes to the caller's key from affecting the fetch, and this
            // new instance is what marks the call as the latest.
            KeyToCompare requested = keyToCompare.Clone() as KeyToCompare;
            lock (this)
            {
                this.storedKeyToCompare = null;
                this.buffer = null;
                this.requestedKey = requested;
            }
            // Several calls can run fetches at once; only the fetch of the latest call sets the buffer and key.
            Task tsk = new Task(() => { Invoke(request, method, requested); });
            tsk.Start();
        }
        /// <summary>
        /// Returns null for a null key, an empty cache, a key not equal to the stored one, or XML
        /// that fails to deserialize. The buffer is read under the lock and parsed outside it.
        /// </summary>
        public Response GetObject(KeyToCompare keyToCompare)
        {
            if (keyToCompare == null)
            {
                return default(Response);
            }
            string bufferToDeserialize = null;
            lock (this)
            {
                if (this.buffer != null && this.storedKeyToCompare != null && this.storedKeyToCompare.Equals(keyToCompare))
                {
                    bufferToDeserialize = this.buffer.Clone() as string;
                }
            }
            if (bufferToDeserialize == null)
            {
                return default(Response);
            }
            try
            {
                return XmlDeserializeFromString(bufferToDeserialize, typeof(Response)) as Response;
            }
            catch
            {
                return default(Response);
            }
        }

        public static string SerializeObject<T>(T toSerialize)
        {
            // Uses the runtime type, so a derived response serializes with its own members; a null
            // argument throws here.
            XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());
            using (StringWriter textWriter = new StringWriter())
            {
                xmlSerializer.Serialize(textWriter, toSerialize);
                return textWriter.ToString();
            }
        }
        public static string SerializeObjectUTF8<T>(T toSerialize)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());
            // The writer reports UTF-8, so the XML declaration says utf-8 instead of the utf-16 a
            // plain StringWriter gives.
            using (StringWriter textWriter= new Utf8StringWriter())
            {
                xmlSerializer.Serialize(textWriter, toSerialize);
                return textWriter.ToString();
            }
        }
        public static object XmlDeserializeFromString(string objectData, Type type)
        {
            var serializer = new XmlSerializer(type);
            using (TextReader reader = new StringReader(objectData))
            {
                return serializer.Deserialize(reader);
            }
        }

        public bool IsDownloading()
        {
            bool returnValue = false;
            lock (this)
            {
                returnValue = this.isDownloading;
            }
            return returnValue;
        }

        private void Invoke(Request req, Method method, KeyToCompare key)
        {
            bool status = false;
            lock (this)
            {
                this.isDownloading = true;
            }
            try
            {
                // Any exception from the fetch or serialization is traced below and leaves status
                // false.
                var response = method(req);
                if (response != null)
                {
                    string bufferToStore = SerializeObject(response);
                    lock (this)
                    {
                        // Example: calls A then B; if A finishes last, requestedKey is B's clone,
                        // so A's result is not stored.
                        if (object.ReferenceEquals(this.requestedKey, key))
                        {
                            this.buffer = bufferToStore;
                            this.storedKeyToCompare = key.Clone() as KeyToCompare;
                        }
                        if (storeContainer != null)
                        {
                            if (object.ReferenceEquals(this.requestedKey, key))
                                storeContainer.StoreObject(key, response);
                            // Set for any non-null response when a container exists, even one
                            // dropped as stale.
                            status = true;
                        }
                    }
                }
            }
            catch (Exception v)
            {
                Trace.WriteLine(v.ToString());
            }
            lock (this)
            {
                this.isDownloading = false;
            }


            // Runs after every fetch, successful or not, outside the lock.
            if (this.storeContainer != null)
            {
                this.storeContainer.NotifyFinish(status);
            }
        }
    }

    public class Utf8StringWriter : StringWriter
    {
        public override System.Text.Encoding Encoding
        {
            get { return System.Text.Encoding.UTF8; }
        }
    }
}
