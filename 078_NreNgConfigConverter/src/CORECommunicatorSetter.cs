/*
 * Supplies the communicator factory that COREInvoker calls once Init has registered
 * GetCommunicator. Each call reads the default request params and, when online CORE is on, builds
 * a user-token communicator. The last one is kept so a later call with matching credentials and
 * endpoint can pass on its cache, logger, span and token. GetCache chooses between the shared
 * cache from SetCache, the previous private cache and a new CORECacheSimple.
 */
using BeldeTia;
using CCWMediator;
using Solbetia.CCWCrossContractTranslator;
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.CiscoCORE.Translator.Implementation;
using BribeTia;
using System;
using System.Collections.Concurrent;
using Services = BeldeTia.Services;

namespace NreNgConfigConverter
{
    public class CORECommunicatorSetter
    {


        /// <summary>
        /// Last communicator handed out; it is replaced on every online call and read to decide
        /// what can be carried over.
        /// </summary>
        static UserTokenBaseCommunicator communicator;
     


        /// <summary>
        /// Shared cache from SetCache; it is used only when UseExtraCacheForOnlineCORE is set and
        /// the round-trip test passes.
        /// </summary>
        static ICache s_cache;
        public static void Init()
        {
            COREInvoker.RegisterCommunicatorCreator(GetCommunicator);
        }

        public static void SetCache(ICache cache)
        {
            s_cache = cache;
        }

        static object lockObject = new object();
        private static Communicator GetCommunicator()
        {
            // The lock serialises the read, compare and replace of the static communicator.
            lock (lockObject)
            {
                var rp = ParamsExplorer.GetDefaultConfigSetRequestParam();
                if ((rp != null)
                    && (rp.ccw_ws_endpointAddress != null)
                    && rp.ccw_ws_endpointAddress.UseOnlineCORE)
                {
                    ConfigSetRequestParam rpc = communicator?.RequestParam;
                    // Only when user name, password and COREOnline all match are the previous
                    // cache, logger, span and token passed on; any difference falls through to a
                    // fresh communicator.
                    if ((rpc != null) && (rpc.UserName == rp.UserName) && (rpc.Password == rp.Password))
                    {
                        if ((rpc?.ccw_ws_endpointAddress?.COREOnline ==
                            rp?.ccw_ws_endpointAddress?.COREOnline))
                        {
                            communicator =
                                COREInvoker.GetOnlineUserCommunicator(
                                rp, GetCache(rp, communicator.Cache),
                                communicator.ConfiguratorLogger,
                                communicator.Span,
                                communicator.Token,
                                communicator.TokenTime
                                ) as UserTokenBaseCommunicator;
                            return communicator;

                        }

                    }
                    ICache prevCache = GetCache(rp, null);
                    communicator = COREInvoker.GetOnlineUserCommunicator(rp, prevCache) as UserTokenBaseCommunicator;
                    return communicator;

                }
                // Null when there are no default params or online CORE is off.
                return null;
            }
        }
        static bool bIsInformed = false;
        static ICache GetCache(ConfigSetRequestParam param, ICache prevCache)
        {
            if ((param.ccw_ws_endpointAddress.UseCacheForOnlineCORE > 0) || (param.ccw_ws_endpointAddress.UseExtraCacheForOnlineCORE))
            {
                if (param.ccw_ws_endpointAddress.UseExtraCacheForOnlineCORE)
                {
                    if (s_cache != null)
                    {
                        if ((prevCache == null) || (prevCache == s_cache))
                        {
                            // Round-trip check: the first GetValue may run the factory to store
                            // the value, and the second must find it without calling the factory
                            // and return the same string, or the shared cache is rejected.
                            bool bInsideMethod = false;
                            {
                                const string key = "TestKey";
                                const string value = "TestValue";

                                s_cache.GetValue(key, (cur) => cur,
                                (cur) => { bInsideMethod = true; return value; });
                                bInsideMethod = false;
                                var v =
                                    s_cache.GetValue(key, (cur) => cur,
                                      (cur) => { bInsideMethod = true; return value; });
                                if (!bInsideMethod)
                                    if (v == value)
                                        return s_cache;

                            }
                            // bIsInformed limits this warning to a single write.
                            if (!bIsInformed)
                            {
                                JalreTix.interfaces.ILogger logger = JalreTix.ElterixLogger.Instance?.DefaultLogger;
                                if (logger != null)
                                    logger.WriteWarning(
                                        "Test of global cache for CCW Communicator shows that it doesn't work properly. The simple one will be selected");
                                bIsInformed = true;
                            }
                        }
                    }
                    // With the extra cache alone and UseCacheForOnlineCORE at 0 or below, an
                    // unusable shared cache means no cache at all.
                    if (param.ccw_ws_endpointAddress.UseCacheForOnlineCORE <= 0)
                        return null;

                }


                // A previous private cache is kept; otherwise, for example, UseCacheForOnlineCORE
                // 5 with no previous cache gives a new CORECacheSimple of size 5.
                if ((prevCache != null)&& (prevCache != s_cache))
                    return prevCache;
                else
                    return new CORECacheSimple(param.ccw_ws_endpointAddress.UseCacheForOnlineCORE,
                        new object[] {
                        TokenBasedCommunicator.GetCacheEntitySizeMethod(),
                        Services.FindServiceSKUsOAGI.GetCacheEntitySizeMethod()
                        });
            }
            return null;
        }
    }


}
