/*
 * Stores per-protocol proxy settings as an AES-encrypted XML list of ProxyInfo in a fixed folder
 * under the roaming application-data directory. It also converts between that list and the
 * fixed-size marshaled ProxyInfoStruct buffers that callers exchange. Save unmarshals three
 * buffers, validates their addresses, writes the file and makes ProxySetting reload. Load reads
 * the file and marshals one buffer per protocol back out. GetProxyInfo is the shared read path,
 * also used by ProxySetting.UpdateProxyInfo, and the locked IsFileProcessing flag is raised around
 * the write so that ProxySetting's watcher skips the events that write causes.
 */
using System;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;

using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using JalreTix.interfaces;
using JalreTix;
using System.Windows.Forms;

namespace ProxySettingHelper.Utils
{
    /// <summary>
    /// Proxy settings of one protocol, see System.Net.WebProxy for more info.
    /// </summary>
    [Serializable]
    public class ProxyInfo
    {
        /// <summary>
        /// Only the seven-argument constructor sets this, so entries built by Save keep false. As a
        /// public read-write property it still goes into the XML.
        /// </summary>
        public bool UseSameProxyAllProtocols { get; set; }
        /// <summary>
        /// Used as the dictionary key in ProxySetting.UpdateProxyInfo, so a saved list must not
        /// hold two entries of one type.
        /// </summary>
        public ProxyType Type { get; set; } //Http
        public ProxyMode Mode { get; set; } //"" | "IE" | custom
        /// <summary>
        /// <see cref="ICredential">
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// ToString leaves this out, so logged entries show the user name but not the password.
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// ip address of the proxyserver
        /// </summary>
        public string ProxyAddress { get; set; }
        /// <summary>
        /// <see cref=" WebProxy.Address"/> 
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// XmlSerializer does not write static members, so UseAllProtocols and Time live only in
        /// memory. After a restart, Load reports useAll as false until Save runs again.
        /// </summary>
        private static bool _useAllProtocols;
        /// <summary>
        /// Set by Save. ToString prints this one shared value for every entry; it is not a
        /// per-entry time.
        /// </summary>
        public static DateTime Time { get; set; }

        public static bool UseAllProtocols
        {
            get
            {
                return _useAllProtocols;
            }
            set
            {
                _useAllProtocols = value;
            }
        }
        /// <summary>
        /// XmlSerializer needs this parameterless constructor. It yields type Unknown, mode None,
        /// empty strings and port 8080, which deserialization then overwrites with whatever
        /// elements the file holds.
        /// </summary>
        public ProxyInfo() : this(ProxyType.Unknown, ProxyMode.None, string.Empty, string.Empty, string.Empty, 8080)
        {
        }

        /// <summary>
        /// GetProxyInfoStruct uses this for a protocol missing from the file, so Load reports such
        /// a protocol as mode None, port 8080.
        /// </summary>
        public ProxyInfo(ProxyType type) : this()
        {
            this.Type = type;
        }

        public ProxyInfo(ProxyType type, ProxyMode mode, string userName, string password,string proxyAddress, int port)
        {
            Type = type;
            Mode = mode;
            UserName = userName;
            Password = password;
            ProxyAddress = proxyAddress;
            Port = port;
        }
        public ProxyInfo(ProxyType type, ProxyMode mode,string userName, string password, string proxyAddress, int port,bool useSameProxyAllProtocols)
            :this(type,mode,userName,password,proxyAddress,port)
        {
            UseSameProxyAllProtocols = useSameProxyAllProtocols;
        }

        public override string ToString()
        {
            return string.Format("ProxyType = {0}, ProxyMode = {1}, ProxyAddrees = {2}, "
                              + "UserName = '{3}',  Port = {4}, Time = {5}",
                Type,
                Mode,
                ProxyAddress,
                UserName,
                Port,
                Time);
        }
        /// <summary>
        /// ProxyInfo does not overload ==, so the first test is a reference check made before the
        /// field comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj) return true;
            var other = obj as ProxyInfo;
            return other != null && Equals(other);
        }

        /// <summary>
        /// UseSameProxyAllProtocols is not part of the comparison.
        /// </summary>
        public bool Equals(ProxyInfo other)
        {
            return other != null && (Type == other.Type && 
                Mode == other.Mode  && UserName == other.UserName  && Password == other.Password &&
                ProxyAddress == other.ProxyAddress && Port == other.Port);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// system.net.IWebProxy
    /// </summary>
    public enum ProxyMode
    {
        /// <summary>
        /// Enum.Parse in ExtructInfoStruct reads these names (case-sensitive) or their numbers from
        /// buffers. GetProxyInfoStruct writes the names back, and XmlSerializer stores the names in
        /// the file. Renaming a member therefore breaks stored names, and reordering breaks numeric
        /// values.
        /// </summary>
        None, //default = 0
        DefaultIE,
        Custom,
    }

    public enum ProxyType
    {
        Http = 0,
        Https,
        Ftp,
        /// <summary>
        /// The type of a parameterless ProxyInfo. ProxySetting creates no default proxy for Unknown
        /// or DX_NMAP.
        /// </summary>
        Unknown,
        DX_NMAP
    }

    public static class ProxyXmlHelper
    {
        #region Fields
        /// <summary>
        /// Each ProxyInfoStruct field is an inline string of this many characters. With the default
        /// ANSI char set that is 256 bytes, making the struct 1280 bytes. At most 255 characters
        /// per field survive marshaling, since the last slot holds the terminator.
        /// </summary>
        private const int MAX_SIZE = 256;

        /// <summary>
        /// Also used as the FileSystemWatcher filter in ProxySetting.Watch.
        /// </summary>
        public static readonly string CONFIG_FILE = "ProxySettingConfig.xml";
        /// <summary>
        /// Relative to the application-data folder. The trailing separator matters because
        /// EncryptXml builds the file name by plain concatenation.
        /// </summary>
        private static readonly string XML_PATH = "Solbetia\\DesignXpert\\Proxy\\";
         
        /// <summary>
        /// Both the AES key and the IV come from this text, so changing it makes existing config
        /// files unreadable.
        /// </summary>
        private static readonly string PASSWORD_PHRASE = "CHANGEME";
       
        private static ILogger _log = ElterixLogger.Instance.DefaultLogger;
        /// <summary>
        /// Shared by all reads and writes; each operation asks it for a new encryptor or decryptor.
        /// </summary>
        private static SymmetricAlgorithm _rijndaelAlg;
        private static XmlSerializer _serializer;
        private static string _xmlPath;
        private static bool _isFileProcessing;
        private static object _syncObj = new object();  
        #endregion


        /// <summary>
        /// Errors from CreateCryptogrphicObject are only logged, so the type still initializes. The
        /// serializer and folder path are set either way.
        /// </summary>
        static ProxyXmlHelper()
        {
            CreateCryptogrphicObject();
            _serializer = new XmlSerializer(typeof(List<ProxyInfo>));
            _xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),XML_PATH);
            _isFileProcessing = false;
        }

        private static void CreateCryptogrphicObject()
        {
            try
            {
                _rijndaelAlg = Aes.Create();
                // Key and IV are the UTF-16 bytes of the phrase. Aes rejects the assignment unless
                // that byte count is a valid key size and the block size, and a rejection is only
                // logged.
                _rijndaelAlg.Key = Encoding.Unicode.GetBytes(PASSWORD_PHRASE);
                _rijndaelAlg.IV = Encoding.Unicode.GetBytes(PASSWORD_PHRASE);
            }
            catch (Exception ex)
            {
                _log.WriteError("Create CryptogrphicObject error", ex);
            }
        }

        /// <summary>
        /// Parses each buffer with ExtructInfoStruct. An entry whose address fails validation is
        /// left out of the list, but the file is still written with the rest. The return value
        /// reports whether writing and reloading succeeded, while valid is 1 only if all three
        /// entries passed. For example, a Custom Https entry with address "localhost" shows a
        /// message box, the file gets Http and Ftp only, Save returns true and valid is 0. Errors
        /// from unmarshaling or Enum.Parse happen before the try and propagate to the caller.
        /// </summary>
        public static bool Save(byte[] httpBuf, byte[] httpsBuf, byte[] ftpBuf, bool useAll,out int valid)
        {
            _log.WriteDebug("Start Save proxySetting xml");

            List<ProxyInfo> proxyInfoCollection = new List<ProxyInfo>();
            valid = 0;
            bool valid1 = ExtructInfoStruct(httpBuf, ProxyType.Http, proxyInfoCollection, useAll);

            if (useAll)
            {
                // With useAll set, the Http buffer is parsed three times under the three protocol
                // types, so all entries share address, port, mode and credentials.
                httpsBuf = ftpBuf = httpBuf;
            }

            bool valid2 = ExtructInfoStruct(httpsBuf, ProxyType.Https, proxyInfoCollection, useAll);
            bool valid3 = ExtructInfoStruct(ftpBuf, ProxyType.Ftp, proxyInfoCollection,useAll);

            ProxyInfo.UseAllProtocols = useAll;
            ProxyInfo.Time = DateTime.Now;
            try
            {
                // The flag covers only the write. It is cleared before the direct reload below,
                // which does not depend on the watcher.
                IsFileProcessing = true;
                EncryptXml(proxyInfoCollection);
                IsFileProcessing = false;
                // Reloads right away, so ProxySetting reflects the new file by the time Save
                // returns. An exception here also returns false, even though the file was already
                // written.
                ProxySettingHelper.ProxySetting.UpdateProxyInfo();
            }
            catch (Exception ex)
            {
                IsFileProcessing = false;
                _log.WriteError("Save proxy config to xml failed", ex);
                return false;
            }
            valid = (valid1 && valid2 && valid3) ? 1 : 0;
            return true;
        }

        public static bool ipAddressValidation(ProxyType type,string ipAddress, ProxyMode proxyMode)
        {
            if ((!string.IsNullOrEmpty(ipAddress) && type != ProxyType.Http) || (type == ProxyType.Http))
            {
                //Make sure it is a valid host name/ip address
                Regex regex = new Regex(@"^(([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\-]{0,61}[a-zA-Z0-9])\.)+([a-zA-Z0-9]{2,5})$");
                bool isHostName = regex.IsMatch(ipAddress);//Check if the host name is valid
                UriHostNameType hostType = Uri.CheckHostName(ipAddress);//Check if the host name/ip address is valid
                if (proxyMode == ProxyMode.Custom && !isHostName && hostType != UriHostNameType.IPv4)
                {
                    string ipType = type.ToString().ToUpper();
                    MessageBox.Show(string.Format("Please use a valid {0} address", ipType));
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// The buffer must be at least Marshal.SizeOf(ProxyInfoStruct) bytes, because the struct is
        /// read straight from its pinned start. A non-numeric port becomes 0, since the TryParse
        /// result is ignored. An empty or unknown mode makes Enum.Parse throw. Valid entries are
        /// appended to the caller's list.
        /// </summary>
        private static bool ExtructInfoStruct(byte[] buf,ProxyType type,List<ProxyInfo> proxyInfoCollection, bool useAll)
        {
           
            GCHandle ipInfoPin = GCHandle.Alloc(buf,GCHandleType.Pinned);
            ProxyInfoStruct proxyInfoStruct = (ProxyInfoStruct)Marshal.PtrToStructure(ipInfoPin.AddrOfPinnedObject(),typeof(ProxyInfoStruct));
            // Freed right after the copy. The struct holds managed strings, so nothing refers to
            // the buffer afterwards.
            ipInfoPin.Free();

            int port;
            Int32.TryParse(proxyInfoStruct.port, out port);
            ProxyMode mode = (ProxyMode)Enum.Parse(typeof(ProxyMode),proxyInfoStruct.mode);

            //validate ipAddress
            if (!ipAddressValidation(type, proxyInfoStruct.ip, mode))
            {
                return false;
            }

            ProxyInfo proxyInfo = new ProxyInfo(type,mode,
                proxyInfoStruct.userName,
                proxyInfoStruct.password,proxyInfoStruct.ip,port);

            ProxyInfo.UseAllProtocols = useAll;
            proxyInfoCollection.Add(proxyInfo);
            return true;
        }

        /// <summary>
        /// Returns false when the file is missing, empty or unreadable; for a missing or empty
        /// file, all outputs stay null. A protocol missing from the file still gets a buffer, built
        /// from a default ProxyInfo. useAll comes from the in-memory static, not from the file.
        /// </summary>
        public static bool Load(out byte[] httpBuf,out byte[] httpsBuf,out byte[] ftpBuf,out bool useAll)
        {
            ftpBuf = null;
            httpsBuf = null;
            httpBuf = null;
            useAll = false;
            try
            {
                var proxyInfoCollection = GetProxyInfo();
                if (proxyInfoCollection == null || proxyInfoCollection.Count() == 0)
                    return false;
                var httpInfo = GetProxyInfoStruct(ProxyType.Http, proxyInfoCollection);
                httpBuf = StructureToByteArray(httpInfo);

                var httpsInfo =  GetProxyInfoStruct(ProxyType.Https, proxyInfoCollection);
                httpsBuf = StructureToByteArray(httpsInfo);

                var ftpInfo =  GetProxyInfoStruct(ProxyType.Ftp, proxyInfoCollection);
                ftpBuf = StructureToByteArray(ftpInfo);
                useAll = ProxyInfo.UseAllProtocols;
            }
            catch (Exception ex)
            {
                _log.WriteError("Load proxy config from xml failed", ex);
                return false;
            }

            return true;
        }

        private static ProxyInfoStruct GetProxyInfoStruct(ProxyType type, IEnumerable<ProxyInfo> infoList)
        {
            // Takes the first non-null entry of that type; any later duplicates are ignored here.
            var proxyInfo = infoList.Where(pi => pi != null && pi.Type == type).FirstOrDefault() ?? new ProxyInfo(type);

            ProxyInfoStruct httpInfo;

            httpInfo = new ProxyInfoStruct();
            string mode = proxyInfo.Mode.ToString();
            httpInfo.mode = mode;
            httpInfo.ip = proxyInfo.ProxyAddress;
            httpInfo.port = proxyInfo.Port.ToString();
            httpInfo.userName = proxyInfo.UserName;
            httpInfo.password = proxyInfo.Password;
            return httpInfo;
        }
        /// <summary>
        /// Marshals through a temporary unmanaged block of Marshal.SizeOf bytes (1280 for
        /// ProxyInfoStruct) and copies it out, so the result has exactly the layout
        /// ExtructInfoStruct reads back.
        /// </summary>
        private static byte[] StructureToByteArray(ProxyInfoStruct obj)
        {           
            int len = Marshal.SizeOf(obj);

            byte[] arr = new byte[len];

            IntPtr ptr = Marshal.AllocHGlobal(len);

            Marshal.StructureToPtr(obj, ptr, true);

            Marshal.Copy(ptr, arr, 0, len);

            Marshal.FreeHGlobal(ptr);

            return arr;

        }

        /// <summary>
        /// FileMode.Create replaces any existing file. The CryptoStream is disposed inside the file
        /// stream's using, so the final padded block is flushed before the file closes; without
        /// that the file could not be decrypted. Callers that want the watcher to ignore this write
        /// must set IsFileProcessing themselves, as Save does.
        /// </summary>
        public static void EncryptXml(IEnumerable<ProxyInfo> proxyInfoCollection)
        {
            try
            {
                _log.WriteDebug("Start EncryptXml");
                Directory.CreateDirectory(XmlPath);
                using (var fileStream = File.Open(XmlPath + CONFIG_FILE, FileMode.Create))
                {
                    using (CryptoStream cs = new CryptoStream(fileStream, _rijndaelAlg.CreateEncryptor(
                                                        _rijndaelAlg.Key, _rijndaelAlg.IV), CryptoStreamMode.Write))
                    {
                        _serializer.Serialize(cs, proxyInfoCollection);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WriteError("EncryptXml failed", ex);
                throw;
            }
        }

        /// <summary>
        /// Opening with FileShare.Read fails while another handle holds write access, and a
        /// truncated or foreign file fails in Deserialize. Only the second case is logged here, but
        /// both reach the caller as exceptions.
        /// </summary>
        private static IEnumerable<ProxyInfo> Decrypte(string path)
        {
            using (var fileStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var cs = new CryptoStream(fileStream, _rijndaelAlg.CreateDecryptor(_rijndaelAlg.Key,
                                                                     _rijndaelAlg.IV), CryptoStreamMode.Read))
                {
                    try
                    {
                        return _serializer.Deserialize(cs) as IEnumerable<ProxyInfo>;
                    }
                    catch(Exception ex)
                    {
                        _log.WriteError("DecryptXml failed",ex);
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null only when the file does not exist; decryption and format errors throw.
        /// </summary>
        public static IEnumerable<ProxyInfo> GetProxyInfo()
        {
            var configFile = Path.Combine(XmlPath, CONFIG_FILE);
            if (!File.Exists(configFile))
                return null;
            return Decrypte(configFile);
        }

        /// <summary>
        /// Fixed at type initialization; it ends with a directory separator.
        /// </summary>
        public static string XmlPath
        {
            get
            {
                return _xmlPath;
            }
        }
        /// <summary>
        /// Locked so that the watcher thread and Save see each other's writes.
        /// </summary>
        public static bool IsFileProcessing
        {
            get
            {
                lock (_syncObj)
                {
                    return _isFileProcessing;
                }
            }
            set
            {
                lock (_syncObj)
                {
                    _isFileProcessing = value;
                }
            }
        }

        /// <summary>
        /// Field order and sizes define the byte layout exchanged with callers of Save and Load.
        /// Changing either breaks buffers built against the current layout.
        /// </summary>
        public struct ProxyInfoStruct
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_SIZE)]
            public string mode;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_SIZE)]
            public string ip;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_SIZE)]
            public string port;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_SIZE)]
            public string userName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_SIZE)]
            public string password;
        }
    }
}
