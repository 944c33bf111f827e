/*
 * Builds ShareConfigSetViewModel grids the way a user edits them, then converts them into share
 * requests. One test converts to a config set request and another to an estimate request. The
 * shared Rows builder makes three rows: a trimmed-less id with write access, a mail address with
 * no kind text set, and an empty row. The tests check which rows each request keeps and how each
 * request treats kind, spacing and access.
 */
using System.Collections.Generic;
using System.Linq;
using BeldeTia;
using BeldeTia.Services;
using CCWMediator;
using Forms.Common.Model;
using Forms.UploadManager.ShareConfigSet.Model;
using Forms.UploadManager.ShareConfigSet.ViewModel;
using Xunit;

namespace Forms.Tests
{
    public class ShareConfigSetTests
    {
        /// <summary>The recipient rows as the user edits them in the share grid (the text columns drive the kind and access).</summary>
        static ShareConfigSetViewModel Rows(CCWUploadSystemType type)
        {
            var vm = new ShareConfigSetViewModel(type);
            // Each AddNewCommand appends one row, giving the three rows edited below.
            vm.AddNewCommand.Execute(null);
            vm.AddNewCommand.Execute(null);
            vm.AddNewCommand.Execute(null);
            List<ShareConfigSetEntityStatus> rows = vm.Entities.ToList();
            rows[0].ShareTypeDataAsString = "cco id";
            // The spaces are kept so the tests can show where the value is trimmed and where it is
            // not.
            rows[0].Data = " jdoe ";
            rows[0].AccessTypeAsString = "Read Write";
            rows[1].Data = "ann@example.com";
            rows[2].Data = "";
            return vm;
        }

        [Fact]
        public void ConfigSetShare_SendsOnlyFilledRows_ByKind()
        {
            ShareConfigSetViewModel vm = Rows(CCWUploadSystemType.CONFIG_SET_TYPE);

            // The object id passed in lands in the request's CCO_ID.
            ShareConfigSetObjectRequest request = vm.ToShareConfigSetObjectRequest("CS1001");

            Assert.Equal("ConfigSet", vm.SystemTypeString);
            Assert.Equal("CS1001", request.CCO_ID);
            // The config set request keeps the value untrimmed and sorts rows into lists by kind.
            // The empty third row is left out.
            Assert.Equal(new[] { " jdoe " }, request.CiscoId);
            Assert.Equal(new[] { "ann@example.com" }, request.MailAddress);
        }

        [Fact]
        public void EstimateShare_SendsEveryRowTrimmed_WithItsAccess()
        {
            ShareConfigSetViewModel vm = Rows(CCWUploadSystemType.ESTIMATE_TYPE);
            vm.SelectedIndex = 2;
            // This deletes the empty row at index 2, leaving two items.
            vm.DeleteCommand.Execute(null);

            ShareEstimateRequest request = vm.ToShareEstimateRequest("EST5001");

            Assert.Equal("CCW Estimate", vm.SystemTypeString);
            // The estimate request trims the value and carries each row's access. Read Write gives
            // True, and the row without access text gives False.
            Assert.Equal(new[] { "CCOID jdoe True", "EMAIL ann@example.com False" },
                request.Items.Select(i => i.ShareType + " " + i.Value + " " + i.IsWritable));
            // Row 1 never had its kind text set, yet its kind reads as EMAIL.
            Assert.Equal(EntityType.EMAIL, vm.Entities[1].ShareTypeData);
        }

        [Fact]
        public void DeleteWithNoRowSelected_KeepsTheRows()
        {
            ShareConfigSetViewModel vm = Rows(CCWUploadSystemType.CONFIG_SET_TYPE);
            // With index -1 selected, Delete must leave all three rows in place.
            vm.SelectedIndex = -1;
            vm.DeleteCommand.Execute(null);

            Assert.Equal(3, vm.Entities.Count);
        }
    }
}
