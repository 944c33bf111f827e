/*
 * Connects a validation view to a model. ValidateAll builds a presenter, attaches it to the form,
 * fills the expanded and collapsed tables for the given scope and shows the form. When the view
 * calls Validate, the presenter reads its settings, hides it while the model validates, refreshes
 * both tables and shows it again.
 */
using SoldaLin.ValidateUI;
using NNetDX.Validation;
using System;
using System.Data;

namespace SoldaLin.Validation
{
    public class ValidatePresenter
    {
        #region
        IValidateAllModel _model;
        #endregion

        #region Constactor
        public ValidatePresenter(IValidateAllModel model)
        {
            _model = model;
            View = null;
        }
        #endregion

        #region Public method
        /// <summary>
        /// open validate1 UI
        /// </summary>
        public static Boolean ValidateAll(int scope)
        {
            try
            {
                ValidatePresenter validatePresenter1 = new ValidatePresenter(new ValidateAllModel());
                // The constructor leaves View null, and both InitTables and ShowForm read View, so
                // they rely on this call having set it.
                ValidateForm.Init(validatePresenter1);
                validatePresenter1.InitTables(scope);
                validatePresenter1.ShowForm();
                return true;
            }
            catch (Exception)
            {
                // Any exception during setup yields false instead of reaching the caller.
                return false;
            }

        }

        private void ShowForm()
        {
            View.ShowValidateForm();
        }

        private void InitTables(int scope)
        {
            DataTable expandedDt = new DataTable();
            DataTable collpsedDT = new DataTable();

            // The tables pass by ref, so the model may swap in new instances; create runs first,
            // then fill.
            _model.CreateDeviceDataTables(ref expandedDt, ref collpsedDT);
            _model.FillDeviceDataTables(scope, ref expandedDt, ref collpsedDT);
            View.ExpandedTable = expandedDt;
            View.CollapsedTable = collpsedDT;
        }
        public void RefreshTables(bool bExpand, ref DataTable expandedDt, ref DataTable collpsedDT)
        {
            _model.RefreshTables(bExpand, ref expandedDt, ref collpsedDT);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The getter is private, so only the presenter reads the view.
        /// </summary>
        public IValidateView View { private get; set; }
        #endregion

        #region view call method
        public void Validate()
        {
            DataTable dtReviewed = View.MainTable;
            bool bExpand = View.Expanded;
            bool bSilent = View.Silent;

            // The view stays hidden until the model has validated and both tables are refreshed.
            View.ShowView(false);
            _model.Validate(bExpand, bSilent, dtReviewed);

            DataTable expandedDt = View.ExpandedTable;
            DataTable collpsedDT = View.CollapsedTable;
            RefreshTables(bExpand, ref expandedDt, ref collpsedDT);

            View.ShowView(true);
            View.UpdateCtrl();
        }
        #endregion
    }
}
