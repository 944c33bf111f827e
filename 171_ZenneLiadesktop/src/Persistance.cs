/*
 * Keeps a per-system list of recently used projects in an XML file under the DesignXpert temp
 * folder, shaped as xml/items/item with one CDATA-wrapped child per field. AddActiveProject
 * appends an item, creating the file first when needed. GetRecentProjects and RemoveProject both
 * read every item, collapse duplicates by project name, sort newest first and rewrite the whole
 * file with at most the requested count. File access goes through lazily created helper properties
 * whose setters accept replacements, and one shared instance is handed out by Instance. The public
 * entry points log exceptions instead of throwing.
 */
using ZenneLia.desktop.interfaces;
using RenveRix.common.interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Xml;
using JalreTix;
using ZenneLia.desktop.utils;

namespace ZenneLia.desktop
{
    public class Persistance : IPersistance
    {
        /// <summary>
        /// Created on first access to Instance while holding _lock, so concurrent first calls get
        /// the same object.
        /// </summary>
        private static IPersistance _me = null;
        private static object _lock = new Object();

        private IHelper _commonHelper;
        private utils.IDxHelper _dxHelper;
        private IXmlHelper _xmlHelper;
        private SolreTo.ISynchronizerDependencyHelper _syncDependencyHelper=null;
        //constructor
        [ExcludeFromCodeCoverage]
        private Persistance()
        {
        }

        //Properties
        [ExcludeFromCodeCoverage]
        public static IPersistance Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_me == null)
                        _me = new Persistance();
                    return _me;
                }
            }
        }
        /// <summary>
        /// Each dependency property builds its default on first read and keeps it. Assigning
        /// through the setter replaces it, and assigning null makes the next read build the default
        /// again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal IHelper CommonHelper
        {
            get
            {
                if (_commonHelper == null)
                    _commonHelper = RenveRix.common.Helper.Instance;
                return _commonHelper;
            }
            set { _commonHelper = value; }
        }
        [ExcludeFromCodeCoverage]
        internal utils.IDxHelper DxHelperDependency
        {
            get
            {
                if (_dxHelper == null)
                    _dxHelper = utils.DxHelper.Instance;
                return _dxHelper;
            }
            set { _dxHelper = value; }
        }
        [ExcludeFromCodeCoverage]
        internal IXmlHelper XmlHelperDependency
        {
            get
            {
                if (_xmlHelper == null)
                    _xmlHelper = new ZenneLia.desktop.classes.XmlHelper();
                return _xmlHelper;
            }
            set { _xmlHelper = value; }
        }
        
        [ExcludeFromCodeCoverage]
        internal SolreTo.ISynchronizerDependencyHelper SynchDependencyHelper
        {
            get
            {
                if (_syncDependencyHelper == null)
                    _syncDependencyHelper = new SolreTo.SynchronizerDependencyHelper();
                return _syncDependencyHelper;
            }
            set { _syncDependencyHelper = value; }
        }

        public JalreTix.interfaces.ILogger DependencyLogger { get; set; }
        [ExcludeFromCodeCoverage]
        private JalreTix.interfaces.ILogger Logger
        {
            get
            {
                return DependencyLogger == null? ElterixLogger.Instance.DefaultLogger : DependencyLogger;
            }
        }
        //Methods
        public string GetPersistanceFilePath(string systemName)
        {
            // For a systemName of "Ecm" this gives the temp folder plus "\EcmPersistance.xml".
            // Reading DesignXpertTempPath also creates that folder if it is missing.
            return DxHelperDependency.DesignXpertTempPath + @"\" + systemName + "Persistance.xml";
        }

        /// <summary>
        /// connectorType is not read. Any failure, including a file without an items element, is
        /// logged and the item is not added.
        /// </summary>
        public void AddActiveProject(string systemName, RenveRix.common.Consts.ConnectorType connectorType, string fileUrl,string projectName, string projectSourceFilePath)
        {
            string xmlFileName = GetPersistanceFilePath(systemName);

            try
            {

                //create empty xml
                if (!CommonHelper.IsFileExist(xmlFileName))
                {
                    Logger.WriteDebug("Presistance.xml file not exist. create it");
                    CreateEmptyPersistanceFile(xmlFileName);
                }
                else
                {
                    Logger.WriteDebug("Presistance.xml exist.");
                }

                //insert new project to xml
                AddItemToPersistanceFile(xmlFileName, projectName, fileUrl, projectSourceFilePath);
                
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        [ExcludeFromCodeCoverage]
        internal void AddItemToPersistanceFile(string xmlFileName, string projectName, string fileUrl, string projectSourceFilePath)
        {
            XmlDocument xmlDoc = new XmlDocument();

            XmlHelperDependency.Load(xmlFileName, ref xmlDoc);
            // items must sit directly under the root element. If it is absent, rootNode is null
            // and AppendChild throws.
            XmlNode rootNode = xmlDoc.DocumentElement.SelectSingleNode("items");

            XmlNode newNode = xmlDoc.CreateElement("item");
            // The time is stored as CommonHelper.Now converted with ToString and is later read
            // back with DateTime.Parse, so both must use the same format.
            string newItem = CreateItem(projectName, fileUrl, CommonHelper.Now.ToString(), projectSourceFilePath);
            newNode.InnerXml = newItem;
            rootNode.AppendChild(newNode);
            XmlHelperDependency.Save(xmlFileName, ref xmlDoc);
        }

        internal  void CreateEmptyPersistanceFile(string xmlFileName)
        {
            // Writes the root and items layout that AddItemToPersistanceFile and
            // GetAllItemsFromPersistanceFile expect.
            string s = "<xml><items></items></xml>";

            XmlDocument xmlDoc = new XmlDocument();

            XmlHelperDependency.LoadXml(s, ref xmlDoc);

            XmlHelperDependency.Save(xmlFileName, ref xmlDoc);
        }
        /// <summary>
        /// Returns four sibling elements with no enclosing item, so callers must wrap it.
        /// AddItemToPersistanceFile sets it as an item element's InnerXml;
        /// PersistProjectsInPersistanceFile surrounds it with item tags. CDATA keeps characters
        /// such as &lt; and &amp; in names and paths from being parsed as markup.
        /// </summary>
        internal string CreateItem(string projectName, string fileUrl, string time, string projectSourceFilePath)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<projectName>");
            sb.Append("<![CDATA[" + projectName + "]]>");
            sb.Append("</projectName>");
            sb.Append("<fileUrl>");
            sb.Append("<![CDATA[" + fileUrl + "]]>");
            sb.Append("</fileUrl>");
            sb.Append("<time>");
            sb.Append("<![CDATA[" + time + "]]>");
            sb.Append("</time>");
            sb.Append("<sourceFilePath>");
            sb.Append("<![CDATA[" + projectSourceFilePath + "]]>");
            sb.Append("</sourceFilePath>");
            return sb.ToString();
        }

        [ExcludeFromCodeCoverage]
        public void RemoveProject(string systemName,string projectNameToRemove)
        {
            List<ECMProjectInfo> nowListRecentProjects = new List<ECMProjectInfo>();
            // Runs the normal trim-and-rewrite with a cap of 10, so removing one project also cuts
            // the file to the ten newest remaining items. The resulting list is discarded.
            GetRecentProjectsInner(systemName,10, ref nowListRecentProjects, projectNameToRemove);
        }

        [ExcludeFromCodeCoverage]
        public void GetRecentProjects(string systemName,int numPtojects, ref List<ECMProjectInfo> listRecentProjects)
        {
            // An empty name to remove skips nothing unless an item itself has an empty project
            // name.
            GetRecentProjectsInner(systemName, numPtojects, ref listRecentProjects, "");
        }

        /// <summary>
        /// A missing file returns early with only a warning, leaving listRecentProjects as the
        /// caller passed it. An exception, such as an unparsable time, has the same effect after it
        /// is logged.
        /// </summary>
        internal void GetRecentProjectsInner(string systemName,int numProjectMaxInFile, ref List<ECMProjectInfo> listRecentProjects,
                    string projectNameToRemove)
        {
            string xmlFileName = GetPersistanceFilePath(systemName);
            try
            {

                if (!CommonHelper.IsFileExist(xmlFileName))
                {

                    Logger.WriteWarning(systemName + "Persistance.xml does not exist");
                    return;
                }

                List<ECMProjectInfo> persistItemsBefore = GetAllItemsFromPersistanceFile(xmlFileName);

                PersistProjectsInPersistanceFile(persistItemsBefore, numProjectMaxInFile, projectNameToRemove, xmlFileName, ref listRecentProjects);

            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        internal void PersistProjectsInPersistanceFile(List<ECMProjectInfo> persistItemsBefore, int numProjectMaxInFile, string projectNameToRemove,
                                                    string xmlFileName, ref List<ECMProjectInfo> persistItemsAfter)
        {
            // The ref list is replaced, not appended to.
            persistItemsAfter = new List<ECMProjectInfo>();
            XmlDocument xmlDoc=null;

            //order by time properity
            var query = persistItemsBefore.OrderByDescending(item => item.Time);


            StringBuilder sb = new StringBuilder();
            sb.Append("<xml>");
            sb.Append("<items>");

            // count advances only for kept items, so a removed project does not use a slot. With
            // numProjectMaxInFile set to 10, the loop stops once count reaches 10. With 0 or less
            // it stops at once, and the file is rewritten with an empty items element.
            int count = 0;
            // OrderByDescending is stable, so items with equal times keep their file order.
            foreach (var item in query)
            {
                //save only the first numProjectMaxInFile projects
                if (count > numProjectMaxInFile - 1)  
                {
                    break;                          
                }
                if (item.ProjectName == projectNameToRemove)
                {
                    continue;
                }
                // Default DateTime.ToString has no fractional seconds, so any sub-second part of
                // Time is not written.
                string projectInfo = CreateItem(item.ProjectName, item.FileURL, item.Time.ToString(), item.SourceFilePath);
                sb.Append("<item>");
                sb.Append(projectInfo);
                sb.Append("</item>");
                count++;
                persistItemsAfter.Add(item);
            }

            sb.Append("</items>");
            sb.Append("</xml>");
            xmlDoc = new XmlDocument();

            XmlHelperDependency.LoadXml(sb.ToString(), ref xmlDoc);
            // The file is overwritten even when nothing was skipped or trimmed.
            XmlHelperDependency.Save(xmlFileName, ref xmlDoc);
        }

        /// <summary>
        /// Keeps only the last entry found for each project name, in document order. Since adds
        /// are appended, that is the newest duplicate.
        /// </summary>
        internal List<ECMProjectInfo> GetAllItemsFromPersistanceFile(string xmlFileName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlHelperDependency.Load(xmlFileName, ref xmlDoc);

            List<ECMProjectInfo> persistLsit = new List<ECMProjectInfo>();

            // The double slash matches items elements at any depth, not only under the root.
            XmlNodeList itemsNodes = xmlDoc.DocumentElement.SelectNodes("//items/item");

            foreach (XmlNode itemNode in itemsNodes)
            {
                
                // Each item needs all four children. If one is missing, SelectSingleNode returns
                // null and reading InnerText throws.
                string projectName = itemNode.SelectSingleNode("projectName").InnerText;
                string fileUrl = itemNode.SelectSingleNode("fileUrl").InnerText;
                string time = itemNode.SelectSingleNode("time").InnerText;
                string sourceFilePath = itemNode.SelectSingleNode("sourceFilePath").InnerText;

                persistLsit.RemoveAll(s => s.ProjectName == projectName);

                if (!persistLsit.Exists(s => s.ProjectName == projectName))
                {
                    // DateTime.Parse uses the current culture, so a time text it cannot read
                    // throws out of the whole read.
                    ECMProjectInfo persistItem = new ECMProjectInfo(projectName, fileUrl, DateTime.Parse(time), sourceFilePath);
                    persistLsit.Add(persistItem);
                }
            }

            return persistLsit;
        }
    }
}
