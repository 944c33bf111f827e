using System.Collections.Generic;

namespace Solbetia.SetDiscount
{
    /// <summary>
    /// Delegate with only a sender argument.
    /// </summary>
    public delegate void ExitEvent1(object sender);

    public enum FilterType
    {
        ByCategory,
        ByVendor,
        ByCustomGroup
    }

    /// <summary>
    /// Instance mode merges items that share a catalog number into one entry with per-drawing
    /// quantities. Sequence mode keeps every occurrence as its own item.
    /// </summary>
    public enum ScopeMode
    {
        Instance,
        Sequence
    }

    /// <summary>
    ///     Interface for the Object which is responsible to collect Data
    /// </summary>
    public interface ISetDiscountView
    {
        /// <summary>
        ///     Represents the Object Manage The Model and Display Layers
        /// </summary>
        SetDiscountPresenter Presenter { get; set; }

        /// <summary>
        ///     Represents the original Item List
        /// </summary>
		DiscountItemList ItemList { get; set; }

        /// <summary>
        ///     Represents the items after Apply Filter by User
        /// </summary>
        DiscountItemList ItemListQuery { get; set; }

        /// <summary>
        ///     Represents Category List
        /// </summary>
        SortedDictionary<string, string> CategoryList { set; }

        /// <summary>
        ///     Represents Vendor List
        /// </summary>
        SortedDictionary<string, string> VendorList { set; }

        /// <summary>
        ///     Represents Custom Group List
        /// </summary>
        SortedDictionary<string, string> CustomGroupList { set; }

        /// <summary>
        /// </summary>
        List<string> DrawingList { set; }

        /// <summary>
        ///     Represents Category Selected by User
        /// </summary>
        string CategorySelected { get; }

        /// <summary>
        ///     Represents Vendor Selected by User
        /// </summary>
        string VendorSelected { get; }

        /// <summary>
        ///     Represents Custom Group Selected by User
        /// </summary>
        string CustomGroupSelected { get; }

        /// <summary>
        /// </summary>
        string SelectedDrawingName { get; }

        /// <summary>
        /// </summary>
        bool IsProjectSelected { get; }

        /// <summary>
        /// </summary>
        bool IsItemsSelected { get; }

        /// <summary>
        ///     Represents the Discounts entered by user
        /// </summary>
        DiscountInfo ActiveDiscount { get; }

        /// <summary>
        ///     Apply discount for all devices
        /// </summary>
        bool ApplyForAll { get; }

        /// <summary>
        ///     Represents the Project Name
        /// </summary>
        string ProjectName { get; set; }

        /// <summary>
        ///     Represents the Project Mode
        /// </summary>
        string ProjectMode { set; }

        /// <summary>
        ///     Represents the Project Discounts
        /// </summary>
        DiscountInfo ProjectDiscounts { get; set; }

        /// <summary>
        ///     Show the UI
        /// </summary>
        void ShowForm();

        /// <summary>
        ///     Close the UI
        /// </summary>
        void CloseForm();

        /// <summary>
        ///     Show or hide selection button
        /// </summary>
        /// <param name="bShow"></param>
        void ShowSelectedControl(bool bShow);
    }
}
