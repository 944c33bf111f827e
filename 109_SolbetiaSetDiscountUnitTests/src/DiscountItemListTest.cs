/*
 * Checks that DiscountItemList, and a DiscountItem held in it, reject null, empty or negative
 * input by returning false. Before each test the initializer builds a fresh list that already
 * holds one item, and each test compares the call's result with _expectedFalse.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Solbetia.SetDiscount.UnitTests {

    [TestClass]
    public class DiscountItemListTest {

        DiscountItemList _itemList;
        DiscountItem _item;

        readonly string _nameDef = "name";
        readonly string _vendorDef = "vendor";
        readonly int    _quantityDef = 1;

        /// <summary>
        /// This field is never assigned, so it keeps the bool default of false, and every assertion
        /// here compares against it.
        /// </summary>
        readonly bool  _expectedFalse;

        [TestInitialize]
        public void Make_Default_Initialization()
        {
            _itemList = new DiscountItemList();
            _item = new DiscountItem(_nameDef, _vendorDef, _quantityDef, "", "", "", "", "", "", "", 1.0F, true);

            // The list holds this one entry when each test starts, so the null Find calls run
            // against a non-empty list, and _item is the same object the list holds.
            _itemList.Add(_item, false);
        }
        [TestMethod]
        public void Add_AddNullItem_ReturnFalse()
        {
            bool result = _itemList.Add(null, false);

            Assert.AreEqual(_expectedFalse, result);
        }

        [TestMethod]
        public void Exist_ItemNotExit_ReturnFalse()
        {
            DiscountItem item = null;
            bool result = _itemList.Find(null, ref item);

            Assert.AreEqual(_expectedFalse, result);
        }

         [TestMethod]
        public void Find_FindNullItem_ReturnFalse()
        {
            DiscountItem item = null;
            bool result = _itemList.Find(null, ref item);

            Assert.AreEqual(_expectedFalse, result);
        }

        [TestMethod]
        public void UpdateItemQuantity_UpdateNegetiveQuantity_ReturnFalse()
        {
            int quantity = -2;

            // The call goes to the item directly rather than through the list that contains it.
            bool result = _item.SetItemQuantity(quantity);

            Assert.AreEqual(_expectedFalse, result);
        }

        [TestMethod]
        public void UpdateItemGroup_UpdateEmptyGroup_ReturnFalse()
        {
            string customerGroup = string.Empty;

            bool result = _item.SetItemCustomGroup(customerGroup, false);

            Assert.AreEqual(_expectedFalse, result);
        }
    }
}
