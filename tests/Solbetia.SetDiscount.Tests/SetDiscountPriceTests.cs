/*
 * Checks prices and group filtering computed by the discount presenter for a small inline report.
 * Load wraps the given node elements in a fixed report head with project-level discounts and a bom
 * group, connects a view whose drawing and custom group choices come from its arguments, and runs
 * Init, LoadData and ApplyFilter in that order before returning the view's item list.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Solbetia.SetDiscount.Tests
{
    public class SetDiscountPriceTests
    {
        /// <summary>
        /// The nodeList sets the project name and a hardware discount of 10; the other three
        /// discounts are zero.
        /// </summary>
        private const string Head = "<report><body><nodeList projectName=\"Campus\" projectHardwareDiscount=\"10\" projectSoftwareDiscount=\"0\" projectServicesDiscount=\"0\" projectSubscriptionsDiscount=\"0\" /><group type=\"bom\">";
        private const string Tail = "</group></body></report>";

        private static DiscountItemList Load(string nodes, string drawing = "Campus", string customGroup = "All")
        {
            View view = new View { Drawing = drawing, CustomGroup = customGroup };
            // View and presenter refer to each other, so the presenter is assigned once both
            // exist.
            view.Presenter = new SetDiscountPresenter(view);
            // Init must succeed first, since LoadData and ApplyFilter work on what it parsed.
            Assert.True(view.Presenter.Init(Head + nodes + Tail, ScopeMode.Instance));
            view.Presenter.LoadData();
            Assert.True(view.Presenter.ApplyFilter());
            return view.ItemList;
        }

        [Fact]
        public void ADeviceWithoutAnExchangeRateKeepsItsPrice()
        {
            DiscountItemList list = Load("<node modelCatalogNum=\"J179\" vendorName=\"Avaya\" unitPrice1=\"210.00\" category=\"Phones\" drawingName=\"Building A\" quantity=\"2\" />");

            // Unit price 210.00 times quantity 2 gives 420.00, the expected final price, written
            // with two decimals.
            Assert.Equal("420.00", list.Items.Single().FinalPrice);
        }

        [Fact]
        public void AGroupFilterOnADrawingUsesThatDrawingsGroups()
        {
            // Two nodes with the same catalog number in different drawings and custom groups.
            string nodes = "<node modelCatalogNum=\"J179\" vendorName=\"Avaya\" unitPrice1=\"210.00\" category=\"Phones\" drawingName=\"Building A\" customGroup=\"Core\" quantity=\"1\" />" +
                           "<node modelCatalogNum=\"J179\" vendorName=\"Avaya\" unitPrice1=\"210.00\" category=\"Phones\" drawingName=\"Data Center\" customGroup=\"Edge\" quantity=\"1\" />";

            // Items.Single requires exactly one item when Building A is chosen; filtering on Edge,
            // the other drawing's group, hides it, while Core, its own group, keeps it visible.
            Assert.False(Load(nodes, "Building A", "Edge").Items.Single().Visiable);
            Assert.True(Load(nodes, "Building A", "Core").Items.Single().Visiable);
        }

        /// <summary>
        /// Answers the presenter's queries with fixed choices except drawing and group, and
        /// discards every list the presenter sets; IsProjectSelected is true only for the drawing
        /// name Campus, so picking any other drawing by name makes it false.
        /// </summary>
        private class View : ISetDiscountView
        {
            public string Drawing;
            public string CustomGroup;
            public SetDiscountPresenter Presenter { get; set; }
            public DiscountItemList ItemList { get; set; }
            public DiscountItemList ItemListQuery { get; set; }
            public SortedDictionary<string, string> CategoryList { set { } }
            public SortedDictionary<string, string> VendorList { set { } }
            public SortedDictionary<string, string> CustomGroupList { set { } }
            public List<string> DrawingList { set { } }
            public string CategorySelected => "All";
            public string VendorSelected => "All";
            public string CustomGroupSelected => CustomGroup;
            public string SelectedDrawingName => Drawing;
            public bool IsProjectSelected => Drawing == "Campus";
            public bool IsItemsSelected => true;
            public DiscountInfo ActiveDiscount => null;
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
