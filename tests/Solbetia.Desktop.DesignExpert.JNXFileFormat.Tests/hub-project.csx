// The Hub import job as the host runs it, over the Hub stand-in (stubs/HubServer on port 47302, user ann:secret):
// the user has chosen the download folder (File Locations) and signed in to the Hub (HubDAL keeps the credentials;
// the host signs in when it starts), a project packed as the JNX export packs it (the project file beside its
// data.json) is on the Hub, and the host then runs JNXImporter.DownloadProjectFromHub on it. From 096's output
// folder, with XDG_CONFIG_HOME set to the user's (temporary) application-data folder:
//   xvfb-run -a csharp -r:Host.exe -r:DxAPI.dll -r:Solbetia.DXHubDAL.dll -r:Solbetia.RoamingProfilesConfigurator.dll
//     -r:JalreTix.dll -r:DotNetZip.dll -r:Solbetia.Desktop.DesignExpert.JNXFileFormat.dll
//     ../../../../tests/Solbetia.Desktop.DesignExpert.JNXFileFormat.Tests/hub-project.csx
using System.IO;
using Solbetia.DXHubDAL;
using Solbetia.RoamingProfilesConfigurator;

string home = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
string tests = "../../../../tests/Solbetia.Desktop.DesignExpert.JNXFileFormat.Tests";
var locations = new ConfigurationData();
foreach (var p in typeof(ConfigurationData).GetProperties().Where(p => p.PropertyType == typeof(string)))
    p.SetValue(locations, Directory.CreateDirectory(Path.Combine(home, p.Name)).FullName);
string error = "";
new RoamingModel().Initalize();
Console.WriteLine("File locations saved: " + RoamingModel.CreateConfigurator.SaveData(ref locations, ref error) + " " + error);
HubDAL hub = HubDAL.GetInstance(Path.Combine(home, "favorites.xml"));
Console.WriteLine("Signed in: " + hub.SetHubCredentials("ann", "secret"));
string json = "{\"Name\":\"Office\",\"ProjectConfigurations\":[" +
    "{\"ProductID\":1001,\"InstanceName\":\"Core 1\",\"Quantity\":1,\"ClientID\":\"c-1\",\"Children\":[{\"ProductID\":1003,\"Quantity\":1}]}," +
    "{\"ProductID\":1002,\"InstanceName\":\"Edge\",\"Quantity\":1,\"ClientID\":\"c-2\"}]}";
File.WriteAllText(Path.Combine(home, "data.json"), json);
File.Copy(Path.Combine(tests, "Office.xml"), Path.Combine(home, "Office.npz"), true);
using (var zip = new Ionic.Zip.ZipFile())
{
    zip.AddFiles(new[] { Path.Combine(home, "Office.npz"), Path.Combine(home, "data.json") }, false, "");
    zip.Save(Path.Combine(home, "P-7.7z"));
}
Console.WriteLine("Uploaded P-7: " + hub.UploadFile(Path.Combine(home, "P-7.7z"), "P-7", "Office"));

global::Host.NativeHost.Start();
Console.WriteLine("Imported: " + Solbetia.Desktop.DesignExpert.JNXFileFormat.JNXImporter.DownloadProjectFromHub("P-7", "Office"));
global::Host.HostProject opened = global::Host.NativeHost.Project;
Console.WriteLine("Opened " + opened.FilePath + ": " + string.Join(", ", opened.Devices.Select(d => d.Name + " (" + d.Entry.CatalogNumber + ")")));
Console.WriteLine("Missing project imported: " + Solbetia.Desktop.DesignExpert.JNXFileFormat.JNXImporter.DownloadProjectFromHub("P-404", "Missing"));
