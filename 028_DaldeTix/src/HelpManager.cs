/*
 * Opens context help for a named screen. The first call to Instance runs the private constructor,
 * which reads the XML config beside the executable. Assigning that result to DXWindows rebuilds
 * the screen-name lookup, so RunHelp must get the instance before it reads either. RunHelp then
 * picks the old compiled help, an online browser window or local help. The choice depends on
 * whether the config loaded, whether the screen has an online page and whether the server probe
 * succeeds. Failures are passed to the LogError hook rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DaldeTix
{
    public class HelpManager
    {
        #region Class Variables

        /// <summary>
        /// Serializes the lazy creation in Instance so the config is loaded only once.
        /// </summary>
        private static readonly object m_Lock = new object();
        private static HelpManager m_currInstance = null;

        #endregion

        #region Properties
        private static AllScreens m_allScreens;
        public static AllScreens DXWindows
        {
            get { return m_allScreens; }
            set 
            {
                m_allScreens = value;
                if(m_allScreens != null)
                {
                    try
                    {
                        // ToDictionary throws on a duplicate or null ScreenName; the exception is
                        // then logged and DXWindowsDict keeps its previous contents, which start
                        // as the empty dictionary.
                        DXWindowsDict = (m_allScreens.Screens.Cast<ScreenModel>()).ToDictionary(o => o.ScreenName, o => o);
                    }
                    catch (Exception ex)
                    {
                        if (Events.LogError != null)
                        {
                            Events.LogError(ex.InnerException);
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Starts empty, so lookups made before or without a successful config load find no screens
        /// instead of hitting null.
        /// </summary>
        private static Dictionary<string, ScreenModel> m_dxWndowsDict = new Dictionary<string,ScreenModel>();
        public static Dictionary<string, ScreenModel> DXWindowsDict
        {
            get { return m_dxWndowsDict; }
            set { m_dxWndowsDict = value; }
        }

        #endregion

        #region Public Methods

        public static void RunHelp(string screenName)
        {
            // Must come first, because on the first call it loads the config that sets the
            // DXWindows value checked just below.
            HelpManager helpMgr = Instance();
            HelpUtility helpUtils = new HelpUtility();
            string webServerInfo;

            // With no config, the old compiled help is shown at its start if that file exists, and
            // the missing-config error is logged either way before returning.
            if(DXWindows == null)
            {
                string localhtm = Path.Combine(HelpUtility.RelativePathForHelpFile, Consts.OLD_HELP_FILE_NAME);
                if (HelpUtility.IsFileExist(localhtm))
                {
                    if (Events.DisableHelp != null)
                    {
                        Events.DisableHelp(true);
                    }
                    
                    Help.ShowHelp(null, localhtm);
                }
                if (Events.LogError != null)
                {
                    Events.LogError("Could not load config file: DXWindows = null.");
                }               
                return ;
            }

            webServerInfo = DXWindows.WebServer;

            if (helpMgr != null)
            {
                // Also sets IsOnlineHelpavailable on this fresh helper, so it has to run before
                // the flag is tested; a screen whose OnlineFilePath is "" yields its
                // OfflineFilePath with the flag false, leading to OpenAlternativeHelp.
                string relevantHtmPath = helpUtils.GetRelevantHtmPath(screenName, DXWindowsDict);
                string errMsg = "";
                if (helpUtils.IsOnlineHelpavailable)
                {
                    if (!string.IsNullOrEmpty(webServerInfo))
                    {
                        // Only a successful probe opens the online browser window; a failed probe,
                        // an empty WebServer value or a screen without an online page all fall
                        // back to local help.
                        if (helpUtils.IsServerAvailable(out errMsg, webServerInfo))
                        {
                            // The hook fires before the modal window, which blocks until it is
                            // closed.
                            if (Events.DisableHelp != null)
                            {
                                Events.DisableHelp(true);
                            }
                            HelpWebBrowserForm helpwin = new HelpWebBrowserForm(relevantHtmPath, Consts.HelpMode.WebOnline);
                            helpwin.ShowDialog();
                        }
                        else
                        {
                            HelpUtility.OpenAlternativeHelp(relevantHtmPath);
                        }
                    }
                    else
                    {
                        HelpUtility.OpenAlternativeHelp(relevantHtmPath);
                    }                    
                }
                else
                {
                    HelpUtility.OpenAlternativeHelp(relevantHtmPath);
                }
            }
        }

        #endregion

        #region Construct & Load config file & read data
        /// <summary>
        /// HelpManager singleton method
        /// </summary>
        /// <returns></returns>
        public static HelpManager Instance()
        {
            lock (m_Lock)
            {
                if (m_currInstance == null)
                {
                    m_currInstance = new HelpManager();
                }
            }
            return m_currInstance;
        }

        private static void LoadHelpConfigurationFile()
        {
            // Builds the config path from the assembly folder, for example "C:\App" plus
            // "\Help\ConfigFile.xml".
            string helpFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                + (Consts.CONFIGFILELOCATION + "\\" + Consts.FILENAME).Replace('\\', Path.DirectorySeparatorChar);

            if (HelpUtility.IsFileExist(helpFilePath))
            {
                try
                {
                    // Loading through XDocument rejects malformed XML before deserialization.
                    string contents = XDocument.Load(helpFilePath).ToString();
                    // DeserializeObject returns null instead of throwing on bad content, which
                    // leaves DXWindows null, and the setter then skips building the dictionary.
                    DXWindows = XMLHandler.DeserializeObject<AllScreens>(contents);
                }
                catch (Exception ex)
                {
                    if (Events.LogError != null)
                    {
                        Events.LogError(ex.InnerException);
                    }
                }
            }
            else
            {
                if (Events.LogError != null)
                {
                    Events.LogError("ElterixOnlineHelper -Could not find configuration file in " + helpFilePath);
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private HelpManager()
        {
            LoadHelpConfigurationFile();
        }
        #endregion
    }
}
