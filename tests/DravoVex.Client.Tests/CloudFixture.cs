/*
 * Starts one DravoVexCloud for a test class on a fixed port, with storage in a fresh temp folder
 * and a single user, and installs a logger that discards everything if none is set. Tests log in
 * as User and then read stored data with Get. Dispose stops the cloud and removes the folder.
 */
using System;
using System.IO;
using System.Net;
using JalreTix;
using JalreTix.interfaces;

namespace DravoVex.Client.Tests
{
    /// <summary>The DravoVex cloud stand-in on the port the client's endpoint XML names, with one user.</summary>
    public class CloudFixture : IDisposable
    {
        public const string User = "ana.cloud";
        public const string Password = "Blue-Sky-42";
        /// <summary>
        /// Created when the fixture is built; each fixture gets its own GUID-named folder.
        /// </summary>
        public readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dravovex-" + Guid.NewGuid().ToString("N"))).FullName;
        public readonly DravoVexCloud.DravoVexCloud Cloud;

        public CloudFixture()
        {
            // The no-op logger is installed only when no default logger exists, so one already
            // configured is kept.
            if (ElterixLogger.Instance.DefaultLogger == null)
                ElterixLogger.InitManager(new NullLogger());
            // Storage goes under Dir, so Dispose removes it along with everything else.
            Cloud = new DravoVexCloud.DravoVexCloud(47312, Path.Combine(Dir, "storage"), User, Password);
            Cloud.Start();
        }

        /// <summary>GETs a path of the central storage with the given token, as the cloud's own clients would.</summary>
        public byte[] Get(string path, string token)
        {
            using (var web = new WebClient())
            {
                // The token goes after the "IdSrvSaml" scheme name in the Authorization header.
                web.Headers["Authorization"] = "IdSrvSaml " + token;
                // DownloadData throws WebException on an error status; the forged-token test
                // relies on this to read the 404.
                return web.DownloadData(Cloud.BaseUrl + "central/packages/" + path);
            }
        }

        public void Dispose()
        {
            Cloud.Stop();
            // An IOException during deletion is ignored, so a file still in use cannot fail
            // teardown.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Acts as logger, manager and factory at once: every getter returns this same object and
        /// every write does nothing.
        /// </summary>
        class NullLogger : ILogger, ILoggerManager, ILoggerFactory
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
}
