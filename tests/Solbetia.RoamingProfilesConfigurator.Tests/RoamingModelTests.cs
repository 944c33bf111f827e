/*
 * Runs the roaming-profile model's export and import against a throwaway application-data folder
 * and the current user's registry, checking both the round trip and the error text that each
 * failure path reports. The constructor points XDG_CONFIG_HOME at a folder under a fresh temp
 * root, sets the working directory and installs a logger that records errors; Dispose undoes all
 * of these and removes the registry key when this test run created it. Each test builds its own
 * model and package path, and Folders creates the nine configured directories so the model's
 * existence checks pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalreTix;
using JalreTix.interfaces;
using Microsoft.Win32;
using Solbetia.RoamingProfilesConfigurator;
using Xunit;

// The application-data folder is a temp folder; regedit.exe (the stand-in) is run from the test folder,
// as the registry export/import of the roaming package starts it by name.
public class RoamingModelTests : IDisposable
{
    /// <summary>
    /// Registry path where the tests write the Units value and read it back after import; it lies
    /// below the key whose prior existence the constructor records.
    /// </summary>
    private const string RegKey = @"Software\SolbeTia\Solbetia DesignXpert";
    private readonly string _root = Path.Combine(Path.GetTempPath(), "roaming-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Saved so Dispose can restore the environment variable and working directory that the
    /// constructor replaces.
    /// </summary>
    private readonly string _oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    private readonly string _oldDirectory = Environment.CurrentDirectory;
    /// <summary>
    /// Recorded before any test writes to the registry, so Dispose deletes the parent key only when
    /// this run created it and leaves a key that already existed in place.
    /// </summary>
    private readonly bool _keyExisted;
    /// <summary>
    /// Static, so errors from every test in the class build up in one list; assertions therefore
    /// use Contains rather than checking the list's exact contents.
    /// </summary>
    private static readonly ListLogger Log = new ListLogger();

    public RoamingModelTests()
    {
        Directory.CreateDirectory(_root);
        // Redirects the application-data location under _root, so the recursive delete in Dispose
        // also removes whatever gets written there.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_root, "appdata"));
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        // Installs the recording logger as the shared log manager before any model call, so errors
        // logged during Import reach Log.Errors.
        ElterixLogger.InitManager(Log);
        // Probe only: the key is opened read-only and released at once, and the result decides the
        // cleanup in Dispose.
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\SolbeTia")) _keyExisted = key != null;
    }

    public void Dispose()
    {
        // Passing false keeps DeleteSubKeyTree from throwing when no test in this instance wrote
        // the key.
        if (!_keyExisted) Registry.CurrentUser.DeleteSubKeyTree(@"Software\SolbeTia", false);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
        Environment.CurrentDirectory = _oldDirectory;
        Directory.Delete(_root, true);
    }

    /// <summary>
    /// Creates nine directories under _root/name, one per configured path, and returns a
    /// configuration holding their full paths; CreateDirectory returns an existing directory
    /// unchanged, so two calls with the same name share folders.
    /// </summary>
    private ConfigurationData Folders(string name)
    {
        string Dir(string sub) => Directory.CreateDirectory(Path.Combine(_root, name, sub)).FullName;
        return new ConfigurationData
        {
            ProjectTemplatePath = Dir("templates"), ProjectPath = Dir("projects"), ReportTemplatePath = Dir("reportTemplates"),
            CustomizeReportPath = Dir("customReports"), ReportOutputPath = Dir("reports"), DesignDocumentTemplatePath = Dir("docTemplates"),
            DesignDocumentPath = Dir("docs"), UserDefinedQueryPath = Dir("queries"), HubDownloadFolder = Dir("hub")
        };
    }

    /// <summary>
    /// CreateSubKey opens the key or creates it together with any missing parents, so this works
    /// whether or not the key existed.
    /// </summary>
    private static void SetUnits(string units)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegKey)) key.SetValue("Units", units);
    }

    /// <summary>
    /// Exports while Units is one value, changes it, then imports: the restored value shows the
    /// package carries and rewrites the registry setting, and the two compared paths show the
    /// folder settings survive the round trip.
    /// </summary>
    [Fact]
    public void ExportThenImportRestoresFoldersAndRegistry()
    {
        var model = new RoamingModel();
        Assert.True(model.Initalize());
        SetUnits("Metric");
        ConfigurationData data = Folders("profile");
        string errMsg = string.Empty, package = Path.Combine(_root, "profile.zip");

        Assert.True(model.Export(ref data, ref errMsg, package), errMsg);

        SetUnits("Imperial");
        // Starts null; Import is expected to assign the loaded configuration through the ref
        // parameter.
        ConfigurationData imported = null;
        Assert.True(model.Import(ref imported, ref errMsg, false, package), errMsg);

        Assert.Equal(data.ProjectPath, imported.ProjectPath);
        Assert.Equal(data.HubDownloadFolder, imported.HubDownloadFolder);
        // Read after Import has run; the key must hold the exported value again, not the one set
        // after export.
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegKey)) Assert.Equal("Metric", key.GetValue("Units"));
    }

    [Fact]
    public void ExportRefusesAMissingFolder()
    {
        var model = new RoamingModel();
        model.Initalize();
        ConfigurationData data = Folders("broken");
        // Removes only the report output folder, so Export meets one missing configured folder and
        // the expected message names that field.
        Directory.Delete(data.ReportOutputPath);
        string errMsg = string.Empty, package = Path.Combine(_root, "broken.zip");

        Assert.False(model.Export(ref data, ref errMsg, package));

        Assert.Equal("Invalid report path's path.", errMsg);
        // The refusal must come before a package is written: no zip file may exist afterwards.
        Assert.False(File.Exists(package));
    }

    [Fact]
    public void ExportIntoAMissingFolderFailsWithAMessage()
    {
        var model = new RoamingModel();
        model.Initalize();
        ConfigurationData data = Folders("profile");
        // The 'gone' subfolder is never created, so the folder checks pass but saving the package
        // fails, giving the general export message rather than a folder-specific one.
        string errMsg = string.Empty, package = Path.Combine(_root, "gone", "profile.zip");

        Assert.False(model.Export(ref data, ref errMsg, package));

        Assert.Equal("Export settings to zip file.", errMsg);
    }

    [Fact]
    public void ImportRefusesAFileThatIsNoZip()
    {
        // The file exists and holds XML but is not a zip archive, so Import fails while loading
        // the package.
        string notZip = Path.Combine(_root, "settings.xml");
        File.WriteAllText(notZip, "<ConfigData/>");
        ConfigurationData data = null;
        string errMsg = string.Empty;

        Assert.False(new RoamingModel().Import(ref data, ref errMsg, false, notZip));

        Assert.Equal("Load profile data failed.", errMsg);
        // The same text must also be logged as an error, which shows Import reports through the
        // shared logger.
        Assert.Contains(errMsg, Log.Errors);
    }

    [Fact]
    public void ImportWithAnotherPasswordFails()
    {
        string package = Path.Combine(_root, "foreign.zip");
        // Builds an encrypted zip with the expected entry name but a different password; the
        // expected message is the restore one, not the load message used for a file that is no
        // zip.
        using (var zip = new Ionic.Zip.ZipFile()) { zip.Password = "other"; zip.AddEntry("RoamingSettings.xml", "<ConfigData/>"); zip.Save(package); }
        ConfigurationData data = null;
        string errMsg = string.Empty;

        Assert.False(new RoamingModel().Import(ref data, ref errMsg, false, package));

        Assert.Equal("Restore settings from zip file.", errMsg);
    }

    /// <summary>
    /// Acts as factory, manager and logger at once and returns itself from every lookup, so every
    /// logger the code asks for records into one Errors list; only the error overloads record,
    /// keeping the message text and dropping any exception.
    /// </summary>
    private class ListLogger : ILoggerFactory, ILoggerManager, ILogger
    {
        public readonly List<string> Errors = new List<string>();
        public ILoggerManager CreateLoggerManager() => this;
        public ILogger DefaultLogger => this;
        public ILogger GetLogger(string loggerName) => this;
        public void CreateOneMessageLogger(string logName, object message, Consts.LogMessageLevel level) { }
        public void WriteError(object obj) => Errors.Add(obj.ToString());
        public void WriteError(object obj, Exception exception) => Errors.Add(obj.ToString());
        public void WriteFatal(object obj) { }
        public void WriteFatal(object obj, Exception exception) { }
        public void WriteWarning(object obj) { }
        public void WriteWarning(object obj, Exception exception) { }
        public void WriteInfo(object obj) { }
        public void WriteInfo(object obj, Exception exception) { }
        public void WriteDebug(object obj) { }
        public void WriteDebug(object obj, Exception exception) { }
        public void WriteFatal(string message, string assemblyName, string className, string methodName) { }
        public void WriteError(string message, string assemblyName, string className, string methodName) => Errors.Add(message);
        public void WriteWarning(string message, string assemblyName, string className, string methodName) { }
        public void WriteInfo(string message, string assemblyName, string className, string methodName) { }
        public void WriteDebug(string message, string assemblyName, string className, string methodName) { }
    }
}
