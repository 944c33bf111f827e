using Forms.Properties;
using System.IO;
using System.Xml;

namespace Forms.Common
{
	public static class Utils
	{
		/// <summary>
		/// The CCW conversion notes page the infolog names (its ccwConversionMessage node's htmlRelativePath,
		/// relative to the application folder); null when the infolog names none or the page is missing.
		/// </summary>
		public static string GetFilePathFromInfolog(string infologPath, string appPath)
		{
			if (!File.Exists(infologPath))
			{
				return null;
			}
			XmlDocument infolog = new XmlDocument();
			try
			{
				infolog.Load(infologPath);
			}
			catch (XmlException)
			{
				return null;
			}
			XmlElement node = infolog.SelectSingleNode(Settings.Default.CCWConversionInfologNodePath) as XmlElement;
			string relativePath = node?.GetAttribute(Settings.Default.CCWConversionInfologAttribute);
			if (string.IsNullOrEmpty(relativePath))
			{
				return null;
			}
			string filePath = Path.Combine(appPath, relativePath.TrimStart('\\', '/'));
			return File.Exists(filePath) ? filePath : null;
		}
	}
}
