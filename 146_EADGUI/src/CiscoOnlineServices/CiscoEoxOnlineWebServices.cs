using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace CiscoOnlineServices
{
    /// <summary>One product's end-of-life record, as the EoX service gives it.</summary>
    public class EoXProductInfo
    {
        public string ProductId { get; set; }
        public string Description { get; set; }
        public string EndOfSaleDate { get; set; }
        public string LastDateOfSupport { get; set; }
        public string MigrationProductId { get; set; }
    }

    /// <summary>
    /// Client of Cisco's online EoX (end-of-life) service, for the "Cisco Online EoX Report": it asks
    /// for the records of product IDs with the user's Cisco credentials. The service address is the
    /// application setting CiscoEoxServiceUrl.
    /// </summary>
    public class CiscoEoxOnlineWebServices
    {
        public const string URL_SETTING = "CiscoEoxServiceUrl";

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>The records of the product IDs (empty and repeated ones are asked once or not at all).</summary>
        public List<EoXProductInfo> GetEoXProductInformation(string[] productIds)
        {
            string url = ConfigurationManager.AppSettings[URL_SETTING];
            if (string.IsNullOrEmpty(url))
            {
                throw new InvalidOperationException("The EoX service address (" + URL_SETTING + ") is not set.");
            }
            string[] ids = productIds.Where(id => !string.IsNullOrEmpty(id)).Distinct().ToArray();
            List<EoXProductInfo> records = new List<EoXProductInfo>();
            if (ids.Length == 0)
            {
                return records;
            }
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Username + ":" + Password));
                JObject answer = JObject.Parse(client.DownloadString(url.TrimEnd('/') + "/EOXByProductID/1/" + Uri.EscapeDataString(string.Join(",", ids))));
                foreach (JToken record in answer["EOXRecord"] ?? new JArray())
                {
                    records.Add(new EoXProductInfo
                    {
                        ProductId = (string)record["EOLProductID"],
                        Description = (string)record["ProductIDDescription"],
                        EndOfSaleDate = (string)record.SelectToken("EndOfSaleDate.value"),
                        LastDateOfSupport = (string)record.SelectToken("LastDateOfSupport.value"),
                        MigrationProductId = (string)record.SelectToken("EOXMigrationDetails.MigrationProductId")
                    });
                }
            }
            return records;
        }

        /// <summary>The records as a table whose first column is the product ID (the report merges on it).</summary>
        public DataTable ConvertEoXProductInfotoDataTable(List<EoXProductInfo> records)
        {
            DataTable table = new DataTable("EoX");
            table.Columns.Add("Product ID");
            table.Columns.Add("Product Description");
            table.Columns.Add("End of Sale");
            table.Columns.Add("Last Date of Support");
            table.Columns.Add("Migration Product ID");
            foreach (EoXProductInfo r in records)
            {
                table.Rows.Add(r.ProductId, r.Description, r.EndOfSaleDate, r.LastDateOfSupport, r.MigrationProductId);
            }
            return table;
        }
    }
}
