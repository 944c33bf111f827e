/*
 * Mediates between a rates dialog view and a model. Construction builds or reuses the view,
 * creates a fresh model wired to that view, and then points the view back at this presenter. When
 * the form loads, Load fills the rate-source combo, takes the current source from the price list
 * settings, and asks the model to refresh the grid, both dates, the currency label and button
 * state. Combo commits, cell edits and the three buttons arrive from the view and are passed to
 * the model. Any messages are shown through the view, while the model keeps the selected source
 * and edit flags between calls.
 */
using System;
using System.Windows.Forms;
using PriceListSelectionLogic;

namespace ExchangeRates
{
    public class ExchangeRatesPresenter
    {
        private IExchangeRatesView _view;
        private ExchangeRatesModel _model;


        //////////////////////////////////////////////////////////////////////////
        /// Constructor
        /// 
        public ExchangeRatesPresenter(LogicManager logicMngr, string mainCurrency, RateManager rateManager)
        {
            this.Init(logicMngr, mainCurrency, rateManager);
        }

        /// <summary>
        /// Calling Init again keeps the existing view but replaces the model. _view.Init runs first
        /// so that its controls exist before the model receives the view. Presenter is assigned
        /// last, and the view's event handlers rely on it.
        /// </summary>
        internal void Init(LogicManager logicMngr, string mainCurrency, RateManager rateManager)
        {
            if (this._view == null)
            {
                this._view = new FrmRates();
            }

            this._view.Init();
            this._model = new ExchangeRatesModel();
            this._model.Init(logicMngr, mainCurrency, rateManager, this._view);
            this._view.Presenter = this;
        }

        internal void Load()
        {
            // The wait cursor covers all the model refreshes below and is reset only after the
            // last one.
            Cursor.Current = Cursors.WaitCursor;
            this._view.ComboBoxRateDataSource = this._model.RateManager.RateSourceList;
            // The source is selected and recorded as the original before any table or date
            // refresh, so those refreshes work from the settings' source.
            this._model.SelectedRateSource = this._model.LogicManager.PricelistSettings.RateSource;
            this._model.SaveOriginalSelectedRateSource();
            this._model.UpdateRateDataTable();
            this._model.UpdateExchangeRatesSetOnDate();
            this._model.UpdateLastCurrencyUpdateDate();
            this._view.SelectedCurrencyLabel = this._model.GetSelectedCurrencyLable();
            this._model.SetButtonState();
            Cursor.Current = Cursors.Default;
        }

        internal DialogResult ShowExchangeRatesDialog()
        {

            return this._view.ShowExchangeRatesDialog();
        }

        /// <summary>
        /// When the grid is in edit mode, a Yes answer whose save fails shows the error, sets the
        /// combo back to the model's SelectedRateSource and stops. A No answer continues without
        /// saving. An unchanged source ends here. Otherwise the new source is written into the
        /// settings, and only the grid, last-update date and buttons are refreshed. The set-on date
        /// and currency label are not refreshed here, unlike in Load.
        /// </summary>
        internal void OnSelectionChangeCommitted()
        {
            //in case there were changes made in the grid, offer to save them before changing the selection.
            if (this._model.IsGridInEditMode)
            {
                string strMessage = "";
                string strCaption = "";
                this._model.MakeSaveChangesQuestion(ref strMessage, ref strCaption);
                DialogResult dialogResult = this._view.ShowMessage(strMessage, strCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format(RateResource.INFO_USER_ANSWER_MESSAGE, dialogResult));
                if (dialogResult == DialogResult.Yes)
                {
                    if (!this._model.SaveGridChanges(ref strMessage, ref strCaption))
                    {
                        this._view.ShowMessage(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this._view.ComboBoxRateSelectedItem = this._model.SelectedRateSource;
                        return;
                    }
                }
            }

            //Check if the rate source really changed
            if (!this._model.CheckIsRateSourceChanged())
            {
                return;
            }

            this._model.LogicManager.PricelistSettings.RateSource = this._model.SelectedRateSource;
            this._model.UpdateRateDataTable();
            this._model.UpdateLastCurrencyUpdateDate();
            this._model.SetButtonState();
        }

        internal bool IsGridInReadonlyMode
        {
            get
            {
                return this._model.IsGridInReadonlyMode;
            }
        }

        internal ILogicManager LogicManager
        {
            get
            {
                return this._model.LogicManager;
            }
        }

        internal void OnClose()
        {
        }

        /// <summary>
        /// Edits in columns the model does not treat as editable are ignored. A non-empty
        /// strMessage from CalcCellValue counts as an error. RateCustomizationMade is set even when
        /// an error message was shown.
        /// </summary>
        internal void CellChange(string columnCaption, string cellText, string cellOriginalValue)
        {
            if (!this._model.IsColumnGridEditable(columnCaption))
            {
                return;
            }

            //check/calculate the value that was changed
            string strMessage = "";
            string strCaption = "";
            this._model.CalcCellValue(cellText, cellOriginalValue, ref strMessage, ref strCaption);

            if (! String.IsNullOrEmpty(strMessage) )
            {
                this._view.ShowMessage(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            this._model.RateCustomizationMade = true;
        }

        internal void OnCancel()
        {
            this._model.OnCancel();
        }

        internal void OnSave()
        {
            this._model.OnSave();
        }

        internal void OnUpdate()
        {
            this._model.OnUpdate();
        }

    }
}
