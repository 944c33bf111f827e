/*
 * Decides which private content zip files need downloading by comparing each file's server
 * Last-Modified time with the time stored from the previous check.
 * GetPrivateContentFilesInfoToDwonload loads the client's list and clears its dates. It copies
 * stored dates from the service's own XML copy in the updater root folder, queries each URL with
 * an HTTP HEAD request and saves the updated list back to that copy. Local zips under
 * PrivateContentRootFolder are deleted when their entry is dropped, their date cannot be fetched
 * or a newer one appears. After a download, RemovePrivateContentFilesDate clears the stored date
 * of each file that did not arrive, so the next check offers it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using System.ServiceModel;
using log4net;
using UpdaterUtils;
using UpdaterServiceSetting;

namespace UpdaterService
{
	/// <summary>
	/// XML form of a private content list: a root element SR holding an LU array of Z items, each
	/// with the file name as text and a LastModified attribute. Both the client's list and the
	/// service's stored copy use this shape.
	/// </summary>
	[Serializable]
	[XmlRoot("SR")]
	public class PrivateContentXmlFile
	{
		[XmlArray("LU")]
		[XmlArrayItem("Z", typeof(PrivateContentFileInfo))]
		public List<PrivateContentFileInfo> FileList { get; set; }

		//====================================================
		// Chared Data
		//====================================================
		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		//====================================================
		// Method
		//====================================================
		public void MergeWithServiceFile(PrivateContentXmlFile serviceXml)
		{
			// A missing or unreadable stored copy leaves the client's list as it is, with all
			// dates empty, so every reachable file will look newer. FileList of this instance must
			// not be null; the caller checks it before merging.
			if (serviceXml != null && serviceXml.FileList != null)
			{
				foreach (var serviceFileInfo in serviceXml.FileList)
				{
					// Names match after trimming and ignoring case, so ' Pack.zip' and 'pack.ZIP'
					// pair up.
					var userFileInfo = FileList.Find(file => file.AreFileNamesEqual(serviceFileInfo));
					if (userFileInfo != null)
					{
						// Carry the previously stored date over to the client entry, whose own
						// date was cleared before merging.
						userFileInfo.LastModified = serviceFileInfo.LastModified;
					}
					else
					{
						// The stored entry is no longer in the client's list, so its local zip is
						// removed.
						PrivateContentHelper.DeletePrivateContentFile(serviceFileInfo);
					}
				}
			}
		}

        /// <summary>
        /// Returns null when the file cannot be opened or parsed, in which case the exception is
        /// logged, or when its root element is not SR.
        /// </summary>
        public static PrivateContentXmlFile LoadFromFile(string file)
		{
	        try
	        {
                var serializer = new XmlSerializer(typeof(PrivateContentXmlFile));

				using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
				using (var reader = XmlReader.Create(fs))
				{
					if (serializer.CanDeserialize(reader))
					{
						return serializer.Deserialize(reader) as PrivateContentXmlFile;
					}
				}
	        }
	        catch (Exception ex)
	        {
		        _log.ErrorFormat("Exception while trying to get private content. <xml path = {0}> <Message = {1}>", file, ex.Message);
	        }

	        return null;
		}

        /// <summary>
        /// Overwrites the file; a failure is logged and not reported to the caller.
        /// </summary>
        public static void SaveToFile(PrivateContentXmlFile privateContentXml, string fileName)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(PrivateContentXmlFile));
                using (var writer = new StreamWriter(fileName))
                {
                    // Save to file
                    serializer.Serialize(writer, privateContentXml);
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to get private content. <xml path = {0}> <Message = {1}>", fileName, ex.Message);
            }
        }
	}

	[Serializable]
	public class PrivateContentFileInfo
	{
		/// <summary>
		/// The file name is the element's text, so it may carry surrounding whitespace, which
		/// AreFileNamesEqual trims.
		/// </summary>
		[XmlText]
		public string FileName { get; set; }

		/// <summary>
		/// Holds a time written with the invariant culture; an empty value parses to
		/// DateTime.MinValue and so counts as older than any real server date.
		/// </summary>
		[XmlAttribute("LastModified")]
		public string LastModified { get; set; }

		public PrivateContentFileInfo() { }

		public PrivateContentFileInfo(string fileName, string lastModified)
		{
			FileName = fileName;
			LastModified = lastModified;
		}

		public bool AreFileNamesEqual(PrivateContentFileInfo other)
		{
			var filename = FileName.Trim();
			var otherName = other.FileName.Trim();
			return filename.Equals(otherName, StringComparison.CurrentCultureIgnoreCase);
		}
	}

	public class PrivateContentHelper
	{
		//====================================================
		// Static Properties
		//====================================================
		public static string PrivateContentRootFolder { get; set; }

		//====================================================
		// Chared Data
		//====================================================
		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		//====================================================
		// Methods
		//====================================================
		public static List<string> GetPrivateContentFilesInfoToDwonload(string origXmlPath, System.Net.IWebProxy proxy, bool saveNewDates)
		{
			// Returns null, with nothing saved, when the client's XML cannot be loaded.
			PrivateContentXmlFile userPrivateContentXml = PrivateContentXmlFile.LoadFromFile(origXmlPath);

			if (userPrivateContentXml == null || userPrivateContentXml.FileList == null)
			{
				_log.ErrorFormat("Could not load original private content xml. <PrivateContentXmlPath = {0}>", origXmlPath);
				return null;
			}

			// Clearing the client's own dates makes the service's stored copy the only source of
			// previous dates, which the merge below applies.
			RemoveDatesFromFileInfosList(userPrivateContentXml.FileList);

			var storedXmlPath = GetServicePrivateContentXmlPath();
			var servicePrivateContentXml = PrivateContentXmlFile.LoadFromFile(storedXmlPath);

			userPrivateContentXml.MergeWithServiceFile(servicePrivateContentXml);

			// With saveNewDates false this is a dry run: dates change in memory only, and no local
			// file is deleted and no XML is written.
			var filesList = GetAndSetFilesDate(userPrivateContentXml, proxy, saveNewDates);
			if (saveNewDates)
			{
				//save this xml - this is what i will work with
				PrivateContentXmlFile.SaveToFile(userPrivateContentXml, storedXmlPath);
			}

			return filesList;
		}

		private static List<string> GetAndSetFilesDate(PrivateContentXmlFile userXml, System.Net.IWebProxy proxy, bool saveNewDates)
		{
			List<string> filesList = new List<string>();
			
			foreach (var contentFileInfo in userXml.FileList)
			{
				DateTime previousLastModified;
				// An empty or unparsable date leaves previousLastModified at DateTime.MinValue.
				DateTime.TryParse(contentFileInfo.LastModified, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out previousLastModified);
				
				var lastModified = GetLastModifiedFileDateFromWeb(contentFileInfo.FileName, proxy);
				// A failed HEAD request yields DateTime.MinValue, which is never newer, so the
				// entry is not listed; its local zip is deleted and its date cleared so a later
				// check retries it.
				if (lastModified == DateTime.MinValue && saveNewDates)
				{
					_log.InfoFormat("Could not get private content file date - will delete file from disk (if exists). <File: {0}>", contentFileInfo.FileName);
					DeletePrivateContentFile(contentFileInfo);
					contentFileInfo.LastModified = "";
				}

				// Example: stored 10:00:00 and server 10:05:00 adds the URL and records the new
				// time; equal times skip the file, which works because milliseconds are stripped
				// on both sides.
				if (lastModified > previousLastModified)
				{
					filesList.Add(contentFileInfo.FileName);
					contentFileInfo.LastModified = lastModified.ToString(System.Globalization.CultureInfo.InvariantCulture);
					if (saveNewDates)
					{
						// The old local copy is removed so the download replaces it.
						DeletePrivateContentFile(contentFileInfo);
					}
				}
			}

			// Null, not an empty list, signals that nothing needs downloading.
			return !filesList.Any() ? null : filesList;
		}

		/// <summary>
		/// Remove all dates from list of PrivateContentFileInfo
		/// </summary>
		/// <param name="xmlFileInfosList"></param>
		private static void RemoveDatesFromFileInfosList(IEnumerable<PrivateContentFileInfo> xmlFileInfosList)
		{
			foreach (var fileInfo in xmlFileInfosList)
			{
				fileInfo.LastModified = string.Empty;
			}
		}

		/// <summary>
		/// A HEAD request fetches only headers, not the zip. The timeout comes from the
		/// PrivateContentDateRequestTimeout setting, defaulting to 2000 ms, and any failure returns
		/// DateTime.MinValue.
		/// </summary>
		private static DateTime GetLastModifiedFileDateFromWeb(string url, System.Net.IWebProxy proxy)
		{
			DateTime lastModified = DateTime.MinValue;
			try
			{
				var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(new Uri(url));
				request.Method = "HEAD";
				request.Proxy = proxy;
				request.Timeout = Utils.GetValFromAppConfig("PrivateContentDateRequestTimeout", 2000, "Updater");

				using (var response = (System.Net.HttpWebResponse)request.GetResponse())
				{
					lastModified = response.LastModified;
				}
			}
			catch (Exception ex)
			{
				_log.ErrorFormat("Exception while trying to get web date <file = {0}> <Message = {1}>.", url, ex.Message);
			}

			// Strip ms from lastModified, for consistent comparison with contentFile
			lastModified = new DateTime(lastModified.Year, lastModified.Month, lastModified.Day, lastModified.Hour, lastModified.Minute, lastModified.Second);
			
			return lastModified;
		}

		public static bool IsPrivateContentFile(string file)
		{
			return !string.IsNullOrEmpty(file) && file.StartsWith(PrivateContentRootFolder, StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// Returns null when the folder is missing, holds no *.Zip files in any subfolder, or
		/// cannot be read.
		/// </summary>
		public static List<string> GetPrivateContentFiles()
		{
			List<string> files = null;

			try
			{
				if (Directory.Exists(PrivateContentRootFolder))
				{
					var filesArray = Directory.GetFiles(PrivateContentRootFolder, "*.Zip", SearchOption.AllDirectories);
					if (filesArray.Any())
					{
						files = filesArray.ToList();
					}
				}
			}
			catch (Exception ex)
			{
				_log.WarnFormat("Exception while trying to get private content files. <Message = {0}>.", ex.Message);
			}

			return files;
		}

		public static void DeleteAllPrivateContentFiles()
		{
			// Private Content folder
			if (Directory.Exists(PrivateContentRootFolder))
			{
				// Renaming first frees the root folder name at once, while the renamed copy is
				// deleted in the background.
				var tempFolder = PrivateContentRootFolder + "_ToDelete";
				Utils.MoveDirectory(PrivateContentRootFolder, tempFolder);

				// Don't wait for the task to end
				Task.Factory.StartNew(() => Utils.DeleteDirectory(tempFolder, true));
			}
			
			// Private Content xml file
			var xmlPath = GetServicePrivateContentXmlPath();
			if (File.Exists(xmlPath))
			{
				// The stored XML is handled the same way, so the next check finds no stored dates
				// and treats every file as new.
				var tempFile = xmlPath + "_ToDelete";
				Utils.MoveFile(xmlPath, tempFile, true);

				// Don't wait for the task to end
				Task.Factory.StartNew(() => Utils.DeleteFile(tempFile, true, false));
			}
		}

		private static string GetServicePrivateContentXmlPath()
		{
			var updaterRootFolder = Utils.GetUpdaterRootFolder();
			// The file name comes from the ServicePrivateContentXml setting, defaulting to
			// PrivateUpdatesService.xml, under the updater root folder.
			var privateContentXmlFileName = Utils.GetValFromAppConfig("ServicePrivateContentXml", "PrivateUpdatesService.xml", "Updater");
			var servicePrivateContentXmlPath = Path.Combine(updaterRootFolder, privateContentXmlFileName);
			return servicePrivateContentXmlPath;
		}

		/// <summary>
		/// Takes the URLs requested and the files received; clearing a failed file's date makes it
		/// count as newer on the next check.
		/// </summary>
		public static void RemovePrivateContentFilesDate(IEnumerable<string> sentToDownloadUrls, IEnumerable<string> downloadedFiles)
		{
			var storedXmlPath = GetServicePrivateContentXmlPath();
			var servicePrivateContentXml = PrivateContentXmlFile.LoadFromFile(storedXmlPath);

			if (servicePrivateContentXml == null || servicePrivateContentXml.FileList == null)
			{
				_log.ErrorFormat("Could not load private content xml. <PrivateContentXmlPath = {0}>", storedXmlPath);
				return;
			}

			var failedPrivateContentFiles = GetFailedPrivateContentFiles(sentToDownloadUrls, downloadedFiles);
			foreach (string failedFile in failedPrivateContentFiles)
			{
				// Stored entries hold URLs, so the failed URL is matched whole, ignoring case but
				// without trimming.
				var failedFileData = servicePrivateContentXml.FileList.FirstOrDefault(file => file.FileName.Equals(failedFile, StringComparison.CurrentCultureIgnoreCase));
				if (failedFileData != null)
				{
					failedFileData.LastModified = "";
				}
				else
				{
					_log.ErrorFormat("Private content xml does not contain failed file. <XmlPath = {0}> <file = {1}>", storedXmlPath, failedFile);
				}
			}
			PrivateContentXmlFile.SaveToFile(servicePrivateContentXml, storedXmlPath);
		}

		private static IEnumerable<string> GetFailedPrivateContentFiles(IEnumerable<string> sentToDownloadUrls, IEnumerable<string> downloadedFiles)
		{
			var failedFiles = new List<string>();

			// With nothing downloaded, every requested URL counts as failed.
			if (Utils.IsNullOrEmpty(downloadedFiles))
			{
				return sentToDownloadUrls;
			}

			// Only the last path segment is compared, so a URL ending in Pack.zip matches a
			// downloaded path ending in pack.ZIP. The projection is lazy and re-runs for each sent
			// URL.
			var downloadedFileNames = downloadedFiles.Select(file => Path.GetFileName(file));

			foreach (var sentUrl in sentToDownloadUrls)
			{
				var sentFileName = Path.GetFileName(sentUrl);
				if (downloadedFileNames.FirstOrDefault(file => file.Equals(sentFileName, StringComparison.CurrentCultureIgnoreCase)) == null)
				{
					failedFiles.Add(sentUrl);
				}
			}
			
			return failedFiles;
		}

		public static void DeletePrivateContentFile(PrivateContentFileInfo privateContentFile)
		{
			// Entries hold URLs, so only the name part is used to find the local copy under the
			// root folder.
			var fileName = Path.GetFileName(privateContentFile.FileName);
			Utils.DeleteFile(Path.Combine(PrivateContentRootFolder, fileName), true, false);
		}

		public static bool ContainsPrivateContentFiles(IEnumerable<string> downloadedFiles)
		{
			if (downloadedFiles == null)
			{
				return false;
			}

			// True if any path lies under the private content root.
			return downloadedFiles.Any(file => IsPrivateContentFile(file));
		}

		/// <summary>
		/// Looks first in the prepared update, then at the client's own location. Returns null when
		/// neither file exists, when the pattern or RuntimeId is empty, or when an error occurs.
		/// </summary>
		public static string GetPrivateContentXmlPath(ClientData clientData)
		{
            if (clientData == null || clientData.CurClientParams == null)
            {
                return null;
            }

			string privateContentPath = null;
			ClientParams clientParams = clientData.CurClientParams;
			if (string.IsNullOrEmpty(clientParams.PrivateContentXmlPathPattern) || string.IsNullOrEmpty(clientParams.RuntimeId))
			{
				_log.WarnFormat("Can't get private content xml path. <PrivateContentXmlPathPattern = {0}> <RuntimeId = {1}", clientParams.PrivateContentXmlPathPattern, clientParams.RuntimeId);
				return privateContentPath;
			}

			try
			{
				// Try from ready
				privateContentPath = GetPrivateContentPathFromReadyUpdates(clientData);

				if (string.IsNullOrEmpty(privateContentPath))
				{
					// Try from client location
					string clientPCPPath = string.Format(clientParams.PrivateContentXmlPathPattern, clientParams.RuntimeId); 
					// The pattern is formatted with RuntimeId as {0} to give the client's own
					// path.
					if (File.Exists(clientPCPPath))
					{
						privateContentPath = clientPCPPath;
					}
				}
			}
			catch (Exception ex)
			{
				_log.ErrorFormat("Failed to build private content xml path. <PrivateContentXmlPathPattern = {0}> <RuntimeID = {1}> <Exception = {2}>", clientParams.PrivateContentXmlPathPattern, clientParams.RuntimeId, ex.Message);
			}

			if (!string.IsNullOrEmpty(privateContentPath))
			{
				_log.DebugFormat("Client private content file found. <privateContentPath = {0}>", privateContentPath);
			}
			
			return privateContentPath;
		}

		/// <summary>
		/// Consulted only when a ready version with a FileVersion exists; ReadyUpdateInfo is then
		/// read for its UpdatesPath.
		/// </summary>
		private static string GetPrivateContentPathFromReadyUpdates(ClientData clientData)
		{
			// Try from ready
			if (clientData.ReadyVersionInfo != null && !string.IsNullOrEmpty(clientData.ReadyVersionInfo.FileVersion))
			{
				ClientParams clientParams = clientData.CurClientParams;
				// For the _PCPath we need a different path string
				int binIndx = clientParams.PrivateContentXmlPathPattern.IndexOf(@"\bin\", StringComparison.CurrentCultureIgnoreCase);
				if (binIndx != -1)
				{
					// Starting at binIndx + 1 drops the leading backslash so Path.Combine keeps
					// the updates folder. Example: pattern C:\App\bin\{0}\pc.xml with RuntimeId R1
					// gives bin\R1\pc.xml, looked up under the ready update's DataContent folder.
					var relativePath = string.Format(clientParams.PrivateContentXmlPathPattern.Substring(binIndx + 1), clientParams.RuntimeId);
					var readyPCPPath = Path.Combine(clientData.ReadyUpdateInfo.UpdatesPath, "DataContent", relativePath);
					if (File.Exists(readyPCPPath))
					{
						return readyPCPPath;
					}
				}
			}

			return null;
		}
	}
}
