/*
 * Supplies the licensing and design-time pieces for the Sshell component and the event-argument
 * types for the Sshtunnel events. SshellExtraValues is a LicenseProvider. At runtime it reuses a
 * license key saved in the LicenseContext and copies that key onto the Sshell instance. Otherwise
 * it tries to obtain a key and saves it into the context. AboutSshellTypeEditor hands property
 * editing to its base class. Each event-args class keeps internal fields that the raising code
 * fills in and exposes them through read-only properties; the only exception is Accept, which a
 * handler may set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using nsoftware.core;

namespace nsoftware.IPWorksSSH
{
    internal class SshellExtraValues : LicenseProvider
    {
        /// <summary>
        /// Returns null when there is no context. At runtime with a saved key "K", it returns the
        /// iph80b0 built from iph80dj.d("K\0") and sets the Sshell's RuntimeLicense to "K". In
        /// every other case it returns new iph80b0(null).
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            int UsageMode = 0;
            iph80b0 licenseInfo = null;
            string key;
            Sshell controlObj;


            // With no context there is nowhere to read or save a key, so no License is returned.
            if (null == context)
            {
                return null;
            }

            // Only the runtime path reads the saved key. At design time the code goes straight to
            // obtaining and saving a key.
            if (context.UsageMode == LicenseUsageMode.Runtime)
            {
                key = context.GetSavedLicenseKey(type, null);
                if (key != null)
                {
                    licenseInfo = new iph80b0(iph80dj.d(key + "\0"));
                    // This cast requires the licensed instance to be an Sshell. Any other type
                    // throws InvalidCastException here.
                    controlObj = (Sshell)instance;
                    controlObj.RuntimeLicense = key;
                }
                if (licenseInfo != null)
                {
                    return licenseInfo;
                }
            }

            // This is reached at design time, or at runtime when no saved key exists.
            if (licenseInfo == null)
            {
                key = null;
                try
                {
                    // Any exception is swallowed and key stays null, so nothing is saved and the
                    // method still returns normally.
                    key = iph80dr.a(63, type, ref UsageMode);
                }
                catch (Exception) { }
                if (key != null)
                {
                    // Saving the key in the context lets a later runtime call take the saved-key
                    // branch above.
                    context.SetSavedLicenseKey(type, key);
                }
            }

            // This branch returns the null-wrapped value even when a key was just found and saved.
            return new iph80b0(null);
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class AboutSshellTypeEditor : iph80cz
    {
        /// <summary>
        /// Passes the same 63 that GetLicense passes to iph80dr.a, together with the editor
        /// arguments, and returns whatever the base call returns.
        /// </summary>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return a(63, context, provider, value);
        }
    }
    public class SshtunnelConnectedEventArgs : System.EventArgs
    {
        internal string _ConnectionId = null;

        public string ConnectionId
        {
            get { return _ConnectionId; }
        }

        internal int _StatusCode = 0;

        public int StatusCode
        {
            get { return _StatusCode; }
        }

        internal string _Description = null;

        public string Description
        {
            get { return _Description; }
        }
    }

    public class SshtunnelConnectionRequestEventArgs : System.EventArgs
    {
        internal string _Address = null;

        public string Address
        {
            get { return _Address; }
        }

        internal int _Port = 0;

        public int Port
        {
            get { return _Port; }
        }

        /// <summary>
        /// Accept is the only settable member of this class, so a handler answers the request
        /// through it. It starts false.
        /// </summary>
        internal bool _Accept = false;

        public bool Accept
        {
            get { return _Accept; }
            set { _Accept = value; }
        }
    }

    public class SshtunnelDataInEventArgs : System.EventArgs
    {
        internal string _ConnectionId = null;

        public string ConnectionId
        {
            get { return _ConnectionId; }
        }

        internal byte[] _TextB = null;

        public byte[] TextB
        {
            get { return _TextB; }
        }

        /// <summary>
        /// Text holds no cached string. It is rebuilt from _TextB by iph80e.a on each read, and
        /// TextB returns the same array.
        /// </summary>
        public string Text
        {
            get { return nsoftware.core.j2cs.iph80e.a(_TextB); }
        }

        internal bool _EOL = false;

        public bool EOL
        {
            get { return _EOL; }
        }
    }

    public class SshtunnelDisconnectedEventArgs : System.EventArgs
    {
        internal string _ConnectionId = null;

        public string ConnectionId
        {
            get { return _ConnectionId; }
        }

        internal int _StatusCode = 0;

        public int StatusCode
        {
            get { return _StatusCode; }
        }

        internal string _Description = null;

        public string Description
        {
            get { return _Description; }
        }
    }

    public class SshtunnelErrorEventArgs : System.EventArgs
    {
        internal string _ConnectionId = null;

        public string ConnectionId
        {
            get { return _ConnectionId; }
        }

        internal int _ErrorCode = 0;

        public int ErrorCode
        {
            get { return _ErrorCode; }
        }

        internal string _Description = null;

        public string Description
        {
            get { return _Description; }
        }

    }
    public class SshtunnelSSHServerAuthenticationEventArgs : System.EventArgs
    {
        internal string _ConnectionId = null;

        public string ConnectionId
        {
            get { return _ConnectionId; }
        }

        internal byte[] _HostKeyB = null;

        public byte[] HostKeyB
        {
            get { return _HostKeyB; }
        }

        public string HostKey
        {
            get { return nsoftware.core.j2cs.iph80e.a(_HostKeyB); }
        }

        internal string _Fingerprint = null;

        public string Fingerprint
        {
            get { return _Fingerprint; }
        }

        internal string _KeyAlgorithm = null;

        public string KeyAlgorithm
        {
            get { return _KeyAlgorithm; }
        }

        /// <summary>
        /// As with connection requests, Accept starts false and is the only value a handler can
        /// change.
        /// </summary>
        internal bool _Accept = false;

        public bool Accept
        {
            get { return _Accept; }
            set { _Accept = value; }
        }
    }

    public class SshtunnelSSHStatusEventArgs : System.EventArgs
    {
        internal string _ConnectionId = null;

        public string ConnectionId
        {
            get { return _ConnectionId; }
        }

        internal string _Message = null;

        public string Message
        {
            get { return _Message; }
        }
    }
}
