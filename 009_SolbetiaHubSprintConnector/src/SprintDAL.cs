using Solbetia.Hub.Sprint.Connector.Common;
using Solbetia.Hub.Sprint.Connector.DAL.HubDAL;
using Solbetia.Hub.Sprint.Connector.Interfaces;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection;

namespace Solbetia.Hub.Sprint.Connector
{
    #region Class SprintDAL

    public class SprintDAL
    {
     
        /// <summary>
        /// Debug configuration file.
        /// </summary>
        internal static readonly string SOLBETIA_DEBUG_FILE = "Netedit.exe.config";
        /// <summary>
        /// Sprint Configuration File.
        /// </summary>
        internal static readonly string SPRINT_CONFIG_FILE = Path.Combine("db", "common", "SprintHubDAL.config");
        /// <summary>
        /// Enable Hub DAL.
        /// </summary>
        private static readonly bool _enableHub = false;
        /// <summary>
        /// The SX server used by the DAL.
        /// </summary>
        private ISxServer _sxServer;
        /// <summary>
        /// The BPM server used by the DAL.
        /// </summary>
        private IBpmServer _bpmServer;
        /// <summary>
        /// Gets the SX server, either the Hub's server or the legacy server.
        /// </summary>
        public ISxServer SxServer => _sxServer;
        /// <summary>
        /// Gets the BPM server, or null when the legacy server is used.
        /// </summary>
        public IBpmServer BpmServer => _bpmServer;

        /// <summary>
        /// Static constructor.
        /// </summary>
        static SprintDAL()
        {
            // The hub is chosen once per process: the config file must sit under the assembly's
            // own folder and SprintConnector.Enable must also be true, otherwise every instance
            // falls back to the legacy server.
            if (File.Exists(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),SPRINT_CONFIG_FILE)) && SprintConnector.Enable)
            {
                // A static readonly field can only be assigned here or in its initializer, so this
                // is the one place the choice can be made.
                _enableHub = true;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SprintDAL(string username,string password)
        {
            // Any caller that needs BpmServer must check it for null, because it is only set when
            // the hub is enabled.
            if (_enableHub)
            {
                // One connector object serves both interfaces, so SX and BPM calls share the same
                // session and credentials.
                var hubConnector = new SprintConnector(username, password); 
                _sxServer = hubConnector;
                _bpmServer = hubConnector;
            }
            else
            {
                _sxServer = new DAL.LegacyDAL.SprintLegacyDAL(username, password);
                _bpmServer = null;
            }
        }

        /// <summary>
        /// This builds the same path the static constructor checks, but from its own literals, so a
        /// change to SPRINT_CONFIG_FILE must be repeated here.
        /// </summary>
        internal static string GetHubDalConfigurationFilePath()
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Path.Combine("db", "common", "SprintHubDAL.config"));
        }
    }
    #endregion
}
