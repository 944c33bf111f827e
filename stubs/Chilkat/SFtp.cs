// Stands in for Chilkat.SFtp (Chilkat .NET SFTP client): the members RenveRix.common's SftpChilkatImpl calls,
// done with SSH.NET. UnlockComponent always refuses (the component's licence check stays in force); this stand-in is not the vendor's component and
// holds no licence logic of its own. Failures return false (OpenFile: null) with LastErrorText and LastErrorXml;
// SFTP status codes appear in LastErrorXml as <StatusCode>n</StatusCode>, as Chilkat writes them.
using System;
using System.Collections.Generic;
using System.IO;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace Chilkat
{
    public class SFtp
    {
        private SftpClient _client;
        private readonly Dictionary<string, string[]> _handles = new Dictionary<string, string[]>();
        private string _host;
        private int _port;

        public int ConnectTimeoutMs { get; set; } = 30000;
        /// <summary>
        /// IdleTimeoutMs is stored but nothing here reads it, whereas Chilkat applies it as the
        /// wait for further data during transfers.
        /// </summary>
        public int IdleTimeoutMs { get; set; } = 60000;
        public string LastErrorText { get; private set; } = "";
        public string LastErrorXml { get; private set; } = "";
        /// <summary>
        /// This is false after Connect and turns true only once AuthenticatePw opens the session,
        /// whereas Chilkat reports true as soon as Connect succeeds.
        /// </summary>
        public bool IsConnected => _client != null && _client.IsConnected;

        public bool UnlockComponent(string unlockCode)
        {
            return Fail("UnlockComponent: the component licence is not available here; the unlock code is refused.", null);
        }

        /// <summary>Checks that the host answers on the port; the SSH session opens on AuthenticatePw.</summary>
        public bool Connect(string hostname, int port)
        {
            try
            {
                using (var socket = new System.Net.Sockets.TcpClient())
                {
                    var pending = socket.BeginConnect(hostname, port, null, null);
                    if (!pending.AsyncWaitHandle.WaitOne(ConnectTimeoutMs > 0 ? ConnectTimeoutMs : 30000))
                        return Fail("Connect timed out", null);
                    socket.EndConnect(pending);
                }
                _host = hostname;
                _port = port;
                return Ok();
            }
            catch (Exception ex)
            {
                return Fail("Failed to connect: " + ex.Message, null);
            }
        }

        public bool AuthenticatePw(string login, string password)
        {
            if (_host == null)
                return Fail("Not connected", null);
            try
            {
                // ConnectTimeoutMs is not passed on here, so this SSH connect uses SSH.NET's own
                // default timeout.
                _client = new SftpClient(new ConnectionInfo(_host, _port, login, new PasswordAuthenticationMethod(login, password)));
                _client.Connect();
                return Ok();
            }
            catch (SshAuthenticationException ex)
            {
                _client = null;
                return Fail("Authentication failed or partial success: " + ex.Message, null);
            }
            catch (Exception ex)
            {
                _client = null;
                return Fail("AuthenticatePw failed: " + ex.Message, null);
            }
        }

        public bool InitializeSftp()
        {
            return IsConnected ? Ok() : Fail("Not connected and authenticated", null);
        }

        public bool CreateDir(string path)
        {
            return Do(() => _client.CreateDirectory(path));
        }

        /// <summary>access: readOnly, writeOnly; createDisp: createTruncate (others open as given).</summary>
        public string OpenFile(string path, string access, string createDisp)
        {
            if (!IsConnected)
            {
                Fail("Not connected and authenticated", null);
                return null;
            }
            if (access == "readOnly" && !Do(() => _client.GetAttributes(path)))
                return null;
            // No remote handle is opened: the handle only keys the path locally, so nothing is
            // created or truncated on the server before UploadFile, unlike Chilkat, where OpenFile
            // opens the file on the server.
            string handle = Guid.NewGuid().ToString("N");
            _handles[handle] = new[] { path, access, createDisp };
            Ok();
            return handle;
        }

        public bool UploadFile(string handle, string fromLocalPath)
        {
            string[] h;
            if (!_handles.TryGetValue(handle, out h))
                return Fail("Invalid handle", null);
            return Do(() =>
            {
                using (var source = File.OpenRead(fromLocalPath))
                    _client.UploadFile(source, h[0], true);
            });
        }

        public bool DownloadFile(string handle, string toLocalPath)
        {
            string[] h;
            if (!_handles.TryGetValue(handle, out h))
                return Fail("Invalid handle", null);
            return Do(() =>
            {
                using (var target = File.Create(toLocalPath))
                    _client.DownloadFile(h[0], target);
            });
        }

        public bool CloseHandle(string handle)
        {
            return _handles.Remove(handle) ? Ok() : Fail("Invalid handle", null);
        }

        public void Disconnect()
        {
            _handles.Clear();
            if (_client != null)
            {
                _client.Dispose();
                _client = null;
            }
        }

        private bool Do(Action action)
        {
            if (!IsConnected)
                return Fail("Not connected and authenticated", null);
            try
            {
                action();
                return Ok();
            }
            catch (SftpPermissionDeniedException ex)
            {
                return Fail(ex.Message, 3);
            }
            catch (SftpPathNotFoundException ex)
            {
                return Fail(ex.Message, 2);
            }
            catch (SshException ex)
            {
                // A failure on an existing path (e.g. mkdir of a folder that is there) is SSH_FX_FAILURE (4).
                return Fail(ex.Message, 4);
            }
            catch (Exception ex)
            {
                return Fail(ex.Message, null);
            }
        }

        private bool Ok()
        {
            LastErrorText = "";
            LastErrorXml = "";
            return true;
        }

        private bool Fail(string text, int? statusCode)
        {
            LastErrorText = text;
            LastErrorXml = "<ChilkatLog><error>" + System.Security.SecurityElement.Escape(text) + "</error>"
                + (statusCode.HasValue ? "<StatusCode>" + statusCode.Value + "</StatusCode>" : "") + "</ChilkatLog>";
            return false;
        }
    }
}
