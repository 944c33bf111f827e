/*
 * Writes encrypted settings for http, https and ftp and makes ProxySetting reread them. It then
 * checks the http logon data, the https proxy address, that ftp with mode None has no proxy, and
 * the overall Mode. Unlike the other proxy cases, this one runs in the test's own domain.
 */
using System;
using System.Collections.Generic;
using System.Net;
using JalreTix;
using JalreTix.interfaces;
using ProxySettingHelper;
using ProxySettingHelper.Utils;
using Xunit;

namespace ProxySettingHelper.Tests
{
    public class ProxySettingTests
    {
        /// <summary>
        /// Discards every message. It is only used when no logger has been installed yet.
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

        [Fact]
        public void BuildsTheProxiesFromTheSavedEncryptedSettings()
        {
            // A logger installed earlier in the process is kept; this one is only set when there
            // is none.
            if (ElterixLogger.Instance.DefaultLogger == null) ElterixLogger.InitManager(new NullLogger());
            ProxyXmlHelper.EncryptXml(new List<ProxyInfo>
            {
                new ProxyInfo(ProxyType.Http, ProxyMode.Custom, "alice", "secret", "127.0.0.1", 3128),
                new ProxyInfo(ProxyType.Https, ProxyMode.Custom, "", "", "localhost", 8443),
                new ProxyInfo(ProxyType.Ftp, ProxyMode.None, "", "", "", 21),
            });

            // Makes ProxySetting pick up the file written just above before any value is read.
            ProxySetting.UpdateProxyInfo();

            Assert.True(ProxySetting.GetProxyLogonData(out var address, out var port, out var user, out var password));
            // The address comes back as a URI string with a trailing slash, while the port is
            // returned separately as text.
            Assert.Equal("http://127.0.0.1:3128/", address);
            Assert.Equal(("3128", "alice", "secret"), (port, user, password));
            Assert.Equal(new Uri("http://localhost:8443/"), ((WebProxy)ProxySetting.Instance.GetProxy(ProxyType.Https)).Address);
            Assert.Null(ProxySetting.Instance.GetProxy(ProxyType.Ftp));
            // Mode is None even though http and https are both saved as Custom.
            Assert.Equal(ProxyMode.None, ProxySetting.Instance.Mode);
        }
    }
}
