using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace MitaVel
{
    /// <summary>
    /// The hooks a builder over a real library overrides (the host's query manager): running SQL on
    /// the library, the project's own attributes, up-to-date Cisco prices, vendors, services and error
    /// reporting. Without such a builder there is no library behind them: queries give null, nothing
    /// is added, and the errors are only logged where they are caught.
    /// </summary>
    public partial class ElmeTecQueryBuilder
    {
        public virtual DataTable InvokeSQL(string sql) { return null; }

        public virtual DataTable FindInServices(LibQueryObject libQuery) { return null; }

        public virtual void AddProjectAttributes(DataTable dt) { }

        public virtual Dictionary<int, string> GetVendors() { return new Dictionary<int, string>(); }

        public virtual bool GetCiscoPricesDt(List<Tuple<int, string>> prodIds, int ciscoPl, ref DataTable products, ref DataTable services) { return false; }

        public virtual void WriteError(Exception ex) { }
        public virtual void WriteWarning(string warn) { }
        public virtual void WriteInfo(string info) { }

        /// <summary>
        /// The options a library search runs with, as one XML element whose attributes the query
        /// and the price steps read (singleVendor, filteredFolders, includeFolderIds, priceLists,
        /// ciscoPl, encryptedPrices). The library itself says whether its prices are encrypted; the
        /// price lists are added by UpdatePricelists.
        /// </summary>
        public virtual string GetSystemOptins()
        {
            return new XElement("SystemOptions", new XAttribute("encryptedPrices", HasEncryptedPrices() ? "true" : "false")).ToString();
        }
    }
}
