/*
 * Runs one discovery from the command line. It opens the discovery store as new or existing and
 * optionally stores a JSON configuration. It then marks the run as started and blocks the calling
 * thread until the discovery manager's completion event is signaled. A new discovery needs a
 * non-empty configuration file, while an existing one can resume from stored parameters.
 */
using log4net;
using Newtonsoft.Json;
using NDEngine.CLI;
using NDEngine.General;
using NDEngine.General.Managers;
using System.IO;
using System.Reflection;
using System.Threading;

namespace NDEngine.Utils
{
    public class BatchRunner
    {
        /// <summary>
        /// Logger named after the declaring type, shared by every call.
        /// </summary>
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region public methods
        /// <summary>
        /// Logs and returns early if the store cannot be opened or the configuration is missing or
        /// unparseable; otherwise it does not return until discEvent is set.
        /// </summary>
        public static void RunDiscoveryLogic(string discoveryFileName, bool isNewDiscovery, 
            string configFilePath, DiscoveryManager.DiscoveryMode discoveryMode)
        {
            // set the related DAL
            if (isNewDiscovery)
            {
                if (!Discovery.PrepareForNewDiscovery(discoveryFileName))
                {
                    _log.ErrorFormat("Could not Create/Open '{0}'", discoveryFileName);
                    return;
                }
            }
            else
            {
                if (!Discovery.PrepareForExistingDiscovery(discoveryFileName, false))
                {
                    _log.ErrorFormat("Could not Create/Open '{0}'", discoveryFileName);
                    return;
                }
            }

            // A missing file is treated like an empty one, which is accepted only when resuming an
            // existing discovery.
            string configFileContent = File.Exists(configFilePath) ? File.ReadAllText(configFilePath) : null;

            // check for proper param
            if (string.IsNullOrEmpty(configFileContent) && isNewDiscovery)
            {
                _log.ErrorFormat("Requred for new dicovery setting file is empty/Not exist: '{0}'", configFilePath);
                return;
            }

            // try to parse the config file
            DiscoveryConfiguration discoveryConfiguration = null;
            if (!string.IsNullOrEmpty(configFileContent))
            {
                try
                {
                    discoveryConfiguration = JsonConvert.DeserializeObject<DiscoveryConfiguration>(configFileContent);
                }
                catch (System.Exception ex)
                {
                    _log.Error("Could not load configuration file.", ex);
                    return;
                }

                // Both the parsed settings and the raw JSON text are stored before the run number
                // is read.
                discoveryConfiguration.SaveConfigToDb();
                Discovery.DbDal.SaveConfigurationSummary(configFileContent);
            }
            

            // get a run number
            int runNumber = Discovery.DbDal.GetLatestRunNumber();
            Discovery.DbDal.SaveGlobalAttribute("RunStatus", "Started", runNumber);

            DiscoveryManager discMng = DiscoveryManager.Inst;
            discMng.CurrentRunId = runNumber;
            // A supplied configuration wins even for an existing discovery; parameters are
            // restored from the database only when none was read.
            if (discoveryConfiguration != null) 
            {
                discMng.Init(discoveryConfiguration);
            } 
            else  // resume
            {
                Discovery.LoadParamsFromDB();
            }

            // Created unsignaled and assigned to ConsoleEvent before StartDiscovery, so the
            // WaitOne below blocks until ConsoleEvent is set.
            ManualResetEvent discEvent = new ManualResetEvent(false);
            discMng.ConsoleEvent = discEvent;

            discMng.StartDiscovery(discoveryMode);
            discEvent.WaitOne();
        }
        #endregion
    }
}
