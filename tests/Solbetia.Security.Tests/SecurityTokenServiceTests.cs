/*
 * Drives the token client against a local token service. A good login must yield the issued token
 * with its subject, audience, expiry and request type and log the user name with the password
 * masked; a wrong password must surface as a message security failure with an error logged; a
 * stopped service must give a plain exception that wraps a cause.
 */
using System;
using System.IdentityModel.Tokens;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Security;
using Xunit;

namespace Solbetia.Security.Tests
{
    public class SecurityTokenServiceTests
    {
        /// <summary>
        /// The relying party the token is requested for; the first test checks it comes back as the
        /// token's Audience.
        /// </summary>
        static readonly EndpointAddress RelyingParty = new EndpointAddress("https://quotes.suite.test/");

        /// <summary>
        /// Runs once before any test in the class; the callback is process-wide, so it applies to
        /// every HTTPS call made in the same process.
        /// </summary>
        static SecurityTokenServiceTests()
        {
            // Trust the local STS's own certificate, and no other.
            ServicePointManager.ServerCertificateValidationCallback = (s, cert, chain, errors) =>
                cert != null && cert.GetCertHashString() == LocalSts.Certificate.GetCertHashString();
        }

        [Fact]
        public void GetsTheTokenIssuedForTheRelyingParty()
        {
            var log = new ListLogger();
            using (var sts = new LocalSts("alice", "s3cret"))
            {
                var token = (GenericXmlSecurityToken)new SecurityTokenService { DependencyLogger = log }
                    .GetToken("alice", "s3cret", new EndpointAddress(sts.Address), RelyingParty);

                Assert.Equal("alice", token.TokenXml.GetAttribute("Subject"));
                Assert.Equal("https://quotes.suite.test/", token.TokenXml.GetAttribute("Audience"));
                // DateTime equality ignores Kind, so this compares the ticks of the Expires time
                // the service sent, taken as UTC.
                Assert.Equal(new DateTime(2030, 1, 1, 11, 0, 0), token.ValidTo);
                Assert.Equal("http://docs.oasis-open.org/ws-sx/ws-trust/200512/Issue", sts.LastRequestType);
            }
            // Checks the exact masked log line, then that the password appears in no line at all.
            Assert.Contains("INFO GetToken - Username: alice. Password: *******", log.Lines);
            Assert.DoesNotContain(log.Lines, l => l.Contains("s3cret"));
        }

        [Fact]
        public void ARejectedPasswordIsASecurityFailure()
        {
            var log = new ListLogger();
            using (var sts = new LocalSts("alice", "s3cret"))
                Assert.Throws<MessageSecurityException>(() => new SecurityTokenService { DependencyLogger = log }
                    .GetToken("alice", "wrong", new EndpointAddress(sts.Address), RelyingParty));
            Assert.Contains(log.Lines, l => l.StartsWith("ERROR"));
        }

        [Fact]
        public void AnUnreachableServiceIsAPlainFailure()
        {
            // Disposed before the call, so the port is closed while its address is kept, and the
            // call cannot connect.
            var sts = new LocalSts("alice", "s3cret");
            string address = sts.Address;
            sts.Dispose();
            // Assert.Throws matches the exact type, so a derived exception such as
            // MessageSecurityException would fail this test; the exception must also wrap an inner
            // one.
            var ex = Assert.Throws<Exception>(() => new SecurityTokenService { DependencyLogger = new ListLogger() }
                .GetToken("alice", "s3cret", new EndpointAddress(address), RelyingParty));
            Assert.NotNull(ex.InnerException);
        }
    }
}
