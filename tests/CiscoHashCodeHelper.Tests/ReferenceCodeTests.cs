/*
 * Loads reference codes for devices of Branch.xml through the helper that
 * CiscoHashCodeHelperActivator creates, against a local HTTPS service whose request log the tests
 * read. Each test gets a new instance. The constructor starts the service, trusts its certificate,
 * points the helper's settings at it, and then loads and opens the project before any device is
 * looked up. Dispose stops the service. Codes land as an attribute on the devices' parts, and
 * per-device failures come back in the errors dictionary.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using CiscoServices;
using Host;
using NreAPI;
using Xunit;

namespace CiscoHashCodeHelper.Tests
{
    /// <summary>
    /// Reference codes for the devices of a host project, asked of the ICTWS stand-in. The service's
    /// address is the helper's WebServiceUrl setting; Mono reads settings from the program's own
    /// config only (here the test runner's), so the test sets it on the settings object.
    /// </summary>
    public class ReferenceCodeTests : IDisposable
    {
        static readonly string Dir = Path.GetDirectoryName(typeof(ReferenceCodeTests).Assembly.Location);
        readonly StandInServer cisco;
        readonly HostProject project;

        public ReferenceCodeTests()
        {
            cisco = StandInServer.Start();
            StandInServer.TrustCertificate();
            // The Settings type is reached by name through reflection, and its service address is
            // overwritten in memory before any helper is created.
            var settings = (ApplicationSettingsBase)typeof(EngineUtils).Assembly.GetType("CiscoHashCodeHelper.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["CiscoHashCodeHelper_CiscoICTWebService_ICTWS"] = cisco.BaseUrl + "GCT/sparx/services/ICTWS";
            project = HostProject.Load(Path.Combine(Dir, "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
        }

        public void Dispose() { cisco.Stop(); }

        /// <summary>
        /// Maps a project device name to the host Device with the same index, which works only once
        /// the project is open in NativeHost.
        /// </summary>
        Device Named(string name) { return Device.GetDevice(project.FindDevice(name).Index); }

        /// <summary>
        /// Null when the device has no reference-code attribute, otherwise the attribute's value as
        /// text, which can be the empty string.
        /// </summary>
        static string RefCode(Device d) { return d.GetAttribute(Constant.AttributeName.CISCO_REF_CODE)?.SafeValue.ToString(); }

        [Fact]
        public void LoadsReferenceCodesOntoTheCiscoDevicesPartsAndReportsTheUnknownPart()
        {
            var helper = CiscoHashCodeHelperActivator.CreateInstance();
            var errors = new Dictionary<RefCodeError, string>();
            // Server 1 is dropped by the helper's filter, as the last test shows; two requests are
            // expected for the remaining devices.
            var devices = new[] { Named("Core 1"), Named("Core 2"), Named("Server 1") };

            Assert.True(helper.LoadHashCode(devices, ref errors));

            // The stand-in writes its log line after it has answered: give the second line a moment.
            for (int i = 0; i < 50 && cisco.Log.Count(l => l.StartsWith("POST /GCT/sparx/services/ICTWS")) < 2; i++) System.Threading.Thread.Sleep(100);
            Assert.Equal(2, cisco.Log.Count(l => l.StartsWith("POST /GCT/sparx/services/ICTWS")));
            string uplinks = RefCode(Named("Uplinks")), power = RefCode(Named("Power"));
            Assert.StartsWith("REF-", uplinks);
            Assert.StartsWith("REF-", power);
            Assert.NotEqual(uplinks, power);
            // A part that got no code still carries the attribute with an empty value, unlike a
            // device without the attribute, which gives null.
            Assert.Equal("", RefCode(Named("40G uplinks")));
            // The unknown part number is reported once, keyed by its device's identifier.
            var error = Assert.Single(errors, e => e.Key.DeviceIdentifier == "Core 2");
            Assert.Contains("C9300-NM-2Q is not a valid product number.", error.Value);
        }

        [Fact]
        public void ASecondLoadOnTheSameHelperReportsItsCompletionOnce()
        {
            var helper = CiscoHashCodeHelperActivator.CreateInstance();
            int completions = 0;
            // Interlocked, because the completion event can be raised on a thread other than the
            // test's.
            helper.LoadHashCodeCompletedEvent += (s, e) => System.Threading.Interlocked.Increment(ref completions);
            var errors = new Dictionary<RefCodeError, string>();
            var devices = new[] { Named("Core 1") };

            Assert.True(helper.LoadHashCode(devices, ref errors));
            for (int i = 0; i < 50 && completions < 1; i++) System.Threading.Thread.Sleep(100);
            Assert.True(helper.LoadHashCode(devices, ref errors));
            for (int i = 0; i < 50 && completions < 2; i++) System.Threading.Thread.Sleep(100);
            // After the second completion, the extra second gives a duplicate event time to
            // arrive, so the exact count of two means something.
            System.Threading.Thread.Sleep(1000);

            Assert.Equal(2, completions);
        }

        [Fact]
        public void WithoutCiscoDevicesNothingIsAskedAndTheEmptyListIsReported()
        {
            var errors = new Dictionary<RefCodeError, string>();

            // Returns false with a single error and sends no request, as the empty log shows.
            Assert.False(CiscoHashCodeHelperActivator.CreateInstance().LoadHashCode(new[] { Named("Server 1") }, ref errors));

            Assert.Equal("Filtered Cisco devices list is empty", Assert.Single(errors).Value);
            Assert.Empty(cisco.Log);
        }
    }
}
