/*
 * Produces a spreadsheet report for the active project in one of two layouts, embedded or
 * separated. The project is first saved and synced, and then the hub is polled until it reports
 * the project ready. An optional exchange-rate dialog can cancel the run, and the report is then
 * downloaded to a unique temp file and opened. Both public entry points share one flow that
 * differs only in the API route and the file-name suffix. A private helper rewrites the main
 * currency in a local price-list XML file.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Solbetia.DXHubDAL;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace Solbetia.DX.Net.Integ.Helpers
{
    public class BCXReportService
    {
        public static void RunEmbeddedServicesReport()
        {
            RunReport(false);
        }

        public static void RunSeparatedServicesReport()
        {
            RunReport(true);
        }

        /// <summary>
        /// The flag picks both the API route and the file-name suffix, so the two always match.
        /// Without hub credentials, or without an active project, nothing is saved or downloaded.
        /// </summary>
        private static void RunReport(bool bSeparated)
        {
            var hubDAL = HubDAL.GetInstance();
            if (!hubDAL.HasCredentials())
            {
                System.Windows.Forms.MessageBox.Show(Resource.IDS_HUB_CREDENTIALS_ERR_MSG, "Report", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var project = DxAPI.Application.ActiveApplication.ActiveProject;
            if (project != null)
            {
                if (MessageBox.Show("Running report will save and sync current project to the cloud. This operation could take a few minutes and could not be reverted. Do you wish to continue?", "Report",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                var sourceExternalValue = false;
                // Saving seems to need the external-source flag set. It is raised only when it was
                // off and lowered again afterwards, so an already-set flag stays set.
                if (!DxAPI.Application.ExternalProjectSource)
                {
                    DxAPI.Application.ExternalProjectSource = true;
                    sourceExternalValue = true;
                }
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                DxAPI.Application.ActiveApplication.SaveProject(project);
                if (sourceExternalValue)
                    DxAPI.Application.ExternalProjectSource = false;

                // The active project is read again after saving, because the hub guid attribute is
                // read from this fresh reference and used as the quote id for every later call.
                project = DxAPI.Application.ActiveApplication.ActiveProject;
                var quoteId = project?.GetAttributeValue(".Hub Proj Guid");

                if (string.IsNullOrEmpty(quoteId))
                {
                    System.Windows.Forms.MessageBox.Show("Generation of BCX quote id failed. Please try again, and if the problem persists, contact Solbetia Techsupport.", "Report", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;

                }
                else if (!hubDAL.CanModifyProject(quoteId))
                {
                    System.Windows.Forms.MessageBox.Show("Upload failed. Please verify you have permissions to upload this project. Please select Save As… to save the project under a different name and try again.", "Report", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Each loop waits 10 s before polling. After 12 polls that are neither ready nor
                // error (about two minutes), the user is asked whether to go on; "Yes" resets the
                // counter for another 12.
                var elapseCounter = 0;
                while (true)
                {
                    System.Threading.Thread.Sleep(10000);

                    try
                    {
                        elapseCounter++;

                        var result = hubDAL.GetPreUploadProjectData(quoteId);
                        JObject json = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(result);
                        JToken token;
                        json.TryGetValue("Status", out token);
                        // The status is lowercased, so "Ready" or "ERROR" also match. If there is
                        // no Status key, the token is null and ToString throws, which the catch
                        // turns into a silent return.
                        var status = token.ToString().ToLower();
                        if (status.Equals("ready"))
                            break;
                        else if (status.Contains("error"))
                        {
                            System.Windows.Forms.MessageBox.Show("Upload failed. Please verify you have permissions to upload this project. Please select Save As… to save the project under a different name and try again.", "Report", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        else
                        {
                            if (elapseCounter == 12)
                            {
                                if (MessageBox.Show("Your project is under processing. Press 'Yes' to Continue, 'No' to cancel", "Report", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                    elapseCounter = 0;
                                else
                                    return;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                        return;
                    }
                }

                var dal = HubDAL.GetInstance();
                if (dal != null && dal.ExchangeRateServiceEnabled())
                {
                    var viewModel = new ReportExchangeRate.ReportExchangeRateViewModel(quoteId);
                    var wnd = new ReportExchangeRate.ReportExchangeRateWindow();
                    wnd.Topmost = true;
                    wnd.DataContext = viewModel;
                    wnd.ShowDialog();

                    var userSelection = wnd.DialogResult;
                    // DialogResult is a nullable bool, so only an explicit false cancels. A null
                    // result lets the report go ahead.
                    if (userSelection == false)
                        return;
                }

                var strApi = string.Format("{0}?projectId={1}", bSeparated ? "/bcxtool/api/reports/separated" : "/bcxtool/api/reports/embedded", quoteId);
                // For example, project "Plant" in separated mode gives "PlantSeparated.xlsx" in
                // the temp folder.
                var strFileName = Path.Combine(Path.GetTempPath(), string.Format("{0}{1}.xlsx", project.Name, bSeparated ? "Separated" : "Embedded"));
                strFileName = GetNextAvailableFilename(strFileName);
                var bDownload = hubDAL.DownloadReport(strApi, strFileName);

                System.Windows.Forms.Cursor.Current = Cursors.Default;

                if (bDownload && File.Exists(strFileName))
                {
                    // The report is opened only when the download reports success and the file is
                    // actually on disk.
                    System.Diagnostics.Process.Start(strFileName);
                    return;
                }
            }
        }
        /// <summary>
        /// Returns the name unchanged if it is free. Otherwise it tries numbered names starting at
        /// 2: if "PlantSeparated.xlsx" exists, it tries "PlantSeparated2.xlsx", then
        /// "PlantSeparated3.xlsx", until one does not exist.
        /// </summary>
        public static string GetNextAvailableFilename(string filename)
        {
            if (!File.Exists(filename))
                return filename;

            string newFilename;
            var suffix = 1;

            do
            {
                suffix += 1;
                newFilename = CreateNumberedFilename(filename, suffix);
            }
            while (File.Exists(newFilename));

            return newFilename;
        }

        private static string CreateNumberedFilename(string filename, int number)
        {
            // GetDirectoryName returns null for a root path, so an empty string keeps Path.Combine
            // from failing.
            var directory = Path.GetDirectoryName(filename) ?? string.Empty;
            var file = Path.GetFileNameWithoutExtension(filename);
            var extension = Path.GetExtension(filename);
            // The number is added right after the base name with no separator, before the
            // extension.
            return Path.Combine(directory, string.Format("{0}{1}{2}", file, number, extension));
        }

        /// <summary>
        /// Only the first MainCurrency element is changed, and its old text is returned. If the
        /// file is missing or has no such element, an empty string is returned; in the second case
        /// the file is still saved back unchanged.
        /// </summary>
        private static string ReplaceMainCurrency(string newCurrency)
        {
            string currentCurrency = string.Empty;
            var strFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solbetia\\DesignXpert\\PriceList\\pl.xml");
            if (File.Exists(strFilePath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(strFilePath);

                foreach (XmlNode node in xmlDoc.GetElementsByTagName("MainCurrency"))
                {
                    currentCurrency = node.InnerText;
                    node.InnerText = newCurrency;
                    break;
                }

                xmlDoc.Save(strFilePath);
            }

            return currentCurrency;
        }
    }
}
