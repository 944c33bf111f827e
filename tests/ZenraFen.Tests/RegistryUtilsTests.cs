/*
 * Writes registry keys of several value kinds, exports them to an XML file, deletes the keys and
 * imports the file to check that every value returns. It also checks that a missing key writes no
 * file and that foreign XML is refused.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;
using ZenraFen.RegistryUtils;

// Keys are made under HKEY_CURRENT_USER\Software\ZenraFenTests (Mono keeps its own registry) and removed.
public class RegistryUtilsTests : IDisposable
{
    /// <summary>
    /// Each test gets its own random subkey under the shared parent, so tests cannot see each
    /// other's values.
    /// </summary>
    private readonly string _subKey = @"Software\ZenraFenTests\" + Guid.NewGuid().ToString("N");
    private readonly string _xml = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
    /// <summary>
    /// The export takes the path with the hive name in front.
    /// </summary>
    private string FullPath => @"HKEY_CURRENT_USER\" + _subKey;

    public void Dispose()
    {
        // The whole shared parent is removed; false keeps this from throwing when a test never
        // created it.
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\ZenraFenTests", false);
        File.Delete(_xml);
    }

    [Fact]
    public void ExportedKeysImportBack()
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_subKey))
        {
            // The ampersand and angle brackets must be escaped in the XML and unescaped on import.
            key.SetValue("Path", @"C:\Projects & <Templates>");
            key.SetValue("Count", 42, RegistryValueKind.DWord);
            key.SetValue("Sites", new[] { "Paris", "Lyon" }, RegistryValueKind.MultiString);
            using (RegistryKey sub = key.CreateSubKey("Hub")) sub.SetValue("Token", new byte[] { 1, 2, 255 }, RegistryValueKind.Binary);
        }

        Assert.True(RegistryUtils.ExportRegistryToXml(FullPath, _xml));
        // The key is gone before the import, so any value read afterwards can only come from the
        // file.
        Registry.CurrentUser.DeleteSubKeyTree(_subKey);
        Assert.True(RegistryUtils.ImportRegistryFromXml(_xml));

        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_subKey))
        {
            Assert.Equal(@"C:\Projects & <Templates>", key.GetValue("Path"));
            // A DWord value reads back as a boxed int, so it compares equal to 42.
            Assert.Equal(42, key.GetValue("Count"));
            Assert.Equal(new[] { "Paris", "Lyon" }, (string[])key.GetValue("Sites"));
            using (RegistryKey sub = key.OpenSubKey("Hub")) Assert.Equal(new byte[] { 1, 2, 255 }, (byte[])sub.GetValue("Token"));
        }
    }

    [Fact]
    public void MissingKeyIsNotExported()
    {
        // Nothing was created under this test's subkey, so the export fails and must leave no file
        // behind.
        Assert.False(RegistryUtils.ExportRegistryToXml(FullPath, _xml));
        Assert.False(File.Exists(_xml));
    }

    [Fact]
    public void FileThatIsNoRegistryExportIsNotImported()
    {
        // Well-formed XML whose root is not a registry export.
        File.WriteAllText(_xml, "<DXConfiguration><Hub/></DXConfiguration>");

        Assert.False(RegistryUtils.ImportRegistryFromXml(_xml));
    }
}
