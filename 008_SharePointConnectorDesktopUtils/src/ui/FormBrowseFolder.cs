/*
 * Builds a lazily loaded folder tree for a SharePoint site. The constructor adds the document
 * libraries as top nodes, each with a placeholder child. Expanding a node sends a WebDAV PROPFIND
 * that replaces the placeholder with sub-folders and, in project mode, .npz/.npr files. A node's
 * Name marks its kind ("folder", "file" or "placeholder"), and its Tag holds the full URL that
 * SelectPath matches against and OK returns. SelectPath runs after the libraries are added, and
 * each folder it expands costs a network request.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using SharePointConnector;

namespace SharePointConnectorDesktopUtils.ui
{
    /// <summary>
    /// Browses a SharePoint site: its document libraries and their folders, and in project mode
    /// the project files in them. It opens on the site of the configuration's target URL with the
    /// folders of initUrl expanded and the deepest one found selected. OK returns the chosen
    /// folder (library mode) or file (project mode) as a full URL.
    /// </summary>
    public class FormBrowseFolder : Form
    {
        public enum Mode { BrowseLibrary, BrowseProject }

        private readonly TreeView treeViewFolders = new TreeView();
        private readonly Button buttonOK = new Button();
        private readonly Mode _mode;
        private readonly ICredentials _cred;
        private readonly string _siteUrl;

        public FormBrowseFolder(string initUrl, Mode mode, string sharePointXmlPath, ICredentials cred, bool isPublishLocationAutomaticMode)
        {
            _mode = mode;
            _cred = cred;
            // Trailing slashes are stripped so that child URLs can be built by joining with a
            // single "/".
            _siteUrl = SharePointUrlHelper.GetRootSiteUrl(sharePointXmlPath, initUrl ?? "").TrimEnd('/');
            Text = mode == Mode.BrowseProject ? "Open a project from SharePoint" : "Select the publish location";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 360);
            treeViewFolders.Name = "treeViewFolders";
            treeViewFolders.Location = new Point(12, 12);
            treeViewFolders.Size = new Size(396, 300);
            // Children are loaded before the node opens, so the placeholder is replaced in time to
            // be drawn.
            treeViewFolders.BeforeExpand += (s, e) => LoadChildren(e.Node);
            // OK is enabled only for the node kind this mode returns: folders when choosing a
            // publish location, files when opening a project.
            treeViewFolders.AfterSelect += (s, e) => buttonOK.Enabled = IsSelectable(e.Node);
            buttonOK.Name = "buttonOK";
            buttonOK.Text = "OK";
            buttonOK.Location = new Point(252, 324);
            buttonOK.Enabled = false;
            buttonOK.Click += (s, e) => { SelectedLocation = (string)treeViewFolders.SelectedNode.Tag; DialogResult = DialogResult.OK; };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 324) };
            CancelButton = cancel;
            Controls.AddRange(new Control[] { treeViewFolders, buttonOK, cancel });

            string errMsg;
            RenveRix.common.Consts.ReturnCode rc = RenveRix.common.Consts.ReturnCode.Success;
            // A null list of libraries is treated as empty, which leaves the tree with no nodes.
            List<DocLibHelper.SharePointListInfo> libraries = DocLibHelper.GetAllDocumentLibraries(cred, _siteUrl, out errMsg, ref rc);
            // Each library's URL is the site URL plus its list name with the dots removed.
            foreach (DocLibHelper.SharePointListInfo library in libraries ?? new List<DocLibHelper.SharePointListInfo>())
                treeViewFolders.Nodes.Add(FolderNode(library.LibraryTitle, _siteUrl + "/" + DocLibHelper.RemoveDotsFromDocumentLibraryName(library.ListName)));
            // Runs after the top nodes exist, because the search starts at that level.
            SelectPath((initUrl ?? "").TrimEnd('/'));
        }

        /// <summary>
        /// Expands the folders on the way to url and selects the deepest one that exists
        /// </summary>
        private void SelectPath(string url)
        {
            TreeNodeCollection level = treeViewFolders.Nodes;
            TreeNode found = null;
            // Each pass searches one level for a folder whose URL equals url or is a prefix of it
            // at a "/" boundary. For example, a node ending "/Doc" does not match a url ending
            // "/Docs/A", because "/Doc/" is not a prefix of it.
            while (level != null)
            {
                TreeNode match = null;
                foreach (TreeNode node in level)
                {
                    string nodeUrl = (string)node.Tag;
                    // If several nodes on one level match, the last one wins.
                    if (node.Name == "folder" && (url.Equals(nodeUrl, StringComparison.OrdinalIgnoreCase) || url.StartsWith(nodeUrl + "/", StringComparison.OrdinalIgnoreCase)))
                        match = node;
                }
                if (match == null) break;
                found = match;
                // An exact match ends the walk without expanding. Otherwise Expand fires
                // BeforeExpand, which loads the children that the next pass searches.
                if (url.Equals((string)match.Tag, StringComparison.OrdinalIgnoreCase)) break;
                match.Expand();
                level = match.Nodes;
            }
            // When no library matches, nothing is selected and OK stays disabled.
            if (found != null) treeViewFolders.SelectedNode = found;
        }

        /// <summary>
        /// The chosen folder or file URL, set when the user presses OK
        /// </summary>
        public string SelectedLocation { get; private set; }

        public static string DecodeURL(string url)
        {
            return Uri.UnescapeDataString(url ?? "");
        }

        private static TreeNode FolderNode(string text, string url)
        {
            TreeNode node = new TreeNode(text) { Tag = url, Name = "folder" };
            // The placeholder gives the node an expand sign before its contents are known, and it
            // marks the node as not yet loaded.
            node.Nodes.Add(new TreeNode("...") { Name = "placeholder" });
            return node;
        }

        private bool IsSelectable(TreeNode node)
        {
            return node != null && (_mode == Mode.BrowseProject ? node.Name == "file" : node.Name == "folder");
        }

        /// <summary>
        /// Lists a folder once, when it is first expanded: sub-folders, and project files in
        /// project mode.
        /// </summary>
        private void LoadChildren(TreeNode node)
        {
            // Only a node whose sole child is the placeholder gets loaded. After that it holds
            // real children or none, so expanding it again sends no request.
            if (node.Nodes.Count != 1 || node.Nodes[0].Name != "placeholder") return;
            // The node is cleared before the request, so a failed listing leaves the folder empty,
            // and later expansions do not try it again.
            node.Nodes.Clear();
            string url = (string)node.Tag;
            try
            {
                foreach (KeyValuePair<string, bool> entry in ListFolder(url))
                {
                    string childUrl = url + "/" + entry.Key;
                    // Files other than .npz/.npr are never shown, and no files at all are shown in
                    // library mode.
                    if (entry.Value)
                        node.Nodes.Add(FolderNode(entry.Key, childUrl));
                    else if (_mode == Mode.BrowseProject && (entry.Key.EndsWith(".npz", StringComparison.OrdinalIgnoreCase) || entry.Key.EndsWith(".npr", StringComparison.OrdinalIgnoreCase)))
                        node.Nodes.Add(new TreeNode(entry.Key) { Tag = childUrl, Name = "file" });
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the user sees an empty folder.
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }
        }

        /// <summary>
        /// WebDAV PROPFIND with Depth 1: the entries directly in a folder, by display name, true
        /// for folders. The folder itself is left out.
        /// </summary>
        private IEnumerable<KeyValuePair<string, bool>> ListFolder(string url)
        {
            HttpWebRequest r = (HttpWebRequest)WebRequest.Create(url);
            r.Method = "PROPFIND";
            r.Credentials = _cred;
            r.Headers["Depth"] = "1";
            r.Headers["translate"] = "f";
            using (StreamWriter w = new StreamWriter(r.GetRequestStream())) w.WriteLine();
            XmlDocument x = new XmlDocument();
            using (WebResponse response = r.GetResponse())
                x.Load(response.GetResponseStream());
            XmlNamespaceManager ns = new XmlNamespaceManager(x.NameTable);
            ns.AddNamespace("D", "DAV:");
            List<KeyValuePair<string, bool>> entries = new List<KeyValuePair<string, bool>>();
            foreach (XmlNode response in x.SelectNodes(".//D:multistatus/D:response", ns))
            {
                // Each href is URL-decoded and its trailing slash removed, so the names are
                // readable and can be compared with the requested path.
                string href = Uri.UnescapeDataString(response.SelectSingleNode("D:href", ns).InnerText).TrimEnd('/');
                // The reply also lists the folder itself. That entry is recognised by an href
                // ending with the requested URL's decoded path, and it is skipped.
                if (href.EndsWith(Uri.UnescapeDataString(new Uri(url).AbsolutePath).TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
                    continue;
                XmlNode isFolder = response.SelectSingleNode("D:propstat/D:prop/D:isFolder", ns);
                // The entry's name is the last path segment. An entry counts as a folder only when
                // isFolder reads "t" in any case; an entry without that property counts as a file.
                entries.Add(new KeyValuePair<string, bool>(href.Substring(href.LastIndexOf('/') + 1), isFolder != null && isFolder.InnerText.ToLower() == "t"));
            }
            return entries;
        }
    }
}
