/*
 * Dictionary that takes a private lock around its hidden indexer, Add, TryGetValue, Clear and
 * Remove members, and that reads and writes itself as XML item elements, each holding a key and a
 * value element. The same ReadXml and WriteXml serve two uses. One embeds the dictionary as a
 * property serialized by XmlSerializer. The other is a file mode in which the constructor given a
 * file name loads that file and Save rewrites it as a rootless fragment. Key and value types for
 * reading can be overridden, so stored data can be read with types other than TKey and TValue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using log4net;
using System.Runtime.Serialization;

namespace UpdaterService
{
#region SerializableSafeDictionary Implementation

    public class SerializableSafeDictionary<TKey, TValue>
        : Dictionary<TKey, TValue>, IXmlSerializable
    {
        /// <summary>
        /// Per-instance lock; Monitor locks are reentrant, so WriteXml can read through the locking
        /// indexer and Load can call Clear and Add while holding it.
        /// </summary>
        readonly object _lockObj = new object();
        /// <summary>
        /// Set only by the file constructor; when null or empty, Save and Load do nothing.
        /// </summary>
        readonly string _fileName;
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SerializableSafeDictionary()
        {
        }

        /// <summary>
        /// Loads immediately; a missing file leaves the dictionary empty, and errors are logged,
        /// not thrown.
        /// </summary>
        public SerializableSafeDictionary(string fileName, Type keyType = null, Type valType = null)
        {
            _fileName = fileName;
            Load(keyType, valType);
        }

        public SerializableSafeDictionary(IDictionary<TKey, TValue> dictionary)
            : base(dictionary)
        {
        }

        public SerializableSafeDictionary(IEqualityComparer<TKey> comparer)
            : base(comparer)
        {
        }

        public SerializableSafeDictionary(int capacity)
            : base(capacity)
        {
        }

        public SerializableSafeDictionary(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer)
            : base(dictionary, comparer)
        {
        }

        public SerializableSafeDictionary(int capacity, IEqualityComparer<TKey> comparer)
            : base(capacity, comparer)
        {
        }

        protected SerializableSafeDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// These members hide the Dictionary ones rather than override them, so the lock is taken
        /// only when they are called through this type; calls through a Dictionary or IDictionary
        /// reference reach the unlocked base members.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                lock (_lockObj)
                {
                    return base[key];
                }
            }
            set
            {
                lock (_lockObj)
                {
                    base[key] = value;
                }
            }
        }

        public new void Add(TKey key, TValue value)
        {
            lock (_lockObj)
            {
                base.Add(key, value);
            }
        }
        public new bool TryGetValue(TKey key, out TValue value)
        {
	        lock (_lockObj)
	        {
		        return base.TryGetValue(key, out value);
	        }
        }

        public new void Clear()
        {
            lock (_lockObj)
            {
                base.Clear();
            }
        }

        public new bool Remove(TKey key)
        {
            lock (_lockObj)
            {
                return base.Remove(key);
            }
        }

        /// <summary>
        /// Lookup and removal happen under one lock, so the returned value is the one removed; a
        /// missing key gives false and the default value.
        /// </summary>
        public new bool Remove(TKey key, out TValue value)
        {
            lock (_lockObj)
            {
                if (base.TryGetValue(key, out value))
                {
                    return base.Remove(key);
                }

                return false;
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// XmlSerializer entry point; reads with TKey and TValue.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            ReadXml(reader, null, null);
        }

        #region XmlSerialization
        public void ReadXml(XmlReader reader, Type keyType, Type valType)
        {
	        if(keyType == null){ keyType = typeof (TKey);}
	        if(valType == null){ valType = typeof (TValue);}

            var keySerializer = new XmlSerializer(keyType);
            var valueSerializer = new XmlSerializer(valType);

            // When embedded, the reader starts on the property element: Read steps inside it, and
            // an empty element means no entries. In file mode the reader starts before the first
            // node, so Read just moves to the first item.
            var wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty) return;

            // NodeType None ends the loop at the end of a fragment file, which has no enclosing
            // element.
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement && reader.NodeType != System.Xml.XmlNodeType.None)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                var key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                var value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // A duplicate key in the XML makes Add throw and stops the read; entries already
                // added stay.
                Add(key, value);
                reader.ReadEndElement();
                reader.MoveToContent();
            }

            // make this stricktly backward compatible - it should not read the end element unless the documnet is really corrupted
            // in that case calling reader.ReadEndElement() will cause an exception
            if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            lock (_lockObj)
            {
            foreach (var key in Keys)
            {
                var value = this[key];

                // Entries whose value is null or has an empty ToString are not written, so they
                // are absent after reloading.
                if (value == null || value.ToString() == "") continue;

                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                // Serializers use the runtime types of the key and value, so each element name
                // follows the actual object's type.
                var keySerializer = new XmlSerializer(key.GetType());
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                var valueSerializer = new XmlSerializer(value.GetType());
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
            }
        }
        #endregion

        public void Save(bool toIndent = true)
        {
            lock (_lockObj)
            {
                try
                {
                    if (!string.IsNullOrEmpty(_fileName))
                    {
                        var settings = new XmlWriterSettings();
                        settings.Indent = toIndent;
                        // Fragment conformance lets the file hold several top-level item elements
                        // with no root.
                        settings.ConformanceLevel = ConformanceLevel.Fragment;

                        using (var writer = XmlWriter.Create(_fileName, settings))
                        {
                            WriteXml(writer);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.ErrorFormat("Exception while trying to Save to file: '{0}'. Message: '{1}'", _fileName, ex.Message);
                }
            }
        }

		public void Load(Type keyType, Type valType)
        {
            lock (_lockObj)
            {
                try
                {
                    if (!string.IsNullOrEmpty(_fileName) && File.Exists(_fileName))
                    {
                        // Existing entries are replaced by the file's contents; if reading fails
                        // midway, the entries read so far remain and the exception is logged.
                        Clear();
                        using (var reader = XmlReader.Create(_fileName, new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment }))
                        {
							ReadXml(reader, keyType, valType);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.ErrorFormat("Exception while trying to Load from file: '{0}'. Message: '{1}'", _fileName, ex.Message);
                }
            }
        }
    }
#endregion
}
