/*
 * Runs the AppStream save and load entries in a separate mono process and checks the files and
 * registry values they move. The child's HOME and XDG_CONFIG_HOME point into a temp folder owned
 * by one test instance. The first test seeds profile files and registry values, runs "save" and
 * checks the copies under the home folder. It then deletes the profile and the registry key, runs
 * "load", and compares the restored files with a regedit export. The second test runs "load" with
 * nothing saved and checks that the live file is untouched.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

// The AppStream entries run in a child process (AppStreamRunner, beside DxAppStreamMapping.json) with
// HOME and the application-data folder in a temp folder, so the home folder, the files and Mono's
// registry are the test's own.
public class AppStreamBridgeTests : IDisposable
{
    /// <summary>
    /// The Guid in "N" format is 32 hex digits with no hyphens. xUnit builds a new instance for
    /// each test, so no two tests share a folder.
    /// </summary>
    private readonly string _home = Path.Combine(Path.GetTempPath(), "appstream-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Run passes this path to the child as XDG_CONFIG_HOME, so Mono resolves the application-data
    /// folder there.
    /// </summary>
    private string AppData => Path.Combine(_home, ".config");
    private string HomeFolder => Path.Combine(_home, @"My Files\Home Folder");
    private string Preferences => Path.Combine(AppData, "Solbetia", "DesignXpert", "PREFERENCES");
    private string CcwFile => Path.Combine(AppData, "Solbetia", "DesignXpert", "CCWData", "CCWServicesApplicationValues.xml");

    /// <summary>
    /// Only the application-data root is created here; each test makes the profile folders it
    /// needs, so the second test starts with no PREFERENCES folder.
    /// </summary>
    public AppStreamBridgeTests() { Directory.CreateDirectory(AppData); }

    /// <summary>
    /// The recursive delete also removes what the child processes and regedit wrote, including
    /// seed.reg and out.reg.
    /// </summary>
    public void Dispose() { Directory.Delete(_home, true); }

    [Fact]
    public void SaveThenLoadRestoresMappedFilesAndRegistry()
    {
        Directory.CreateDirectory(Preferences);
        File.WriteAllText(Path.Combine(Preferences, "DXConfiguration.xml"), "<DXConfiguration/>");
        File.WriteAllText(Path.Combine(Preferences, "DevicesValidationData.json"), "[1,2]");
        Directory.CreateDirectory(Path.GetDirectoryName(CcwFile));
        File.WriteAllText(CcwFile, "<CCW country=\"US\"/>");
        Reg("[HKEY_CURRENT_USER\\SOFTWARE\\Solbetia\\DesignXpert]\r\n\"Country\"=\"US\"\r\n\"Runs\"=dword:00000003");

        // Program returns 0 only after the entry has returned; an unknown argument gives 2.
        Assert.Equal(0, Run("AppStreamRunner.exe", "save"));
        Assert.True(File.Exists(Path.Combine(HomeFolder, "_DesignXpertAppData", "PREFERENCES", "DXConfiguration.xml")));
        Assert.True(File.Exists(Path.Combine(HomeFolder, "_DesignXpertAppData", "CCWServicesApplicationValues.xml")));
        Assert.Contains("Country", File.ReadAllText(Path.Combine(HomeFolder, "_DesignXpertRegistry", "DXCurrentUserSettings.xml")));

        // A new session: the profile and the registry key are gone.
        Directory.Delete(Path.Combine(AppData, "Solbetia"), true);
        // A key header starting with "-" deletes that key and its subkeys on import, so the load
        // must rebuild DesignXpert from the saved XML.
        Reg("[-HKEY_CURRENT_USER\\SOFTWARE\\Solbetia]");

        Assert.Equal(0, Run("AppStreamRunner.exe", "load"));
        Assert.Equal("[1,2]", File.ReadAllText(Path.Combine(Preferences, "DevicesValidationData.json")));
        Assert.Equal("<CCW country=\"US\"/>", File.ReadAllText(CcwFile));
        string exported = Path.Combine(_home, "out.reg");
        // /e writes the key as .reg text, so the values can be checked as text; the DWORD 3 shows
        // as eight hex digits.
        Assert.Equal(0, Run("regedit.exe", "/e", exported, "HKEY_CURRENT_USER\\SOFTWARE\\Solbetia\\DesignXpert"));
        string reg = File.ReadAllText(exported);
        Assert.Contains("\"Country\"=\"US\"", reg);
        Assert.Contains("\"Runs\"=dword:00000003", reg);
    }

    [Fact]
    public void LoadWithoutSavedDataLeavesTheProfile()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(CcwFile));
        File.WriteAllText(CcwFile, "live");

        Assert.Equal(0, Run("AppStreamRunner.exe", "load"));

        Assert.Equal("live", File.ReadAllText(CcwFile));
        // Load writes nothing to the saved-data side, so no registry folder appears when nothing
        // was saved.
        Assert.False(Directory.Exists(Path.Combine(HomeFolder, "_DesignXpertRegistry")));
    }

    private void Reg(string body)
    {
        string file = Path.Combine(_home, "seed.reg");
        // A .reg file with the "Version 5.00" header goes with UTF-16; Encoding.Unicode writes
        // UTF-16 little-endian with a byte-order mark.
        File.WriteAllText(file, "Windows Registry Editor Version 5.00\r\n\r\n" + body + "\r\n", Encoding.Unicode);
        Assert.Equal(0, Run("regedit.exe", "/s", file));
    }

    private int Run(string exe, params string[] args)
    {
        string bin = AppDomain.CurrentDomain.BaseDirectory;
        // Each argument is wrapped in double quotes, so a path containing spaces reaches the child
        // as one argument.
        var info = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, exe) + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
        {
            UseShellExecute = false,
            RedirectStandardError = true,
            WorkingDirectory = bin
        };
        info.EnvironmentVariables["HOME"] = _home;
        info.EnvironmentVariables["XDG_CONFIG_HOME"] = AppData;
        using (Process p = Process.Start(info))
        {
            // Standard error is read to the end before WaitForExit; waiting first could block if
            // the child filled the pipe.
            string errors = p.StandardError.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0) Console.Error.WriteLine(exe + ": " + errors);
            return p.ExitCode;
        }
    }
}
