/*
 * Imports hub-hosted projects into the desktop application and answers a few hub queries for the
 * active project. DownloadProjectFromHub chooses, by the project's download scope, whether to
 * fetch a JSON description, an NPZ archive or both. It then closes any open copy of the project
 * and opens or creates a local file under GetDownloadPath. Next it writes the hub GUID, contacts,
 * locations, attributes and configuration items from the JSON into that project and saves it.
 * ParseArchive separately unpacks an archive into a working folder and reports its JSON text and
 * NPZ path.
 */
namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    using SevenZip;
    using BeldeTia.Contract;
    using DxAPI;
    using Solbetia.CCWCrossContractTranslator;
    using Solbetia.DXHubDAL;
    using Solbetia.Foundation.Configurator;
    using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
    using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
    using Solbetia.RoamingProfilesConfigurator;
    using BribeTia;
    using JalreTix;
    using JalreTix.interfaces;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;
    using Application = DxAPI.Application;
    using Project = DxAPI.Project;

    /// <summary>
    /// Holds no state; every member is static, and the hub calls go through the shared
    /// HubDAL.GetInstance(null) object.
    /// </summary>
    public class JNXImporter
    {
        #region JSON parsing
        /// <summary>
        /// Walks a product tree depth-first, adding a node's ClientID before its children's. Empty
        /// or null ids are skipped and duplicates are kept.
        /// </summary>
        private static void CollectClientIds(List<string> list, ProductTreeItem pti)
        {
            if (!string.IsNullOrEmpty(pti.ClientID))
            {
                list.Add(pti.ClientID);
            }
            if (pti.Children != null)
            {
                foreach (ProductTreeItem item in pti.Children)
                {
                    CollectClientIds(list, item);
                }
            }
        }

        /// <summary>
        /// Unpacks every archive entry into an "Unzip" subfolder. It then returns the text of a
        /// JSON entry and the path of an NPZ entry through the ref parameters. Both are reset
        /// first, so a false result leaves them null unless one of them was found. The result is
        /// true only when both were found, and if there are several of a type the last one wins.
        /// </summary>
        internal static bool ParseArchive(string filePath, string workingFolderPath, ref string nprPath, ref string json)
        {
            nprPath = null;
            json = null;
            string unzipPath = workingFolderPath + @"\Unzip";
            Directory.CreateDirectory(unzipPath);
            using (var szfe = new SevenZipExtractor(filePath))
            {
                for (int i = 0; i < szfe.FilesCount; i++)
                {
                    // Only the entry's file name is kept, so entries from different archive
                    // folders land side by side, and a later entry with the same name overwrites
                    // an earlier one.
                    string filename = unzipPath + @"\" + Path.GetFileName(szfe.ArchiveFileData[i].FileName);
                    using (FileStream fs = new FileStream(filename, FileMode.Create))
                    {
                        szfe.ExtractFile(i, fs);
                    }
                    // Upper-casing makes the extension match case-insensitive, so "data.json" and
                    // "DATA.JSON" are treated alike.
                    string ext = Path.GetExtension(filename).ToUpper();
                    if (ext == ".JSON")
                    {
                        json = File.ReadAllText(filename);
                    }
                    else if (ext == ".NPZ")
                    {
                        nprPath = filename;
                    }
                }
            }
            return !string.IsNullOrEmpty(nprPath) && !string.IsNullOrEmpty(json);
        }
        #endregion

        #region Hub methods
        /// <summary>
        /// Resolves a local project id to its ".Hub Proj Guid" attribute and delegates to the
        /// string overload. Returns false when the project is not found or has no GUID.
        /// </summary>
        public static bool DownloadProjectFromHub(int projId, string projName)
        {
            Project proj = Project.GetProject(projId);
            if (proj != null)
            {
                string projGuid = proj.GetAttributeValue(".Hub Proj Guid");
                if (string.IsNullOrEmpty(projGuid) == false)
                {
                    return DownloadProjectFromHub(projGuid, projName);
                }
            }
            return false;

        }


        /// <summary>
        /// Downloads the hub project with the given id and leaves it saved as a local project.
        /// Returns false if the JSON fetch or parse fails, or if the local project cannot be
        /// opened. The wait cursor set here is put back before the final return.
        /// </summary>
        public static bool DownloadProjectFromHub(string projId, string projName)
        {
            var cacheCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            string downloadProjectFolder = Application.GetTempFolder(true);
            string npzPath = string.Empty;
            HubDAL hubDal = HubDAL.GetInstance(null);
            NProject nproj = null;
            // The scope is lower-cased before comparison; the values acted on are "json", "both",
            // "npz" and "uploading", and an empty scope falls back to "both".
            string downloadScope = hubDal.HubGetProjectDownloadScope(projId).ToLower();
            if (string.IsNullOrEmpty(downloadScope))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("HubGetProjectDownloadScope failed. Set value=both");
                downloadScope = "both";
            }
            if (downloadScope.Equals("json") || downloadScope.Equals("both"))
            {
                // An empty JSON response abandons the whole import, even when the scope also asks
                // for the archive.
                string jsonFromFlurryProject = hubDal.GetProjectWithConfigurations(projId);
                if (string.IsNullOrEmpty(jsonFromFlurryProject))
                {
                    Cursor.Current = cacheCursor;
                    return false;
                }

                try
                {
                    nproj = JsonConvert.DeserializeObject<NProject>(jsonFromFlurryProject);
                }
                catch (WebException wEx)
                {
                    if (wEx.Response != null)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError("DownloadProjectFromHub failed " + wEx +
                            "\r\n" + new StreamReader(wEx.Response.GetResponseStream()).ReadToEnd());
                    }
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("DownloadProjectFromHub failed " + ex);
                    Cursor.Current = cacheCursor;
                    return false;
                }
                // A successful deserialization that still yields null means there is nothing to
                // import.
                if (nproj == null)
                {
                    return false;
                }
            }
            if (downloadScope.Equals("both") || downloadScope.Equals("npz") || downloadScope.Equals("uploading"))
            {
                // The archive goes to the temporary folder under a fixed name. If the download
                // fails, npzPath is cleared, so the project is opened from the target path instead
                // of copied from the archive.
                npzPath = Path.Combine(downloadProjectFolder, "darj.npz");
                if (!hubDal.DownloadProject(projId, npzPath))
                {
                    ElterixLogger.Instance.DefaultLogger.WriteWarning("Project doesn't exist in Project Repository.");
                    npzPath = string.Empty;
                }
            }

            bool isOpprProject = false;
            try
            {
                // The project counts as an opportunity when the response parses to an object that
                // has values and whose text contains no "null". An empty response leaves the flag
                // false.
                string lastAction = hubDal.GetOpportunityInfoByProjectId(projId);
                if (!string.IsNullOrEmpty(lastAction))
                {
                    JObject jobj = JsonConvert.DeserializeObject<JObject>(lastAction);
                    isOpprProject = jobj.HasValues && !jobj.ToString().Contains("null");

                }
            }
            catch (Exception)//if no permision to call, skip GetOpportunityInfoByProjectId
            {

            }

            string fullFileName = string.Empty;
            string name = string.Empty;
            string nameOSprooven = string.Empty;
            Project currentProject = Application.ActiveApplication.ActiveProject;
            Project projectNpr = null;
            int openResult = 0;
            // A project that is already active with the same hub GUID is closed first, so its file
            // can be replaced.
            if (currentProject != null)
            {
                string currentPid = currentProject.GetAttributeValue(".Hub Proj Guid");
                if (!string.IsNullOrEmpty(currentPid) && currentPid.Equals(projId))
                {
                    Application.CloseProject(currentProject, true);
                }
            }
            if (openResult == 0)
            {
                if (string.IsNullOrEmpty(fullFileName))
                {
                    // The target folder is <download path>\<projId>, creating both levels as
                    // needed.
                    string downloadPath = GetDownloadPath();
                    if (!Directory.Exists(downloadPath))
                        Directory.CreateDirectory(downloadPath);
                    downloadPath = Path.Combine(downloadPath, projId);
                    if (!Directory.Exists(downloadPath))
                        Directory.CreateDirectory(downloadPath);
                    // The JSON project name is preferred, and the caller's projName is used when
                    // the JSON has none.
                    name = string.IsNullOrEmpty(nproj?.Name) ? projName : nproj.Name;
                    nameOSprooven = name;
                    string fileExtension = ".npz";
                    char[] separators = Path.GetInvalidFileNameChars();
                    // Replaces each character that is invalid in a file name with a space,
                    // scanning from the end until none remain. For example, on Windows "A/B:C"
                    // becomes "A B C".
                    int start = nameOSprooven.LastIndexOfAny(separators);
                    while (start > -1)
                    {
                        StringBuilder nameOSproovenStrBuild = new StringBuilder(nameOSprooven);
                        nameOSproovenStrBuild[start] = ' ';
                        nameOSprooven = nameOSproovenStrBuild.ToString();
                        start = nameOSprooven.LastIndexOfAny(separators);
                    }
                    fullFileName = Path.Combine(downloadPath, nameOSprooven) + fileExtension;

                    // Any project already open from the same file path is closed before the file
                    // is overwritten or reopened.
                    Project projShitcase = Application.GetProjectOpenedByPathName(fullFileName);
                    if (projShitcase != null)
                    {
                        Application.CloseProject(projShitcase, true);
                    }
                }
                // Without a downloaded archive, the target path is opened with the second argument
                // true. Otherwise the archive is copied over the target, replacing any existing
                // file, and opened with false.
                if (string.IsNullOrEmpty(npzPath))
                    projectNpr = Application.OpenProjectEx(fullFileName, true);
                else
                {
                    File.Copy(npzPath, fullFileName, true);
                    projectNpr = Application.OpenProjectEx(fullFileName, false);
                }

                if (projectNpr == null)
                    return false;
            }

            // Tags the project with its hub GUID and sets "CCW Mode". Later runs of
            // GetProjectQuoteId and the numeric overload read this GUID back.
            projectNpr.SetAttributeValue(Properties.Resources.Project_Repository, ".Hub Proj Guid", projId);
            projectNpr.SetAttributeValue("General", "CCW Mode", "1");
            if (isOpprProject)
            {
                projectNpr.SetAttributeValue(Properties.Resources.Project_Repository, ".Hub Opportunity", "1");

            }

            // Hub locations are translated into a location set and applied to the project by its
            // local id.
            if (nproj?.ProjectLocations != null && nproj.ProjectLocations.Any())
            {
                var locationSet = Translator.GenerateCCWLocationSet(new NLocationSet() { Locations = nproj.ProjectLocations.ToList() });
                ParamsExplorer.UpdateLocationSetForProject(projectNpr.GetProjectID(), locationSet, true);
            }


            if (nproj?.Contacts != null && nproj.Contacts.Count > 0)
            {
                foreach (NContact projectContact in nproj.Contacts)
                {
                    AddContact(projectNpr, projectContact);
                }
            }
            // Configuration import runs between BeginAction and EndAction with the same "JSON
            // Import" name, so the steps up to EndAction form one named action.
            if (nproj?.ProjectConfigurations != null)
            {
                Application.ActiveApplication.BeginAction("JSON Import");
                // Client ids from the whole configuration tree are gathered so the sync info can
                // match existing project items to incoming ones.
                List<string> clientIdsList = new List<string>();

                foreach (ProductTreeItem pti in nproj.ProjectConfigurations)
                {
                    CollectClientIds(clientIdsList, pti);
                }

                // set attributes
                Dictionary<string, string> attributes = nproj?.Attributes?.GroupBy(cur => cur.Key)
                    .ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault()?.Value);


                // Duplicate attribute keys keep only their first value: [a=1, a=2, b=3] becomes
                // {a:1, b:3}. If the JSON has no attributes, the dictionary passed here is null.
                projectNpr.SetAttributesForGroup(Constants.HubGroupName, Constants.HubAttrPrefix, attributes);

                projectNpr.SetCustomVersion(nproj.CustomVersion);

                // The sync info is disposed when the sync ends. ForceDeleteProjectItems is set
                // before the sync so it applies during SyncBySafePtr.
                using (ProjectSyncByPtrInfo syncInfo = projectNpr.GetProjectSyncByPtrInfo(clientIdsList, hubDal.HubServerIdAttribute))
                {
                    syncInfo.ForceDeleteProjectItems = true;
                    DxAPI.Project proj = projectNpr;
                    // Configures id handling for generated devices: client, server and UID ids are
                    // taken over. The two maps from the sync info link incoming ids to existing
                    // objects.
                    IDHandlerInfo info = new IDHandlerInfo()
                    {
                        TakeClientID = true,
                        TakeServerID = true,
                        ProjectID = projectNpr.GetProjectID(),
                        TakeNbjUIDAsClientID = true,
                        UIDToNobjIDMap = syncInfo.UIDToNObjID,
                        attributeNameForServerID = hubDal.HubServerIdAttribute,
                        ServerIDToNobjIDMap = syncInfo.ServerIDToNObjID,
                        ForcedUseLibLightDevice = true
                    };

                    // Syncs the project's items against the design items of the configuration
                    // tree, and each item is built by DeviceGenerator using the id settings above.
                    proj.SyncBySafePtr(nproj.ProjectConfigurations?.GetDesignItems()?.ToList(), cur => DeviceGenerator.GenerateFromProductTreeItem(info, cur), null, syncInfo);

                }
                var features = hubDal.SupportLinks;
                if (!string.IsNullOrEmpty(projectNpr.Name))
                {
                    // If sanitizing changed the name, the original hub name is stored; otherwise
                    // the project's own name is stored. For example, "A/B" is stored as "A/B", not
                    // "A B".
                    if (name != nameOSprooven)
                    {
                        projectNpr.SetAttributeValue("General", "Hub Project Name", name);
                    }
                    else
                    {
                        projectNpr.SetAttributeValue("General", "Hub Project Name", projectNpr.Name);
                    }
                }
                Dictionary<string, IEnumerable<ProductTreeItem>> advisorItems = nproj?.ProjectConfigurations?.GetAdvisorsRelatedItems();
                // The project's current advisor list is read before any advisor is updated, so it
                // reflects the state before this import.
                IEnumerable<string> currentAdvisorRelatedChildren = projectNpr.SXRelatedAdvisors;

                if (advisorItems != null)
                {
                    // Each advisor named in the JSON gets its children replaced by the items
                    // listed for it.
                    foreach (KeyValuePair<string, IEnumerable<ProductTreeItem>> pair in advisorItems)
                    {
                        projectNpr.InvokeAdvisorWithMethod(pair.Key, cur => { AdvisorHelper.UpdateAdvisorChildren(cur, true, pair.Value, null); });
                    }

                }

                if (currentAdvisorRelatedChildren != null)
                {
                    // Advisors that the project had but the JSON no longer lists are updated with
                    // no items.
                    foreach (string childName in currentAdvisorRelatedChildren)
                    {
                        if (advisorItems == null || !advisorItems.ContainsKey(childName))
                        {
                            projectNpr.InvokeAdvisorWithMethod(childName, cur => { AdvisorHelper.UpdateAdvisorChildren(cur, true, null, null); });
                        }
                    }
                }

                Application.ActiveApplication.EndAction("JSON Import");
            }
            // ExternalProjectSource is forced to false only for the save and then restored to its
            // previous value.
            bool cacheExternalSource = Application.ExternalProjectSource;

            Application.ExternalProjectSource = false;
            Application.ActiveApplication.SaveProject(projectNpr);
            Application.ExternalProjectSource = cacheExternalSource;
            Cursor.Current = cacheCursor;
            return true;
        }

        /// <summary>
        /// Uses the roaming-profile download path if one is set. Otherwise it uses a fixed
        /// subfolder of the user's Personal (Documents) folder, whose existence is not checked
        /// here.
        /// </summary>
        public static string GetDownloadPath()
        {
            string downloadPath = RoamingModel.HubDownloadPath;
            if (string.IsNullOrEmpty(downloadPath))
            {
                downloadPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SolbetiaDownloads");
            }
            return downloadPath;
        }

        /// <summary>
        /// Asks the hub whether the given id and version may be opened; any exception is logged and
        /// treated as false.
        /// </summary>
        public static bool CanOpenNdsaNdr(string ndrId, string ndrVersion)
        {
            try
            {
                return HubDAL.GetInstance(null).CanOpenNdsaNdr(ndrId, ndrVersion);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("CanOpenNdsaNdr\u00A0failed:\u00A0Exception\u00A0=\u00A0\u00A0" + ex);
                return false;
            }
        }

        /// <summary>
        /// Fetches the quote id for the active project's hub GUID and returns it as "Major/Minor",
        /// also storing it as the "HubProjectQuoteId" attribute. For example, Major 3 and Minor 1
        /// give "3/1". It returns an empty string when there is no active project or no GUID (after
        /// showing a message), when either key is missing, or on any exception.
        /// </summary>
        public static string GetProjectQuoteId()
        {
            Project pj = Application.ActiveApplication.ActiveProject;
            if (pj != null)
            {
                string projGuid = pj.GetAttributeValue(".Hub Proj Guid");

                if (string.IsNullOrEmpty(projGuid))
                {
                    MessageBox.Show(Properties.Resources.JNXExporter_Share_You_have_not_uploaded_this_project_yet__Upload_the_project_to_ + Properties.Resources.Project_Repository, Properties.Resources.Project_Repository,
                                    MessageBoxButtons.OK);
                    return string.Empty;
                }

                try
                {
                    JObject jResult = JsonConvert.DeserializeObject<JObject>(HubDAL.GetInstance(null).GetProjectQuoteId(projGuid));
                    if (jResult.TryGetValue("Major", out JToken Major) && jResult.TryGetValue("Minor", out JToken Minor))
                    {
                        string projQuoteInfo = Major?.ToString() + "/" + Minor?.ToString();
                        pj.SetAttributeValue(Properties.Resources.Project_Repository, "HubProjectQuoteId", projQuoteInfo);
                        return projQuoteInfo;
                    }

                }
                catch (Exception e)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("GetProjectQuoteId failed " + e);
                }

                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Copies contact details into role-specific project attributes. Only CUSTOMER and SE roles
        /// are written, and other roles are ignored. For SE, only FirstName is used, stored as
        /// SEName.
        /// </summary>
        private static void AddContact(Project proj, NContact projectContact)
        {
            if (projectContact.Role == NContactRole.CUSTOMER)
            {
                proj.SetAttributeValue(Properties.Resources.Project_Repository, "CustomerFirstName", projectContact.FirstName);
                proj.SetAttributeValue(Properties.Resources.Project_Repository, "CustomerLastName", projectContact.LastName);
                proj.SetAttributeValue(Properties.Resources.Project_Repository, "CustomerPhone", projectContact.Phone);
                proj.SetAttributeValue(Properties.Resources.Project_Repository, "CustomerFax", projectContact.Fax);
                proj.SetAttributeValue(Properties.Resources.Project_Repository, "CustomerEmail", projectContact.Email);
                proj.SetAttributeValue(Properties.Resources.Project_Repository, ".Customer Id", projectContact.Id.ToString());
            }
            else if (projectContact.Role == NContactRole.SE)
            {
                proj.SetAttributeValue(Properties.Resources.Project_Repository, "SEName", projectContact.FirstName);
                proj.SetAttributeValue(Properties.Resources.Project_Repository, "SEPhone", projectContact.Phone);
                proj.SetAttributeValue(Properties.Resources.Project_Repository, "SEEmail", projectContact.Email);
                proj.SetAttributeValue(Properties.Resources.Project_Repository, "SEFax", projectContact.Fax);
                proj.SetAttributeValue(Properties.Resources.Project_Repository, ".se Id", projectContact.Id.ToString());
            }
        } 
        #endregion
    }
}
