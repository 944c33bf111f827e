/*
 * Keeps one shared SQLite-backed object that stores alternate SKU mappings, VIP periods and
 * key/value settings, and reads them back. Create must run first: it builds the single instance
 * and opens the database, and Instance returns null until then. Each method builds a Query_ object
 * on the shared connection, runs it, and maps the result. Most methods catch every exception and
 * return false or null instead of throwing. InsertAll writes a whole batch inside one transaction,
 * caching VIP ids by name and skipping repeated SKU/alternate/vendor combinations.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;


namespace Solbetia.DX.DAL.Utils
{
    public class VxPDbAccess : SQLiteDAL
    {
        /// <summary>
        /// The single shared object. Create assigns it once, and every instance method reads the
        /// connection through it.
        /// </summary>
        private static VxPDbAccess _instance;
        /// <summary>
        /// Starts as true and is cleared only by the constructor. Instance treats a true value as
        /// "no usable instance" and returns null.
        /// </summary>
        private volatile bool _isDisposed = true;

        //private constructor for singleton instance
        private VxPDbAccess(string path)
        {
            // The path argument is not used here. Create opens the database right after
            // construction, so Instance has an open connection once Create returns.
            _isDisposed = false;
        }

        //creates instance of db access class
        public static VxPDbAccess Create(string path, string password)
        {
            // Only the first call constructs and opens. Later calls with a different path or
            // password get the existing instance back unchanged.
            if (_instance == null)
            {
                _instance = new VxPDbAccess(path);
                _instance.OpenDB(path, password); //db connection should be open when we calling VxPDbAccess.Instance
            }

            // Returning through Instance rather than _instance means a disposed instance comes
            // back as null.
            return Instance;
        }

        //password protect the database
        public static void Protect(string destDir, string pass)
        {
            // Static, so it works on a database path without needing the singleton to exist.
            ProtectDB(destDir, pass);
        }

        //fetch db connection
        public DbConnection GetDbConnection()
        {
            // Reads _instance rather than this. The constructor is private and only Create calls
            // it, so both refer to the same object.
            return _instance.DbConnection;
        }

        //clear the supplied table
        public bool ClearTable(string tblName)
        {
            try
            {
                // The scalar result is ignored. Only a thrown exception turns the result into
                // false.
                var query = new Query_ClearTable(GetDbConnection());
                query.TableName = tblName;
                query.ExecuteScalar_p1();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // get alternate skus for the supplied sku
        public Dictionary<string, Alternate> GetAlternateSkus(string sku, string vendor)
        {
            try
            {
                // Any failure, including a duplicate Name in the ToDictionary call below, is
                // logged and returns null rather than a partial dictionary.
                var query = new Query_GetAlternateSkus(GetDbConnection())
                {
                    Sku = sku,
                    Vendor = vendor
                };

                using (var data = query.Load_p1())
                {
                    // Columns are read by position 0 to 5, so the query's column order must match.
                    // A NULL rebate or dap becomes 0 by converting the string "0". For example, a
                    // row ("A1", NULL, 12.5, …) gives Rebate 0 and Dap 12.5.
                    var response = data.AsEnumerable().Select(row => new Alternate
                    {
                        Name = Convert.ToString(row[0]),
                        Rebate = Convert.ToDouble(row[1] != DBNull.Value ? row[1] : "0"),
                        Dap = Convert.ToDouble(row[2] != DBNull.Value ? row[2] : "0"),
                        Vendor = Convert.ToString(row[3]),
                        Reason = Convert.ToString(row[4]),
                        Source = Convert.ToString(row[5]),
                    }).ToDictionary(x => x.Name, x => x);

                    return response;
                }
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.GetAlternateSkus() - ", ex);
                return null;
            }
        }

        // check whether alternate sku is available for the supplied sku
        public bool IsAlternateSkuAvailable(string sku)
        {
            try
            {
                var query = new Query_IsAlternateSkuAvailable(GetDbConnection())
                {
                    Sku = sku
                };
                var response = query.ExecuteScalar_p1();
                // SQLite gives COUNT(*) as a long, so the count is converted rather than unboxed.
                return Convert.ToInt32(response) > 0;
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.IsAlternateSkuAvailable() - ", ex);
                return false;
            }
        }

        /// <summary>
        /// Wraps each SKU in double quotes and joins them with commas. For example, ["A","B"]
        /// becomes "A","B" with the quotes included. An empty list yields a single pair of quotes,
        /// and a null list throws inside the try and returns false.
        /// </summary>
        public bool IsAlternateSkuAvailable(List<string> skus)
        {
            try
            {
                var query = new Query_IsAlternateSkuAvailableForList(GetDbConnection())
                {
                    Skus = "\"" + string.Join("\",\"", skus) + "\"",
                };
                var response = query.ExecuteScalar_p1();
                return Convert.ToInt32(response) > 0;
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.IsAlternateSkuAvailable() - ", ex);
                return false;
            }
        }

        /// <summary>
        /// Uses the same quoted, comma-joined SKU string as the list overload. The loaded DataTable
        /// is returned undisposed, so the caller owns it; the result is null on failure.
        /// </summary>
        public DataTable HasAlternates(List<string> skus)
        {
            try
            {
                var query = new Query_HasAlternatesForList(GetDbConnection())
                {
                    Skus = "\"" + string.Join("\",\"", skus) + "\"",
                };
                return query.Load_p1();
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.HasAlternates() - ", ex);
                return null;
            }
        }

        //bulk insert of alternate data along with vip period and dates
        public bool InsertAll(PromotionXpert.IAlternateSKUInfo[] alternateData)
        {
            try
            {
                // addedData holds keys of rows already inserted in this batch, and tempStore maps
                // a VIP name to its database id so each name is looked up or inserted once.
                var addedData = new HashSet<string>();
                var queryInsertVipInfo = new Query_InsertVIPData(GetDbConnection());
                var queryInsertAltSkuData = new Query_InsertSkuWithAlternate(GetDbConnection());
                var queryGetVipData = new Query_GetVIPInfoIdByName(GetDbConnection());
                var tempStore = new Dictionary<string, int>();
                // Every insert in the loop joins this transaction and is committed together at the
                // end.
                BeginTransaction();

                foreach (var item in alternateData)
                {
                    // Items with no alternate SKU produce no row and no VIP lookup.
                    if (string.IsNullOrEmpty(item.AlternateSKU))
                    {
                        continue;
                    }

                    //get vip id. if not found, insert vip info and get the vip id
                    var vipName = item.VipPeriod ?? " ";
                    if (tempStore.ContainsKey(vipName))
                        queryInsertAltSkuData.VipId = tempStore[vipName];
                    else
                    {
                        queryGetVipData.Name = vipName;
                        queryInsertAltSkuData.VipId = queryGetVipData.ExecuteScalar_p1();
                    }

                    // The lookup found no VIP row. A new one is inserted with whatever dates
                    // parse, and its id is then read back by name.
                    if (queryInsertAltSkuData.VipId == null || queryInsertAltSkuData.VipId == DBNull.Value)
                    {
                        queryInsertVipInfo.Name = vipName;
                        queryInsertVipInfo.StartDate = DBNull.Value;
                        queryInsertVipInfo.EndDate = DBNull.Value;

                        // Expects the month and day without leading zeros, a 12-hour clock and
                        // AM/PM, all in the invariant culture. Any other text, or null, leaves the
                        // column as DBNull.
                        if (DateTime.TryParseExact(item.VipStart, "M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateStart))
                            queryInsertVipInfo.StartDate = dateStart;

                        if (DateTime.TryParseExact(item.VipEnd, "M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateEnd))
                            queryInsertVipInfo.EndDate = dateEnd;

                        // An error in the VIP insert or the read-back is logged only. The item
                        // still proceeds with whatever VipId currently holds.
                        try
                        {
                            queryInsertVipInfo.ExecuteNonQuery_p3();
                            queryInsertAltSkuData.VipId = queryGetVipData.ExecuteScalar_p1();
                            tempStore[vipName] = Convert.ToInt32(queryInsertAltSkuData.VipId);
                        }
                        catch (Exception ex)
                        {
                            LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.InsertAll() - ", ex);
                        }
                    }
                    else
                        tempStore[vipName] = Convert.ToInt32(queryInsertAltSkuData.VipId);

                    //set all values for insert alternate data in single transaction
                    queryInsertAltSkuData.Sku = item.SKU;
                    // The same query object is reused for every item, so each property keeps its
                    // last assigned value until it is overwritten.
                    queryInsertAltSkuData.AlternateSku = item.AlternateSKU;
                    queryInsertAltSkuData.Rebate = item.Rebate;
                    queryInsertAltSkuData.Dap = item.Dap;
                    // The custom fields are filled only when the array's runtime type is
                    // CustomAlternateSKUInfo[]. For any other array they are never assigned.
                    if (alternateData is PromotionXpert.CustomAlternateSKUInfo[])
                    {
                        var customValue = item as PromotionXpert.CustomAlternateSKUInfo;
                        if (customValue != null)
                        {
                            queryInsertAltSkuData.SKURebate = customValue.SKURebate;
                            queryInsertAltSkuData.SKUDap = customValue.SKUDap;
                            queryInsertAltSkuData.SKUVendor = customValue.VendorName;
                            queryInsertAltSkuData.AlternateVendor = customValue.AltSKUVendorName;
                            queryInsertAltSkuData.Reason = customValue.Reason;
                        }
                    }

                    // The duplicate key is Sku, AlternateSku, AlternateVendor and SKUVendor joined
                    // with underscores. For example, S1, A1, VA and VB give "S1_A1_VA_VB", and
                    // null vendors join as empty, giving "S1_A1__". Rebate and Dap are not part of
                    // the key, so a later item differing only in those values is skipped.
                    var cnd = string.Join("_",
                        queryInsertAltSkuData.Sku,
                        queryInsertAltSkuData.AlternateSku,
                        queryInsertAltSkuData.AlternateVendor,
                        queryInsertAltSkuData.SKUVendor
                    );
                    if (addedData.Contains(cnd))
                    {
                        continue;
                    }

                    try
                    {
                        queryInsertAltSkuData.ExecuteNonQuery_p3();
                        // The key is recorded only after a successful insert. A failed insert
                        // leaves it out, so a later item with the same key is tried again.
                        addedData.Add(cnd);
                    }
                    catch (Exception ex)
                    {
                        LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.InsertAll() - ", ex);
                    }
                }
                // Compact runs only after a successful Commit. An exception thrown outside the
                // inner catches reaches the outer catch and returns false without committing.
                Commit();
                Compact();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // set vxpx latest update date to db
        public bool UpdateVxPLastUpdateDate(DateTime date)
        {
            try
            {
                // Stored as text with a 24-hour clock. The method reports success only when
                // exactly one row was affected.
                var query = new Query_UpdatePartnerCentralInfo(GetDbConnection())
                {
                    Key = "last_update",
                    Value = date.ToString("yyyy-MM-dd HH:mm:ss")
                };
                var n = query.ExecuteNonQuery_p2();
                return n == 1;
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.UpdateVxPLastUpdateDate - ", ex);
                return false;
            }
        }

        // get vxpx latest updatedate from the db
        public bool GetVxPLastUpdateDate(out DateTime date)
        {
            // date stays at MinValue on every path that returns false.
            date = DateTime.MinValue;
            try
            {
                var query = new Query_GetVxPUpdateDate(GetDbConnection());
                var d = query.ExecuteScalar_p0();
                var dstr = d as string;
                // A non-string or empty value returns false. The stored text is parsed with the
                // current culture.
                if (!string.IsNullOrEmpty(dstr))
                    return DateTime.TryParse(dstr, out date);
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        //read customer name and serial number from db
        public bool GetVxPCustomerInfo(ref string customerName, ref string serialNumber)
        {
            // Both outputs are reset first, so an exception leaves them empty. The locals exist
            // because a lambda cannot capture ref parameters. They are copied back only after
            // every row has been read.
            customerName = string.Empty;
            serialNumber = string.Empty;
            var pCustomerName = customerName;
            var pSerialNumber = serialNumber;
            try
            {
                var cmd = new Query_GetVxPCustomerInfo(GetDbConnection());
                using (var data = cmd.Load_p0())
                {
                    data.AsEnumerable().ToList().ForEach(x =>
                    {
                        // A null Key throws inside the lambda and returns false. When a key
                        // appears in more than one row, the last non-empty value wins.
                        var key = x.Field<string>("Key");
                        var value = x.Field<string>("Value");
                        if (key.Equals("CustomerName") && !string.IsNullOrEmpty(value))
                            pCustomerName = value;
                        if (key.Equals("SerialNumber") && !string.IsNullOrEmpty(value))
                            pSerialNumber = value;
                    });
                    customerName = pCustomerName;
                    serialNumber = pSerialNumber;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns only the first matching row's name and dates. The result is null when there are
        /// no rows or when an error is logged.
        /// </summary>
        public VipInfoData GetVIPInfoIdBySku(string sku)
        {
            try
            {
                var query = new Query_GetVIPInfoIdBySku(GetDbConnection())
                {
                    Sku = sku
                };

                using (var data = query.Load_p1())
                {
                    var response = data.AsEnumerable().Select(x => new VipInfoData
                    {
                        Name = x.Field<string>("Name"),
                        StartDate = x.Field<DateTime?>("StartDate"),
                        EndDate = x.Field<DateTime?>("EndDate"),
                    }).FirstOrDefault();

                    return response;
                }
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.GetVIPInfoIdBySku - ", ex);
                return null;
            }
        }


        public IEnumerable<OriginalSku> GetAllOriginalSku()
        {
            try
            {
                var query = new Query_GetAllOriginalDeviceName(GetDbConnection());
                using (var data = query.Load_p0())
                {
                    // Field<double> throws on a NULL rebate or dap. The whole call then logs and
                    // returns null instead of skipping the row.
                    var response = data.AsEnumerable().Select(row => new OriginalSku
                    {
                        Name = row.Field<string>("OriginalSku"),
                        Rebate = row.Field<double>("SkuRebate"),
                        Dap = row.Field<double>("SkuDap"),
                        Vendor = row.Field<string>("SkuVendor")
                    }).ToList();

                    return response;
                }
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.GetAllOriginalSku - ", ex);
                return null;
            }
        }

        public bool GetLastUpdateLocalTime(out DateTime date)
        {
            date = DateTime.MinValue;
            try
            {
                var query = new Query_GetVxPUpdateLocalDate(GetDbConnection());
                var d = query.ExecuteScalar_p0() as string;
                // Behaves like GetVxPLastUpdateDate, but reads the local-time entry and logs
                // errors.
                return !string.IsNullOrEmpty(d) && DateTime.TryParse(d, out date);
            }
            catch (Exception error)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.GetLastUpdateLocalTime - ", error);
                return false;
            }
        }

        public bool UpdateVxPLastUpdateLocalDate(DateTime dateTime)
        {
            try
            {
                var query = new Query_UpdatePartnerCentralInfo(GetDbConnection())
                {
                    Key = "localTimeUpdate",
                    Value = dateTime.ToString("yyyy-MM-dd HH:mm:ss")
                };
                // Same row-count rule as UpdateVxPLastUpdateDate, under the key "localTimeUpdate".
                var n = query.ExecuteNonQuery_p2();
                return n == 1;
            }
            catch (Exception error)
            {
                LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.UpdateVxPLastUpdateLocalDate - ", error);
                return false;
            }
        }

        public bool UpdateCustomerNameToPartnerCentral(string customerName)
        {
            try
            {
                var query = new Query_UpdatePartnerCentralInfo(GetDbConnection())
                {
                    Key = "CustomerName",
                    Value = customerName
                };
                // Unlike the date updaters, the affected-row count is ignored. Only an exception
                // makes the result false.
                query.ExecuteNonQuery_p2();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool UpdateSerialNumberToPartnerCentral(string serialNumber)
        {
            try
            {
                var query = new Query_UpdatePartnerCentralInfo(GetDbConnection())
                {
                    Key = "SerialNumber",
                    Value = serialNumber
                };
                query.ExecuteNonQuery_p2();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool UpdateUserSubscriptionToPartnerCentral(bool isSubscribed)
        {
            try
            {
                var query = new Query_UpdatePartnerCentralInfo(GetDbConnection())
                {
                    Key = "IsUserSubscribed",
                    Value = isSubscribed ? "1" : "0"
                };
                query.ExecuteNonQuery_p2();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool IsUserSubscribedToPartnerCentral()
        {
            try
            {
                var query = new Query_GetPartnerCentralInfo(GetDbConnection());
                query.Key = "IsUserSubscribed";
                var x = query.ExecuteScalar_p1();
                // Only a value whose string form is exactly "1" counts as subscribed. A missing
                // row, null or any other value gives false.
                return x != null ? x.ToString() == "1" : false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// static object to do lock while interacting to db
        /// </summary>
        public static readonly object SyncObject = new object();

        /// <summary>
        /// sigleton instance of db access
        /// </summary>
        public static VxPDbAccess Instance
        {
            get
            {
                // Null before Create has run, or once the instance is marked disposed.
                return _instance != null && !_instance._isDisposed ? _instance : null;
            }

            private set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// Goes through Instance, so reading this before Create, or after disposal, throws a
        /// NullReferenceException.
        /// </summary>
        public static string DbFilename { get { return Instance.GetDbConnection().DataSource; } }

    }

    /// <summary>
    /// Holds the first row returned by GetVIPInfoIdBySku. A null date means the stored column was
    /// NULL.
    /// </summary>
    public class VipInfoData
    {
        public string Name { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
