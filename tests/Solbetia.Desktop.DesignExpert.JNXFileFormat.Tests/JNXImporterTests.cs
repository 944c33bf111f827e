using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DxAPI;
using Host;
using JalreTix;
using JalreTix.interfaces;
using Newtonsoft.Json;
using Solbetia.DXHubDAL;
using Solbetia.RoamingProfilesConfigurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Xunit;

namespace Solbetia.Desktop.DesignExpert.JNXFileFormat.Tests
{
    /// <summary>
    /// The user's side, once for all tests: the Hub stand-in, the user signed in to it and the folders the user chose
    /// (File Locations) under a temporary folder; the Hub settings are the shipped db/Common/HubDAL.config only.
    /// </summary>
    public class HubUser : IDisposable
    {
        /// <summary>
        /// The GUID makes the folder unique to this fixture instance, so parallel or leftover runs
        /// do not share settings or downloads.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "JNXFileFormat.Tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The account in this dictionary must match the credentials stored with SetHubCredentials
        /// below, or the sign-in assertion fails.
        /// </summary>
        public readonly HubServer.HubServer Hub = new HubServer.HubServer(47302, new Dictionary<string, string> { ["ann"] = "secret" });

        public HubUser()
        {
            Directory.CreateDirectory(Folder);
            // Set before the roaming model saves anything, so the saved file locations land under
            // Folder rather than the real user's configuration.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder); // Mono's application-data folder
            // Initialises the logger manager only if no default logger exists yet, so a second
            // fixture does not replace it.
            if (ElterixLogger.Instance.DefaultLogger == null) ElterixLogger.InitManager(new NullLogger());
            var locations = new ConfigurationData();
            // Each string property becomes a subfolder named after it. For example, a
            // HubDownloadFolder property maps to Folder/HubDownloadFolder, which the first
            // download test expects.
            foreach (var p in typeof(ConfigurationData).GetProperties().Where(p => p.PropertyType == typeof(string)))
            {
                p.SetValue(locations, Path.Combine(Folder, p.Name));
                Directory.CreateDirectory(Path.Combine(Folder, p.Name));
            }
            string error = "";
            // Initalize must succeed before CreateConfigurator.SaveData is used. SaveData's error
            // text is passed as the assertion message.
            Assert.True(new RoamingModel().Initalize());
            Assert.True(RoamingModel.CreateConfigurator.SaveData(ref locations, ref error), error);
            // The Hub is started before the sign-in below, which is asserted to succeed.
            Hub.Start();
            // The HubDAL instance is created here with a favorites file under Folder; Upload later
            // calls GetInstance() with no path.
            Assert.True(HubDAL.GetInstance(Path.Combine(Folder, "favorites.xml")).SetHubCredentials("ann", "secret"));
            NativeHost.Start();
        }

        public void Dispose()
        {
            Hub.Stop();
            // IOException is swallowed so that files still in use do not fail teardown after the
            // tests have finished.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Importing a project from the Hub as the host does it (JNXImporter.DownloadProjectFromHub), over the Hub
    /// stand-in holding a project packed as the JNX export packs it: the project file beside its data.json.
    /// </summary>
    [CollectionDefinition("Hub")]
    public class HubCollection : ICollectionFixture<HubUser> { }

    /// <summary>
    /// Belonging to the "Hub" collection makes xunit hand every test the single shared HubUser and
    /// run these tests one at a time.
    /// </summary>
    [Collection("Hub")]
    public class JNXImporterTests : IDisposable
    {
        readonly string folder;
        readonly HubServer.HubServer hub;

        public JNXImporterTests(HubUser user)
        {
            folder = user.Folder;
            hub = user.Hub;
        }

        public void Dispose()
        {
            // Closing the host after every test keeps one test's opened project from being seen as
            // NativeHost.Project by the next.
            NativeHost.Close();
        }

        /// <summary>Uploads a project to the Hub packed as the JNX export packs it.</summary>
        void Upload(string id, NProject data)
        {
            // The package is named after the Hub id, for example P-7.7z, and is written with
            // Ionic.Zip.
            string package = Path.Combine(folder, id + ".7z");
            File.WriteAllText(Path.Combine(folder, "data.json"), JsonConvert.SerializeObject(data));
            // Overwrite is allowed because every upload reuses the same Office.npz and data.json
            // paths in the shared folder.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(JNXImporterTests).Assembly.Location), "Office.xml"), Path.Combine(folder, "Office.npz"), true);
            using (var zip = new Ionic.Zip.ZipFile())
            {
                // With false and an empty archive path, both files sit at the archive root without
                // their folder.
                zip.AddFiles(new[] { Path.Combine(folder, "Office.npz"), Path.Combine(folder, "data.json") }, false, string.Empty);
                zip.Save(package);
            }
            // Uploads under the given id with the project's name; a false result fails the calling
            // test.
            Assert.True(HubDAL.GetInstance().UploadFile(package, id, data.Name));
        }

        [Fact]
        public void DownloadProjectFromHub_OpensTheProjectWithItsConfigurationsAndContacts()
        {
            Upload("P-7", new NProject
            {
                Name = "Office",
                ProjectConfigurations = new List<ProductTreeItem>
                {
                    new ProductTreeItem { ProductID = 1001, InstanceName = "Core 1", Quantity = 1, ClientID = "c-1",
                        Children = new List<ProductTreeItem> { new ProductTreeItem { ProductID = 1003, Quantity = 1 } } },
                    new ProductTreeItem { ProductID = 1002, InstanceName = "Edge", Quantity = 1, ClientID = "c-2" },
                },
                Contacts = new List<NContact> { new NContact { FirstName = "Dana", LastName = "Levi", Email = "dana@example.com", Role = NContactRole.CUSTOMER } },
            });

            // Downloads by Hub id and project name, which must match the upload above.
            Assert.True(JNXImporter.DownloadProjectFromHub("P-7", "Office"));

            HostProject opened = NativeHost.Project;
            Assert.Equal(Path.Combine(folder, "HubDownloadFolder", "P-7", "Office.npz"), opened.FilePath);
            // Sorted, because the order in which the host lists the devices is not relied on.
            Assert.Equal(new[] { "C9300-24T", "C9300-NM-8X", "ISR4331/K9" }, opened.Devices.Select(d => d.Entry.CatalogNumber).OrderBy(c => c));
            Assert.Equal("Core 1", opened.Devices.Single(d => d.Entry.ProductId == 1001).Name);
            DxAPI.Project project = DxAPI.Application.ActiveApplication.ActiveProject;
            // The Hub id must be recorded on the active project as an attribute.
            Assert.Equal("P-7", project.GetAttributeValue(".Hub Proj Guid"));
            // The contact from data.json must appear in the saved project file, so contacts were
            // merged in.
            Assert.Contains("Dana", File.ReadAllText(opened.FilePath));
        }

        [Fact]
        public void HostImportsTheHubsProject_SignedInWithTheProjectsHubAccount()
        {
            string dir = Path.GetDirectoryName(typeof(JNXImporterTests).Assembly.Location);
            string home = Path.Combine(folder, "home");
            Directory.CreateDirectory(home);
            hub.Load(Path.Combine(dir, "Projects"), "ann"); // the Hub stand-in's projects, as it holds them from its start
            // Each argument is wrapped in quotes and joined with spaces. Host.exe's call verb is
            // given the assembly, type, method and its two arguments.
            var info = new ProcessStartInfo("mono", string.Join(" ", new[] { "Host.exe", "Desk.xml", "call", "Solbetia.Desktop.DesignExpert.JNXFileFormat.dll",
                "Solbetia.Desktop.DesignExpert.JNXFileFormat.JNXImporter", "DownloadProjectFromHub", "P-7", "Office" }.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = dir
            };
            // The child gets its own HOME and config folder, so it never sees the fixture's saved
            // locations and falls back to default locations under home.
            info.EnvironmentVariables["HOME"] = home; // the user's documents; file locations left at their defaults
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
            using (Process p = Process.Start(info))
            {
                // Output is read to the end before WaitForExit, so a full output pipe cannot block
                // the child and hang the test.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // The child's whole output becomes the failure message.
                Assert.True(p.ExitCode == 0, output);
                Assert.Contains("Signed in to the Hub as ann", output);
                Assert.Contains("DownloadProjectFromHub returned True", output);
                Assert.Contains("Core 1 (C9300-24T), 8-port 10G network module (C9300-NM-8X), Edge (ISR4331/K9)", output);
            }
            // The default download location is home/Solbetia Hub Downloads/<id>, and the saved
            // file must contain the quoted Hub id.
            Assert.Contains("\"P-7\"", File.ReadAllText(Path.Combine(home, "Solbetia Hub Downloads", "P-7", "Office.npz")));
        }

        [Fact]
        public void DownloadProjectFromHub_OfAProjectTheHubDoesNotHave_OpensNothing()
        {
            // An id the Hub does not hold makes the download return false and leaves no open
            // project.
            Assert.False(JNXImporter.DownloadProjectFromHub("P-404", "Missing"));
            Assert.Null(NativeHost.Project);
        }
    }

    /// <summary>
    /// Serves as logger, manager and factory at once. Every getter returns itself and every write
    /// does nothing, so code under test can log without output.
    /// </summary>
    internal class NullLogger : ILogger, ILoggerManager, ILoggerFactory
    {
        public ILogger DefaultLogger => this;
        public ILogger GetLogger(string loggerName) => this;
        public void CreateOneMessageLogger(string logName, object message, Consts.LogMessageLevel level) { }
        public ILoggerManager CreateLoggerManager() => this;
        public void WriteFatal(object obj) { }
        public void WriteFatal(object obj, Exception exception) { }
        public void WriteError(object obj) { }
        public void WriteError(object obj, Exception exception) { }
        public void WriteWarning(object obj) { }
        public void WriteWarning(object obj, Exception exception) { }
        public void WriteInfo(object obj) { }
        public void WriteInfo(object obj, Exception exception) { }
        public void WriteDebug(object obj) { }
        public void WriteDebug(object obj, Exception exception) { }
        public void WriteFatal(string message, string assemblyName, string className, string methodName) { }
        public void WriteError(string message, string assemblyName, string className, string methodName) { }
        public void WriteWarning(string message, string assemblyName, string className, string methodName) { }
        public void WriteInfo(string message, string assemblyName, string className, string methodName) { }
        public void WriteDebug(string message, string assemblyName, string className, string methodName) { }
    }
}
