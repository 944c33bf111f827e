/*
 * Tests the shared helpers on a fresh temp folder per test instance: attachment names, file-size
 * limits, emptying a temp folder, hashing and base64. It also checks connectivity against a local
 * HttpListener on port 47311. That listener counts HEAD requests and returns an IP page for
 * /checkip. Dispose deletes the temp folder.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace RenveRix.common.Tests
{
    public class HelperTests : IDisposable
    {
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "renverix-" + Guid.NewGuid().ToString("N"))).FullName;

        public HelperTests() { Logging.Init(); }

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void FileUtilitiesNameSizeAndEmptyTheTempFolder()
        {
            // A generated name inserts "_", eight digits, "_" and four digits before the
            // extension, and appends them when there is no extension, as the README case shows.
            Assert.Matches(@"^Campus BOM_\d{8}_\d{4}\.xls$", Helper.Instance.GenerateAttachFileName(Path.Combine(_dir, "Campus BOM.xls")));
            Assert.Matches(@"^README_\d{8}_\d{4}$", Helper.Instance.GenerateAttachFileName(Path.Combine(_dir, "README")));

            string big = Path.Combine(_dir, "big.npz");
            // The file is 2 × 1000 × 1024 + 1 = 2,048,001 bytes, one byte above the point this
            // helper treats as the limit for 2, so it fails a limit of 2 and passes a limit of 3.
            File.WriteAllBytes(big, new byte[2 * 1000 * 1024 + 1]);
            Assert.False(Helper.Instance.CheckFileSize(big, 2));
            Assert.True(Helper.Instance.CheckFileSize(big, 3));
            // A missing file passes the size check even with a limit of 0.
            Assert.True(Helper.Instance.CheckFileSize(Path.Combine(_dir, "missing.npz"), 0));

            // The two Parent steps climb from temp/a/b back to temp, which gets one file at the
            // top and one nested two levels down.
            string temp = Directory.CreateDirectory(Path.Combine(_dir, "temp", "a", "b")).Parent.Parent.FullName;
            File.WriteAllText(Path.Combine(temp, "x.txt"), "x");
            File.WriteAllText(Path.Combine(temp, "a", "b", "y.txt"), "y");
            // A read-only file is included, so emptying must still remove it; the folder itself is
            // expected to remain.
            File.SetAttributes(Path.Combine(temp, "x.txt"), FileAttributes.ReadOnly);
            Helper.Instance.EmptyTempFolder(temp);
            Assert.True(Directory.Exists(temp));
            Assert.Empty(Directory.GetFileSystemEntries(temp));

            // This is the MD5 digest of "abc", written as uppercase hex.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Helper.Instance.ComputeHash("abc"));
            Assert.Equal("Campus", Helper.Instance.DecodeFrom64(Helper.Instance.EncodeTo64UTF8("Campus")));
        }

        [Fact]
        public void ConnectivityChecksAskThisMachine()
        {
            // RenveRix.common.dll.config points the checks at 127.0.0.1 (ping) and port 47311 (HEAD, public IP).
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:47311/");
            listener.Start();
            int heads = 0;
            // GetContext throws once the listener is closed, which ends the loop. The thread is a
            // background thread, so it cannot keep the test process alive.
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch (Exception) { return; }
                    if (ctx.Request.HttpMethod == "HEAD")
                        Interlocked.Increment(ref heads);
                    // Only requests under /checkip get the page that carries an address; every
                    // other request gets an empty body.
                    byte[] body = Encoding.ASCII.GetBytes(ctx.Request.Url.AbsolutePath.StartsWith("/checkip")
                        ? "<html><head><title>Current IP Check</title></head><body>Current IP Address: 127.0.0.1</body></html>" : "");
                    ctx.Response.ContentLength64 = body.Length;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
            try
            {
                Assert.True(Helper.Instance.AvailableInternetConnection_Deprecated);
                Assert.True(Helper.Instance.HeadToServer());
                // Exactly one HEAD request arrived, and it came from HeadToServer, so the internet
                // check above reached the server another way.
                Assert.Equal(1, heads);
                Assert.Equal("127.0.0.1", Helper.Instance.PublicIP);
            }
            finally
            {
                listener.Close();
            }

            // With the listener closed, these checks report false and an empty address instead of
            // throwing.
            Assert.False(Helper.Instance.HeadToServer());
            Assert.Equal("", Helper.Instance.PublicIP);
        }
    }
}
