/*
 * Connects the application to the configurator translator: it creates and configures
 * communicators, checks part-number support, and routes translation requests through a rerun
 * helper that may switch communicators. A factory registered through RegisterCommunicatorCreator
 * is shared static state that GetCommunicator, ChooseOnlineConfigurator and the status checks
 * consult first. LoggerImpl adapts the translator's ILogger to the application's default logger,
 * either writing at once or buffering until FlushLogic. The JAR check started by
 * InitJarAsynchronic buffers into a shared logger that WaitAndCheckJarLoad later flushes.
 */
using System;
using System.Collections.Generic;
using JalreTix;
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.CiscoCORE.Translator.Implementation;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using System.Linq;
using Solbetia.CiscoCORE.Translator.JARCommunicator;
using System.Threading.Tasks;

namespace CCWMediator
{
    /// <summary>
    /// One buffered message; FlushLogic writes only the types Error and Info and silently drops any
    /// other.
    /// </summary>
    internal class LogElement
    {
        public string Message { get; set; }
        public string Type { get; set; }
    }
    /// <summary>
    /// In synchronous mode each message goes straight to the default logger, or is dropped when
    /// there is none. In async mode messages are queued under a lock on the list so several threads
    /// can log at once, and they stay queued until FlushLogic; Flush does nothing in that mode.
    /// </summary>
    class LoggerImpl : ILogger
    {
        private bool isAsync;
        private LinkedList<LogElement> logElemnts = new LinkedList<LogElement>();

        public LoggerImpl(bool isAsync) 
        {
            this.isAsync = isAsync;
        }

        public void Error(string message)
        {
            if (isAsync)
            {
                lock (logElemnts)
                {
                    logElemnts.AddLast(new LogElement() { Message = message, Type = "Error" });
                }
            }
            else
            {
                ElterixLogger logger = ElterixLogger.Instance;
                if (logger != null && logger.DefaultLogger != null)
                {
                    logger.DefaultLogger.WriteError(message);
                }
            }
        }

        public void Flush()
        {
            if (isAsync)
            {
                return;
            }
            FlushLogic();
        }
        /// <summary>
        /// Drains the queue in arrival order while holding the lock. Messages are removed even when
        /// no default logger exists, so they are lost rather than kept. A synchronous instance
        /// never queues anything, so here the loop ends at once.
        /// </summary>
        internal void FlushLogic()
        {
            lock (logElemnts)
            {
                ElterixLogger logger = ElterixLogger.Instance;
                while (logElemnts.Count > 0)
                {
                    LogElement elm = logElemnts.First();
                    logElemnts.RemoveFirst();                    
                    if (logger != null && logger.DefaultLogger != null)
                    {
                        if (elm.Type == "Error")
                        {
                            logger.DefaultLogger.WriteError(elm.Message);
                        }
                        if (elm.Type == "Info")
                        {
                            logger.DefaultLogger.WriteInfo(elm.Message);
                        }
                    }
                }
            }
        }

        public void Info(string message)
        {
            if (isAsync)
            {
                lock (logElemnts)
                {
                    logElemnts.AddLast(new LogElement() { Message = message, Type = "Info" });
                }
            }
            else
            {
                ElterixLogger logger = ElterixLogger.Instance;
                if (logger != null && logger.DefaultLogger != null)
                {
                    logger.DefaultLogger.WriteInfo(message);
                }
            }
        }
    }

    public class COREInvoker
    {
        /// <summary>
        /// register one delegate to get communicator instance
        /// </summary>
        public static void RegisterCommunicatorCreator(Func<Communicator> method)
        {
            sGetCommunicatorMethod = method;
        }
        static Func<Communicator> sGetCommunicatorMethod = null;
        /// <summary>
        /// Shared by InitJarAsynchronic and WaitAndCheckJarLoad, so messages from the background
        /// check stay buffered until the later flush.
        /// </summary>
        static LoggerImpl initAsyncLogger = new LoggerImpl(true);
        /// <summary>
        /// Return the communicator used to reach the configurator
        /// </summary>
        public static Communicator GetCommunicator(string token = null, string URL = null)
        {
            // Preference order: the registered factory's result, then a Communicator pointed at
            // URL when a token is given, otherwise a JARCommunicator. The token only selects the
            // branch and is not passed on. Whatever the source, Logger and the bundle flag below
            // are overwritten, even on a factory-made instance.
            Communicator ret = null;
            if (sGetCommunicatorMethod != null)
            {
                ret = sGetCommunicatorMethod();
            }
            if (ret == null)
            {
                if (!string.IsNullOrEmpty(token))
                {
                    ret = new Communicator()
                    {
                        MainCOREURL = URL
                    };
                }
                else
                {
                    ret = new JARCommunicator();
                }
            }
            if (NreAPI.CCWHelper.GetOperationLoggerFlag())
            {
                ret.OperationLogger = new CoreLoggerImpl(new OperationLogger(true));
            }
            ret.Logger = new LoggerImpl(false) ;
            ret.IsGenerateInitialBundleFlag = NreAPI.ApplicationUtils.IsGenerateInitialCCWBundle();
            return ret;
        }

        public static bool IsJarValid()
        {
            return JARCommunicator.IsJarValid(new LoggerImpl(false));
        }
        public static bool InitJarAsynchronic()
        {
            // The task's result is discarded and true is returned at once; log output waits in
            // initAsyncLogger until WaitAndCheckJarLoad flushes it.
            Task.Factory.StartNew(() =>
            {
                return JARCommunicator.IsJarValid(initAsyncLogger);
            });
            return true;
        }
        public static bool WaitAndCheckJarLoad()
        {
            // Runs the check again with the shared buffering logger, then writes out everything
            // buffered so far, including messages from the background run.
            bool ret = JARCommunicator.IsJarValid(initAsyncLogger);
            initAsyncLogger.FlushLogic();
            return ret;
        }

        public static bool IsPartNumberSupported(string partNum)
        {
            Solbetia.CiscoCORE.Translator.Implementation.CORETranslator translator = COREConfigTreeMediator.GetCORETranslator();
            if (translator == null)
            {
                return false;
            }
            return translator.IsPartNumberSupported(partNum);
        }

        public static void IsPartNumberSupported(string partNum, ref int status)
        {
            //local
            status = sGetCommunicatorMethod?.Invoke() != null ? -1 : (int)IsOnlineStatus.Unavailable;
            //first: try the global translator
            Solbetia.CiscoCORE.Translator.Implementation.CORETranslator translator = COREConfigTreeMediator.GetCORETranslator();
            // The status starts at -1 when the registered factory returns a communicator, invoking
            // it just for this test, and at Unavailable otherwise. That value is kept when there
            // is no global translator or checkReflexedFailed comes back true; only a completed
            // check yields Available or Unavailable.
            if (translator == null)
            {
                return;
            }
            bool checkReflexedFailed = false;
            bool ret = translator.IsPartNumberSupported(partNum, ref checkReflexedFailed);
            if (checkReflexedFailed)
            {
                return;
            }

            status = ret ? ((int)IsOnlineStatus.Available) : ((int)IsOnlineStatus.Unavailable);
        }
        public static void IsPartNumberSupportedInPL(string partNum, int plID, ref int status)
        {
            //local
            status = sGetCommunicatorMethod?.Invoke() != null ? -1 : (int)IsOnlineStatus.Unavailable;
            //first: try the global translator
            Solbetia.CiscoCORE.Translator.Implementation.CORETranslator translator = COREConfigTreeMediator.GetCORETranslator();
            // Same status rules as the overload above, with the check limited to price list plID.
            if (translator == null)
            {
                return;
            }
            bool checkReflexedFailed = false;
            bool ret = translator.IsPartNumberSupportedInPL(partNum, plID, ref checkReflexedFailed);
            if (checkReflexedFailed)
            {
                return;
            }

            status = ret ? ((int)IsOnlineStatus.Available) : ((int)IsOnlineStatus.Unavailable);
        }
        public static bool IsPartNumberSupportedEx(string partNum, int priceListID, ICommunicator coreCommunicator)
        {
            // Builds a one-item request for the part at quantity 1 in the given price list.
            CORETranslatorRequest request = new CORETranslatorRequest()
            {
                Root = new ConfigTreeItem() { ProductName = partNum, Quantity = 1 },
                PriceListId = priceListID
            };
            Solbetia.CiscoCORE.Translator.Implementation.CORETranslator translator = COREConfigTreeMediator.GetCORETranslator(coreCommunicator);
            if (translator == null)
            {
                return false;
            }
            CORETranslatorResponse ret = translator.Translate(request);
            if (ret == null)
            {
                return false;
            }
            // On PartNumberNotFound the rerun helper is called with coreCommunicator as both the
            // original and the alternative communicator. The part counts as supported only when
            // both debug strings come back non-empty.
            if ((ret.Error != null) && (ret.Error.FailureReason == TranslateFailureReason.PartNumberNotFound))
            {
                ret = UpdateRequestAndRerunIfRequired(request, coreCommunicator, coreCommunicator, ret);
            }

            return (!string.IsNullOrEmpty(ret.DebugOptionTree)) && (!string.IsNullOrEmpty(ret.DebugSelections));
        }
        public static Communicator ChooseOnlineConfigurator(BeldeTia.ConfigSetRequestParam param)
        {
            Communicator clientComm = null;
            if (sGetCommunicatorMethod != null)
            {
                //Manually configure the communicator.
                clientComm = sGetCommunicatorMethod();
                // A registered communicator is used only when it exists and is not local;
                // otherwise a user-token communicator is built from param.
                if ((clientComm != null) && (!clientComm.IsLocal()))
                {
                    return clientComm;
                }
            }
            return GetOnlineUserCommunicator(param);
        }

        public static Communicator GetOnlineUserCommunicator(BeldeTia.ConfigSetRequestParam param, ICache cache = null, object logger = null, TimeSpan? span = null, string token = null, DateTime? tokenTime = null)
        {
            // The session span defaults to 30 minutes, and an operation logger is attached only
            // when the application flag enables it.
            return new Solbetia.CCWCrossContractTranslator.UserTokenBaseCommunicator(param, cache, logger,
                span.HasValue ? span.Value : new TimeSpan(0, 30, 0), token, tokenTime,
                NreAPI.CCWHelper.GetOperationLoggerFlag() ? new CoreLoggerImpl(new OperationLogger(true)) : null);
        }

        public static CORETranslatorResponse Translate(CORETranslatorRequest request, TranslateParam tParams)
        {
            // With DisableXAASConfig the request is translated directly. An XAAS request whose
            // translator communicator lacks XAAS support skips the first translation and goes to
            // the rerun helper with no prior response. A request without XAAS nodes is translated
            // first and then handed with its response to the helper. An XAAS request on a
            // supporting or absent communicator returns the direct result. A null tParams is
            // tolerated throughout.
            bool bContainsXaasNode = request?.Root != null && request.Root.HasXAASReq();

            CORETranslator translator = COREConfigTreeMediator.GetCORETranslator(tParams?.Communicator);
            if (translator == null)
            {
                return null;
            }
            if (tParams != null && tParams.DisableXAASConfig)
            {
                return translator.Translate(request);
            }
            ICommunicator paramCommunicator = tParams?.ParamBasedCommunicator;
            if (bContainsXaasNode && (translator.Communicator != null) && !translator.Communicator.SupportXAAS())
            {
                //Override to use the new translator instance
                return UpdateRequestAndRerunIfRequired(request, translator.Communicator, paramCommunicator, null);
            }
            CORETranslatorResponse ret = translator.Translate(request);
            if (!bContainsXaasNode)
            {
                ret = UpdateRequestAndRerunIfRequired(request, translator.Communicator, paramCommunicator, ret);
            }
            return ret;
        }
        public static CORETranslatorResponse UpdateRequestAndRerunIfRequired(CORETranslatorRequest request, ICommunicator orgCommunicator,
            ICommunicator paramCommunicator, CORETranslatorResponse ret = null)
        {
            // The factory passed on obtains a translator for whichever communicator the
            // cross-contract helper picks.
            return Solbetia.CCWCrossContractTranslator.Translator.UpdateRequestAndRerunIfRequired(request, orgCommunicator, paramCommunicator, ret,
                cur => COREConfigTreeMediator.GetCORETranslator(cur));
        }

        static ICommunicator ChooseCommunicator(ICommunicator orgCommunicator, ICommunicator paramCommunicator, ref bool bOverridedByAlterCommunicator)
        {
            // Keeps orgCommunicator when it is non-null and supports XAAS. Otherwise it returns
            // paramCommunicator, which may be null, and sets the flag to true; the flag is never
            // set back to false, so callers must initialize it.
            ICommunicator comm = null;
            if ((orgCommunicator != null) && orgCommunicator.SupportXAAS())
            {
                comm = orgCommunicator;
            }
            else
            {
                comm = paramCommunicator;
                bOverridedByAlterCommunicator = true;
            }
            return comm;
        }
    }
}
