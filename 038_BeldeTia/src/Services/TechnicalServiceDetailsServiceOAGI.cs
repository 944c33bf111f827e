/*
 * Fetches service level details for a user through a SOAP client and turns the response into a
 * GetServiceDetailsResult with program descriptions filled in. GetDetails makes a blocking call,
 * while StartAsyncInvoker hands a request factory to one shared static AsyncInvoker built on a
 * static file container. GetObjectAssync and GetObjectFromFile later read those results by user
 * name, and CheckStatus reports which source holds one. Every path ends in ParseResponse.
 */
namespace BeldeTia.Services
{
    using System;
    using System.IO;

    using Contract;
    using Helpers;

    using BeldeTia.OAGI1;

    public class TechnicalServiceDetailsServiceOAGI
    {
        /// <summary>
        /// Created lazily by StartAsyncInvoker and set back to null by StopAsyncInvoker; while
        /// null, GetObjectAssync returns null and CheckStatus skips its in-memory check.
        /// </summary>
        private static AsyncInvoker<GetConfigurationType, string,  ShowConfigurationType> asyncInvoker = null;
        /// <summary>
        /// Keyed by user name and kept in an XML file under the current user's application data
        /// folder; the same instance is passed to the async invoker when it is created.
        /// </summary>
        private static StoredObjectFileContainer<string, ShowConfigurationType> respContainer =
            new StoredObjectFileContainer<string, ShowConfigurationType>(
                System.IO.Path.Combine(
                    System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "Solbetia\\DesignXpert\\CCWData\\teschSrv.xml"));

        public static GetServiceDetailsResult GetDetails(ConfigSetRequestParam configSetRequestParam)
        {
            // Filled by the invoker on failure, but copied into the result only when no response
            // object comes back.
            CommunicationError err = null;
            // The caller's progress callback goes to the client with false as the fourth argument,
            // unlike the background path in StartAsyncInvoker, which passes null and true.
            using (var client = CCWEngineOAGI.GenerateServiceLevelDetailsClient(
                configSetRequestParam,
                configSetRequestParam.CallbackMethod,
                configSetRequestParam.Logger, false,
                configSetRequestParam.UserName, configSetRequestParam.Password, 
                configSetRequestParam.ApplicationWebProxy))
            {
                var messaging = OAGIRequestHelper.CreateMessaging("NGCgetServiceLevelDetailsService.cisco.com");

                var ret = new GetServiceDetailsResult();

                var ret1 = ProgressInvokerEx<B2BNGCService_b2b_config_getServiceLevelDetailsPortType, Messaging, GetConfigurationType, ShowConfigurationType>.Invoke(
                    configSetRequestParam.Logger,
                    configSetRequestParam.CallbackMethod,
                    client, ref messaging,
                    OAGIRequestHelper.ForServiceDetails(configSetRequestParam),
                    client.b2bngcGetServiceLevelDetails, 
                    ref err);

                // A non-null response is parsed and Error stays unset even if err was filled; a
                // null response carries err instead.
                if (ret1 != null)
                {
                    ParseResponse(ret, ret1);
                }
                else 
                {
                    ret.Error = err;
                }
                return ret;
            }
        }

        /// <summary>
        /// Reads only the in-memory invoker and builds no client, so it gives null before
        /// StartAsyncInvoker or when nothing is held for this user name.
        /// </summary>
        public static GetServiceDetailsResult GetObjectAssync(ConfigSetRequestParam param)
        {
            if (asyncInvoker == null)
                return null;

            var r = asyncInvoker.GetObject(param.UserName);
            if (r == null)
                return null;

            var ret = new GetServiceDetailsResult();
            ParseResponse(ret, r);
            return ret;
        }

        public static GetServiceDetailsResult GetObjectFromFile(ConfigSetRequestParam param)
        {
            if (respContainer == null)
                return null;

            DateTime? dt = null;

            // The stored timestamp arrives in dt but is dropped here; CheckStatus is the method
            // that returns it.
            var r = respContainer.GetObjectFromFile(param.UserName, ref dt);
            if (r == null)
                return null;

            var ret = new GetServiceDetailsResult();
            ParseResponse(ret, r);
            return ret;
        }

        public static void SetDownloadFinishedEvent(DownloadFinshed method)
        {
            if (respContainer != null)
                respContainer.SetDownloadFinishedEvent(method);
        }

        public static bool CheckStatus(
            ConfigSetRequestParam param,
            ref bool iTransient, ref DateTime? dt, ref bool isDownloading)
        {
            iTransient = false;
            dt = null;
            isDownloading = false;

            // a) async invoker
            if (asyncInvoker != null)
            {
                // An in-memory hit wins over the file, so iTransient is true, dt stays null and
                // the file is never read.
                if (asyncInvoker.GetObject(param.UserName) != null)
                {
                    iTransient = true;
                    return true;
                }

                // is downloading'
                isDownloading = asyncInvoker.IsDownloading();
            }

            // b) stored
            if (respContainer == null)
                return false;

            DateTime? dtRes = null;
            // Reached only without an in-memory hit; a file hit returns its stored timestamp in
            // dt, while isDownloading keeps what the invoker reported.
            if (respContainer.GetObjectFromFile(param.UserName, ref dtRes) != null)
            {
                dt = dtRes;
                return true;
            }

            return false;
        }

        public static void StartAsyncInvoker(ConfigSetRequestParam configSetRequestParam)
        {
            if (asyncInvoker == null)
            {
                // Built only on the first call; later calls reuse it and just invalidate this
                // user's entry.
                asyncInvoker = new AsyncInvoker<GetConfigurationType, string, ShowConfigurationType>(respContainer);
            }

            var req = OAGIRequestHelper.ForServiceDetails(configSetRequestParam);

            // The factory builds its own client with no callback and true as the fourth argument,
            // then disposes it once the call returns.
            asyncInvoker.Invalidate(req, configSetRequestParam.UserName, (req1) =>
            {
                using (var client = CCWEngineOAGI.GenerateServiceLevelDetailsClient(
                configSetRequestParam,
                null,
                configSetRequestParam.Logger,
                true,
                configSetRequestParam.UserName, configSetRequestParam.Password,
                configSetRequestParam.ApplicationWebProxy))
                {
                    CommunicationError tech_err = null;
                    var messaging = OAGIRequestHelper.CreateMessaging("NGCgetServiceLevelDetailsService.cisco.com");

                    return ProgressInvokerEx<
                        B2BNGCService_b2b_config_getServiceLevelDetailsPortType, 
                        Messaging, GetConfigurationType, ShowConfigurationType>.Invoke(
                                        configSetRequestParam.Logger, 
                                        configSetRequestParam.CallbackMethod,
                                        client, 
                                        ref messaging,
                                        req,
                                        client.b2bngcGetServiceLevelDetails,
                                        ref tech_err);
                }

            });
        }

        public static void StopAsyncInvoker()
        {
            if (asyncInvoker != null)
            {
                // Only drops the reference; the next StartAsyncInvoker builds a new invoker.
                asyncInvoker = null;
            }
        }

        /// <summary>
        /// Each item whose ServiceProgramName is a key in the mapping gets the mapped text as its
        /// description, and the rest keep theirs; for example, a mapping from P1 to Gold sets Gold
        /// on every item named P1.
        /// </summary>
        static void ParseResponse(GetServiceDetailsResult ret, ShowConfigurationType ret1)
        {
            ret.ItemList = OAGIRequestHelper.ParseServiceLevelDetails(ret1);

            // add programm description
            if (ret.ItemList != null)
            {
                var d = ServiceProgramHelper.GetServiceMapping(null);
                if (d != null)
                {
                    foreach (var itm in ret.ItemList)
                    {
                        if (itm.BaseParams != null && itm.BaseParams.ServiceProgramName != null)
                        {
                            string v = null;
                            if (d.TryGetValue(itm.BaseParams.ServiceProgramName, out v))
                            {
                                itm.BaseParams.ServiceProgramDescription = v;
                            }
                        }
                    }
                }
            }
        }
    }
}
