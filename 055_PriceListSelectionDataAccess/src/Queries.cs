/*
 * Collects SQL text as constants, many with {0}, {1} placeholders that must be filled before a
 * statement runs. FromLibNlr reads vendors, currencies and pricelists from the TBL_ tables.
 * FromReportMdb reads and rewrites UserPlDetails and carries the import statements for UserPl,
 * UserPlDetails and TBL_PL_MAP, some of which read straight from CSV or Excel files through
 * bracketed Text and Excel sources. MatchById holds bare conditions. Numeric values go into
 * placeholders unquoted, and text values go inside single quotes.
 */
namespace PriceListSelectionDataAccess
{
    public class Queries
    {
        internal class FromLibNlr
        {
            #region From LibNlrDb
            /// <summary>
            /// The join with DISTINCT lists only vendors that own at least one pricelist, each
            /// once.
            /// </summary>
            internal const string VENDOR_FULL = "SELECT DISTINCT TBL_VENDORS.VENDOR_NAME, TBL_VENDORS.VENDOR_ID FROM TBL_PRICE_LISTS INNER JOIN TBL_VENDORS ON TBL_PRICE_LISTS.VENDOR_ID = TBL_VENDORS.VENDOR_ID";
            /// <summary>
            /// {0} is a numeric vendor id; DISTINCT leaves one row per currency used by that
            /// vendor's pricelists. Short name, id and full name sit at positions 0, 1 and 2, the
            /// order of DbConsts.DataResultsColumns.
            /// </summary>
            internal const string CURRENCY_PER_VENDOR = "SELECT DISTINCT CURRENCY_SHORT_NAME, CURRENCY_ID, CURRENCY_NAME FROM TBL_PRICE_LISTS L INNER JOIN TBL_LO_CURRENCY C ON L.PL_CURRENCY_ID=C.CURRENCY_ID WHERE VENDOR_ID = {0} ORDER BY CURRENCY_SHORT_NAME";
            /// <summary>
            /// {0} is the vendor id and {1} the currency id; rows hold PL_DESCRIPTION, then
            /// PL_ID_VENDOR.
            /// </summary>
            internal const string PRICELIST_PER_VENDOR_CURRENCY = "SELECT PL_DESCRIPTION, PL_ID_VENDOR FROM TBL_PRICE_LISTS WHERE VENDOR_ID = {0} AND PL_CURRENCY_ID = {1} ORDER BY PL_DESCRIPTION";
            internal const string CURRENCY_FULL = "SELECT CURRENCY_SHORT_NAME, CURRENCY_ID, CURRENCY_NAME FROM TBL_LO_CURRENCY ORDER BY CURRENCY_SHORT_NAME";
            internal const string PRICELIST_FULL = "SELECT PL_DESCRIPTION, PL_ID_VENDOR, VENDOR_ID FROM TBL_PRICE_LISTS ORDER BY PL_DESCRIPTION";
            /// <summary>
            /// Returns a single column, read at position 0.
            /// </summary>
            internal const string CURRENCY_PER_PRICELIST_SINGLE = "SELECT PL_CURRENCY_ID FROM TBL_PRICE_LISTS WHERE PL_ID_VENDOR = {0}";
            #endregion From LibNlrDB
        }

        #region From ReportMdb
        /// <summary>
        /// Public, unlike FromLibNlr, though its lookup constants stay internal and only the import
        /// and clear statements are public.
        /// </summary>
        public class FromReportMdb
        {
            #region Taken from Report DB
            /// <summary>
            /// This query and the next three listings skip rows whose PL_Code is the text '0'.
            /// </summary>
            internal const string USER_VENDOR_FULL = "SELECT Ven_Name, Ven_Code FROM UserPlDetails WHERE PL_Code <> '0' ORDER BY Ven_Name";
            internal const string USER_CURRENCY_PER_VENDOR_SINGLE = "SELECT DISTINCT Currency FROM UserPlDetails WHERE PL_Code <> '0' ORDER BY Currency";
            /// <summary>
            /// {0} is a currency value compared as text.
            /// </summary>
            internal const string USER_PRICELIST_PER_VENDOR_CURRENCY = "SELECT PL_Name, PL_Code FROM UserPlDetails WHERE PL_Code <> '0' AND Currency = '{0}' ORDER BY PL_Name";
            internal const string USER_PRICELIST_FULL = "SELECT PL_Name, PL_Code FROM UserPlDetails WHERE PL_Code <> '0' ORDER BY PL_Name";
            internal const string USER_PRICELIST_PER_VENDOR_CODE = "SELECT PL_Name FROM UserPlDetails WHERE PL_Code = '{0}'";
            /// <summary>
            /// {0} is matched against PL_Code as text, as in the query above.
            /// </summary>
            internal const string USER_CURRNECY_PER_VENDOR_CODE = "SELECT [Currency] FROM UserPlDetails WHERE PL_Code = '{0}'";
            /// <summary>
            /// {0} is the new currency value and {1} the old one; every row holding the old value
            /// is rewritten.
            /// </summary>
            internal const string USER_CURRENCY_NAME_UPDATE = "UPDATE UserPlDetails SET [Currency]='{0}' WHERE [Currency]='{1}'";
            #endregion Taken from Report DB
            #region For Pricelist Import - Customer

            #region PL

            //Import to UserPl table - PL file : PL.csv
            public const string IMPORT_INSERT_PL_CSV = "Insert into UserPl (CatalogNumber, UserCataLogNumber, UserDescription, UserPrice, Vendor, Discountable, PL_ID) SELECT DISTINCT * FROM [Text;Database={0};HDR=Yes].[{1}]";
            /// <summary>
            /// Deletes each UserPl row whose CatalogNumber appears in file {1} within folder {0},
            /// read with a header row, which is the same source IMPORT_INSERT_PL_CSV reads.
            /// </summary>
            public const string IMPORT_DELETE_PL_CSV = "delete from UserPl WHERE CatalogNumber IN(SELECT CatalogNumber FROM [Text;Database={0};HDR=Yes].[{1}])";
            
            //Excel Pirce List
            // Parameters: VeendorName, Discoutable, PL ID, File Path
            public const string IMPORT_INSERT_PL_EXCEL = "Insert into UserPl (CatalogNumber, UserCataLogNumber, UserDescription, UserPrice, Vendor, Discountable, PL_ID) SELECT DISTINCT Trim([CatalogNumber]), Trim([UserCataLogNumber]), UserDescription, Trim([UserPrice]), '{0}', {1}, {2} FROM [Excel 8.0;DATABASE={3};HDR=YES;IMEX=1].[Sheet1$] WHERE CatalogNumber IS NOT NULL";
            //Excel Pirce List
            // Parameters: File Path
            public const string IMPORT_DELETE_PL_EXCEL = "delete from UserPl WHERE CatalogNumber IN(SELECT CatalogNumber FROM [Excel 8.0;DATABASE={0};HDR=YES;IMEX=1].[Sheet1$])";
            #endregion PL
            #region PL Details
            //Import to UserPlDetails table - PL details file: Vendors.csv
            public const string IMPORT_INSERT_PL_DETAILS = "Insert into UserPlDetails (FileName, PL_Name, PL_Code, Ven_Name, Ven_Code, Partner_Name, [Currency]) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}')";
            //Parameters: File Name, PL Name, PL_ID, Vendor Name, Vendor Code, Partner Name
            public const string IMPORT_INSERT_PL_DETAILS_NONE = "Insert into UserPlDetails (FileName, PL_Name, PL_Code, Ven_Name, Ven_Code, Partner_Name) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}')";
            
            //Parameters: File path, file name
            public const string IMPORT_INSERT_PL_DETAILS_CUSTOMER = "Insert into UserPlDetails (FileName, PL_Name, PL_Code, Ven_Name, Ven_Code, Partner_Name, [Currency], CurrencySign) SELECT DISTINCT * FROM [Text;Database={0};HDR=No].[{1}]";
            //Parameters: File path, file name
            public const string IMPORT_DELETE_PL_DETAILS_CUSTOMER = "delete from UserPlDetails WHERE PL_Name IN(SELECT PL_Name FROM [Text;Database={0};HDR=Yes].[{1}])";
            #endregion PL Details
            #region Pl Map To PL
            //Import to TBL_PL_MAP table - PL PL_MAP file: PlMapToPL.csv
            //Parameters: File path, file name
            public const string IMPORT_INSERT_MAP_TO_PL = "Insert into TBL_PL_MAP (CustomerId, PriceLevel, [Currency], PL_ID) SELECT DISTINCT * FROM [Text;Database={0};HDR=No].[{1}]";
            //Create Table for Csv Mapping
            public const string IMPORT_CREATE_MAP_TO_PL = "CREATE TABLE TBL_PL_MAP(CustomerId VARCHAR(255),PriceLevel VARCHAR(255),[Currency] VARCHAR(255),PL_ID INTEGER,CONSTRAINT PK_TblPLMap1 PRIMARY KEY(CustomerId,PriceLevel,[Currency]),CONSTRAINT UK_TblPLMap1_PLID UNIQUE(PL_ID))";
            //Drop CSV Map table
            public const string IMPORT_DROP_MAP_TO_PL = "DROP TABLE TBL_PL_MAP";

            #endregion Pl Map To PL
            #endregion For Price List Import - Customer
            /// <summary>
            /// {0} is a table name; with no WHERE clause every row is removed.
            /// </summary>
            public const string CLEAR_TABLE = "delete from {0}";
        }
        #endregion From ReportMdb
		#region Match By ID
        /// <summary>
        /// Conditions only, with no SELECT or WHERE, for use where a bare filter expression is
        /// taken.
        /// </summary>
        internal class MatchById
        {
            internal const string CURRENCY_KEY = "CURRENCY_ID = {0}";
            internal const string CURRENCY_NAME = "CURRENCY_SHORT_NAME = '{0}'";
            internal const string CURRENCY_FULL_NAME = "CURRENCY_NAME = '{0}'";
            internal const string VENDOR_KEY = "VENDOR_ID = {0}";
            internal const string VENDOR_NAME = "VENDOR_NAME = '{0}'";
            /// <summary>
            /// Matches on the pair PL_ID_VENDOR {0} and VENDOR_ID {1}.
            /// </summary>
            internal const string PL_KEY = "PL_ID_VENDOR = {0} AND VENDOR_ID= {1}";
        }
        #endregion Match By ID
    }
}
