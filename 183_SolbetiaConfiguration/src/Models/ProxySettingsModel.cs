/*
 * Edits proxy settings for HTTP, HTTPS and FTP and persists them through ProxyXmlHelper. Save
 * turns the three mode flags into one ProxyMode and applies it to ProxySetting.Instance. It then
 * builds one ProxyInfo per protocol that passes address validation, writes them encrypted only
 * when no address was rejected, and asks ProxySetting to reload. Load reads the stored entries
 * back, taking user name, password, the shared-proxy flag and the mode from the HTTP entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalreTix;
using ProxySettingHelper;
using ProxySettingHelper.Utils;

namespace Solbetia.Configuration.Models
{
    public class ProxySettingsModel
    {
        public bool IsNone { get; set; }
        public bool IsDefault { get; set; }
        public bool IsCustom { get; set; }

        public string HttpAddress { get; set; }
        public int? HttpPort { get; set; }

        public string HttpsAddress { get; set; }
        public int? HttpsPort { get; set; }

        public string FTPAddress { get; set; }
        public int? FTPPort { get; set; }

        bool sameProxyForAllProtocols;
        public bool SameProxyForAllProtocols {
            get { return sameProxyForAllProtocols; }
            set {
                sameProxyForAllProtocols = value;
                // Turning the option on copies the current HTTP address and port into HTTPS and
                // FTP at that moment. Turning it off keeps whatever those fields hold, and later
                // HTTP edits are not copied.
                if (sameProxyForAllProtocols) {
                    FTPAddress = HttpsAddress = HttpAddress;
                    FTPPort = HttpsPort = HttpPort;
                } 
            }
        }

        public string UserName { get; set; }
        public string Password { get; set; }

        public ProxySettingsModel()
        {
        }

        public bool Save()
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("Start Save proxySetting xml");
            //1.Get proxyMode
            var proxyMode = ProxyMode.None;
            // Default is checked before Custom, so Default wins when both are set, and None
            // results when neither is set.
            if (IsDefault)
                proxyMode = ProxyMode.DefaultIE;
            else if (IsCustom)
                proxyMode = ProxyMode.Custom;
            // The mode is applied before validation, so it takes effect even when Save later
            // returns false.
            ProxySetting.Instance.Mode = proxyMode;

            // it is possible that some value may be null, better safe properly
            if (HttpAddress == null) HttpAddress = "";
            // Empty strings let the Trim calls in CreateProxyInfoCollection run without a null
            // address.
            if (HttpsAddress == null) HttpsAddress = "";
            if (FTPAddress == null) FTPAddress = "";

            //2.make proxyInfo
            try
            {
                List<ProxyInfo> ProxyCollection = CreateProxyInfoCollection(proxyMode);
                // Each protocol adds at most one entry, so a count below 3 means at least one
                // address failed validation, and nothing is written.
                if (ProxyCollection.Count < 3)
                {
                    return false;
                }

                // The flag marks the file as being written, and it is cleared on both the success
                // path and the exception path.
                ProxyXmlHelper.IsFileProcessing = true;
                ProxyXmlHelper.EncryptXml(ProxyCollection);
                ProxyXmlHelper.IsFileProcessing = false;
                ProxySetting.UpdateProxyInfo();
            }
            catch (Exception ex)
            {
                ProxyXmlHelper.IsFileProcessing = false;
                ElterixLogger.Instance.DefaultLogger.WriteDebug("Save proxy config to xml failed", ex);
                return false;
            }
            return true;
        }

        
        /// <summary>
        /// Validation receives the trimmed address and the mode. Every accepted entry carries the
        /// same user name, password and shared-proxy flag.
        /// </summary>
        private List<ProxyInfo> CreateProxyInfoCollection(ProxyMode mode)
        {
            List<ProxyInfo> ProxyCollection = new List<ProxyInfo>();
            if (ProxyXmlHelper.ipAddressValidation(ProxyType.Http, HttpAddress.Trim(), mode))
            {
                ProxyInfo ProxyHttpInfo = new ProxyInfo(
                    ProxyType.Http,
                    mode,
                    UserName,
                    Password,
                    HttpAddress.Trim(),
                    ConvertNullableIntToInt(HttpPort),
                    SameProxyForAllProtocols);

                ProxyCollection.Add(ProxyHttpInfo);
            }

            if (ProxyXmlHelper.ipAddressValidation(ProxyType.Https, HttpsAddress.Trim(), mode))
            {
                ProxyInfo ProxyHttpsInfo = new ProxyInfo(
                    ProxyType.Https,
                    mode,
                    UserName,
                    Password,
                    HttpsAddress.Trim(),
                    ConvertNullableIntToInt(HttpsPort),
                    SameProxyForAllProtocols);

                ProxyCollection.Add(ProxyHttpsInfo);
            }

            if (ProxyXmlHelper.ipAddressValidation(ProxyType.Ftp, FTPAddress.Trim(), mode))
            {
                ProxyInfo ProxyFtpInfo = new ProxyInfo(
                    ProxyType.Ftp,
                    mode,
                    UserName,
                    Password,
                    FTPAddress.Trim(),
                    ConvertNullableIntToInt(FTPPort),
                    SameProxyForAllProtocols);

                ProxyCollection.Add(ProxyFtpInfo);
            }

            // These are static ProxyInfo members, set once per build rather than once per entry.
            ProxyInfo.UseAllProtocols = SameProxyForAllProtocols;
            ProxyInfo.Time = DateTime.Now;

            return ProxyCollection;
        }

        public bool Load()
        {
            try
            {
                var proxyInfos = ProxyXmlHelper.GetProxyInfo();
                // With no stored entries, the default mode is selected and Load reports false.
                if (proxyInfos == null || proxyInfos.Count() == 0)
                {
                    IsDefault = true;
                    return false;
                }

                // A protocol with no stored entry falls back to a new ProxyInfo of that type
                // instead of failing.
                var HttpProxyInfo = proxyInfos.Where((x) => x.Type == ProxyType.Http).FirstOrDefault() ?? new ProxyInfo(ProxyType.Http);
                var HttpsProxyInfo = proxyInfos.Where((x) => x.Type == ProxyType.Https).FirstOrDefault() ?? new ProxyInfo(ProxyType.Https);
                var FtpProxyInfo = proxyInfos.Where((x) => x.Type == ProxyType.Ftp).FirstOrDefault() ?? new ProxyInfo(ProxyType.Ftp);

                HttpAddress = HttpProxyInfo.ProxyAddress;
                HttpPort = HttpProxyInfo.Port;

                HttpsAddress = HttpsProxyInfo.ProxyAddress;
                HttpsPort = HttpsProxyInfo.Port;

                FTPAddress = FtpProxyInfo.ProxyAddress;
                FTPPort = FtpProxyInfo.Port;


                UserName = HttpProxyInfo.UserName;
                Password = HttpProxyInfo.Password;
                // Assigned after the addresses, so a stored true overwrites the HTTPS and FTP
                // values just read with the HTTP ones.
                SameProxyForAllProtocols = HttpProxyInfo.UseSameProxyAllProtocols;

                // Only the flag matching the HTTP entry's mode is set here.
                switch (HttpProxyInfo.Mode)
                {
                    case ProxyMode.None:
                        IsNone = true;
                        break;
                    case ProxyMode.DefaultIE:
                        IsDefault = true;
                        break;
                    case ProxyMode.Custom:
                        IsCustom = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Load proxy config from xml failed", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Converts through text. A null port gives "", which fails TryParse and yields 0; 8080
        /// gives "8080", which parses back to 8080.
        /// </summary>
        public int ConvertNullableIntToInt(int? num)
        {
            int proxyPort;
            if (!int.TryParse(num.ToString(), out proxyPort))
            {
                proxyPort = 0;
            }
            return proxyPort;
        }
    }
}
