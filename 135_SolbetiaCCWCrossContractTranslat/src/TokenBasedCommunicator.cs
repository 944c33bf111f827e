/*
 * Sends requests to the CORE service through the base Communicator, with an optional cache in
 * front and a bearer token that is fetched again once it expires. GetResponseEx first asks the
 * ICache for a stored Response built from the input and sub-URL, and on a miss its factory lambda
 * calls CallToCORE, which forwards to the base request, either wrapped in the caller's progress
 * indicator or followed by a status callback. The Token getter and the invalid-credential check
 * both call CCWEngineOAGI.TakeTokenEx with values taken from ConfigSetRequestParam. Whenever a new
 * token arrives, or a cached reply comes back empty, the cache prefix is changed. GetResponseEx
 * and the Token getter both lock on the instance around the work that touches the shared cache and
 * token state.
 */
using BeldeTia;
using Solbetia.CCWCrossContractTranslatorBase;
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.CiscoCORE.Translator.Implementation;
using Solbetia.Foundation.CCWConfigurator;
using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using ILogger = Solbetia.Foundation.CCWConfigurator.ILogger;

namespace Solbetia.CCWCrossContractTranslator
{
    /// <summary>
    /// Cache entry: Value is the reply text and Status is the success flag returned by the call
    /// that produced it.
    /// </summary>
    internal class Response
    {
        public string Value { get; set; }
        public bool Status { get; set; }
    }

    /// <summary>
    /// Holds the arguments of one GetResponseEx call, so the cache key and factory lambdas can read
    /// them from the cache's own argument.
    /// </summary>
    internal class Request
    {
        public string logPrefix { get; set; }
        public string subURL { get; set; }
        public string input { get; set; }
    }


    public class TokenBasedCommunicator : Communicator
    {
        /// <summary>
        /// The Token getter uses token and tokenTime together to decide whether to fetch again;
        /// tokenTime starts at construction time.
        /// </summary>
        protected string token = string.Empty;
        protected DateTime tokenTime = DateTime.Now;
        protected ConfigSetRequestParam param;
        /// <summary>
        /// How long a fetched token is reused before Token fetches a new one.
        /// </summary>
        protected TimeSpan span;
        private ICache cache;
        private ILogger logger;
        private TimeSpan totalSpan;

        /// <summary>
        /// Virtual hook: an override returning false makes Token ignore SystemUserName and
        /// SystemPassword and use the plain user credentials.
        /// </summary>
        internal virtual bool CanUseSystemCridentals()
        {
            return true;
        }

        /// <summary>
        /// Reads param.ccw_ws_endpointAddress directly, so a null param throws here even though
        /// other members check param for null.
        /// </summary>
        public TokenBasedCommunicator(ConfigSetRequestParam param, TimeSpan span, ICache cache, ILogger logger) : base()
        {
            this.param = param;
            this.span = span;
            this.cache = cache;
            this.logger = logger;
            MainCOREURL = param.ccw_ws_endpointAddress.COREOnline;
            IsGenerateInitialBundleFlag = true;
        }

        /// <summary>
        /// Resets both outputs to null first and fills them only when both the client ID and the
        /// secret are non-empty, so a lone ID is never passed on.
        /// </summary>
        protected virtual bool GetClientIdAndClientSecret(ref string clientId, ref string secretId)
        {
            clientId = null;
            secretId = null;

            if (param != null)
            {
                if (!string.IsNullOrEmpty(param.ccw_ws_endpointAddress?.APICOREClientID))
                {
                    if (!string.IsNullOrEmpty(param.ccw_ws_endpointAddress?.APICORESecretID))
                    {
                        clientId = param.ccw_ws_endpointAddress.APICOREClientID;
                        secretId = param.ccw_ws_endpointAddress.APICORESecretID;

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Without a cache, calls CORE directly; otherwise goes through the cache, retries uncached
        /// on an empty value, and logs cache hits as operations.
        /// </summary>
        public override bool GetResponseEx(string logPrefix, string subURL, string input, out string output)
        {
            LogInfo("TokenBasedCommunicator.GetResponseEx => Start");


            if (cache == null)
            {
                LogInfo("TokenBasedCommunicator.GetResponseEx => Before CORE Call");

                bool success = CallToCORE(logPrefix, subURL, input, out output);

                LogInfo("TokenBasedCommunicator.GetResponseEx => After CORE Call");

                return success;
            }

            // Set only inside the factory lambda, so after GetValue it tells whether this call
            // produced the entry rather than reading a stored one.
            bool justAddedToCache = false;

            Response rsp = cache.GetValue<Request, Response>(new Request() {
                input = input,
                logPrefix = logPrefix,
                subURL = subURL
            }, (Request cur) => {
                // Input and sub-URL are joined and Base64-encoded; for example input "a" and
                // subURL "b" give "/CCWRequest/[YWI=]". Null parts count as empty.
                var key = (string.IsNullOrEmpty(cur.input) ? string.Empty : cur.input) + (string.IsNullOrEmpty(cur.subURL) ? string.Empty : cur.subURL);

                var bytes = Encoding.UTF8.GetBytes(key);

                return string.Format("/CCWRequest/[{0}]", Convert.ToBase64String(bytes));
            }, (Request cur) => {
                string outpt = null;

                Response rsp_ = new Response() {
                    Status = false,
                    Value = string.Empty
                };

                LogInfo("TokenBasedCommunicator.GetResponseEx => Before CORE Call To Insert to Cache");

                rsp_.Status = CallToCORE(logPrefix, subURL, input, out outpt);
                justAddedToCache = true;

                LogInfo("TokenBasedCommunicator.GetResponseEx => After CORE Call To Insert to Cache");

                rsp_.Value = outpt;

                return rsp_;
            });

            // With no entry, reports failure with an empty output.
            if (rsp == null)
            {
                output = string.Empty;

                LogInfo("TokenBasedCommunicator.GetResponseEx => End with failure");

                return false;
            }

            output = rsp.Value;
            // An empty stored value is not trusted: the cache prefix is changed and the request
            // goes straight to the base communicator, bypassing the cache.
            if (string.IsNullOrEmpty(rsp.Value))
            {
                // Locks on the same object as the Token getter, so a prefix change here is
                // serialized with a token refresh.
                lock (this)
                {
                    if (cache != null)
                    {
                        cache.ChangePrefix();
                    }
                }

                LogInfo("TokenBasedCommunicator.GetResponseEx => Before CORE Call");

                bool success = base.GetResponseEx(logPrefix, subURL, input, out output);

                LogInfo("TokenBasedCommunicator.GetResponseEx => After CORE Call");

                return success;
            }
            else if (justAddedToCache == false)
            {
                if (OperationLogger != null)
                {
                    string cacheLogPrefix = (cache as ICacheEx)?.LogPrefix;
                    // For example, with no cache log prefix and subURL "a/b?c", the Operation
                    // becomes "cached_core_a_b_c".
                    var prefix = !string.IsNullOrEmpty(cacheLogPrefix) ? "cached_" + cacheLogPrefix + "_core_" : "cached_core_";

                    const bool isJsonRequestFlag = false;
                    const bool isJsonResponseFlag = false;

                    OperationLogger.WriteOperationMessage(new LogInfo()
                    {
                        Operation = prefix + subURL.Replace('/', '_').Replace('?', '_'),
                        Text = input,
                        Direction = !string.IsNullOrEmpty(logPrefix) ? logPrefix + "Request" : "Request",
                        IsJson = isJsonRequestFlag
                    }, EventLogEntryType.Information);

                    OperationLogger.WriteOperationMessage(new LogInfo()
                    {
                        Operation = prefix + subURL.Replace('/', '_').Replace('?', '_'),
                        Text = output,
                        Direction = !string.IsNullOrEmpty(logPrefix) ? logPrefix + "Response" : "Response",
                        IsJson = isJsonResponseFlag
                    }, EventLogEntryType.Information);
                }
            }

            LogInfo("TokenBasedCommunicator.GetResponseEx => End with success");

            // Returns the status stored with the entry, which may be false even when the value is
            // non-empty.
            return rsp.Status;
        }

        /// <summary>
        /// Performs the real request, optionally inside the caller's progress indicator.
        /// </summary>
        private bool CallToCORE(string logPrefix, string subURL, string input, out string output)
        {
            if (param?.ProgressIndicator != null)
            {
                output = null;

                // An out parameter cannot be captured by a lambda, so the result goes through this
                // local and is copied out afterwards.
                string outpt1 = null;

                bool success = param.ProgressIndicator(() => {
                    return base.GetResponseEx(logPrefix, subURL, input, out outpt1);
                });
                output = outpt1;

                return success;
            }

            bool result = base.GetResponseEx(logPrefix, subURL, input, out output);

            // After a direct request, reports the target host to the callback; the cancel flag it
            // sets is not read.
            if (param.CallbackMethod != null)
            {
                var uri = new Uri(GetURL());
                string displayMessage = "Sending request to " + uri.Host + "...";

                bool isCancel = false;

                param.CallbackMethod(displayMessage, ref isCancel);
            }

            return result;
        }

        public override bool CheckPLForByMajorLineSearch()
        {
            return true;
        }
      
       
        /// <summary>
        /// Writes only when a logger is present, so a null logger silences all trace messages.
        /// </summary>
        private void LogInfo(string msg)
        {
            if (logger != null)
            {
                logger.Info(msg);
            }
        }

        public DateTime TokenTime
        {
            get { return tokenTime; }
        }

        public TimeSpan Span
        {
            get { return span; }
        }

        public ICache Cache
        {
            get { return cache; }
        }

        public ILogger ConfiguratorLogger
        {
            get { return logger; }
        }

        /// <summary>
        /// Returns the cached token, fetching a new one under the lock when it is empty or expired;
        /// any exception is swallowed and yields an empty string.
        /// </summary>
        public override string Token
        {
            get
            {
                string tkn = string.Empty;
                lock (this)
                {
                    try
                    {
                        // For example, with a 30-minute span and a token fetched at 10:00, a read
                        // at 10:31 fetches again.
                        if (string.IsNullOrEmpty(token) || (DateTime.Now > tokenTime + span))
                        {
                            string userName = param.UserName;
                            string password = param.Password;

                            // System credentials replace the user ones only when the hook allows
                            // it and both are non-empty.
                            if (CanUseSystemCridentals() && !string.IsNullOrEmpty(param.SystemUserName) && !string.IsNullOrEmpty(param.SystemPassword))
                            {
                                userName = param.SystemUserName;
                                password = param.SystemPassword;
                            }

                            string clientId = null;
                            string secretId = null;

                            GetClientIdAndClientSecret(ref clientId, ref secretId);
                            bool isCancelled = false;
                            CommunicationError error = null;

                            token = CCWEngineOAGI.TakeTokenEx(param, param.CallbackMethod, userName, password, false, false, clientId, secretId, out isCancelled, out error);
                            // The time is stamped even if the fetch returned empty; the empty
                            // check above still forces another fetch on the next read.
                            tokenTime = DateTime.Now;

                            // Only a non-empty new token changes the cache prefix.
                            if (!string.IsNullOrEmpty(token))
                            {
                                OnTokenChanged();
                            }
                        }

                        if (!string.IsNullOrEmpty(token))
                        {
                            tkn = token.ToString();
                        }
                    }
                    catch
                    {
                    }
                }

                return tkn;
            }
        }

        public override bool OnCheckSupported()
        {
            return true;
        }

        public override bool SupportXAAS()
        {
            return true;
        }

        public ConfigSetRequestParam RequestParam
        {
            get
            {
                return param;
            }
        }

        /// <summary>
        /// Returns true when either the user name or the password is empty; false only when both
        /// are set.
        /// </summary>
        public override bool IsEmptyCridentials()
        {

            if (!string.IsNullOrEmpty(param?.UserName))
            {
                return string.IsNullOrEmpty(param?.Password);
            }

            return true;
        }

        /// <summary>
        /// Always fetches with the plain user credentials and treats only an HTTP 400 error as
        /// invalid; other errors, or none, return false. The fetched token is stored but tokenTime
        /// is left unchanged.
        /// </summary>
        public override bool IsNonValidCridentials()
        {
            string userName = param.UserName;
            string password = param.Password;

            string clientId = null;
            string secretId = null;

            GetClientIdAndClientSecret(ref clientId, ref secretId);
            bool isCancelled = false;
            CommunicationError error = null;

            token = CCWEngineOAGI.TakeTokenEx(param, param.CallbackMethod, userName, password, false, false, clientId, secretId, out isCancelled, out error);

            if (error != null)
            {
                if (error.HttpStatusCode.HasValue)
                {
                    return error.HttpStatusCode.Value == System.Net.HttpStatusCode.BadRequest;
                }
            }

            return false;
        }

        /// <summary>
        /// Estimated entry size: 3 plus two per character, so a 10-character value gives 23 and a
        /// null entry or value gives 3.
        /// </summary>
        private static int GetCacheEntitySize(Response rsp)
        {
            int size = 3;
            if (rsp != null && rsp.Value != null)
            {
                size += 2 * rsp.Value.Length;
            }

            return size;
        }

        /// <summary>
        /// Exposes the size estimator as a Func&lt;Response, int&gt; typed as object, because
        /// Response is internal.
        /// </summary>
        public static object GetCacheEntitySizeMethod()
        {
            return new Func<Response, int>((Response cur) => {
                return GetCacheEntitySize(cur);
            });
        }

        /// <summary>
        /// Called after a successful token fetch; does nothing without a cache.
        /// </summary>
        protected void OnTokenChanged()
        {
            if (this.cache != null)
            {
                this.cache.ChangePrefix();
            }
        }

        /// <summary>
        /// Replaces the logger unless one is already set and notOverideIfExists is true; passing
        /// null clears it.
        /// </summary>
        public void OverrideLogger(ILogger inLogger, bool notOverideIfExists)
        {
            if (this.logger != null && notOverideIfExists)
            {
                return;
            }

            this.logger = inLogger;
        }
        /// <summary>
        /// Applies the configured application proxy only when one is set; otherwise the request
        /// keeps its own proxy setting.
        /// </summary>
        protected override void SetProxy(HttpWebRequest req)
        {
            if (param != null && param.ApplicationWebProxy != null)
            {
                req.Proxy = param.ApplicationWebProxy;
            }
        }

    }
}
