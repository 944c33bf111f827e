using System.IO;
using System.Xml.Linq;
using Host;

namespace DxAPI;

/// <summary>
/// Whether the CCW upload through CORE can be offered: the host has CCW settings (the project
/// file's &lt;CCW User Password Country&gt;, as its CCW commands read them).
/// </summary>
public partial class Application
{
	public static bool IsCCWCOREEnabled()
	{
		HostProject project = NativeHost.Project;
		if (project == null || string.IsNullOrEmpty(project.FilePath) || !File.Exists(project.FilePath))
		{
			return false;
		}
		XElement ccw = XDocument.Load(project.FilePath).Root.Element("CCW");
		return ccw != null && !string.IsNullOrEmpty((string)ccw.Attribute("User"));
	}
}
