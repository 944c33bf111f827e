/*
 * Drives the discount plugin between a SetDiscountModel and an ISetDiscountView. Init loads and
 * checks the xml through the model, then either opens the form or, in silent mode, applies the
 * project-level discounts read from the xml and serializes the result into ProjectOutput without
 * touching the view. In interactive use, LoadData copies the model's lists and project data into
 * the view. The filter, discount and selection methods then read the user's choices from the view,
 * call the matching model method, log any failure and hand the model's item list back to the view.
 * SaveData closes the form and serializes what the view holds at that moment.
 */
using System;
using System.Windows.Forms;
using JalreTix;
using JalreTix.interfaces;

namespace Solbetia.SetDiscount
{
    /// <summary>
    /// </summary>
    public class SetDiscountPresenter
    {
        private SetDiscountModel _disocuntModel;
        private ISetDiscountView _disocuntViewer;
        private ILogger _logger;

        /// <summary>
        /// </summary>
        internal SetDiscountModel Model
        {
            get
            {
                // Created on first read, unless a model was assigned through the setter before
                // that.
                if (_disocuntModel == null)
                {
                    _disocuntModel = new SetDiscountModel();
                }
                return _disocuntModel;
            }
            set
            {
                _disocuntModel = value;
            }
        }

        /// <summary>
        ///     Represents the Interface which responsible to collect data from user
        /// </summary>
        internal ISetDiscountView View
        {
            get
            {
                return _disocuntViewer;
            }
            private set
            {
                _disocuntViewer = value;
            }
        }

        /// <summary>
        ///     Represents the logger
        /// </summary>
        internal virtual ILogger Logger
        {
            get
            {
                // An assigned logger wins; otherwise the shared default logger is looked up on
                // every read, so assigning null brings the default back.
                if (_logger != null)
                {
                    return _logger;
                }

                return ElterixLogger.Instance.DefaultLogger;
            }
            set
            {
                _logger = value;
            }
        }

        /// <summary>
        ///     Represent the output project in the silent mode after saving the changes
        /// </summary>
        public string ProjectOutput { get; internal set; }

        /// <summary>
        ///     Initialize a new instance of Set Discount Presenter Class
        /// </summary>
        public SetDiscountPresenter()
        {
        }

        /// <summary>
        ///     Initialize a new instance of the Presenter Class
        /// </summary>
        /// <param name="pView">Display the Data and collect information from user</param>
        public SetDiscountPresenter(ISetDiscountView pView, bool bSilent = false)
        {
            // This constructor is the only place View is set. With the parameterless constructor
            // it stays null, and only the silent path of Init avoids reading it.
            View = pView;
        }

        /// <summary>
        /// </summary>
        /// <param name="pXml"></param>
        /// <param name="pScopeMode"></param>
        /// <returns></returns>
        public bool Init(string pXml, ScopeMode pScopeMode, bool bSilent = false)
        {
            Logger.WriteInfo(Resource.IDS_INITALIZE_MODEL);

            var errMsg = string.Empty;

            // Model.Init validates the xml, builds the item tree and filter lists, and
            // range-checks the project discounts. All of that must succeed before LoadData or any
            // other method has data to work on.
            if (!Model.Init(pXml, pScopeMode, ref errMsg))
            {
                Logger.WriteError(errMsg);
                return false;
            }

            var updatedXml = string.Empty;

            // Silent mode never reads View: ApplyDiscount(true) short-circuits past
            // View.ApplyForAll and uses the project discounts taken from the xml.
            if (bSilent)
            {
                // A failed discount or save returns false and leaves ProjectOutput untouched.
                if (!ApplyDiscount(bSilent))
                {
                    return false;
                }

                // Serializes the model's own list and project discounts, together with the
                // duplicate entries the model collected during Init.
                if (!Model.SaveData(Model.List, Model.ProjectDiscounts, ref updatedXml, ref errMsg))
                {
                    Logger.WriteError(errMsg);
                    return false;
                }

                ProjectOutput = updatedXml;
            }
            else
            {
                View.ShowForm();
            }

            return true;
        }

        /// <summary>
        /// </summary>
        public void LoadData()
        {
            // Must run after a successful Init, because CategoryList, VendorList, CustomGroupList
            // and DrawingList are built there.
            Logger.WriteInfo(Resource.IDS_LOAD_DATA);

            View.ItemList = Model.List;

            View.CategoryList = Model.CategoryList;
            View.VendorList = Model.VendorList;

            View.CustomGroupList = Model.CustomGroupList;

            View.ProjectName = Model.ProjectName;
            View.ProjectMode = Model.ProjectMode;

            View.ProjectDiscounts = Model.ProjectDiscounts;

            View.DrawingList = Model.DrawingList;
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public bool ApplyFilter()
        {
            var errMsg = string.Empty;

            Logger.WriteInfo(Resource.IDS_APPLY_FILTER);

            // Model.ApplyFilter marks each item in the tree visible or hidden. It refuses null
            // filters, and it refuses a missing drawing name unless the whole project is selected.
            if (!Model.ApplyFilter(View.IsProjectSelected, View.SelectedDrawingName, View.VendorSelected, View.CategorySelected, View.CustomGroupSelected, ref errMsg))
            {
                Logger.WriteError(errMsg);
                return false;
            }

            Logger.WriteInfo(Resource.IDS_SHOW_HIDE_CONTROLS);

            // Reached only when the model accepted the filters, so none of the three is null here.
            // Each is lowercased and compared with the combo default. Only when all three are the
            // default is defaultSelected true, which calls ApplySelectAll(false); otherwise
            // ApplySelectAll(true) runs. Its return value decides whether the selection control is
            // shown.
            var defaultSelected = View.CategorySelected.ToLower().Equals(Const.COMBO_DEFAULT_VALUE) && View.VendorSelected.ToLower().Equals(Const.COMBO_DEFAULT_VALUE) && View.CustomGroupSelected.ToLower().Equals(Const.COMBO_DEFAULT_VALUE);
            var bShowSelect = Model.ApplySelectAll(!defaultSelected);

            View.ShowSelectedControl(bShowSelect);
            // The view gets the model's list back, now carrying the visibility flags just set by
            // the filter.
            View.ItemListQuery = Model.List;

            return true;
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public bool ApplyDiscount(bool bSilent = false)
        {
            var errMsg = string.Empty;

            Logger.WriteInfo(Resource.IDS_APPLY_DISCOUNT);

            // Silent mode always applies to all devices and uses the xml's project discounts.
            // Interactive mode uses the discount entered by the user and the view's all-devices
            // choice.
            var setAllDevices = (bSilent || View.ApplyForAll);
            var objDiscount = (bSilent) ? Model.ProjectDiscounts : View.ActiveDiscount;
                
            // The model checks that every discount field lies within 0 to 100 before any item
            // changes, then sets the discount on each visible item in the tree. If setting one
            // item fails, it stops, and items changed before that keep the new discount.
            if (!Model.ApplyDiscount(objDiscount, ref errMsg, setAllDevices))
            {
                Logger.WriteError(errMsg);
                return false;
            }

            if (!bSilent)
            {
                View.ItemListQuery = Model.List;
            }

            return true;
        }

        /// <summary>
        /// </summary>
        /// <param name="pItemID"></param>
        /// <param name="pDiscount"></param>
        /// <returns></returns>
        public bool ApplySetItemDiscount(string pItemID, float pDiscount, bool bSilent = false)
        {
            var errMsg = string.Empty;

            Logger.WriteInfo(Resource.IDS_SET_ITEM_DISCOUNT);

            // Fails without any change when the value is out of range, when the ID is not in the
            // list, or when the item is hidden by the current filter.
            if (!Model.ApplyDiscount(pItemID, pDiscount, ref errMsg))
            {
                Logger.WriteError(errMsg);
                return false;
            }

            if (!bSilent)
            {
                View.ItemListQuery = Model.List;
            }

            return true;
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public bool ApplySelection()
        {
            Logger.WriteInfo(Resource.IDS_SHOW_HIDE_CONTROLS);

            // Model.ApplySelection returns its argument unchanged, so the control is shown exactly
            // when the view reports selected items.
            var bShow = Model.ApplySelection(View.IsItemsSelected);
            
            View.ShowSelectedControl(bShow);

            return bShow;
        }

        /// <summary>
        /// </summary>
        public bool SaveData()
        {
            Logger.WriteInfo(Resource.IDS_SAVE_DATA);

            // The form is closed before the data is read. What gets serialized is whatever the
            // view holds in ProjectDiscounts and ItemList at this point, not the model's own
            // fields.
            View.CloseForm();

            var objProjectDiscounts = View.ProjectDiscounts;
            var objList = View.ItemList;

            var xml = string.Empty;
            var errMsg = string.Empty;

            if (!Model.SaveData(objList, objProjectDiscounts, ref xml, ref errMsg))
            {
                Logger.WriteError(errMsg);
                return false;
            }

            // ProjectOutput is set only on success, so a failed save keeps the previous output.
            ProjectOutput = xml;
            return true;
        }
    }
}
