/*
 * Tests of the CCWMediator layer: validation with price update over both routes, upload of host
 * devices as an estimate, the one-by-one upload check, CORE part-number lookup and the user
 * profile. All tests share the CCW collection fixture's single server and parameter object. Most
 * open a project with Open so that devices can be fetched by name. Results are checked in the
 * returned values, in the attributes written onto devices, and in the server's request log.
 */
using System;
using System.IO;
using System.Linq;
using BeldeTia;
using BeldeTia.Contract;
using BeldeTia.Services;
using Host;
using NreAPI;
using Xunit;

namespace CCWMediator.Tests
{
    /// <summary>
    /// Every test in the CCW collection uses the same server, so its log also holds requests from
    /// earlier tests. The log asserts therefore only check that an entry is present.
    /// </summary>
    [Collection("CCW")]
    public class CCWMediatorTests
    {
        readonly CcwHostFixture ccw;

        public CCWMediatorTests(CcwHostFixture ccw) { this.ccw = ccw; }

        [Fact]
        public void Validate_PricesTheDevicesCcwKnowsAndReportsTheOneItCannotValidate()
        {
            HostProject project = ccw.Open("Branch.xml");
            Device edge = CcwHostFixture.DeviceNamed(project, "Edge");
            Device sfp = CcwHostFixture.DeviceNamed(project, "Spare SFP");

            // With UpdatePrice set, the validated price is written onto the device as a forced
            // price whose source is CCW. The SFP gets its own CANNOT_VALIDATE_BY_CCW status rather
            // than failing the batch.
            var results = ValidateWrapper.Validate(new ValidateGlobalParams { VcsParams = ccw.Param, UpdatePrice = true }, new[] { edge, sfp }).ToList();

            Assert.Equal(ValidateResultStatus.VALIDATE_SUCCESS, results.Single(r => r.Source.Index == edge.Index).Status);
            Assert.Equal(3395.00m, results.Single(r => r.Source.Index == edge.Index).ConfigItems.Single().Price);
            Assert.Equal("3395.00", edge.GetAttribute(NreAPIConstants.NRE_FORCED_PRICE_ATTR).Value);
            Assert.Equal("CCW", edge.GetAttribute(NreAPIConstants.NRE_FORCED_PRICE_SOURCE_ATTR).Value);
            Assert.Equal(ValidateResultStatus.CANNOT_VALIDATE_BY_CCW, results.Single(r => r.Source.Index == sfp.Index).Status);
            Assert.Contains("POST /ccw/config/validateConfiguration", ccw.Cisco.Log);
        }

        [Fact]
        public void Validate_WithoutTheExternalVcsFlag_GoesThroughTheIpToCpServiceAndStillPricesAndReports()
        {
            HostProject project = ccw.Open("Branch.xml");
            Device edge = CcwHostFixture.DeviceNamed(project, "Edge");
            Device sfp = CcwHostFixture.DeviceNamed(project, "Spare SFP");
            string folder = Path.Combine(Path.GetTempPath(), "CCWMediator.Tests-" + Guid.NewGuid().ToString("N"));
            // These parameters lack ForceUSEExternalVCS and add system credentials, and the test
            // expects validation to go through the iptocp endpoint instead of
            // validateConfiguration.
            var vcs = new ConfigSetRequestParam
            {
                UserName = "jdoe", Password = "secret", SystemUserName = "dxsystem", SystemPassword = "system-secret", CountryCode = "US",
                ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(ccw.Cisco.WriteCcwUrls(folder)),
                PriceListInfo = new PriceListInfo { PLID = 1109 },
            };
            // The folder is removed before validation, yet the call is still expected to reach the
            // server, so the endpoint object must already hold the URLs once constructed.
            Directory.Delete(folder, true);

            var results = ValidateWrapper.Validate(new ValidateGlobalParams { VcsParams = vcs, UpdatePrice = true }, new[] { edge, sfp }).ToList();

            Assert.Equal(ValidateResultStatus.VALIDATE_SUCCESS, results.Single(r => r.Source.Index == edge.Index).Status);
            Assert.True(results.Single(r => r.Source.Index == edge.Index).ConfigItems.Single().IsValid);
            // The price attribute is parsed with the invariant culture, so the check holds
            // whatever decimal separator the machine uses.
            Assert.Equal(3395m, Convert.ToDecimal(edge.GetAttribute(NreAPIConstants.NRE_FORCED_PRICE_ATTR).Value, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(ValidateResultStatus.CANNOT_VALIDATE_BY_CCW, results.Single(r => r.Source.Index == sfp.Index).Status);
            Assert.Contains("POST /ccw/iptocp", ccw.Cisco.Log);
        }

        [Fact]
        public void Upload_SendsTheDevicesAsAnEstimateThatCcwKeeps()
        {
            HostProject project = ccw.Open("Branch.xml");
            var input = new UploadServiceInputParam
            {
                ConfigSetRequestParam = ccw.Param,
                DeviceList = new[] { CcwHostFixture.DeviceNamed(project, "Access 1"), CcwHostFixture.DeviceNamed(project, "Edge") },
                UploadSystemType = CCWUploadSystemType.ESTIMATE_TYPE,
            };
            bool cancel = false;

            // PrepareOrder builds the intermediate state, with cancel passed by ref, and
            // UploadOrder sends that state; the two calls must run in this order.
            UploadServiceOutputParam result = UploadService.UploadOrder(UploadService.PrepareOrder(input, ref cancel));

            Assert.StartsWith("EST", result.ResponseParam.ConfigSetID);
            var p = ccw.Param;
            // ccw.Param is one shared object, so the ID is set only for this read and cleared
            // right after it.
            p.ConfigSetID = result.ResponseParam.ConfigSetID;
            var estimate = GetEstimateServiceOAGI.GetConfigSetResponse(p);
            p.ConfigSetID = null;
            // Distinct folds repeated part numbers, so only the order of first appearance is
            // compared. The two root lines match the two uploaded devices.
            Assert.Equal(new[] { "C9300-24T", "C9300-NM-8X", "PWR-C1-715WAC", "ISR4331/K9" }, estimate.Select(i => i.PartNumber).Distinct());
            Assert.Equal(2, estimate.Count(i => i.ParentID == 0));
        }

        [Fact]
        public void UploadDeviceByDevice_StopsWithTheMessageWhenADeviceHoldsTwoServices()
        {
            // In one-by-one mode, a device holding two service parts must stop PrepareOrder with
            // this message and mark the upload as not continuable.
            HostProject project = ccw.Open("Services.xml");
            var input = new UploadServiceInputParam
            {
                ConfigSetRequestParam = new ConfigSetRequestParam
                {
                    UserName = "jdoe", Password = "secret", CountryCode = "US", UploadMode = ConfigSetRequestParam.PrepareConfigSetMethod.OneByOne,
                    ccw_ws_endpointAddress = ccw.Param.ccw_ws_endpointAddress, PriceListInfo = ccw.Param.PriceListInfo,
                },
                DeviceList = new[] { CcwHostFixture.DeviceNamed(project, "Access 1") },
                UploadSystemType = CCWUploadSystemType.ESTIMATE_TYPE,
            };
            bool cancel = false;

            IntemidiateState state = UploadService.PrepareOrder(input, ref cancel);

            Assert.Equal("More than one service was defined - please remove one of the services to continue", state.ErrorMessage);
            Assert.False(state.UploadedCouldBeContinuied);
        }

        [Fact]
        public void PartNumberCheck_AsksCoreInThePriceList()
        {
            // A separate communicator built from the shared parameters answers the part-number
            // lookups in price list 1109.
            var core = COREInvoker.GetOnlineUserCommunicator(ccw.Param);

            Assert.True(COREInvoker.IsPartNumberSupportedEx("C9300-24T", 1109, core));
            Assert.False(COREInvoker.IsPartNumberSupportedEx("XX-NOT-A-PART", 1109, core));
        }

        [Fact]
        public void Profile_GivesTheUsersPriceListsAndBillToSite()
        {
            UserProfileResponse profile = ProfileService.GetUserProfile(ccw.Param);

            Assert.Contains(profile.PriceLists, pl => pl.PLID == 1109);
            // MissingBillToSite must be false here, because the profile returned for this user
            // carries a bill-to site.
            Assert.False(BeldeTia.Contract.Extensions.MissingBillToSite(profile));
        }
    }
}
