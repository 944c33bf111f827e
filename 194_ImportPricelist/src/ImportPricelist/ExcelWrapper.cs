/*
 * Wraps one Excel file and one database for a price-list import. The constructor stores the paths
 * and main currency and creates a DataAccessManager for the database. OpenFileVisible binds to the
 * workbook through COM, shows it and selects a sheet. ImportExcelFile clears tables and writes the
 * file's header rows through that manager. Dispose releases the held worksheet and workbook COM
 * references, and the finalizer routes to it if a caller never disposes.
 */
using Microsoft.Office.Interop.Excel;
using JalreTix;
using PriceListSelectionDataAccess;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
namespace ImportPricelist
{
    public class ExcelWrapper : IDisposable
    {
        private Workbook _xlwkbook;
        private Worksheet _xlsheet;
        private string _excelFilePath;
        /// <summary>
        /// Guards Dispose so the COM references are released once; after it is set, later Dispose
        /// calls return at once.
        /// </summary>
        private bool _isDisposed;
        private string _mdbFilePath;
        private DataAccessManager _dataManager;
        private string _mainCurrency;

        public ExcelWrapper(string excelFile, string mdbFilePath, string mainCurrency)
        {
            this._isDisposed = false;
            this._excelFilePath = excelFile;
            this._mdbFilePath = mdbFilePath;
            this._mainCurrency = mainCurrency;
            // The null is cast so the compiler picks the overload taking a List<int>.
            this._dataManager = DataAccessManager.CreateDataAccess(this._mdbFilePath, null as List<int>);
        }

        ~ExcelWrapper()
        {
            Dispose();
        }

        public bool OpenFileVisible(int activeSheetIndex = 1)
        {
            if (!File.Exists(this._excelFilePath))
                return false;
            try
            {
                // BindToMoniker resolves the path as a COM file moniker, giving the workbook from
                // a running Excel or having Excel open it.
                this._xlwkbook = (Workbook)Marshal.BindToMoniker(_excelFilePath);
                this._xlwkbook.Application.Windows[Path.GetFileName(_excelFilePath)].Visible = true;
                this._xlwkbook.Application.Visible = true;
                // activeSheetIndex is 1-based, as Excel collections are; the default 1 picks the
                // first worksheet.
                this._xlsheet = (Worksheet)this._xlwkbook.Worksheets[activeSheetIndex];
                ((_Worksheet)this._xlsheet).Select(System.Type.Missing);
                this._xlsheet.Visible = XlSheetVisibility.xlSheetVisible;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
            finally
            {
                Dispose();
            }
            return true;
        }

        /// <summary>
        /// Releases a COM reference if present; a release failure is logged rather than thrown, so
        /// Dispose still goes on to the next object.
        /// </summary>
        private void releaseObject(object obj)
        {
            try
            {
                if (obj != null)
                    Marshal.ReleaseComObject(obj);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }
            finally { obj = null; }
        }

        /// <summary>
        /// The header table is cleared only when asked. The details table is cleared and refilled
        /// whenever that first step did not fail, and the value returned is the outcome of the
        /// insert.
        /// </summary>
        public bool ImportExcelFile(bool clearExistingData)
        {
            var result = true;

            if (clearExistingData)
                result = ClearTable(ImportResource.USER_PL_TABLE_NAME);

            if (result)
            {
                result = this.ClearTable(ImportResource.USER_PL_DETAILS_TABLE_NAME);
                result = this.InsertExcelToDatabase();
            }
            return result;
        }

        private bool ClearTable(string tableName)
        {
            var deleteSql = string.Format("delete from {0}", tableName);
            return this._dataManager.SetDataToMdb(this._dataManager.MdbConnectionString, deleteSql, true);
        }

        public string ImportedExcelFileName { get; private set; }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, for example
        /// it's becomes it''s; null stays null and formats as an empty literal.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private bool InsertExcelToDatabase()
        {
            var result = false;
            try
            {
                var mdbString = this._dataManager.MdbConnectionString;
                // Placeholder price-list code for the imported file's row; it ends up quoted in
                // the insert as '-5001'.
                var priceListId = -5001;

                var elterixVendor = this._dataManager.UserVendorName;
                var elterixCode = ImportResource.DEFAULT_VENDOR_CODE;
                var noneName = ImportResource.DEFAULT_PL_NAME_NONE;
                var noneCode = ImportResource.DEFAULT_PL_CODE_NONE;
                // First details row: the file path with the default 'none' price-list name and
                // code, and the user's vendor as both vendor and partner, with no currency.
                var insertSqlDetails = string.Format("Insert into UserPlDetails (FileName, PL_Name, PL_Code, Ven_Name, Ven_Code, Partner_Name) " +
                    "VALUES ('{0}','{1}','{2}','{3}','{4}','{5}')", EscapeSqlValue(this._excelFilePath), EscapeSqlValue(noneName),
                    EscapeSqlValue(noneCode), EscapeSqlValue(elterixVendor), EscapeSqlValue(elterixCode), EscapeSqlValue(elterixVendor));
                // Set before the second insert because that row uses it as the price-list name,
                // for example C:\lists\Prices.xlsx gives Prices.
                this.ImportedExcelFileName = Path.GetFileNameWithoutExtension(this._excelFilePath);
                var insertSqlDetails2 = string.Format("Insert into UserPlDetails (FileName, PL_Name, PL_Code, Ven_Name, Ven_Code, Partner_Name, [Currency]) " +
                    "VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}')", EscapeSqlValue(this._excelFilePath), EscapeSqlValue(this.ImportedExcelFileName),
                    priceListId, EscapeSqlValue(elterixVendor), EscapeSqlValue(elterixCode), EscapeSqlValue(elterixVendor), EscapeSqlValue(this._mainCurrency));

                var insertStatements = new List<string>() { insertSqlDetails, insertSqlDetails2 };
                // Both rows go in one SetDataToMdb call; because && short-circuits, SetPlToMdb
                // runs only after the inserts report success.
                result = this._dataManager.SetDataToMdb(mdbString, insertStatements, true) && this._dataManager.SetPlToMdb(mdbString, this._excelFilePath);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }

            return result;
        }

        #region IDisposable Members
        public void Dispose()
        {
            if (_isDisposed)
                return;
            releaseObject(_xlsheet);
            releaseObject(_xlwkbook);
            _isDisposed = true;
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
