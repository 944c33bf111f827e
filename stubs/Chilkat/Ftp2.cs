// Stands in for Chilkat.Ftp2 (Chilkat .NET FTP client): the members RenveRix.common's FtpChilkatImpl calls,
// done with System.Net.FtpWebRequest. UnlockComponent always refuses (the component's licence check stays in force); this stand-in is not the vendor's
// component and holds no licence logic of its own. Errors are reported the Chilkat way: a false result, with
// LastErrorText, LastErrorXml (holding the server's reply) and ConnectFailReason.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Chilkat
{
    public class Ftp2
    {
        private bool _connected;

        public string Hostname { get; set; } = "";
        public string Username { get; set; } = "";
        public string Password { get; set; } = "";
        public int Port { get; set; } = 21;
        /// <summary>Seconds, as in Chilkat.</summary>
        public int ConnectTimeout { get; set; } = 30;
        public int IdleTimeoutMs { get; set; } = 60000;
        public int SendBufferSize { get; set; } = 65536;
        public int ConnectFailReason { get; private set; }
        public string LastErrorText { get; private set; } = "";
        public string LastErrorXml { get; private set; } = "";
        public bool IsConnected => _connected;

        public bool UnlockComponent(string unlockCode)
        {
            return Fail("UnlockComponent: the component licence is not available here; the unlock code is refused.", null);
        }

        /// <summary>Logs in (and prints the working directory) to prove host and credentials.</summary>
        public bool Connect()
        {
            ConnectFailReason = 0;
            if (string.IsNullOrEmpty(Hostname))
            {
                ConnectFailReason = 1;
                return Fail("Hostname is empty", null);
            }
            try
            {
                Run(Request("", WebRequestMethods.Ftp.PrintWorkingDirectory), null);
                _connected = true;
                return Ok();
            }
            catch (WebException ex)
            {
                var reply = ex.Response as FtpWebResponse;
                if (reply != null && reply.StatusCode == FtpStatusCode.NotLoggedIn)
                    ConnectFailReason = 301;
                else if (ex.Status == WebExceptionStatus.NameResolutionFailure)
                    ConnectFailReason = 2;
                else if (ex.Status == WebExceptionStatus.Timeout)
                    ConnectFailReason = 6;
                else
                    ConnectFailReason = 7;
                return Fail("Failed to connect to FTP server: " + ex.Message, reply);
            }
            catch (Exception ex) when (ex is SocketException || ex is IOException)
            {
                ConnectFailReason = 7;
                return Fail("Failed to connect to FTP server: " + ex.Message, null);
            }
        }

        public bool CreateRemoteDir(string dir)
        {
            return Call(dir, WebRequestMethods.Ftp.MakeDirectory, null, "Make directory failed");
        }

        public bool PutFile(string localFilePath, string remoteFilePath)
        {
            if (!File.Exists(localFilePath))
                return Fail("Local file not found: " + localFilePath, null);
            return Call(remoteFilePath, WebRequestMethods.Ftp.UploadFile, localFilePath, "Failed to upload file");
        }

        public bool Disconnect()
        {
            // No connection is held open here, so this only clears the flag and always succeeds.
            // Chilkat's Disconnect closes its control connection.
            _connected = false;
            return true;
        }

        private bool Call(string path, string method, string upload, string what)
        {
            if (!_connected)
                return Fail("Not connected to an FTP server", null);
            try
            {
                Run(Request(path, method), upload);
                return Ok();
            }
            catch (WebException ex)
            {
                return Fail(what + ": " + ex.Message, ex.Response as FtpWebResponse, what);
            }
            catch (Exception ex) when (ex is SocketException || ex is IOException)
            {
                _connected = false;
                return Fail(what + ": SocketError: " + ex.Message, null, what);
            }
        }

        private FtpWebRequest Request(string path, string method)
        {
            var uri = new UriBuilder("ftp", Hostname, Port, path ?? "").Uri;
            var request = (FtpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.Credentials = new NetworkCredential(Username, Password);
            request.Timeout = ConnectTimeout * 1000;
            request.ReadWriteTimeout = IdleTimeoutMs;
            request.KeepAlive = false;
            request.UseBinary = true;
            request.UsePassive = true;
            request.Proxy = null;
            return request;
        }

        private void Run(FtpWebRequest request, string upload)
        {
            if (upload != null)
            {
                using (var source = File.OpenRead(upload))
                using (var target = request.GetRequestStream())
                {
                    var buffer = new byte[Math.Max(SendBufferSize, 1024)];
                    int n;
                    while ((n = source.Read(buffer, 0, buffer.Length)) > 0)
                        target.Write(buffer, 0, n);
                }
            }
            using (request.GetResponse()) { }
        }

        private bool Ok()
        {
            LastErrorText = "";
            LastErrorXml = "";
            return true;
        }

        private bool Fail(string text, FtpWebResponse reply, string error = null)
        {
            string status = reply != null ? reply.StatusDescription?.Trim() : "";
            LastErrorText = text + (string.IsNullOrEmpty(status) ? "" : "\r\n" + status);
            LastErrorXml = "<ChilkatLog>" + (error != null ? "<error>" + error + "</error>" : "")
                + "<error>" + SecurityElement(text) + "</error>"
                + (string.IsNullOrEmpty(status) ? "" : "<reply>" + SecurityElement(status) + "</reply>") + "</ChilkatLog>";
            return false;
        }

        private static string SecurityElement(string s) => System.Security.SecurityElement.Escape(s);
    }
}
