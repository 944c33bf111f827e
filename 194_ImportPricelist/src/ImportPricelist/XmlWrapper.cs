/*
 * Imports price lists from XML into the database by first writing rows to a CSV file in the
 * database folder, then running SQL that reads that file through the Text driver syntax. The user
 * path (ImportUserXmlFile) reads header values with InitFromXml and can ask for confirmation. It
 * then runs UpdatePriceListInternal on a task, which writes the product CSV and, only if that
 * succeeds, replaces and inserts rows in UserPl and UserPlDetails. The customer path
 * (ImportCustomerXmlFile) runs on the caller's thread, streams channels and price levels into two
 * CSV files, and rebuilds the TBL_PL_MAP table from the second one. Both paths write the same CSV
 * name in the same folder, so a successful save replaces whatever the previous import left there
 * before the SQL reads it.
 */
using JalreTix;
using PriceListSelectionDataAccess;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using ELTERIXExtension.String;
using ImportPricelist;

namespace ImportPricelist
{
    public class XmlWrapper
    {
        /// <summary>
        /// Element and attribute names matched by the streaming reader in SaveCustomerXmlToCsv; the
        /// comparisons are exact and case-sensitive.
        /// </summary>
        internal class ImportConsts
        {
            internal const string CustomerXmlNodeChannel = "Channel";
            internal const string CustomerXmlNodeCustomerId = "MinotraCustomerId";
            internal const string CustomerXmlNodeChannelName = "ChannelName";
            internal const string CustomerXmlNodeChannelCode = "CurrencyCode";
            internal const string CustomerXmlNodePriceLevels = "PriceLevels";
            internal const string CustomerXmlNodePrices = "PriceLevel";
            internal const string CustomerXmlCustomerPriceLevelsCode = "code";
            /// <summary>
            /// Written as the FileName column of every customer price level row.
            /// </summary>
            internal const string onlinePricelist = "online";
        }

        private string _mdbFilePath;
        private string _csvFileName;
        /// <summary>
        /// The CSV must live here because the SQL names this folder as the Text database and the
        /// CSV file name as its table.
        /// </summary>
        private string _csvFileFolder;
        private DataAccessManager _dataManager;
        private string _customerId;
        private string _customerCurrency;
        private string _pricingId;
        private DateTime _extractDate;
        /// <summary>
        /// Maps each currency code to the set of display strings of its price levels (all values
        /// are empty strings); it is null until the first customer import and is rebuilt at the
        /// start of each one.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _importedPricelistByCurrency;
        /// <summary>
        /// Built from the fields InitFromXml sets; for customer C1, currency USD and pricing P it
        /// gives "C1-USD-P".
        /// </summary>
        private string PlName => _customerId + "-" + _customerCurrency + "-" + _pricingId;

        public Dictionary<string, Dictionary<string, string>> ImportedPricelistByCurrency => _importedPricelistByCurrency;
        /// <summary>
        /// U+25CF, used as the prefix of each display string in the currency map.
        /// </summary>
        private string bullet = char.ConvertFromUtf32(0x25CF);

        public XmlWrapper(string mdbFilePath)
        {
            _mdbFilePath = mdbFilePath;
            // The data manager supplies the connection string, the default vendor and base PL id,
            // and executes every SQL list built below.
            _dataManager = PriceListSelectionDataAccess.DataAccessManager.CreateDataAccess(_mdbFilePath);
            _csvFileName = ImportResource.CSV_FILE_NAME;
            _csvFileFolder = _dataManager.GetDatabaseFolder();
        }

        /// <summary>
        /// completed is false when the import stops before any data is written (failed header read
        /// or declined dialog) and true once the worker has run, even if it reported failure.
        /// </summary>
        public EImportResult ImportUserXmlFile(string xmlFilePath, bool silentMode, ref bool completed)
        {
            var isSucceed = InitFromXml(xmlFilePath);

            // if we failed to initialize the names, return
            if (!isSucceed)
            {
                completed = false;
                return EImportResult.Failed;
            }

            // Only user uploded pricelist is confirmed by user
            if (!silentMode)
            {
                // Only Yes continues; closing the dialog or any other button returns Unconfirmed
                // without touching the CSV or the database.
                using (var FrmImportConform = new FrmImportConform(PlName, _extractDate, _customerCurrency))
                {
                    DialogResult dlgResult = FrmImportConform.ShowDialog();
                    if (DialogResult.Yes != dlgResult)
                    {
                        completed = false;
                        return EImportResult.Unconfirmed;
                    }
                }
            }

            var defaultVendorId = _dataManager.DefaultImportVendor;
            var defaultVendorName = _dataManager.GetVendorName(defaultVendorId);
            // UserCustomVendorId serves as the base PL id: generated PL_ID values start one above
            // it.
            var defaultPlId = _dataManager.UserCustomVendorId;

            UpdatePriceListInternalParameters uParameters = new UpdatePriceListInternalParameters
            {
                DefaultPlId = defaultPlId,
                DefaultVendorId = defaultVendorId,
                DefaultVendorName = defaultVendorName,
                XmlFilePath = xmlFilePath,
                Result = isSucceed
            };

            System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
            // The wait cursor is set on the calling thread and restored after the worker has
            // finished.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            using (ManualResetEvent evt = new ManualResetEvent(false))
            {
                // ContinueWith runs whether the task succeeded or faulted, so the event is set in
                // both cases and WaitOne returns; the call therefore stays synchronous for the
                // caller.
                Task.Factory.StartNew(() =>
                {
                    UpdatePriceListInternal(uParameters);
                })
                .ContinueWith((res) =>
                {
                    // An exception thrown while building rows (for example a product without its
                    // id attribute) surfaces here, is logged and turns the result into Failed.
                    if (res.IsFaulted)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError(res.Exception);
                        uParameters.Result = false;
                    }
                    evt.Set();
                });

                evt.WaitOne();
            }

            System.Windows.Forms.Cursor.Current = cursor;

            // The task reports back only through uParameters.Result. An exception inside the task
            // sets Result to false.
            isSucceed = uParameters.Result;
            completed = true;
            if (!isSucceed)
            {
                return EImportResult.Failed;
            }
            else
            {
                return EImportResult.Success;
            }
        }

        /// <summary>
        /// Runs on the worker task. The database step uses the CSV just written, so it is skipped
        /// when the CSV step fails, and Result holds whichever step ran last.
        /// </summary>
        private void UpdatePriceListInternal(UpdatePriceListInternalParameters parameters)
        {
            parameters.Result = SaveUserXmlToCsvOffline(parameters.XmlFilePath, parameters.DefaultVendorName, parameters.DefaultVendorId, parameters.DefaultPlId);

            if (parameters.Result)
            {
                parameters.Result = InsertUserCsvToDatabase(parameters.XmlFilePath, parameters.DefaultVendorName, parameters.DefaultVendorId, parameters.DefaultPlId);
            }

        }

        /// <summary>
        /// Builds one CSV row per pricing element of every order code element, giving each row a
        /// PL_ID that cycles through the price list count, keeps the first row per product code and
        /// PL_ID, and writes the file.
        /// </summary>
        private bool SaveUserXmlToCsvOffline(string xmlFilePath, string vendorName, int vendorId, int plId)
        {
            // we always have blank CMs
            string userCataLogNumber = string.Empty;
            string userDescription = string.Empty;

            if (!File.Exists(xmlFilePath))
            {
                return false;
            }

            XDocument xdoc;
            List<string[]> recordsTable;

            try
            {
                // A load failure is logged and reported as false; exceptions from the row
                // projection below are not caught here.
                xdoc = XDocument.Load(xmlFilePath);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }

            int numberOfPricelists = GetPriceListsCount(xdoc);
            // currentID starts at the base id so the first GetPlID call yields base + 1.
            int currentID = plId;
            // The List constructor enumerates the query at once and in document order, so the
            // GetPlID calls run in row order and the counter carries on across products rather
            // than restarting for each one. Discountable is "Yes" only for the exact text TRUE; a
            // missing element reads as null and gives "No".
            recordsTable = new List<string[]>(                                                            // Set the attributes from XML into our defined format
                xdoc.Descendants(ImportResource.XML_NODE_ORDER_CODE)
                    .SelectMany(
                    prod => prod.Descendants(ImportResource.XML_NODE_PRICING),
                    (prod, price) => new string[] {
                        prod.Attribute(ImportResource.XML_ATTRIBUTE_ID).Value,                              // product code
                        userCataLogNumber,                                                                  // user CM, currently default as empty
                        userDescription,                                                                    // user description, currently default as empty
                        ValidateNumericInput(price.Element(ImportResource.XML_NODE_PRICE).Value),           // price
                        vendorName,                                                                         // vendor name
                        ((string)prod.Element(ImportResource.XML_NODE_DISCOUNTABLE) == "TRUE")
                        ? "Yes" : "No",                                                                     // Discountable                        
                        GetPlID(plId, ref currentID, numberOfPricelists)                                    // PL_ID  
                        })
                );

            var products = new StringBuilder();
            // Rows are unique per product code and PL_ID; a later row with the same pair is
            // dropped.
            GetUniqueRecords(ref recordsTable, new List<int> { 0, 6 });
            recordsTable.ForEach(line => products.AppendLine(line.ToCSVLine()));

            // With no rows the file is not written, so the earlier CSV stays on disk, and the
            // database step is skipped.
            if (recordsTable == null || recordsTable.Count() == 0)
            {
                return false;
            }
            File.WriteAllText(Path.Combine(_csvFileFolder, _csvFileName), products.ToString());

            return true;
        }

        // Get the incremental counter depending on the number of pricelists
        // if no level.
        private string GetPlID(int defaultId, ref int currentId, int NumberOfPricelists)
        {
            // Cycles through base + 1 to base + count. With base 100 and count 3 the rows get 101,
            // 102, 103, 101, and so on; with count 1 every row gets 101. With count 0 the reset
            // never matches after the first call, so ids keep rising: 101, 102, 103.
            if (currentId == defaultId + NumberOfPricelists)
            {
                currentId = defaultId + 1;
            }
            else
            {
                currentId = currentId + 1;
            }
            return currentId.ToString();
        }

        /// <summary>
        /// Unlike the user path there is no header read, no dialog and no background task; the
        /// database step runs only when the CSV step returns true, and exceptions from the XML
        /// reader are not caught here.
        /// </summary>
        public bool ImportCustomerXmlFile(string xmlFilePath)
        {
            var defaultVendorId = _dataManager.DefaultImportVendor;
            var defaultVendorName = _dataManager.GetVendorName(defaultVendorId);
            var defaultPlId = _dataManager.UserCustomVendorId;

            var isSucceed = SaveCustomerXmlToCsv(xmlFilePath, defaultVendorName, defaultVendorId, defaultPlId);

            if (isSucceed)
            {
                isSucceed = InsertCustomerCsvToDatabase();
            }

            return isSucceed;
        }


        /// <summary>
        /// Reads the header fields that PlName and the details row use. Any exception, including a
        /// missing extract date node or a missing id attribute on the pricing node, is logged and
        /// returns false.
        /// </summary>
        private bool InitFromXml(string xmlFilePath)
        {
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(xmlFilePath);
                XmlNode nodeCustomerId = xdoc.SelectSingleNode(ImportResource.XML_NODE_CUSTOMER_ID);                 // MinotraCustomerId 
                XmlNode nodeCustomerCurrency = xdoc.SelectSingleNode(ImportResource.XML_NODE_CUSTOMER_CURRENCY);     // CurrencyCode
                XmlNode nodePricingId = xdoc.SelectSingleNode(ImportResource.XML_NODE_PRICING_ID);                  // PricingId
                XmlNode nodeExtractDate = xdoc.SelectSingleNode(ImportResource.XML_NODE_EXPACT_DATE);               //ExtractDate

                // The extract date node is not part of this null check; when it is absent, reading
                // InnerText below throws and the catch returns false.
                if (nodeCustomerId == null || nodeCustomerCurrency == null || nodePricingId == null)
                {
                    return false;
                }

                _customerId = nodeCustomerId.InnerText;
                _customerCurrency = nodeCustomerCurrency.InnerText;
                var extractDate = nodeExtractDate.InnerText;
                IFormatProvider culture = CultureInfo.CreateSpecificCulture("en-US");
                // The date must be exactly eight digits in year, month, day order; any other form
                // throws and is reported as false.
                _extractDate = DateTime.ParseExact(extractDate, "yyyyMMdd", culture);
                _pricingId = nodePricingId.Attributes[ImportResource.XML_ATTRIBUTE_ID].Value;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same rows as SaveUserXmlToCsvOffline, except that prices are written as read, every row
        /// gets the single given PL_ID, and no duplicates are removed.
        /// </summary>
        private bool SaveUserXmlToCsv(string xmlFilePath, string vendorName, int plId)
        {
            // we always have blank CMs
            string userCataLogNumber = string.Empty;
            string userDescription = string.Empty;

            if (!File.Exists(xmlFilePath))
            {
                return false;
            }

            XDocument xdoc;
            List<string[]> recordsTable;

            try
            {
                xdoc = XDocument.Load(xmlFilePath);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }

            recordsTable = new List<string[]>(                                                            // Set the attributes from XML into our defined format
                xdoc.Descendants(ImportResource.XML_NODE_ORDER_CODE)
                    .SelectMany(
                    prod => prod.Descendants(ImportResource.XML_NODE_PRICING),
                    (prod, price) => new string[] {
                        prod.Attribute(ImportResource.XML_ATTRIBUTE_ID).Value,                              // product code
                        userCataLogNumber,                                                                  // user CM, currently default as empty
                        userDescription,                                                                    // user description, currently default as empty
                        price.Element(ImportResource.XML_NODE_PRICE).Value,                                 // price
                        vendorName,                                                                         // vendor name
                        ((string)prod.Element(ImportResource.XML_NODE_DISCOUNTABLE) == "TRUE")
                        ? "Yes" : "No",                                                                     // Discountable                        
                        plId.ToString()                                                                     // PL_ID  
                        })
                );

            var products = new StringBuilder();
            recordsTable.ForEach(line => products.AppendLine(line.ToCSVLine()));

            if (recordsTable == null || recordsTable.Count() == 0)
            {
                return false;
            }
            File.WriteAllText(Path.Combine(_csvFileFolder, _csvFileName), products.ToString());

            return true;
        }
        /// <summary>
        /// Streams the customer XML into two CSV lists: price level detail rows for UserPlDetails
        /// and customer, level and currency mapping rows for TBL_PL_MAP. Along the way it fills the
        /// per-currency display map.
        /// </summary>
        private bool SaveCustomerXmlToCsv(string xmlFilePath, string vendorName, int vendorId, int plId)
        {
            // Reset before the file check, so a missing file leaves an empty map rather than the
            // previous import's data.
            _importedPricelistByCurrency = new Dictionary<string, Dictionary<string, string>>();

            if (!File.Exists(xmlFilePath))
            {
                return false;
            }

            // These hold the latest values seen and are not cleared between channels, so a channel
            // that lacks an element reuses the previous channel's value.
            string channelCustomerID = null;
            string channelName = null;
            string channelCode = null;
            List<string> recordsTable = new List<string>();
            List<string> recordsWebTable = new List<string>();

            using (var reader = new XmlTextReader(xmlFilePath))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == ImportConsts.CustomerXmlNodeChannel)
                    {
                        // This inner loop reads to the end of the document without stopping at the
                        // channel's end tag, so every later channel is handled here as well.
                        while (reader.Read())
                        {
                            switch (reader.Name)
                            {
                                case ImportConsts.CustomerXmlNodeCustomerId:
                                    channelCustomerID = reader.ReadElementString();
                                    break;
                                case ImportConsts.CustomerXmlNodeChannelName:
                                    channelName = reader.ReadElementString();
                                    break;
                                case ImportConsts.CustomerXmlNodeChannelCode:
                                    channelCode = reader.ReadElementString();

                                    // A currency gets its map entry once; later channels in the
                                    // same currency add to the same set.
                                    if (_importedPricelistByCurrency.ContainsKey(channelCode))
                                    {
                                        break;
                                    }

                                    _importedPricelistByCurrency.Add(channelCode, new Dictionary<string, string>());
                                    break;
                                case ImportConsts.CustomerXmlNodePriceLevels:
                                    // With channel name Shop, customer 42 and currency EUR this
                                    // gives "Shop (42)-EUR". CurrencyCode has to come before
                                    // PriceLevels in a channel, because the map lookup below needs
                                    // channelCode.
                                    var vendorTag = $"{channelName} ({channelCustomerID})-{channelCode}";
                                    var priceLevelsSubtree = reader.ReadSubtree();

                                    while (priceLevelsSubtree.Read())
                                    {
                                        if (priceLevelsSubtree.Name != ImportConsts.CustomerXmlNodePrices)
                                        {
                                            continue;
                                        }

                                        // Each price level takes the next id above the base, so
                                        // the first level gets base + 1 and ids keep increasing
                                        // across channels.
                                        plId++;
                                        var code = string.Empty;

                                        if (priceLevelsSubtree.MoveToAttribute(ImportConsts.CustomerXmlCustomerPriceLevelsCode))
                                        {
                                            code = priceLevelsSubtree.Value;
                                        }

                                        // ReadElementString first moves back from the code
                                        // attribute to its element, then returns the element's
                                        // text, for example Gold, giving "Shop (42)-EUR-Gold".
                                        var currentPriceLevel = priceLevelsSubtree.ReadElementString();
                                        var priceLevelText = vendorTag + "-" + currentPriceLevel;
                                        // The eight columns line up with FileName, PL_Name,
                                        // PL_Code, Ven_Name, Ven_Code, Partner_Name, Currency and
                                        // CurrencySign in InsertCustomerCsvToDatabase.
                                        var line = new string[]
                                        {
                                            ImportConsts.onlinePricelist,
                                            priceLevelText,
                                            plId.ToString(),
                                            vendorName,
                                            vendorId.ToString(),
                                            vendorName,
                                            channelCode,
                                            channelCode
                                        }.ToCSVLine();

                                        recordsTable.Add(line);

                                        // The four columns line up with CustomerId, PriceLevel,
                                        // Currency and PL_ID in TBL_PL_MAP; the level's code
                                        // attribute is the PriceLevel value, empty when the
                                        // attribute is absent.
                                        var lineWeb = new string[]
                                        {
                                            channelCustomerID,
                                            code,
                                            channelCode,
                                            plId.ToString()
                                        }.ToCSVLine();

                                        recordsWebTable.Add(lineWeb);

                                        // The display string is the level text indented and
                                        // prefixed with the bullet; the inner dictionary serves
                                        // only as a set of these strings.
                                        var displayPriceLevel = $"    {bullet} {priceLevelText}";

                                        if (!_importedPricelistByCurrency[channelCode].ContainsKey(displayPriceLevel))
                                        {
                                            _importedPricelistByCurrency[channelCode].Add(displayPriceLevel, string.Empty);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }

                reader.Close();
            }
            // Keyed on PL_Name, vendor name and currency, so a repeated level keeps the id of its
            // first occurrence.
            GetUniqueRecords(ref recordsTable, new List<int> { 1, 3, 6 });

            if (recordsTable == null || recordsTable.Count() == 0)
            {
                return false;
            }

            // Lines are joined with "\n" and there is no trailing line break.
            File.WriteAllText(Path.Combine(_csvFileFolder, _csvFileName), String.Join("\n", recordsTable));

            //delete dup in Web file
            GetUniqueRecords(ref recordsWebTable, new List<int> { 0, 1, 2 });
            // The web rows are made unique per customer, code and currency, which is the primary
            // key of TBL_PL_MAP.
            if (recordsWebTable != null && recordsWebTable.Count() > 0)
            {
                var dummyLine = new string[]
                            {
                                "dummy",
                                "dummy",
                                "dummy",
                                "800000000"
                            }.ToCSVLine();

                // The fixed row goes first, ahead of all real rows, and is loaded into TBL_PL_MAP
                // together with them.
                recordsWebTable.Insert(0, dummyLine);

                File.WriteAllText(Path.Combine(_csvFileFolder, ImportResource.CSV_CUSTOM_WEB_FILE_NAME), String.Join(Environment.NewLine, recordsWebTable));

            }
            return true;
        }

        /// <summary>
        /// Runs three statements in one list: remove UserPl rows for product codes in the CSV,
        /// insert the CSV rows, then add one details row for this import.
        /// </summary>
        private bool InsertUserCsvToDatabase(string xmlFilePath, string vendorName, int vendorId, int plId)
        {
            try
            {
                // The connection string, not a file path, is what SetDataToMdb receives.
                var mdbPath = _dataManager.MdbConnectionString;

                // Delete duplicate CMs

                var deleteDuplicateCMs = string.Format("delete from UserPl WHERE CatalogNumber IN(SELECT F1 FROM [Text;Database={0};HDR=No].[{1}])",
                    _csvFileFolder, _csvFileName);

                // Copy user price list data into UserPl

                var insertSqlUserPl = string.Format("Insert into UserPl (CatalogNumber, UserCataLogNumber, UserDescription, UserPrice, Vendor, Discountable, PL_ID) SELECT DISTINCT * FROM [Text;Database={0};HDR=No].[{1}]",
                    _csvFileFolder, _csvFileName);

                // Copy user price list details data

                var insertSqlUserPlDetails = string.Format("Insert into UserPlDetails (FileName, PL_Name, PL_Code, Ven_Name, Ven_Code, Partner_Name, [Currency]) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}')",
                    EscapeSqlValue(xmlFilePath), EscapeSqlValue(PlName), plId, EscapeSqlValue(vendorName), vendorId, EscapeSqlValue(vendorName), EscapeSqlValue(_customerCurrency));

                // The delete must come first, so a re-imported product replaces its old rows
                // instead of sitting beside them; with HDR=No the Text driver names the CSV
                // columns F1, F2 and so on, and F1 is the product code.
                var sqlList = new List<string>
                {
                    deleteDuplicateCMs,
                    insertSqlUserPl,
                    insertSqlUserPlDetails
                };

                var isSucceed = _dataManager.SetDataToMdb(mdbPath, sqlList);

                return isSucceed;

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Doubles single quotes so values can sit inside the quoted SQL literals, for example a'b
        /// becomes a''b; null passes through and string.Format writes it as empty.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Replaces the customer price level details and rebuilds TBL_PL_MAP from the two CSV files
        /// written by SaveCustomerXmlToCsv.
        /// </summary>
        private bool InsertCustomerCsvToDatabase()
        {
            try
            {
                var mdbPath = _dataManager.MdbConnectionString;

                // Despite its name this statement deletes the existing details rows whose PL_Name
                // matches column F2 (the level text) of the CSV, so the following insert does not
                // duplicate them.
                var insertSqlUserPlDetails = string.Format("delete from UserPlDetails WHERE PL_Name IN(SELECT F2 FROM [Text;Database={0};HDR=No].[{1}])",
                    _csvFileFolder, _csvFileName);

                var insertSqlUpGeneral = string.Format("Insert into UserPlDetails (FileName, PL_Name, PL_Code, Ven_Name, Ven_Code, Partner_Name, [Currency], CurrencySign) SELECT DISTINCT * FROM [Text;Database={0};HDR=No].[{1}]",
                    _csvFileFolder, _csvFileName);

                var createPlMap = String.Format("DROP TABLE TBL_PL_MAP", _csvFileFolder, ImportResource.CSV_CUSTOM_WEB_FILE_NAME);

                // The primary key on customer, level and currency, together with the unique PL_ID,
                // is why the web rows were made unique before writing.
                var createWEBPlMap = String.Format("CREATE TABLE TBL_PL_MAP(CustomerId VARCHAR(255),PriceLevel VARCHAR(255),[Currency] VARCHAR(255),PL_ID INTEGER,CONSTRAINT PK_TblPLMap1 PRIMARY KEY(CustomerId,PriceLevel,[Currency]),CONSTRAINT UK_TblPLMap1_PLID UNIQUE(PL_ID))", _csvFileFolder, ImportResource.CSV_CUSTOM_WEB_FILE_NAME);
                var insertWEBPlMap = String.Format("Insert into TBL_PL_MAP (CustomerId, PriceLevel, [Currency], PL_ID) SELECT DISTINCT * FROM [Text;Database={0};HDR=No].[{1}]", _csvFileFolder, ImportResource.CSV_CUSTOM_WEB_FILE_NAME);

                var sqlList = new List<string>
                {
                    insertSqlUserPlDetails,
                    insertSqlUpGeneral,
                    createWEBPlMap,
                    insertWEBPlMap
                };

                // if TBL_PL_MAP already exists, drop it before it is created again
                string chkPriceLevel = "select * from TBL_PL_MAP";
                // The select's result is taken as whether the table exists; it runs with rollback
                // turned off because it fails when the table is missing.
                bool chkPriceLevelIsExist = _dataManager.SetDataToMdb(mdbPath, new List<string> { chkPriceLevel }, isRollbackOnError: false);
                if (chkPriceLevelIsExist)
                {
                    // When present, the table is dropped first, so TBL_PL_MAP is rebuilt from
                    // scratch on every customer import.
                    sqlList.Insert(0, createPlMap);
                }

                var isSucceed = _dataManager.SetDataToMdb(mdbPath, sqlList);

                return isSucceed;

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Keeps the first row for each key built from the given column indexes and hands the
        /// caller a new list through the ref parameter; every row needs all of those indexes.
        /// </summary>
        private static void GetUniqueRecords(ref List<string[]> recordsTable, List<int> DbKeysLocation)
        {
            Dictionary<string, string[]> dic = new Dictionary<string, string[]>();
            foreach (string[] line in recordsTable)
            {
                string keys = string.Empty;
                foreach (int key in DbKeysLocation)
                {
                    // Columns are joined with no separator: for columns A12 and 7 the key is
                    // "A127".
                    keys = keys + line[key];
                }

                if (!dic.ContainsKey(keys))
                {
                    dic.Add(keys, line);
                }
            }

            recordsTable.Clear();
            // The ref assignment is what makes the caller see the filtered rows.
            recordsTable = new List<string[]>(dic.Values);

        }

        /// <summary>
        /// Parses each CSV line, removes duplicates with the array overload, and refills the same
        /// list object with the lines written out again by ToCSVLine.
        /// </summary>
        private static void GetUniqueRecords(ref List<string> recordsTable, List<int> DbKeysLocation)
        {
            List<string[]> csvList = new List<string[]>();
            foreach (string line in recordsTable)
            {
                csvList.Add(line.FromCSVLine());
            }
            GetUniqueRecords(ref csvList, DbKeysLocation);
            recordsTable.Clear();
            foreach (string[] record in csvList)
            {
                recordsTable.Add(record.ToCSVLine());
            }

        }


        /// <summary>
        /// Takes the first distinct count attribute of the prices elements under order code
        /// elements; other values are ignored, and a prices element without count throws.
        /// </summary>
        private int GetPriceListsCount(XDocument xdoc)
        {
            int plCount;
            List<string> priceListTags = new List<string>(                                                            // Set the attributes from XML into our defined format
                xdoc.Descendants(ImportResource.XML_NODE_ORDER_CODE)
                    .SelectMany(
                    prod => prod.Descendants("prices"),
                    (prod, price) => price.Attribute("count").Value).Distinct()
                );

            if (priceListTags.Count > 0)
            {
                // A count of 0 becomes 1, but text that does not parse leaves 0, and GetPlID then
                // keeps incrementing instead of cycling. With no prices elements at all the count
                // is 1.
                if (int.TryParse(priceListTags[0], out plCount))
                {
                    if (plCount == 0)
                        plCount = 1;
                }
            }
            else
                plCount = 1;

            return plCount;
        }

        /// <summary>
        /// Uses the current culture; numeric text is returned unchanged, not reformatted, and
        /// anything else, null included, becomes "0".
        /// </summary>
        private string ValidateNumericInput(string input)
        {
            double value;
            if (!Double.TryParse(input, out value))
            {
                return "0"; // if user price is not a number, return a default "0"
            }
            return input;
        }
    }
}
