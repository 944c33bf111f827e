/*
 * Runs the discount presenter over a BOM read from CampusBom.xml beside the test assembly, once
 * silently and once through a view. Silent Init applies the file's project discount and fills
 * ProjectOutput directly; the view path follows the order Init, LoadData, ApplyFilter,
 * ApplyDiscount, SaveData, with the view supplying the vendor filter and the discount. Discounts
 * turns the output into a map from catalog number to discount attribute, so results are compared
 * as a whole.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Solbetia.SetDiscount.Tests
{
    /// <summary>
    /// Set Discount on the BOM of the host stand-in's Campus project, through the presenter as the
    /// host's discount dialog joins it (silently, or with a view the user works in).
    /// </summary>
    public class SetDiscountTests
    {
        /// <summary>
        /// Read when the class is first used; a missing file makes the type initializer fail, and
        /// with it every test in the class.
        /// </summary>
        private static readonly string Bom = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(SetDiscountTests).Assembly.Location), "CampusBom.xml"));

        private static Dictionary<string, string> Discounts(string output)
        {
            // ToDictionary throws on a repeated catalog number, so the output must list each
            // device once; a node without a discount attribute maps to null.
            return XElement.Parse(output).Elements("node").ToDictionary(n => (string)n.Attribute("modelCatalogNum"), n => (string)n.Attribute("discount"));
        }

        [Fact]
        public void SilentModeAppliesTheProjectDiscountToEveryDevice()
        {
            SetDiscountPresenter presenter = new SetDiscountPresenter();

            // The third argument runs Init in silent mode, which needs no view.
            Assert.True(presenter.Init(Bom, ScopeMode.Instance, true));

            Assert.Equal("10", (string)XElement.Parse(presenter.ProjectOutput).Attribute("projectHardwareDiscount"));
            // All four devices carry 10, the value of projectHardwareDiscount in the file.
            Assert.Equal(new Dictionary<string, string> { { "C9300-24T", "10" }, { "C9300-NM-8X", "10" }, { "ISR4331/K9", "10" }, { "P19766-B21", "10" } },
                Discounts(presenter.ProjectOutput));
        }

        [Fact]
        public void ADiscountAppliedToTheFilteredVendorIsSavedForItsDevicesOnly()
        {
            // The user's choice: filter to one vendor and set a hardware discount of 15.
            View view = new View { Vendor = "HPE", Discount = new DiscountInfo { HardwareDiscount = 15 } };
            view.Presenter = new SetDiscountPresenter(view);
            Assert.True(view.Presenter.Init(Bom, ScopeMode.Instance));
            view.Presenter.LoadData();

            Assert.True(view.Presenter.ApplyFilter());
            Assert.True(view.Presenter.ApplyDiscount());
            Assert.True(view.Presenter.SaveData());

            // VendorList receives the vendors found in the BOM, sorted by key.
            Assert.Equal(new[] { "Cisco", "HPE" }, view.Vendors.Keys);
            // Ordered by catalog number, only the last device gets 15; the other three are saved
            // as 0, not the project's 10.
            Assert.Equal(new[] { "0", "0", "0", "15" }, Discounts(view.Presenter.ProjectOutput).OrderBy(d => d.Key).Select(d => d.Value));
            // The discounted device's final price once the 15 percent is applied.
            Assert.Equal("3485.00", view.ItemList.Items.Single(i => i.InstanceName == "P19766-B21").FinalPrice);
        }

        [Fact]
        public void AProjectDiscountOutOfRangeIsRefused()
        {
            SetDiscountPresenter presenter = new SetDiscountPresenter();

            // A hardware discount of 120 lies outside the accepted range, so Init fails and leaves
            // no output.
            Assert.False(presenter.Init(Bom.Replace("projectHardwareDiscount=\"10\"", "projectHardwareDiscount=\"120\""), ScopeMode.Instance, true));
            Assert.Null(presenter.ProjectOutput);
        }

        /// <summary>The discount dialog as the presenter sees it: the user's filter and discount.</summary>
        private class View : ISetDiscountView
        {
            public string Vendor;
            public DiscountInfo Discount;
            public SortedDictionary<string, string> Vendors;
            public SetDiscountPresenter Presenter { get; set; }
            public DiscountItemList ItemList { get; set; }
            public DiscountItemList ItemListQuery { get; set; }
            public SortedDictionary<string, string> CategoryList { set { } }
            public SortedDictionary<string, string> VendorList { set { Vendors = value; } }
            public SortedDictionary<string, string> CustomGroupList { set { } }
            public List<string> DrawingList { set { } }
            public string CategorySelected => "All";
            public string VendorSelected => Vendor;
            public string CustomGroupSelected => "All";
            public string SelectedDrawingName => "Campus";
            public bool IsProjectSelected => true;
            public bool IsItemsSelected => true;
            public DiscountInfo ActiveDiscount => Discount;
            public bool ApplyForAll => false;
            public string ProjectName { get; set; }
            public string ProjectMode { set { } }
            public DiscountInfo ProjectDiscounts { get; set; }
            public void ShowForm() { }
            public void CloseForm() { }
            public void ShowSelectedControl(bool bShow) { }
        }
    }
}
