/*
 * Tests cloud sign-in and the licence check end to end against a local cloud server. A class
 * fixture picks a free loopback port and starts a server that knows one account, then each test
 * builds settings whose token and licence URLs point at that server before calling
 * AuthService.GetTokenInfo. The three cases are a good sign-in that the licence check refuses, a
 * wrong password, and a user name that is not an e-mail.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using SyriVo.Auth;
using SyriVoCloud;
using Xunit;

namespace SyriVo.Tests
{
    public class CloudFixture : IDisposable
    {
        public readonly SyriVoCloudServer Server;

        public CloudFixture()
        {
            // Binding to port 0 makes the system choose a free port, which is read back from
            // LocalEndpoint; the probe is stopped so that the server can bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The server knows exactly one account, and the good and wrong passwords used by the
            // tests are judged against this entry.
            Server = new SyriVoCloudServer(port, new Dictionary<string, string> { { "designer@lab.test", "Lab-pass-1" } });
            // The server is started once per test class and stopped by Dispose when the class's
            // tests are done.
            Server.Start();
        }

        public void Dispose() => Server.Stop();
    }

    /// <summary>
    /// Cloud sign-in and licence check (AuthService.GetTokenInfo) against the sign-in and licence stand-in on
    /// 127.0.0.1, whose licence server grants no licence.
    /// </summary>
    public class AuthServiceTests : IClassFixture<CloudFixture>
    {
        private readonly AuthSettings _settings;

        public AuthServiceTests(CloudFixture cloud)
        {
            // Only the two URLs come from the fixture; every other value is fixed data sent with
            // each request.
            _settings = new AuthSettings
            {
                Auth0Url = cloud.Server.TokenUrl,
                LicenseURL = cloud.Server.LicenseUrl,
                Grant_Type = "password",
                Client_id = "designer-desktop",
                Client_secret = "not-a-secret",
                Realm = "Username-Password-Authentication",
                Scope = "openid email",
                Aud = "designer",
                Licenses = new[] { "NetworkDiscovery" }
            };
        }

        [Fact]
        public void SignedInUserIsRefusedByTheLicenceCheck()
        {
            var info = AuthService.GetTokenInfo(_settings, "designer@lab.test", "Lab-pass-1", false);

            // A token and a creation time are still returned even though the status is
            // LicenseMissing, so a refused licence does not discard the sign-in result.
            Assert.False(string.IsNullOrEmpty(info.Token));
            Assert.NotNull(info.TokenCreatingTime);
            Assert.Equal(AuthStatus.LicenseMissing, info.Status);
            Assert.False(info.IsAdmin);
        }

        [Fact]
        public void WrongPasswordIsReportedAsIncorrectCredentials()
        {
            var info = AuthService.GetTokenInfo(_settings, "designer@lab.test", "wrong-pass", false);

            // When the password is wrong, no token is set, and the status names the credentials as
            // the cause.
            Assert.Equal(AuthStatus.CredentialIncorrect, info.Status);
            Assert.Null(info.Token);
        }

        [Fact]
        public void UserNameThatIsNoEmailIsRejectedBeforeSignIn()
        {
            // The password here is the correct one, so the refusal can only come from the form of
            // the user name.
            var info = AuthService.GetTokenInfo(_settings, "designer", "Lab-pass-1", false);

            Assert.Equal(AuthStatus.UserNameAsEmailNotValid, info.Status);
            Assert.Null(info.Token);
        }
    }
}
