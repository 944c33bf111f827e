/*
 * Declares the Excel report dialog's view-model contract (template path, output format,
 * multi-currency and browse command) along with the enums for report output format and report
 * scope.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Solbetia.ReportScopeDialog
{
  public interface IExcelScopeDialogViewModel
  {
    #region Properites
    ICommand ButtonBrowse { get; }
    bool ExcelScopeInitalize();
    bool IsSupportMultiCurrency { get; set; }
    bool MultiCurrencyChecked { get; set; }
    bool OutputFormatExcelChecked { get; set; }
    bool OutputFormatPdfChecked { get; set; }
    Dictionary<string, string> ReportsMap { get; }
    string ReportTemplatePath { get; set; }
    #endregion
    #region Event
    event EventHandler RequestEventBrowse;
    #endregion
    #region Methods
    bool ConvertCountryMapToList();
    bool IsBOMTempalte(ref bool bIsMultiCurrency);
    bool UpdateReportTemplate(bool bMultiCurrency);
    #endregion
  }
  public enum ReportFormat
  {
    EXCEL,
    PDF,
    DOCUMENT,
    PRESENTATION
  }
  public enum ScopeOption
  {
    /// <summary>
    /// Numbering starts at 1, so a ScopeOption of 0, which is the view model's initial
    /// ScopeSelected, names no option.
    /// </summary>
    PROJECT = 1,
    CURRENT_DRAWING,
    MULTI_DRAWINGS,
    USER_SELECTIONS,
    SITES_SELECTIONS
  }
}
