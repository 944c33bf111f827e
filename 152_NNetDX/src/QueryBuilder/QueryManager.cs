/*
 * Serves as a single shared query backend: it runs SQL against the default library connection,
 * reads vendors and price lists, rewrites the price-list attributes in an XML options string, and
 * post-processes result tables with prices and row wrappers. GetVendors caches the vendor map in
 * m_vendors, and the list-based price-list lookup used by UpdatePricelists reads that map, so
 * GetVendors must run first. Results reach callers as DataTables. Failures in InvokeSQL and
 * AddWrapper are logged, recorded through AddErrorToHashSet and turned into a null table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using CiscoUpToDatePriceManager;
using DxAPI;
using JalreTix;
using ZenraFen;
using MitaVel;
using NNetQueryBuilder = MitaVel.ElmeTecQueryBuilder; // one class: 161 declares it as ElmeTecQueryBuilder
using NreAPI;
using Solbetia.DX.DAL.Utils;
using System.Xml.Linq;


namespace NNetDX.QueryBuilder
{
  public sealed class QueryManager : NNetQueryBuilder
  {
    /// <summary>
    /// Volatile so the unlocked first check in Instance reads a fully published reference.
    /// </summary>
    private static volatile QueryManager instance;
    private static object syncRoot = new object();
    private static object syncVendors = new object();
    /// <summary>
    /// Vendor id to name map cached by GetVendors; stays null until GetVendors finds at least one
    /// vendor folder and its query returns a table.
    /// </summary>
    private volatile Dictionary<Int32, string> m_vendors;

    /// <summary>
    /// Static but assigned in the private constructor, which the singleton lock lets run once;
    /// DecryptPrice depends on it.
    /// </summary>
    private static AESHelper _decryptHelper;

    private QueryManager()
    {
      m_vendors = null;
      _decryptHelper = new AESHelper();
      SetDataBaseType();
    }

    /// <summary>
    /// Checks SQL Server, then SQLite, then Oracle, and takes the first match; NO_DB when none is
    /// set. AddWrapper reads the result to tell AddPrices whether the store is SQLite.
    /// </summary>
    private void SetDataBaseType()
    {
      if (DBLibManager.IsSQLServer)
      {
        _DataBaseType = DataBaseType.SQLServer;
      }
      else if (DBLibManager.IsSQLite)
      {
        _DataBaseType = DataBaseType.SQLite;
      }
      else if (DBLibManager.IsOracle)
      {
        _DataBaseType = DataBaseType.Oracle;
      }
      else
        _DataBaseType = DataBaseType.NO_DB;
    }


    public static QueryManager Instance
    {
      get
      {
        // The first check skips the lock once an instance exists; the second, inside the lock,
        // stops two threads that both saw null from each building one.
        if (instance == null)
        {
          lock (syncRoot)
          {
            if (instance == null)
            {
              instance = new QueryManager();
            }
          }
        }
        return instance;
      }
    }


    public override DataTable InvokeSQL(string sql)
    {
      try
      {
        Query_Find qFind = new Query_Find(LibraryDbAccess.GetLibrary(DBLibManager.GetDefaultConnectionString()).GetDbConnection(), sql);

        var stopWatch = new System.Diagnostics.Stopwatch();
        stopWatch.Start();
        // Times only the data load, not the connection setup, and logs the elapsed milliseconds
        // with the SQL text.
        var ds = qFind.LoadDS_p1();
        stopWatch.Stop();
        int ms = (int)stopWatch.ElapsedMilliseconds;
        ApplicationUtils.LogSQLs("Find in Library", sql, ms);
        // Only the first table of the set is returned; a null set gives null.
        return (ds == null) ? null : ds.Tables[0];
      }
      catch (Exception e)
      {
        ElterixLogger.Instance.DefaultLogger.WriteError(e);
        AddErrorToHashSet(e);
        return null;
      }
    }


    public override DataTable FindInServices(LibQueryObject libQuery)
    {
      return Application.GetCiscoServices(libQuery.FindWhat, 1000, 0);
    }


    public DataTable FindInProject(FavoritesQueryObject query)
    {
      return new QueryResultsHelper().FindInProjects(query);
    }


    public override void WriteError(Exception ex)
    {
      ElterixLogger.Instance.DefaultLogger.WriteError(ex);
    }


    public override void WriteWarning(String warn)
    {
      ElterixLogger.Instance.DefaultLogger.WriteWarning(warn);
    }

    public override void WriteInfo(String info)
    {
      ElterixLogger.Instance.DefaultLogger.WriteInfo(info);
    }

    public override void AddProjectAttributes(DataTable dt)
    {
      DataTable tbl = null;
      // With no active project or no attribute table, the method returns before the fixed Design
      // rows below are added, leaving dt unchanged.
      if (Application.ActiveApplication.ActiveProject != null)
      {
        tbl = Application.ActiveApplication.ActiveProject.InvokeSelectSQL(Resource.IDS_PROJECT_QUERY_SQL);
        if (tbl != null)
        {
          tbl.Columns[2].SetOrdinal(0); // moving attribute_value to begining because we dont want to show category

          foreach (var row in tbl.AsEnumerable())
            dt.ImportRow(row);
        }
        else
        {
          return;
        }
      }
      else
      {
        return;
      }




      // Creation and update time rows are added on every call without a duplicate check, while
      // Validation Ver is added only when no row already has that name.
      dt.Rows.Add(new Object[] { "Design", "Creation Time", "Date" });
      dt.Rows.Add(new Object[] { "Design", "Update Time", "Date" });

      var filterClause = dt.Select("ATTRIBUTE_NAME = 'Validation Ver'");

      if (filterClause == null || filterClause.Length == 0)
        dt.Rows.Add(new Object[] { "Design", "Validation Ver" });

      // Marks the imported and added rows as unchanged.
      dt.AcceptChanges();
    }

    public override Dictionary<Int32, String> GetVendors()
    {
      Dictionary<Int32, String> vendors = new Dictionary<Int32, String>();
      List<String> folders = new List<string>();
      QueryResultsHelper queryHelper = new QueryResultsHelper();
      queryHelper.GetVendorsFromFolders(folders);
      string strVendors = string.Empty;
      DataTable dt = null;

      foreach (var vendor in folders)
      {
        // Each folder name is quoted for SQL, with embedded single quotes doubled and a null
        // treated as empty; A and B'C give 'A','B''C' once the trailing comma is cut below.
        strVendors += "'" + (vendor ?? string.Empty).Replace("'", "''") + "'" + ",";
      }

      // Any folder makes the string at least three characters long, so the query is skipped only
      // when no folders were found; dt then stays null and the method returns null without
      // touching m_vendors.
      if (strVendors.Length > 1)
      {
        strVendors = strVendors.Substring(0, strVendors.Length - 1);
        dt = InvokeSQL("SELECT DISTINCT VENDOR_ID, VENDOR_NAME FROM TBL_VENDORS WHERE VENDOR_NAME IN (" + strVendors + ")");
      }

      if (dt == null)
        return null;

      // Every returned row is added, including when the result has exactly one row.
      if ((dt.Rows != null) && (dt.Rows.Count > 0))
      {
        foreach (DataRow row in dt.Rows)
        {
          // Column 0 is parsed as the integer key and column 1 is the name; a repeated id keeps
          // the last name.
          vendors[Int32.Parse(row[0].ToString())] = row[1].ToString();
        }
      }
      m_vendors = vendors; //fill it for future use
      return vendors;
    }

    /// <summary>
    /// Each string is parsed as an int vendor id and kept only if the cached m_vendors map has it,
    /// so 3 and 9 with only 3 cached give one entry. Reads m_vendors, so GetVendors must have
    /// filled it first.
    /// </summary>
    private String GetPricelistsForSelectedVendors(List<String> vendors, ref String CiscoPl)
    {
      Dictionary<Int32, String> selectedVendors = new Dictionary<Int32, String>();
      foreach (var item in vendors)
      {
        int key = int.Parse(item);
        if (m_vendors.ContainsKey(key))
        {
          selectedVendors[key] = m_vendors[key];
        }
      }
      return GetPricelistsForSelectedVendors(selectedVendors, ref CiscoPl);
    }

    private String GetPricelistsForSelectedVendors(Dictionary<Int32, String> vendors, ref String ciscoPl)
    {
      return new QueryResultsHelper().GetPricelists(vendors, ref ciscoPl);
    }

    public override void UpdatePricelists(LibQueryObject libQuery, ref String systemOptionsStr)
    {
      // No selected vendors leaves the options string untouched.
      if (libQuery.Vendors == null || libQuery.Vendors.Count == 0)
        return;
      //pick up pl list
      string ciscoPl = string.Empty;
      String priceLists = GetPricelistsForSelectedVendors(libQuery.Vendors, ref ciscoPl);

      // A null or empty options string leaves xElement null, and the options are then left as they are.
      var xElement = (String.IsNullOrEmpty(systemOptionsStr)) ? null : XElement.Parse(systemOptionsStr);//expected that's not empty string or null in most cases
      if (xElement == null)
        return;
      if (xElement.Attribute("priceLists") != null)
        xElement.Attribute("priceLists").Value = priceLists;
      else
        xElement.SetAttributeValue("priceLists", priceLists);

      // ciscoPl is filled by the price-list lookup through the ref parameter and written only when
      // non-empty; otherwise any existing ciscoPl attribute is kept.
      if (!String.IsNullOrEmpty(ciscoPl))
        xElement.SetAttributeValue("ciscoPl", ciscoPl);

      // The caller's string is replaced with the re-serialized element.
      systemOptionsStr = xElement.ToString();
    }


    public override void AddWrapper(String systemOptions, ref DataTable dt)
    {
      if (dt == null)
        return;
      // Only tables above 40000 rows are cut, and then back to the first 10000 by deleting from
      // the end; a failure here is ignored and the table passes on as it is.
      if (dt.Rows.Count > 40000)
      {
        //we are limiting results in SQLite with 10000 rows, but if something wring with sql query - cutting the rows down
        try
        {
          // Deleting from the last index downward keeps each removal from shifting rows still to
          // be visited.
          for (int i = (dt.Rows.Count - 1); i >= 10000; i--)
          {
            dt.Rows[i].Delete();
          }
          dt.AcceptChanges();
        }
        catch (Exception)
        {

        }
      }

      AddPrices(systemOptions, (_DataBaseType == DataBaseType.SQLite), ref dt);       //post-process
      //as Prices are string, will need to remove before sort
      DataColumn tmpCol = null;
      // Renaming the string price column frees its name for a float column, so sorting is numeric;
      // the new column is added last, so its position differs from the old one.
      if (dt.Columns["Price(Catalog)"] != null)
      {
        tmpCol = dt.Columns["Price(Catalog)"];
        tmpCol.ColumnName = "tmpPrice";
      }
      if (tmpCol != null)
      {
        //at first lets replace with Price column
        dt.Columns.Add("Price(Catalog)", typeof(float));

        var prColIdx = dt.Columns.IndexOf("Price(Catalog)");
        var oldColIdx = dt.Columns.IndexOf(tmpCol);
        foreach (DataRow row in dt.Rows)
        {
          // Values are parsed with en-US rules, so 1234.50 gives 1234.5; empty or unparseable
          // values leave the new cell DBNull.
          if (!String.IsNullOrEmpty(row[oldColIdx].ToString()))
          {
            try
            {
              row[prColIdx] = float.Parse(row[oldColIdx].ToString(), CultureInfo.GetCultureInfo("en-Us"));
            }
            catch (Exception)
            {
            }
          }
        }
        dt.Columns.Remove(tmpCol);
      }



      try
      {
        dt.Columns.Add("Wrapper", System.Type.GetType("System.Object"));

        foreach (DataRow row in dt.AsEnumerable())
        {
          // Rows whose fourth column is Services1 are wrapped by their second and fifth column
          // values; other rows by the id in column 0, parsed as long and cast to int.
          QueryResultsWrapper qr = (row[3].Equals("Services1")) ? new QueryResultsWrapper(row[1].ToString(), row[4].ToString()) : new QueryResultsWrapper((int)long.Parse(row[0].ToString()));
          row["Wrapper"] = qr;
        }

        // The id column 0 is dropped and the wrapper takes its place as the first column.
        dt.Columns.RemoveAt(0);
        dt.Columns["Wrapper"].SetOrdinal(0);
        dt.AcceptChanges();
      }
      catch (Exception ex)
      {
        ElterixLogger.Instance.DefaultLogger.WriteError(ex);
        AddErrorToHashSet(ex);
        // On any failure the caller's table reference is set to null.
        dt = null;
      }
    }



    /// <summary>
    /// Returns false, leaving both tables untouched, when the price manager instance is null.
    /// </summary>
    public override bool GetCiscoPricesDt(List<Tuple<Int32, String>> prodIds, int ciscoPl, ref DataTable products, ref DataTable services)
    {
      // check for null in case of initialize failed
      if (CiscoUpToDatePriceManager.CiscoUpToDatePriceManager.Instance != null)
      {
        // Products are looked up by ids above 1 and services by the text of entries with negative
        // ids; ids 0 and 1 go to neither list.
        products = CiscoUpToDatePriceManager.CiscoUpToDatePriceManager.Instance.GetPriceForList(ciscoPl, prodIds.Select(p => p.Item1).Where(i => i > 1).ToList());
        services = CiscoUpToDatePriceManager.CiscoUpToDatePriceManager.Instance.GetPriceForList(ciscoPl, prodIds.Where(it => it.Item1 < 0).Select(p => p.Item2).ToList());
        return true;
      }
      return false;
    }


    private static DataTable UnionPrices(DataTable tbl, DataTable tblServices)
    {
      // Returns null if either table is null; otherwise copies tbl's schema, adds a CATALOG_NUM
      // column and loads the rows of tbl, then tblServices, through LoadDataRow with changes
      // accepted.
      if ((tbl == null) || (tblServices == null))
        return null;
      DataTable combined = tbl.Clone();
      combined.Columns.Add("CATALOG_NUM");
      combined.BeginLoadData();
      foreach (DataRow dr in tbl.Rows)
      {
        combined.LoadDataRow(dr.ItemArray, true);
      }
      foreach (DataRow dr in tblServices.Rows)
      {
        combined.LoadDataRow(dr.ItemArray, true);
      }

      combined.EndLoadData();

      return combined;
    }

    /// <summary>
    /// Delegates to the AES helper created with the singleton.
    /// </summary>
    public override String DecryptPrice(String encrypted)
    {
      return _decryptHelper.AesDecrypt(encrypted);
    }
  }
}
