/*
 * Checks the encrypted proxy settings file through ProxyXmlHelper and ProxySetting. Each case runs
 * its job in a new application domain through Run. The job stores its outcome with SetData, and
 * Run reads it back before unloading the domain. The constructor points XDG_CONFIG_HOME at a new
 * temp folder and Dispose restores the old value. Environment variables belong to the process, so
 * the new domains see that folder too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ProxySettingHelper.Utils;
using Xunit;

// The cases below point the user's settings folder elsewhere for the whole process while they run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProxySettingHelper.Tests
{
    /// <summary>
    /// The saved proxy settings file: each case runs in its own application domain, with the user's settings folder
    /// (where the file lives) in a folder of its own, so that the helper's static state starts afresh.
    /// </summary>
    public class ProxySettingHelperTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "proxysetting-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Saved so Dispose can put the variable back, which also restores null when it was unset.
        /// </summary>
        private readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public ProxySettingHelperTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The domain gets this domain's setup, so it loads the same assemblies. It is unloaded in
        /// the finally block even when the job throws. The job's result must be able to cross
        /// domains; here it is always a string or a bool.
        /// </summary>
        private static object Run(CrossAppDomainDelegate job)
        {
            AppDomain domain = AppDomain.CreateDomain("proxy", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(job);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Lays a ProxyInfoStruct out as a byte array of its unmanaged size, the form Save takes.
        /// The array is pinned so StructureToPtr can write into it, and the handle is freed before
        /// the bytes are returned.
        /// </summary>
        private static byte[] Buffer(string mode, string ip, string port)
        {
            var info = new ProxyXmlHelper.ProxyInfoStruct { mode = mode, ip = ip, port = port, userName = "", password = "" };
            byte[] bytes = new byte[Marshal.SizeOf(info)];
            GCHandle pin = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            Marshal.StructureToPtr(info, pin.AddrOfPinnedObject(), false);
            pin.Free();
            return bytes;
        }

        private static void LoadWithoutHttps()
        {
            // As Save leaves it when the https address was refused.
            ProxyXmlHelper.EncryptXml(new List<ProxyInfo>
            {
                new ProxyInfo(ProxyType.Http, ProxyMode.Custom, "", "", "127.0.0.1", 3128),
                new ProxyInfo(ProxyType.Ftp, ProxyMode.None, "", "", "", 21),
            });
            // Load returns one byte buffer per protocol. The http buffer is marshalled back into
            // the struct, so the result reads "True ip:port" when loading succeeds.
            bool loaded = ProxyXmlHelper.Load(out byte[] http, out byte[] https, out byte[] ftp, out bool useAll);
            GCHandle pin = GCHandle.Alloc(http, GCHandleType.Pinned);
            var info = (ProxyXmlHelper.ProxyInfoStruct)Marshal.PtrToStructure(pin.AddrOfPinnedObject(), typeof(ProxyXmlHelper.ProxyInfoStruct));
            pin.Free();
            AppDomain.CurrentDomain.SetData("result", loaded + " " + info.ip + ":" + info.port);
        }

        private static void SaveWhereTheFileCannotBeWritten()
        {
            // A directory with the settings file's own name takes its place, so Save cannot write
            // the file. Its boolean return is the result; the count in valid is ignored.
            Directory.CreateDirectory(Path.Combine(ProxyXmlHelper.XmlPath, ProxyXmlHelper.CONFIG_FILE));
            byte[] none = Buffer("None", "", "");
            AppDomain.CurrentDomain.SetData("result", ProxyXmlHelper.Save(none, none, none, false, out int valid));
        }

        private static void StartWithAMalformedFile()
        {
            Directory.CreateDirectory(ProxyXmlHelper.XmlPath);
            // The settings file holds only these bytes. The result is "True" or "False" depending
            // on whether an http proxy exists, or the exception's type name if building the
            // instance throws.
            File.WriteAllBytes(Path.Combine(ProxyXmlHelper.XmlPath, ProxyXmlHelper.CONFIG_FILE), new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 });
            string result;
            try
            {
                result = (ProxySetting.Instance.GetProxy(ProxyType.Http) != null).ToString();
            }
            catch (Exception ex)
            {
                result = ex.GetType().Name;
            }
            AppDomain.CurrentDomain.SetData("result", result);
        }

        [Fact]
        public void SettingsSavedWithoutOneProtocolLoad()
        {
            Assert.Equal("True 127.0.0.1:3128", Run(LoadWithoutHttps));
        }

        [Fact]
        public void ASaveThatCannotWriteTheFileFails()
        {
            Assert.Equal(false, Run(SaveWhereTheFileCannotBeWritten));
        }

        [Fact]
        public void AMalformedSettingsFileLeavesTheDefaultProxies()
        {
            Assert.Equal("True", Run(StartWithAMalformedFile));
        }
    }
}
