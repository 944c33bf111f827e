/*
 * Exercises DiscountItem's validation by feeding null, empty or negative values to Init, the
 * setters, UpdateDrawingList, IsMatch and the price check. Each test expects either a false result
 * or a default value left in a property. Before each test the initializer builds a fresh item with
 * quantity 1, price-ID "0", discount 0F and flag true, plus a FakeItEasy fake of List<string>.
 * Several tests call Init again on that item, so their expected values can come from either the
 * new call or the constructor.
 */
using System.Collections.Generic;
using FakeItEasy;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Solbetia.SetDiscount.UnitTests {

    [TestClass]
    public class DiscountItemTest {

        DiscountItem _discountItem;

        /// <summary>
        /// This field is left unassigned, so it holds false, and the tests that expect a failing
        /// call compare against it.
        /// </summary>
        readonly bool  _expectedFalse;

        readonly string _nameDef = "name";
        readonly string _vendorDef = "vendor";
        readonly string _priceDef = "0";
        readonly string _pID = "0";

        readonly int  _quantity = 1;

        List<string> _drawingList;

        [TestInitialize]
        public void Make_Default_Initialization()
        {
            _discountItem = new DiscountItem(_nameDef, _vendorDef, 1, _pID, "", "", "", "", "", "", 0F, true);
            // Only the duplicate-name test fills this fake list and hands it to the item.
            _drawingList = A.Fake<List<string>>();
        }

        [TestMethod]
        public void Init_NameInputIsNull_ReturnFalse()
        {
            bool result = _discountItem.Init(null, _vendorDef, _quantity, "", "", "", "", "", "", "", 0F, true);

            Assert.AreEqual(_expectedFalse, result);
        }

        [TestMethod]
        public void Init_VendorInputIsNull_ReturnFalse()
        {
            bool result = _discountItem.Init(_nameDef, null, _quantity, "", "", "", "", "", "", "", 0F, true);

            Assert.AreEqual(_expectedFalse, result);
        }

       [TestMethod]
        public void Init_QuantityInputIsNegetiveNumber_ReturnTrue()
        {
            // The constructor already set quantity 1, so expecting 1 after Init(-2) passes whether
            // Init replaces -2 with 1 or keeps the earlier value. Either way, -2 must not be
            // stored.
            int quantity = -2;
            int expectedQuantity = 1;

            _discountItem.Init(_nameDef, _vendorDef, quantity, "", "", "", "", "", "", "", 0F, true);

            Assert.AreEqual(expectedQuantity, _discountItem.Quantity);
        }

       [TestMethod]
        public void Init_PriceInputIsNA_ReturnTrue()
        {
            string price = "N/A";

            // Here the seventh argument is empty, whereas the discount test fills it with
            // _priceDef. With these arguments, UnitPrice is expected to read "N/A".
            _discountItem.Init(_nameDef, _vendorDef, _quantity, string.Empty, _nameDef, "", "", "", "", "", 0F, true);

            Assert.AreEqual(price, _discountItem.UnitPrice);
        }

        [TestMethod]
        public void Init_DiscountInputIsNegetiveNumber_ReturnTrue()
        {
            int discount = -200;
            // The int -200 is passed as -200F. The constructor's discount was also 0F, so the
            // assertion only shows that the negative value did not end up in SpecificDiscount.
            int expectDiscount = 0;

            _discountItem.Init(_nameDef, _vendorDef, _quantity, "", "", "", _priceDef, "", "", "", discount, true);

            Assert.AreEqual((float)expectDiscount, _discountItem.SpecificDiscount);
        }

        internal void IsValidDiscount_DiscountIsNegetive_ReturnFalse()
        {
            int discount = -1;
            bool expectedResult = false;

            bool result = _discountItem.IsValidDiscount(discount);

            Assert.AreEqual(expectedResult, result);
        }

        [TestMethod]
        public void IsValidPrice_PriceIsNull_ReturnFalse()
        {
            float validPrice = 0F;
            string price = null;
            bool expectedResult = false;

            // The returned bool is the only result checked; validPrice is merely the out target.
            bool result = _discountItem.IsValidPrice(price, out validPrice);

            Assert.AreEqual(expectedResult, result);
        }

        [TestMethod]
        public void calcPrice_WithDiscountAsNull_ReturnTrue()
        {
            float discount = -1;
            // Setting both properties directly bypasses Init, so calcPrice sees a discount of -1
            // with price "0". FinalPrice is then expected to equal
            // Const.DISCOUNT_FINALPRICE_DEFAULT.
            _discountItem.SpecificDiscount = discount;
            _discountItem.UnitPrice = _priceDef;

            _discountItem.calcPrice();

            Assert.AreEqual(_discountItem.FinalPrice, Const.DISCOUNT_FINALPRICE_DEFAULT);
        }

        [TestMethod]
        public void Add_AddNullItem_ReturnFalse()
        {
            // The cast selects the Add overload that takes a DiscountItem for the null literal.
            bool result = _discountItem.Add((DiscountItem)null);

            Assert.AreEqual(_expectedFalse, result);
        }

        [TestMethod]
        public void SetDiscount_SetWithNullInput_ReturnFalse()
        {
            // The cast selects the SetDiscount overload that takes a DiscountInfo.
            bool result = _discountItem.SetDiscount((DiscountInfo)null, true, true);

            Assert.AreEqual(_expectedFalse, result);
        }
        
        [TestMethod]
        public void SetItemQuantity_SetWithNegetiveNumber_ReturnFalse()
        {
            int quantity = -100;

            bool result = _discountItem.SetItemQuantity(quantity);

            Assert.AreEqual(_expectedFalse, result);
        }

        [TestMethod]
        public void SetItemCustomGroup_SetWithNullInput_ReturnFalse()
        {
            string customerGroup = null;

            bool result = _discountItem.SetItemCustomGroup(customerGroup, false);

            Assert.AreEqual(_expectedFalse, result);
        }

        [TestMethod]
        public void UpdateDrawingList_AddNullInput_ReturnFalse()
        {
            string item = null;

            bool result = _discountItem.UpdateDrawingList(item);

            Assert.AreEqual(_expectedFalse, result);
        }

        [TestMethod]
        public void UpdateDrawingList_AddEmptyName_ReturnFalse()
        {
            string item = string.Empty;

            bool result = _discountItem.UpdateDrawingList(item);

            Assert.AreEqual(_expectedFalse, result);
        }

        [TestMethod]
        public void UpdateDrawingList_AddNameThatAlreadyExist_ReturnFalse()
        {
            string item = "name1";
            _drawingList.Add(item);
            // The list given to the item already contains "name1", so adding the same name again
            // is the duplicate case, which is expected to return false.
            _discountItem.DrawingList = _drawingList;

            bool result = _discountItem.UpdateDrawingList(item);

            Assert.AreEqual(_expectedFalse, result);
        }

        [TestMethod]
        public void IsMatch_WithNullParameters_ReturnFalse()
        {
            bool result = _discountItem.IsMatch(null, null, null, null);

            Assert.AreEqual(_expectedFalse, result);
        }
    }
}
