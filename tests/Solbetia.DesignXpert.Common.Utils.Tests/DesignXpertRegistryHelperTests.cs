/*
 * Points Mono's registry store at a temp folder through MONO_REGISTRY_PATH and writes an install
 * path as the "Path" value under DesignXpertRegistryHelper.SolbetiaPathKey in HKEY_LOCAL_MACHINE.
 * It then checks that BinPath returns that path. The finally block deletes the key and restores
 * the variable.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Solbetia.DesignXpert.Common.Utils.Tests
{
    public class DesignXpertRegistryHelperTests
    {
        [Fact]
        public void InstallFolderIsReadFromTheAppPathsKey()
        {
            // Mono keeps HKEY_LOCAL_MACHINE under MONO_REGISTRY_PATH: point it at a temp folder
            // before the first machine key is opened.
            var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // The previous value is saved so the finally block can put it back, null included.
            var before = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", store);
            var installFolder = Path.Combine(store, "SolbeTia", "bin");
            try
            {
                using (var key = Registry.LocalMachine.CreateSubKey(DesignXpertRegistryHelper.SolbetiaPathKey))
                    key.SetValue("Path", installFolder);

                Assert.Equal(installFolder, new DesignXpertRegistryHelper().BinPath);
            }
            finally
            {
                // Passing false means no exception is thrown if the key is already gone.
                Registry.LocalMachine.DeleteSubKey(DesignXpertRegistryHelper.SolbetiaPathKey, false);
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", before);
            }
        }
    }
}
