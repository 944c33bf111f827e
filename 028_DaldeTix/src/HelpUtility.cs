/*
 * Finds and opens the help page for a screen. GetRelevantHtmPath picks the online or offline page
 * from the screen lookup and records which one it picked in the instance flag. IsServerAvailable
 * probes the server help location. OpenAlternativeHelp shows local help, preferring the HTML help
 * folder, then the old compiled help file, then an error box. The static members need no instance,
 * but the flag belongs to each HelpUtility object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace DaldeTix
{
    public class HelpUtility
    {
        #region Properties
        /// <summary>
        /// False until GetRelevantHtmPath finds the screen, so a fresh instance reports no online
        /// help.
        /// </summary>
        private bool m_isOnlineHelpAvailable = new bool();
        public bool IsOnlineHelpavailable
        {
            get { return m_isOnlineHelpAvailable; }
            set { m_isOnlineHelpAvailable = value; }
        }
        /// <summary>
        /// Gets the relative path for help file.
        /// </summary>
        public static string RelativePathForHelpFile
        {
            get
            {
                // Folder of the running assembly; every local help path is built from it.
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
        }
        #endregion
 

        #region Public Methods

        /// <summary>
        /// Method to check if file already exists, return true if file exists
        /// </summary>
        /// <param name="filePath"></param>
        public static bool IsFileExist(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        /// Method to check if web server is accessible or not
        /// </summary>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool IsServerAvailable(out string errMsg, string webServerInfo)
        {
            // The result depends only on whether opening a stream on the fixed server help
            // location succeeds; any exception sets false and passes its message back in errMsg.
            bool isAvailable = true;

            string webServer = Consts.SERVER_HELPFILE_LOCATION;

            errMsg = "";
            using (var webC = new WebClient())
            {
                try
                {
                    using (Stream response = webC.OpenRead(webServer))
                    {
                        if (response != null)
                        {
                            isAvailable = true;
                        }
                        else
                        {
                            isAvailable = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    isAvailable = false;
                    errMsg = ex.Message;
                }
            }
            return isAvailable;
        }

        public string GetRelevantHtmPath(string screenName, Dictionary<string, ScreenModel> windowsDict)
        {
            string path = string.Empty;
            if (windowsDict != null && windowsDict.Count > 0)
            {
                try
                {
                    // An unknown screen name throws KeyNotFoundException, which is logged, and the
                    // method returns an empty string.
                    ScreenModel currScreen = windowsDict[screenName];
                    if (currScreen != null)
                    {
                        path = currScreen.OnlineFilePath;
                        IsOnlineHelpavailable = true; // must be above check for null. if there is null following OnlineFilePath,
                        // we still want to indicate that the web goup is available
                        if(path == "")
                        {
                            path = currScreen.OfflineFilePath;
                            IsOnlineHelpavailable = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (Events.LogError != null)
                    {
                        Events.LogError(ex.InnerException);
                    }
                }
            }
            return path;
        }


        public static void OpenAlternativeHelp(string htmPath)
        {
            // Prefers the HTML help set below the assembly folder; without it the old compiled
            // help file is tried, and without either the user sees only an error box.
            string locationForNewMainHelp = Path.Combine(RelativePathForHelpFile, Consts.MAIN_HELPFILE_LOCATION.Replace('\\', Path.DirectorySeparatorChar));

            if (HelpUtility.IsFileExist(locationForNewMainHelp))
            {
                // The hook fires before the modal window, which blocks until it is closed.
                if (Events.DisableHelp != null)
                {
                    Events.DisableHelp(true);
                }
                // An empty or null page is replaced by the welcome page, so the local window
                // always has a page to load.
                if (String.IsNullOrEmpty(htmPath))
                {
                    htmPath = Consts.WELCOME_HTM;
                }
                HelpWebBrowserForm helpwin = new HelpWebBrowserForm(htmPath, Consts.HelpMode.Local);
                helpwin.ShowDialog();
            }
            else
            {
                string localhtm = Path.Combine(RelativePathForHelpFile, Consts.OLD_HELP_FILE_NAME);
                if (HelpUtility.IsFileExist(localhtm))
                {
                    if (Events.DisableHelp != null)
                    {
                        Events.DisableHelp(true);
                    }

                    // The page path is opened as a topic inside the compiled help file.
                    if (String.IsNullOrEmpty(htmPath))
                    {
                        // Without a page, the compiled help opens at its default start.
                        Help.ShowHelp(null, localhtm);
                    }
                    else
                    {
                        Help.ShowHelp(null, localhtm, HelpNavigator.Topic, htmPath);
                    }
                }
                else
                {
                    MessageBox.Show("Help file is missing", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
            }
        }

        #endregion
    }
}
