/*
 * Turns a list of summary entries into a DataTable for binding, with one row per entry. The module
 * name comes first, followed by its info items in name and value column pairs. Column names come
 * from the "col@Name" and "col@Value" templates, with "@" replaced by 0 for the leading pair and
 * by 1..n for the info pairs.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Solbetia.WpfControls.Model.BomAnalyzer;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls.ViewModels.BomAnalyzer
{
    public class BomSummaryVm : ViewModelBase
    {
        protected const string ZeroTag = "0";
        protected const string StrudelTag = "@";
        protected const string ColNameData = "col" + "@" + "Name";
        protected const string ColValueData = "col" + "@" + "Value";

        public BomSummaryVm(List<AnalyzerSummaryData> data)
        {
            SummaryData = CreateData(data);
        }

        #region Properties

        public DataTable SummaryData { get; protected set; }
        public string CurrencyMsg { get; set; }

        #endregion

        #region Functions

        protected static DataTable CreateData(List<AnalyzerSummaryData> dataList)
        {
            var dt = new DataTable();
            // Null or empty input yields a table with no columns.
            if (dataList == null || dataList.Count == 0) return dt;
            // The widest entry sets the column count. For example, entries with 2 and 3 info items
            // give pairs 0 to 3, which is eight columns, and the shorter row leaves col3Name and
            // col3Value as DBNull.
            var maxColNum = dataList.Select(m => m?.ModuleInfo?.Count).Max();

            dt.Columns.Add(new DataColumn(ColNameData.Replace(StrudelTag, ZeroTag)));
            dt.Columns.Add(new DataColumn(ColValueData.Replace(StrudelTag, ZeroTag)));
            // When no entry has ModuleInfo, the nullable maximum is null, the comparison is false
            // and only pair 0 is added.
            for (int i = 0; i < maxColNum; i++)
            {
                dt.Columns.Add(new DataColumn(ColNameData.Replace(StrudelTag, (i + 1).ToString())));
                dt.Columns.Add(new DataColumn(ColValueData.Replace(StrudelTag, (i + 1).ToString())));
            }

            dataList.ToList().ForEach(data =>
            {
                var newRow = dt.NewRow();
                newRow[ColNameData.Replace(StrudelTag, ZeroTag)] = data.ModuleName;
                newRow[ColValueData.Replace(StrudelTag, ZeroTag)] = string.Empty;
                var totalColNum = data?.ModuleInfo?.Count;
                for (int i = 0; i < totalColNum; i++)
                {
                    newRow[ColNameData.Replace(StrudelTag, (i + 1).ToString())] = data.ModuleInfo[i].Data;
                    newRow[ColValueData.Replace(StrudelTag, (i + 1).ToString())] = data.ModuleInfo[i].Description;
                }
                dt.Rows.Add(newRow);
            });

            return dt;
        }

        #endregion
    }
}
