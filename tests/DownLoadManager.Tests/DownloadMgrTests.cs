/*
 * Tests DownloadMgr against an in-process HTTP server. FileServer serves byte arrays by URL path
 * and records each Range header it receives. Each test publishes files to the server, writes a
 * local copy of each one so Utils.CalculateHash can produce its expected hash, runs one batch
 * through Download, and then checks the end event, the bytes on disk and the requested ranges. The
 * server and the temp folder are created per test instance, so tests do not share files.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DownLoadManager;
using UpdaterUtils;
using Xunit;

namespace DownLoadManager.Tests
{
    /// <summary>A small file server on 127.0.0.1: HEAD gives the size, "Range: bytes=N-" the rest of the file.</summary>
    public sealed class FileServer : IDisposable
    {
        /// <summary>
        /// Listens on BaseUrl and is closed by Dispose, which also ends the Serve thread.
        /// </summary>
        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Keyed by URL path without its leading slash, for example "a.zip"; tests fill it before
        /// starting a download.
        /// </summary>
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        /// <summary>
        /// Every Range header value in arrival order. The server thread adds to it while the test
        /// thread reads it, hence the concurrent queue.
        /// </summary>
        public readonly ConcurrentQueue<string> Ranges = new ConcurrentQueue<string>();
        public readonly string BaseUrl;

        public FileServer()
        {
            // Binding to port 0 lets the operating system pick a free port; it is read and
            // released, then reused for the HttpListener prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            // A background thread, so it does not keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                // GetContext throws once Dispose has closed the listener, and the thread then
                // returns.
                try { ctx = _listener.GetContext(); } catch (Exception) { return; }
                byte[] data = Files[ctx.Request.Url.AbsolutePath.TrimStart('/')];
                int from = 0;
                string range = ctx.Request.Headers["Range"];
                if (range != null)
                {
                    Ranges.Enqueue(range);
                    // Only the open-ended "bytes=N-" form is parsed: "bytes=120000-" gives 120000.
                    from = int.Parse(range.Substring("bytes=".Length).TrimEnd('-'));
                    // 206 is Partial Content, the answer to a range request.
                    ctx.Response.StatusCode = 206;
                }
                // The length is whatever remains after the start offset: a 500000-byte file
                // resumed at 120000 gives 380000, and without a Range header the full size, which
                // is what HEAD returns.
                ctx.Response.ContentLength64 = data.Length - from;
                // HEAD receives headers only, with no body.
                if (ctx.Request.HttpMethod != "HEAD")
                    ctx.Response.OutputStream.Write(data, from, data.Length - from);
                ctx.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }

    public class DownloadMgrTests : IDisposable
    {
        private readonly FileServer _server = new FileServer();
        /// <summary>
        /// A new GUID-named folder for each test instance, since xUnit creates one instance per
        /// test.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => _server.Dispose();

        private string Publish(string name, int size)
        {
            // Content is deterministic: byte i is (i * 7 + name length) truncated to a byte, so
            // for "a.zip" the first bytes are 5, 12, 19.
            _server.Files[name] = Enumerable.Range(0, size).Select(i => (byte)(i * 7 + name.Length)).ToArray();
            string copy = Path.Combine(_dir, "expected-" + name);
            File.WriteAllBytes(copy, _server.Files[name]);
            // CalculateHash takes a path, so the hash comes from the local copy written just
            // above.
            return Utils.CalculateHash(copy);
        }

        /// <summary>Runs one batch and waits for its single end event.</summary>
        private (bool ok, DownloadStatus status, List<string> files) Download(Dictionary<string, string> urlToFile, Dictionary<string, string> urlToHash)
        {
            var done = new ManualResetEventSlim();
            // Starts as a failure with Error; whichever end event fires then replaces it.
            var result = (ok: false, status: DownloadStatus.Error, files: new List<string>());
            // The validator gets the URL-to-hash map, and persisted data is turned off so no
            // earlier state is reused.
            var mgr = new DownloadMgr(null, new DownloadValidator(urlToHash), usePersistData: false);
            mgr.DownloadSucceded += files => { result = (true, result.status, files.ToList()); done.Set(); };
            mgr.DownloadFailed += (status, files) => { result = (false, status, files.ToList()); done.Set(); };
            mgr.DownloadFiles(urlToFile);
            // Waits up to 60 seconds; a timeout fails the test instead of hanging it.
            Assert.True(done.Wait(60000), "no end event");
            return result;
        }

        [Fact]
        public void DownloadsEveryFileAndChecksItsHash()
        {
            // One large file and one small file in the same batch.
            string hashA = Publish("a.zip", 300000), hashB = Publish("b.zip", 1234);
            string a = Path.Combine(_dir, "dl", "a.zip"), b = Path.Combine(_dir, "dl", "b.zip");

            var result = Download(new Dictionary<string, string> { [_server.BaseUrl + "a.zip"] = a, [_server.BaseUrl + "b.zip"] = b },
                new Dictionary<string, string> { [_server.BaseUrl + "a.zip"] = hashA, [_server.BaseUrl + "b.zip"] = hashB });

            Assert.True(result.ok);
            // The list is sorted, so the check does not depend on the order the event reports
            // files in.
            Assert.Equal(new[] { a, b }, result.files.OrderBy(f => f));
            Assert.Equal(_server.Files["a.zip"], File.ReadAllBytes(a));
            Assert.Equal(_server.Files["b.zip"], File.ReadAllBytes(b));
        }

        [Fact]
        public void APartialFileIsResumedFromWhereItStopped()
        {
            string hash = Publish("big.zip", 500000);
            string target = Path.Combine(_dir, "big.zip");
            // The first 120000 bytes are already at the target, as if an earlier download had
            // stopped there.
            File.WriteAllBytes(target, _server.Files["big.zip"].Take(120000).ToArray());

            var result = Download(new Dictionary<string, string> { [_server.BaseUrl + "big.zip"] = target },
                new Dictionary<string, string> { [_server.BaseUrl + "big.zip"] = hash });

            Assert.True(result.ok);
            // Exactly one ranged request, starting at the length already on disk, which shows the
            // download resumed instead of starting over.
            Assert.Equal(new[] { "bytes=120000-" }, _server.Ranges.ToArray());
            Assert.Equal(_server.Files["big.zip"], File.ReadAllBytes(target));
        }

        [Fact]
        public void AWrongHashOnAMandatoryFileFailsTheBatchAndDropsTheFile()
        {
            Publish("c.zip", 5000);
            string target = Path.Combine(_dir, "c.zip");

            // A hash other than the one computed for the published file.
            var result = Download(new Dictionary<string, string> { [_server.BaseUrl + "c.zip"] = target },
                new Dictionary<string, string> { [_server.BaseUrl + "c.zip"] = "00FF" });

            Assert.False(result.ok);
            Assert.Equal(DownloadStatus.Error, result.status);
            Assert.Empty(result.files);
            // The downloaded file is removed, not left at the target.
            Assert.False(File.Exists(target));
        }
    }
}
