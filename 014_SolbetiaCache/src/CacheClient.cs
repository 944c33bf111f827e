/*
 * Wraps an Enyim MemcachedClient bound to a single server and passes each call straight through to
 * it. The file also defines the list container that GetValue serializes for long keys. The default
 * constructor reads CacheManager.Server and CacheManager.Port when the instance is created, so a
 * port changed later reaches only clients built afterwards. Each instance owns its MemcachedClient
 * and releases it in Dispose, which is why callers wrap it in using.
 */
using Enyim.Caching;
using Enyim.Caching.Configuration;
using Enyim.Caching.Memcached;
using System;
using System.Collections.Generic;

namespace Solbetia.Cache
{
    public class CacheClient : IDisposable
    {
        /// <summary>
        /// client
        /// </summary>
        private MemcachedClient Client { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public CacheClient()
        {
            MemcachedClientConfiguration configuration = new MemcachedClientConfiguration();
            configuration.AddServer(CacheManager.Server, CacheManager.Port);
            Client = new MemcachedClient(configuration);
        }

        /// <summary>
        /// Same as the default constructor but with an explicit port; CacheManager uses it to probe
        /// a server before Port is updated.
        /// </summary>
        public CacheClient(int port)
        {
            MemcachedClientConfiguration configuration = new MemcachedClientConfiguration();
            configuration.AddServer(CacheManager.Server, port);
            Client = new MemcachedClient(configuration);
        }

        #region Methods

        public void FlushAll()
        {
            Client.FlushAll();
        }

        public object Get(string key)
        {
            return Client.Get(key);
        }

        public bool Store(StoreMode mode, string key, object value, DateTime expiresAt)
        {
            return Client.Store(mode, key, value, expiresAt);
        }

        public bool Store(StoreMode mode, string key, object value)
        {
            return Client.Store(mode, key, value);
        }

        public bool Store(StoreMode mode, string key, object value, TimeSpan validFor)
        {
            return Client.Store(mode, key, value, validFor);
        }

        public bool TryGet(string key, out object value)
        {
            return Client.TryGet(key, out value);
        }

        public void Dispose()
        {
            Client.Dispose();
        }
        #endregion
    }


    /// <summary>
    /// Holds all full-key/value pairs whose keys share one SHA-1 digest, stored together as one
    /// JSON entry.
    /// </summary>
    internal class CahedObject<T>
    {
        public CahedObject()
        {
            // Initialized here so a new instance starts with an empty list that GetValue can add
            // to directly.
            KeyValueList = new List<KeyValuePair<string, T>>();
        }
        public List<KeyValuePair<string, T>> KeyValueList { get; set; }
    }
}
