/*
 * Holds the version strings of an installation together with per-plugin and per-CR entries, and
 * merges two such records. AddPluginInfo and AddCrInfo keep at most one entry per plugin name
 * across both lists by removing matches before adding. MergeVersionInfos builds a new record in
 * which the newer side wins for each plugin and for each version string, unless the newer value is
 * empty or the private-content marker. ToString gives a one-line summary for logging.
 */
namespace UpdaterServiceSetting
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using log4net;

	/// <summary>
	/// Marked serializable, so every field type must serialize as well.
	/// </summary>
	[Serializable]
	public class VersionInfo
	{
		public const string NA_VERSION_STR = "N/A";
		public const string PRIVATE_CONTENT_VER = "PrivateContent";
		#region Fields

		private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region Properties
		public string FileVersion { get; set; }
		public string DBVersion { get; set; }
		public string SoftwareVersion { get; set; }
		public bool PrivateUpdateExists { get; set; }
		public List<PluginsInfo> PluginsInfos { get; set; }
		public List<CrInfo> CrsInfos { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Both lists start empty, so the add methods and the copy constructor can append without
		/// null checks.
		/// </summary>
		public VersionInfo()
		{
			PluginsInfos = new List<PluginsInfo>();
			CrsInfos = new List<CrInfo>();
		}

		/// <summary>
		/// A null source leaves an instance with null versions and empty lists. Otherwise the new
		/// lists are separate from the source's lists, but they hold the same entry objects.
		/// </summary>
		public VersionInfo(VersionInfo other)
			: this()
		{
			if (other != null)
			{
				DBVersion = other.DBVersion;
				FileVersion = other.FileVersion;
				SoftwareVersion = other.SoftwareVersion;
				PrivateUpdateExists = other.PrivateUpdateExists;
				PluginsInfos.AddRange(other.PluginsInfos);
				CrsInfos.AddRange(other.CrsInfos);
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Any plugin or CR entry with this name is removed first, matched case-insensitively, so
		/// adding "Foo" replaces an existing "foo" in either list.
		/// </summary>
		public void AddPluginInfo(string name, string description, string version)
		{
			RemovePluginsOrCrFromLists(name);
			PluginsInfos.Add(new PluginsInfo(name, description, version));
		}

		/// <summary>
		/// The CR is keyed by its plugin name, so it replaces that plugin's plain entry or earlier
		/// CR.
		/// </summary>
		public void AddCrInfo(string pluginName, string name, string description, string version)
		{
			RemovePluginsOrCrFromLists(pluginName);
			CrsInfos.Add(new CrInfo(pluginName, name, description, version));
		}

		private void RemovePluginsOrCrFromLists(string pluginName)
		{
			PluginsInfos.RemoveAll(item => item.Name.Equals(pluginName, StringComparison.InvariantCultureIgnoreCase));
			CrsInfos.RemoveAll(item => item.PluginName.Equals(pluginName, StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>
		/// Returns null only when both inputs are null. When one input is null, the result is a
		/// copy of the other.
		/// </summary>
		public static VersionInfo MergeVersionInfos(VersionInfo olderVer, VersionInfo newerVer)
		{
			if (olderVer == null && newerVer == null)
			{
				return null;
			}
			if (olderVer == null)
			{
				return new VersionInfo(newerVer);
			}
			if (newerVer == null)
			{
				return new VersionInfo(olderVer);
			}
			List<PluginsInfo> pluginInfos = new List<PluginsInfo>();
			List<CrInfo> crInfo = new List<CrInfo>();
			// The dictionary keys compare case-sensitively, unlike the add methods. ToDictionary
			// throws ArgumentException if two older plugins share a name.
			var pluginDataDictionary = olderVer.PluginsInfos.ToDictionary(pluginData => pluginData.Name, pluginData => pluginData);
			// Entries are written in this order: older plugins, older CRs, newer plugins, newer
			// CRs. A later write replaces an earlier one. For example, an older plugin "A" v1 with
			// a newer CR for "A" leaves only the CR.
			foreach (var pluginsInfo in olderVer.CrsInfos)
			{
				pluginDataDictionary[pluginsInfo.PluginName] = pluginsInfo;
			}
			foreach (var pluginsInfo in newerVer.PluginsInfos)
			{
				pluginDataDictionary[pluginsInfo.Name] = pluginsInfo;
			}
			foreach (var pluginsInfo in newerVer.CrsInfos)
			{
				pluginDataDictionary[pluginsInfo.PluginName] = pluginsInfo;
			}
			foreach (var pluginData in pluginDataDictionary.Values)
			{
				// CrInfo is checked first because a CrInfo is stored as a PluginsInfo, and each
				// value goes into one list by its runtime type.
				if (pluginData is CrInfo)
				{
					crInfo.Add(pluginData as CrInfo);
				}
				else
				{
					pluginInfos.Add(pluginData);
				}
			}

			// FileVersion and DBVersion keep the older value when the newer one is empty or
			// "PrivateContent", while SoftwareVersion falls back only when empty.
			// PrivateUpdateExists is true if either side has it set.
			VersionInfo response = (new VersionInfo
				{
					FileVersion = string.IsNullOrEmpty(newerVer.FileVersion) || newerVer.FileVersion == PRIVATE_CONTENT_VER ? olderVer.FileVersion : newerVer.FileVersion,
					SoftwareVersion = string.IsNullOrEmpty(newerVer.SoftwareVersion) ? olderVer.SoftwareVersion : newerVer.SoftwareVersion,
					DBVersion = string.IsNullOrEmpty(newerVer.DBVersion) || newerVer.DBVersion == PRIVATE_CONTENT_VER ? olderVer.DBVersion : newerVer.DBVersion,
					PrivateUpdateExists = olderVer.PrivateUpdateExists || newerVer.PrivateUpdateExists,
					PluginsInfos = pluginInfos,
					CrsInfos = crInfo
				}
			);

			return response;
		}

		public override string ToString()
		{
			string result = string.Format("<FileVersion = {0}> <DBVersion = {1}> <SoftwareVersion = {2}> <PrivateUpdateExists = {3}>", FileVersion, DBVersion, SoftwareVersion, PrivateUpdateExists);
			// If listing the entries throws, the error is logged and the version part alone is
			// returned.
			try
			{
				result += string.Format(" <Plugins = {0}> <Crs = {1}>", string.Join(" , ", PluginsInfos), string.Join(" , ", CrsInfos));
			}
			catch (Exception ex)
			{
				_log.ErrorFormat("<Exception = {0}>", ex);
			}
			return result;
		}
		#endregion
	}
}
