/*
 * Checks that running the upload with no proxy of its own leaves the process-wide
 * WebRequest.DefaultWebProxy as it was. The test writes DWORD serial values under a local-machine
 * registry key, writes a small project XML file to the temp folder and installs a known proxy
 * object. It then runs the upload and checks by reference that the same proxy is still installed.
 * The finally block restores the proxy, deletes the file and puts the registry back, deleting the
 * key only if it did not exist before.
 */
using System;
using System.IO;
using System.Net;
using Microsoft.Win32;
using Xunit;

namespace Solbetia.DX.DAL.Utils.Tests
{
    /// <summary>The ProjectXpert upload of a project XML file, with no service to reach.</summary>
    public class ProjectXpertTests
    {
        private const string RegistrationKey = @"SOFTWARE\SolbeTia\Solbetia DesignXpert\Registration";
        private static readonly string[] Serials = { "Serial Number0", "Serial Number1", "Serial Number2", "Serial Number4" };

        [Fact]
        public void UploadWithoutAProxy_KeepsTheProcessDefaultProxy()
        {
            IWebProxy before = WebRequest.DefaultWebProxy;
            // Only this object's identity matters: Assert.Same checks that the very same instance
            // is installed after the upload.
            IWebProxy processProxy = new WebProxy("http://127.0.0.1:9");
            string file = Path.Combine(Path.GetTempPath(), "projectxpert-" + Guid.NewGuid().ToString("N") + ".xml");
            object[] oldSerials = new object[Serials.Length];
            bool keyExisted;
            // Read before CreateSubKey below creates the key, so cleanup knows whether to delete
            // the whole key or only restore its values.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistrationKey))
                keyExisted = key != null;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistrationKey))
                {
                    for (int i = 0; i < Serials.Length; i++)
                    {
                        // A null result means the value was absent, and cleanup then deletes it
                        // instead of restoring it.
                        oldSerials[i] = key.GetValue(Serials[i]);
                        // Stores the DWORDs 1000, 1001, 1002 and 1003, one for each serial value
                        // name in order.
                        key.SetValue(Serials[i], 1000 + i, RegistryValueKind.DWord);
                    }
                }
                File.WriteAllText(file, "<Project Name=\"Branch\"><Device Name=\"Core 1\" /></Project>");
                WebRequest.DefaultWebProxy = processProxy;

                new ProjectXpert().UploadXmlToProjectXpert(file);

                Assert.Same(processProxy, WebRequest.DefaultWebProxy);
            }
            finally
            {
                WebRequest.DefaultWebProxy = before;
                File.Delete(file);
                if (!keyExisted)
                    Registry.LocalMachine.DeleteSubKeyTree(RegistrationKey, false);
                else
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistrationKey))
                    {
                        for (int i = 0; i < Serials.Length; i++)
                        {
                            if (oldSerials[i] == null) key.DeleteValue(Serials[i], false);
                            else key.SetValue(Serials[i], oldSerials[i]);
                        }
                    }
            }
        }
    }
}
