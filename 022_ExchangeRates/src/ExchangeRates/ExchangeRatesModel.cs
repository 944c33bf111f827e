using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using JalreTix.Analytics;
using JalreTix;

namespace ExchangeRates
{
/// <summary>
/// Manager for all the methods in the Exchange Rate user control.
/// </summary>
public class ExchangeRatesModel
{
    #region Data Members
        
    private PriceListSelectionLogic.ILogicManager _logicManager = null;
    private IRateManager _rateManager = null;
    private IExchangeRatesView _view = null;

    private DataSet _dsCurrencyRates;
    private DataTable _dtCurrencyRates;

    private bool _rateCustomizationMade = false;
    private DateTime _updatedDefaultRateUpdate = DateTime.MinValue;
    private string _originalSelectedRateSource;

    #endregion Data Members
    
    #region Accessors

    //get the current rates according to the Selected Rate Source
    private CurrencyRate[] CalculatedManualRates
    {
        get
        {
            return _rateManager.CalculatedRates[_rateManager.ManualCurrencyRate];
        }
    }

    private CurrencyRate[] CalculatedAutomaticRates
    {
        get
        {
            return _rateManager.CalculatedRates[_rateManager.AutomaticCurrencyRate];
        }
    }

    private CurrencyRate[] CalculatedContentRates
    {
        get
        {
            return _rateManager.CalculatedRates[_rateManager.ContentCurrencyRate];
        }
    }

    #endregion Accessors

    /// <summary>
    /// Encapsulates the default currency exchange rate Datatable.
    /// </summary>
    internal DataTable DTCurrencyRates
    {
        get { return _dtCurrencyRates; }
    }

    /// <summary>
    /// rate manager
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal IRateManager RateManager
    {
        get { return _rateManager; }
    }

    /// <summary>
    /// Encapsulates the Exchange Rates View.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal IExchangeRatesView View
    {
        get { return _view; }
        set { _view = value; }
    }

    /// <summary>
    /// Encapsulates the logic manager.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PriceListSelectionLogic.ILogicManager LogicManager
    {
        get { return _logicManager; }
    }

    /// <summary>
    /// save the originally selected rate source.
    /// This way when the dialog closes on cancel the logic manager has the original source saved.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal void SaveOriginalSelectedRateSource()
    {
        _originalSelectedRateSource = SelectedRateSource;
    }

    /// <summary>
    /// CTOR
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public ExchangeRatesModel()
        : base()
    {

    }    

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal void Init(PriceListSelectionLogic.ILogicManager logicMngr, String mainCurrency, IRateManager rateManager, IExchangeRatesView view)
    {
        _view = view;
        _logicManager = logicMngr;
        _rateManager = rateManager;
        _rateCustomizationMade = false;
        InitCurrencyRateTbl();
        InitGridDataSource(); 
    }

    #region Init

    /// <summary>
    /// Init currency exchange rates data table
    /// </summary>
    internal void InitCurrencyRateTbl()
    {
        _dtCurrencyRates = new DataTable("Main Table");

        // Create first column
        DataColumn dtColumn = new DataColumn();
        dtColumn.DataType = System.Type.GetType("System.String");
        dtColumn.ColumnName = RateResource.COLUMN_NAME_CURRNECY;
        dtColumn.Caption = RateResource.COLUMN_NAME_CURRNECY;
        dtColumn.ReadOnly = true;
        dtColumn.Unique = false;
        dtColumn.AutoIncrement = false;
        _dtCurrencyRates.Columns.Add(dtColumn);

        dtColumn = new DataColumn();
        dtColumn.DataType = typeof(float);
        dtColumn.ColumnName = RateResource.COLUMN_NAME_RATE;
        dtColumn.Caption = RateResource.COLUMN_NAME_RATE;
        dtColumn.ReadOnly = false;
        dtColumn.Unique = false;
        _dtCurrencyRates.Columns.Add(dtColumn);
    }
    #endregion Init

    #region Help methods
    /// <summary>
    /// Insert the currency rate objects to the currency rate grid.
    /// </summary>
    internal void UpdateRateDataTable()
    {
        CurrencyRate[] currencyRates = _rateManager.CalculatedRates[SelectedRateSource];

        // Both columns are unlocked first because a ReadOnly column would reject the values
        // written into the new rows; the locks are put back after filling.
        _dtCurrencyRates.Columns[RateResource.COLUMN_NAME_CURRNECY].ReadOnly = false;
        _dtCurrencyRates.Columns[RateResource.COLUMN_NAME_RATE].ReadOnly = false;
        _dtCurrencyRates.Rows.Clear();

        foreach (CurrencyRate curRate in currencyRates)
        {
            // The main currency should not be included
            if (!curRate.CurrencyName.Equals(_rateManager.MainCurrency))
            {
                DataRow dtRow = _dtCurrencyRates.NewRow();
                dtRow[RateResource.COLUMN_NAME_CURRNECY] = curRate.CurrencyName;

                float rate;
                
                // take the default/content value
                if (SelectedRateSource.Equals(_rateManager.AutomaticCurrencyRate) || SelectedRateSource.Equals(_rateManager.ContentCurrencyRate))
                {
                    rate = curRate.Rate;
                }
                else
                {
                    // A zero from the manual set means no custom rate for this currency, so the
                    // calculated rate of the selected source is shown instead.
                    float newRate = _rateManager.GetRate(CalculatedManualRates, curRate.CurrencyName);
                    if (newRate == 0F)
                    {
                        rate = curRate.Rate;
                    }
                    else
                    {
                        rate = newRate;
                    }
                }

                // Rounded here so the grid shows the same precision that SaveCustomRates and
                // ValidManualRates later read back.
                dtRow[RateResource.COLUMN_NAME_RATE] = _rateManager.RoundRate(rate);
                _dtCurrencyRates.Rows.Add(dtRow);
            }
        }

        _dtCurrencyRates.Columns[RateResource.COLUMN_NAME_CURRNECY].ReadOnly = true;

        // Only the manual source leaves the rate column editable; automatic and content rates are
        // display-only.
        if (SelectedRateSource.Equals(_rateManager.ManualCurrencyRate))
        {
            _dtCurrencyRates.Columns[RateResource.COLUMN_NAME_RATE].ReadOnly = false;
        }
        else
        {
            _dtCurrencyRates.Columns[RateResource.COLUMN_NAME_RATE].ReadOnly = true;
        }
    }
    
    /// <summary>
    /// update the update rates button state
    /// </summary>
    internal void SetButtonState()
    {
        if (SelectedRateSource.Equals(_rateManager.ContentCurrencyRate))
        {
            _view.BtnUpdateRatesState = false;
        }
        else
        {
            _view.BtnUpdateRatesState = true;
        }
    }

    #region UI Updates

    /// <summary>
    /// Returns label text with selected currency
    /// </summary>
    internal String GetSelectedCurrencyLable()
    {
        return String.Format(RateResource.LABEL_SELECTED_CURRENCY, _logicManager.PricelistSettings.MainCurrency);
    }

    /// <summary>
    /// Update the UI with the date when exchange rates were set on the xml.
    /// </summary>
    internal void UpdateExchangeRatesSetOnDate()
    {        
        string setOn = null;

        // first rate displayed is default
        string lastDefaultDate = _rateManager.LastUpdateDefault;
        if (!String.IsNullOrEmpty(lastDefaultDate))
        {
            setOn = lastDefaultDate;
        }

        if (String.IsNullOrEmpty(setOn))
        {
            // Fallback when no default date is stored: the label shows the current time, not a
            // stored date.
            setOn = DateTime.Now.ToString();
        }
        
        UpdateExchangeRatesSetOnLabel(setOn);
    }

    /// <summary>
    /// Update the UI with the date when exchange rates were set on the xml.
    /// </summary>
    internal void UpdateExchangeRatesSetOnLabel(String date)
    {
        _view.LabelExchangeRatesSetOn = String.Format(RateResource.LABEL_EXCHANGE_RATE_SET_ON, date);
    }

    /// <summary>
    /// Update UI with last update date of currencies
    /// </summary>
    internal void UpdateLastCurrencyUpdateDate()
    {
        string lastCurrUpdate = null;

        // get rates according to Selected Rates
        if (SelectedRateSource.Equals(_rateManager.ManualCurrencyRate))
        {
            string lastUpdateCustom = _rateManager.LastUpdateCustom;
            if (!String.IsNullOrEmpty(lastUpdateCustom))
            {
                lastCurrUpdate = lastUpdateCustom;
            }
        }
        else if (SelectedRateSource.Equals(_rateManager.ContentCurrencyRate))
        {
            string lastUpdateContent = _rateManager.LastUpdateContent;
            if (!String.IsNullOrEmpty(lastUpdateContent))
            {
                lastCurrUpdate = lastUpdateContent;
            }
        }
        else
        {
            string lastUpdateDefault = _rateManager.LastUpdateDefault;
            if (!String.IsNullOrEmpty(lastUpdateDefault))
            {
                lastCurrUpdate = lastUpdateDefault;
            }
        }

        if (String.IsNullOrEmpty(lastCurrUpdate))
        {
            lastCurrUpdate = DateTime.Now.ToString();
        }

        // Update data on UI
        UpdateLastCurrencyUpdateLabel(lastCurrUpdate);
    }

    /// <summary>
    /// Updates UI with update day and time of last currency update
    /// </summary>
    /// <param name="date">Label on UI</param>
    internal void UpdateLastCurrencyUpdateLabel(String date)
    {
        _view.LabelLastCurrencyUpdate = String.Format(RateResource.LABEL_LAST_CURRENCY_UPDATE, date);
    }
    #endregion
        #endregion Help methods


        #region Save
        /// <summary>
    /// Saves selections made by the user in the exchange rates control.
    /// This includes:
    ///     - Rate source selection
    ///     - Custom Rates
    ///     - Refresh Dynamic Rates
    /// </summary>
    /// <param name="lastCustomDate">Date when the custom rates where last updated</param>
    private void SaveSelections(DateTime lastCustomDate, DateTime lastDefaultDate)
    {
        // The rate source is saved before the null check, so it is stored even when there are no
        // calculated rates.
        SaveRateSource();

        // check for null rates
        if (_rateManager.CalculatedRates == null)
        {
            return;
        }

        // Keyed by the resource attribute names rather than the rate manager's source names; both
        // must match for either save to run.
        if (_rateManager.CalculatedRates.ContainsKey(RateResource.INFOLOG_RATES_ATTRIBUTE_AUTOMATIC))
        {
            SaveDefaultRates(lastDefaultDate);
        }
        if (_rateManager.CalculatedRates.ContainsKey(RateResource.INFOLOG_RATES_ATTRIBUTE_MANUAL))
        {
            SaveCustomRates(lastCustomDate, SelectedRateSource);
        }
    }

    /// <summary>
    /// saves which rate is used (rate source): default, custom or content
    /// </summary>
    private void SaveRateSource()
    {
        _logicManager.SaveSettings();
    }

    /// <summary>
    /// Custom rates update
    /// </summary>
    /// <param name="lastCustomDate">custom rates last updated date</param>
    /// <param name="selectedCurrRate">selected currency rates</param>
    private void SaveCustomRates(DateTime lastCustomDate, String selectedCurrRate)
    {
        
        // Get custom rates
        CurrencyRatesXml manualRate = _rateManager.ManualRates;

        // check for null custom rates
        if (manualRate == null)
        {
            return;
        }

        // Read before the grid values are written back, so every row is de-calculated against the
        // stored main-currency rate.
        float mainCustomCurrRate =_rateManager.GetCustomRate(manualRate.Currencies, _rateManager.MainCurrency);

        // Set new updated date
        manualRate.LastUpdate = lastCustomDate.ToString();

        //if the custom rates are selected, change the values from the grid. 
        if (selectedCurrRate.Equals(_rateManager.ManualCurrencyRate))
        {
            List<CurrencyRate> newCustomRatesList = new List<CurrencyRate>();

            // refresh values from grid except for the main currency
            foreach (DataRow dr in _dtCurrencyRates.Rows)
            {
                string currencyName = dr[RateResource.COLUMN_NAME_CURRNECY].ToString();
                float rate = _rateManager.RoundRate(Convert.ToSingle(dr[RateResource.COLUMN_NAME_RATE]));
                newCustomRatesList.Add(NewCurrencyRateObject(currencyName, rate, mainCustomCurrRate));

            }

            // add the main currency - its rate should be 1.
            newCustomRatesList.Add(NewCurrencyRateObject(_rateManager.MainCurrency, 1, mainCustomCurrRate));

            manualRate.Currencies = newCustomRatesList.ToArray();
        }

        // update strategy
        _rateManager.CustomRatesUpdate(manualRate, true);
    }

    /// <summary>
    /// return new currency rate object with the following parameters:
    /// Id: Gotten from Business logic DB
    /// Rate: de-calculated rate (unrelated to base currency)
    /// Calculated rate: the new rate (rate that relates to main currency)
    /// </summary>
    private CurrencyRate NewCurrencyRateObject(String currencyName, float rate, float baseCustomRate)
    {
        CurrencyRate newCurrencyRate = new CurrencyRate();
        newCurrencyRate.CurrencyName = currencyName;

        // Search for currency id in main logic db
        newCurrencyRate.CurrencyId = _logicManager.GetCurrencyId(currencyName);

        // De calculate the rate (rate that is unrelated to default currency)
        newCurrencyRate.Rate = _rateManager.DeCalculateRate(baseCustomRate, rate);

        // update the custom currency rate value in the rate object.
        _rateManager.GetCurrencyRate(CalculatedManualRates, newCurrencyRate.CurrencyId).Rate = rate;
        return newCurrencyRate;
    }

    /// <summary>
    /// Save default rates
    /// updates default exchange rates
    /// </summary>
    private void SaveDefaultRates(DateTime lastDefaultRate)
    {
        // check if default rates where changed. if not, no need for update
        if (lastDefaultRate == DateTime.MinValue)
        {
            return;
        }
            
        
        CurrencyRatesXml defaultRates = new CurrencyRatesXml();
        defaultRates.LastUpdate = lastDefaultRate.ToString();

        // update the new dynamic order time
        defaultRates.LastUpdate = _rateManager.UpdateDefaultRates(CalculatedAutomaticRates, _logicManager.DefaultCurrencyName).ToString();

        defaultRates.Currencies = CalculatedAutomaticRates;

        _rateManager.DefaultRatesUpdate(defaultRates, true);
     }
        #endregion Save



        #region Properties

        /// <summary>
        /// Initiates the datasource of the grid
        /// </summary>
        private void InitGridDataSource()
        {
            _dsCurrencyRates = new DataSet();
            _dsCurrencyRates.Tables.Add(_dtCurrencyRates);

            _view.GridRateDataSource = _dsCurrencyRates;
        }

        /// <summary>
        /// Retrieves the selected rate source (the selected item in the combo box)
        /// </summary>
        internal String SelectedRateSource
        {
            get
            {
                return _view.ComboBoxRateSelectedItem;
            }
            set
            {
                //check that the value is valid:
                if (!String.IsNullOrEmpty(value) && _rateManager.RateSourceList != null && _rateManager.RateSourceList.Contains(value))
                {
                    _view.ComboBoxRateSelectedItem = value;
                    return;
                }
                else
                {
                    //no value/invalid value/not found, so deduce the default, and set it into the combo box
                    if (String.IsNullOrEmpty(_rateManager.DefaultRateSourceValue))
                    {
                        _view.ComboBoxRateSelectedItem = _rateManager.AutomaticCurrencyRate;
                    }
                    else
                    {
                        _view.ComboBoxRateSelectedItem = _rateManager.DefaultRateSourceValue;
                    }
                }
            }
        }

        /// <summary>
        /// rollback the selection
        /// </summary>
        internal void RollbackSelection()
        {
            // Restores the source saved by SaveOriginalSelectedRateSource; if it was never called
            // this writes null.
            _logicManager.PricelistSettings.RateSource = _originalSelectedRateSource;
        }

        #endregion Properties

        #region Validations

        /// <summary>
        /// Are all rates valid. Checks for empty, zero or non-number values
        /// </summary>
        internal bool ValidManualRates(string selectedCurrRate)
        {
            Dictionary<string, string> missingRates = new Dictionary<string, string>();

            //check the rates only if the selected tab is user-defined
            if (selectedCurrRate.Equals(_rateManager.ManualCurrencyRate))
            {
                // refresh values from grid except for the main currency
                foreach (DataRow dr in _dtCurrencyRates.Rows)
                {
                    string currencyName = dr[RateResource.COLUMN_NAME_CURRNECY].ToString();
                    // Convert.ToSingle throws on DBNull, so an empty cell must already hold a
                    // number; CalcCellValue turns empty text into "0".
                    float rate = _rateManager.RoundRate(Convert.ToSingle(dr[RateResource.COLUMN_NAME_RATE]));
                    // Rounding happens before the zero test, so a value that rounds to zero also
                    // counts as missing. Duplicate names are counted once.
                    if (rate == 0 && !missingRates.ContainsKey(currencyName))
                    {
                        missingRates.Add(currencyName, rate.ToString());
                    }
                }
            }

            if (missingRates.Count > 0)
            {
                return false;
            }

            return true;
        }

        #endregion Validations
        #region Edits

        /// <summary>
        /// Exchanged rates is in edit mode
        /// </summary>
        internal bool IsGridInEditMode
        {
            get
            {
                // True only when a grid edit was flagged, the stored source is manual, and the
                // combo box has since moved to another source.
                if (_rateCustomizationMade && _logicManager.PricelistSettings.RateSource != null && _logicManager.PricelistSettings.RateSource.Equals(_rateManager.ManualCurrencyRate)
                    && _logicManager.PricelistSettings.RateSource != SelectedRateSource)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary> 
        /// Makes save changes quetion in case there are changes in the grid.
        /// </summary>
        /// <param name="msg">message to return to the calling classs</param>
        /// <param name="caption">caption of the message to return</param>
        internal void MakeSaveChangesQuestion(ref String msg, ref String caption)
        {
            msg = RateResource.MESSAGE_SAVE_CUSTOM_RATES;
            ElterixLogger.Instance.DefaultLogger.WriteDebug(String.Format(RateResource.INFO_MESSAGEBOX_MESSAGE, msg));
            caption = RateResource.MESSAGE_CAPTION;
        }

        /// <summary>
        /// Checks if the rate source has changed
        /// </summary>
        /// <returns>boolean value telling if the rate source has changed</returns>
        internal bool CheckIsRateSourceChanged()
        {
            // A null stored source always counts as changed.
            if (_logicManager.PricelistSettings.RateSource != null && _logicManager.PricelistSettings.RateSource == SelectedRateSource)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Save changes in the grid.
        /// </summary>
        /// <returns>Return if the save was successful</returns>
        internal bool SaveGridChanges(ref string errMsg, ref string caption)
        {
            // Before making the save, need to check for empty rates
            if (ValidManualRates(_rateManager.ManualCurrencyRate))
            {
                _rateCustomizationMade = false;
                SaveCustomRates(DateTime.Now, _rateManager.ManualCurrencyRate);
            }
            else
            {
                // Switches the combo box back to manual so the invalid rows are shown to the user
                // again.
                SelectedRateSource = _rateManager.ManualCurrencyRate;

                errMsg = RateResource.MESSAGE_ON_SAVE_INVALID_RATE_VALUE;
                caption = RateResource.MESSAGE_CAPTION;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns if the grid is in readonly mode or not
        /// </summary>
        public bool IsGridInReadonlyMode
        {
            get
            {
                if (SelectedRateSource.Equals(_rateManager.AutomaticCurrencyRate) || SelectedRateSource.Equals(_rateManager.ContentCurrencyRate))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Check if the Grid is editable
        /// </summary>
        internal bool IsColumnGridEditable(String columnCaption)
        {
            // Only the Rate column is editable
            if (!columnCaption.Equals(RateResource.COLUMN_NAME_RATE))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Calculates a value to set into a cell
        /// </summary>
        internal string CalcCellValue(string cellText, string cellOriginalValue, ref string errMsg, ref string caption)
        {
            string retVal = "";

            // Empty text becomes "0", which ValidManualRates later rejects as missing. TryParse
            // then fails on the empty text and sets an error, so the "0" is replaced by the
            // original value.
            if (String.IsNullOrEmpty(cellText))
            {
                retVal = "0";
            }

            // check if the value that was entered can be a number
            float val = 0.0f;
            // Parsing uses the current culture, so the decimal separator follows the user's
            // regional settings.
            if (!float.TryParse(cellText, out val))
            {
                caption = RateResource.MESSAGE_CAPTION;
                errMsg = RateResource.MESSAGE_INVALID_RATE_VALUE;
                retVal = cellOriginalValue;
            }
            else
            {
                retVal = val.ToString();
            }

            return retVal;
        }

        #region properties

        internal bool RateCustomizationMade
        {
            set { _rateCustomizationMade = value; }
        }

        #endregion properties

        #endregion Edits

        internal void OnCancel()
        {
            RollbackSelection();
            _view.CloseRatesDialog();
        }

        internal void OnSave()
        {
            // Checks run only when manual is the selected source; other sources always pass.
            if (!ValidManualRates(SelectedRateSource))
            {
                _view.ShowMessage(RateResource.MESSAGE_ON_SAVE_INVALID_RATE_VALUE, RateResource.MESSAGE_CAPTION,MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (UsageTracker.Instance.IsUsageTrackerEnabled())
            {
                UsageTracker.Instance.TrackEvent("Pricing", "Update exchange rates");
            }

            // Passing _updatedDefaultRateUpdate lets SaveDefaultRates skip the automatic rates
            // unless OnUpdate refreshed them.
            SaveSelections(DateTime.Now, _updatedDefaultRateUpdate);
            _view.CloseRatesDialog();
        }

        internal void OnUpdate()
        {
            // The user gets a message box and the grid is not refreshed when the rate service
            // cannot be reached.
            if (!_rateManager.ConnectToExchangeUrl)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Not Connected Price list Default Rate Not Updated");
                MessageBox.Show("Update Pricelist Error: Failed to retrieve exchange rates. Please try again or contact your system administrator.", "Price List Error");
                return;
            }
            
            // The refresh only runs while the automatic or manual source is selected, and refreshes
            // the rates of that source; otherwise the grid is just rebuilt from the current rates.
            if (SelectedRateSource.Equals(_rateManager.AutomaticCurrencyRate) || SelectedRateSource.Equals(_rateManager.ManualCurrencyRate))
            {
                // Refresh rates from content bridge
                _rateManager.RefreshAutomaticExchangeRates(false);

                // Saves xml and update last currency change date
                _updatedDefaultRateUpdate = _rateManager.UpdateDefaultRates(_rateManager.CalculatedRates[SelectedRateSource], _logicManager.PricelistSettings.MainCurrency);

                String lastCurrUpdateDate = DateTime.Now.ToString();

                // Update label
                UpdateLastCurrencyUpdateLabel(lastCurrUpdateDate);
            }
            // Rebuilt afterwards so the grid shows the refreshed rates.
            UpdateRateDataTable();
        }
    }
}
