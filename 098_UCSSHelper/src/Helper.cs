/*
 * Builds a two-level lookup from a spreadsheet, from a parent value to a source value to a product
 * name and duration. The static field is filled once by LoadMap, which walks the first worksheet
 * and hands each row to ProceedRow to be filed under its parent. GetParentToUCCS3DFrom1D only
 * reads that shared map and returns null if loading failed or the key is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using Aspose.Cells;

namespace UCSSHelper
{
    public class Helper
    {
        public class ThirdDInfo
        {
            public string ProductName { get; set; }
            public int Duration { get; set; }
        }
        public static Dictionary<string, ThirdDInfo> GetParentToUCCS3DFrom1D(string key)
        {
            if (_sGlobalDictionary == null) return null;
                

            Dictionary<string, ThirdDInfo> dict = null;
            if (!_sGlobalDictionary.TryGetValue(key, out dict)) dict = null;

            return dict;

        }
        /// <summary>
        /// Set during type initialization, so a missing or unreadable workbook leaves it null for
        /// the life of the process; nothing retries.
        /// </summary>
        static Dictionary<string, Dictionary<string, ThirdDInfo>> _sGlobalDictionary = LoadMap();
        /// <summary>
        /// Directory of the executing assembly, or an empty string if that lookup throws.
        /// </summary>
        private static string GetRootPath()
        {
            var ret = string.Empty;
            try
            {

                FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);


                ret = fi.Directory.FullName;
            }
            catch
            {

            }
            return ret;

        }
        private static Dictionary<string,Dictionary<string, ThirdDInfo>> LoadMap()
        {
            try
            {
                // Replace binds only to the literal, turning its backslashes into the platform
                // separator; the root path is used as returned.
                Workbook wb = new Workbook(Helper.GetRootPath() + "\\db\\files\\cisco\\UCSS\\UCSS_Lookup_Data.xlsx".Replace('\\', Path.DirectorySeparatorChar));

                var ret = new Dictionary<string,Dictionary<string, ThirdDInfo>>();

                foreach (Row item in wb.Worksheets[0].Cells.Rows)
                {
                    // Row 0 is a header; reading stops at the first row whose column A is empty.
                    if (item.Index == 0) continue;
                    var vSource = wb.Worksheets[0].Cells[item.Index, 0].StringValue;
                    if (string.IsNullOrEmpty(vSource)) break;
                    ProceedRow(wb, ret, item);

                }
                return ret;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        private static void ProceedRow(Workbook wb, Dictionary<string, Dictionary<string, ThirdDInfo>> ret, Row item)
        {
            try
            {
                var vSource = wb.Worksheets[0].Cells[item.Index, 1].StringValue;
                if (string.IsNullOrEmpty(vSource)) return;

                var vParent = wb.Worksheets[0].Cells[item.Index, 2].StringValue;
                if (string.IsNullOrEmpty(vParent)) return;

                // Column B is the inner key and column C the outer key; duration comes from column
                // D and product name from column H.
                var vDuration = wb.Worksheets[0].Cells[item.Index, 3].IntValue;
                
                var vUccs3dname = wb.Worksheets[0].Cells[item.Index, 7].StringValue;
                if (string.IsNullOrEmpty(vSource)) return;
                Dictionary<string, ThirdDInfo> dict = null;

                if (!ret.TryGetValue(vParent, out dict) || dict == null)
                {
                    dict = new Dictionary<string, ThirdDInfo>();
                    ret[vParent] = dict;
                }
                // A later row with the same parent and source overwrites the earlier entry.
                dict[vSource] = new ThirdDInfo() { ProductName = vUccs3dname, Duration = vDuration };
                
            }
            catch (Exception ex)
            {
                // A failing row is logged and skipped so the remaining rows still load.
                Trace.WriteLine(ex.ToString());
            }
        }
    }
}
