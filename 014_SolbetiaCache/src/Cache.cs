/*
 * Returns values cached in memcached and calls a caller-supplied resolver only on a miss. Keys
 * come from a caller-supplied converter. A key of up to 250 characters stores its value directly
 * as JSON. A longer key is replaced by its uppercase SHA-1 hex digest, under which a JSON list of
 * full-key/value pairs is kept. Each call opens and disposes its own CacheClient, and any
 * exception is logged and becomes a null result instead of propagating.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Enyim.Caching;
using Solbetia.CiscoCORE.Translator.Implementation;

namespace Solbetia.Cache
{
    public class Cache : ICache
    {
        /// <summary>
        /// Removes every item from the memcached server through a short-lived client, so everything
        /// GetValue stored is lost.
        /// </summary>
        public void ChangePrefix()
        {
            using (CacheClient cashe = new CacheClient())
            {
                cashe.FlushAll();
            }
        }

        /// <summary>
        /// A null from the resolver is returned but never stored, so the resolver runs again on the
        /// next call for that key.
        /// </summary>
        public T GetValue<K, T>(K key, Func<K, string> keyConverter, Func<K, T> valueResolver) where T : class
        {
            try
            {
                string keyStr = keyConverter(key);
                using (CacheClient cachee = new CacheClient())
                {
                    // A 300-character key, for example, becomes a 40-character digest: 20 SHA-1
                    // bytes at two hex digits each.
                    if (keyStr.Length > 250)
                    {
                        string keySHA1Str = SHA1Encrypt(keyStr);
                        var cachedObject = cachee.Get(keySHA1Str) as string;
                        if (!string.IsNullOrEmpty(cachedObject))
                        {
                            var deserilized= JsonConvert.DeserializeObject(cachedObject, typeof(CahedObject<T>), new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.None }) as CahedObject<T>;
                            if (deserilized.KeyValueList.Count > 0)
                            {
                               // The list holds every full key that hashed to this digest, so
                               // matching the exact original key keeps distinct long keys from
                               // returning each other's values.
                               var queryResult= deserilized.KeyValueList.Where(x => string.Compare(x.Key, keyStr) == 0);
                                if (queryResult.Count() > 0)
                                {
                                    var foundValue=queryResult.FirstOrDefault();
                                     return  foundValue.Value;
                                }
                            }
                            // On a miss within an existing list, the new pair is appended and the
                            // whole list is rewritten with Set, replacing the previous entry.
                            var valueResult = valueResolver(key);
                            if (valueResult == null)
                                return default(T);

                            var newItem = new KeyValuePair<string, T>(keyStr, valueResult);
                            deserilized.KeyValueList.Add(newItem);
                            var serializedObject = JsonConvert.SerializeObject(deserilized, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects });
                            cachee.Store(Enyim.Caching.Memcached.StoreMode.Set, keySHA1Str, serializedObject);

                            return valueResult;
                        }
                        else
                        {
                            var valueResult = valueResolver(key);
                            if (valueResult == null)
                                return default(T);
                            // No list exists yet for this digest, so one is created holding just
                            // this pair.
                            var tasObject = new CahedObject<T>();
                            var item = new KeyValuePair<string, T>(keyStr, valueResult);
                            tasObject.KeyValueList.Add(item);

                            var serializedObject = JsonConvert.SerializeObject(tasObject,new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects });
                            cachee.Store(Enyim.Caching.Memcached.StoreMode.Set, keySHA1Str, serializedObject);

                            return valueResult;
                        }

                    }
                    else
                    {
                        // Short keys map one-to-one to memcached entries holding the value's JSON.
                        var cachedObject = cachee.Get(keyStr) as string;
                        if (!string.IsNullOrEmpty(cachedObject))
                        {
                            return JsonConvert.DeserializeObject<T>(cachedObject);
                        }
                        else
                        {
                            var valueResult = valueResolver(key);
                            if (valueResult == null)
                                return default(T);
                            var tt = JsonConvert.SerializeObject(valueResult);
                            cachee.Store(Enyim.Caching.Memcached.StoreMode.Set, (string)keyStr,(string) tt);

                            return valueResult;
                        }
                    }
                }
           }
            catch(Exception e)
            {
                // Failures from the converter, resolver, memcached client or JSON conversion all
                // end here, and logging is skipped when no logger instance exists.
                var logger = JalreTix.ElterixLogger.Instance?.DefaultLogger;
                logger?.WriteError(e.ToString());
                return default(T);
            }

        }



        /// <summary>
        /// Hex-encodes the SHA-1 of the phrase's UTF-8 bytes, which GetValue uses as the memcached
        /// key for long keys.
        /// </summary>
        protected string SHA1Encrypt(string phrase)
        {
            UTF8Encoding encoder = new UTF8Encoding();
            SHA1CryptoServiceProvider sha1Hasher = new SHA1CryptoServiceProvider();
            byte[] hashedDataBytes = sha1Hasher.ComputeHash(encoder.GetBytes(phrase));
            return ByteArrayToString(hashedDataBytes);
        }

        /// <summary>
        /// Uses the same encoding as SHA1Encrypt but with MD5, giving 32 hex characters.
        /// </summary>
        public string MD5Hash(string input)
        {
            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
            byte[] hashedDataBytes = md5Hasher.ComputeHash(new UTF8Encoding().GetBytes(input));
            return ByteArrayToString(hashedDataBytes);
        }

        /// <summary>
        /// Converts an array of bytes to a string of hex digits
        /// </summary>
        /// <param name="inputArray">array of bytes</param>
        /// <returns>String of hex digits</returns>
        protected string ByteArrayToString(byte[] inputArray)
        {
            StringBuilder output = new StringBuilder("");
            for (int i = 0; i < inputArray.Length; i++)
            {
                // X2 gives two uppercase digits per byte, so 10 becomes 0A and the output is twice
                // as long as the input.
                output.Append(inputArray[i].ToString("X2"));
            }
            return output.ToString();
        }
    }
}
