/*
 * Turns a spreadsheet made from a template into a finished report through Excel automation.
 * ConvertXL first loads the template to obtain StartIndex, a row number that separates the top
 * rows to be deleted from the rows scanned for grouped charts. It then loads the output file,
 * which becomes the workbook that is edited. ProceedAndSaveAs reads an XML chart description named
 * after the template, adds the described charts to a new sheet named Charts, deletes the rows
 * above StartIndex, sets the print area, font and column widths, and saves over the output path.
 * The fields m_ActiveWorkbook, m_ActiveSheet, m_RowsCount and StartIndex carry state between these
 * calls, so LoadFile must run before the chart and save steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

namespace CDSAPI
{
    internal class ExcelWrapper 
    {

        /// <summary>
        /// Excel instance in use. LoadFile replaces it with a new instance on every call, so after
        /// ConvertXL's two loads it is the instance holding the output workbook, and
        /// ProceedAndSaveAs saves through its ActiveWorkbook.
        /// </summary>
        Excel.Application ExcelApp;

        /// <summary>
        /// Sheet that charts read from and that is trimmed and formatted before saving. LoadFile
        /// points it at sheet 1 of the loaded workbook.
        /// </summary>
        Excel.Worksheet m_ActiveSheet;
        /// <summary>
        /// Sheet named Charts that receives every chart object. It stays null until the first chart
        /// is created and is then reused for the rest of the run.
        /// </summary>
        Excel.Worksheet m_ChartsSheet;
        Excel.Workbook m_ActiveWorkbook;


        /// <summary>
        /// Path of the most recently loaded file. ReadTemplatedData passes it on, so it must run
        /// while the template is the loaded file.
        /// </summary>
        protected string m_FileName;
        
        /// <summary>
        /// Row number set by ReadTemplatedData. Rows 1 to StartIndex-1 are deleted before saving,
        /// and grouped charts are scanned from StartIndex+1.
        /// </summary>
        int StartIndex;

        string m_ExcelTemplateName;
        string m_ExcelOutputName;
        string m_GraphConfigXmlName;
        /// <summary>
        /// Row count of the loaded file, refreshed by each LoadFile. It sets the first chart's top
        /// offset (three points per row) and bounds the grouped-chart row scan.
        /// </summary>
        int m_RowsCount;

        /// <summary>
        /// OLE DB connection string for the legacy Excel format; GetConnDataString swaps the ####
        /// placeholder for a file path. HDR=YES makes the first row the column names, and IMEX=1
        /// reads mixed-type columns as text.
        /// </summary>
        public const string ConnDataString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=####;Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1;\"";


        /// <summary>
        /// Runs the whole conversion. Returns -1 when either file is missing or ProceedAndSaveAs
        /// returns false; otherwise it returns 0, which is also returned when an exception is
        /// caught. NewFileName is non-empty only after a successful save.
        /// </summary>
        public static int ConvertXL(string ExcelTemplateName, string ExcelOutputName, out string NewFileName)
        {
            NewFileName = string.Empty;
            try
            {
                CultureInfo originalCulture = CultureInfo.CurrentCulture;
                // Switches the thread to en-US before any workbook work and puts back the saved
                // culture only after a successful save. The version strings parsed later with
                // double.Parse use the current culture.
                Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
                ExcelWrapper xlw = new ExcelWrapper();
                // Kills Excel processes without a window before starting.
                xlw.CloseAllWorkbooks();

                xlw.m_ExcelTemplateName = ExcelTemplateName;
                xlw.m_ExcelOutputName = ExcelOutputName;
                if (!xlw.LoadFile(ExcelTemplateName))
                {
                    return -1;
                }

                // Needs the template to be the loaded file, so it sits between the two LoadFile
                // calls.
                xlw.ReadTemplatedData();

                // The second load replaces the workbook, sheet and row count with those of the
                // output file, and all later edits go to it.
                if (!xlw.LoadFile(ExcelOutputName))
                {
                    return -1;
                }


                // The config path comes from the template name. ".xltx" is replaced first because
                // replacing ".xlt" first would turn report.xltx into report.xmlx.
                xlw.m_GraphConfigXmlName = ExcelTemplateName.Replace(".xltx", ".xml").Replace(".xlt", ".xml");
                if (!xlw.ProceedAndSaveAs(ExcelOutputName))
                {
                    return -1;
                }
                xlw.CloseAllWorkbooks();
                // Set only when ProceedAndSaveAs got as far as SaveAs.
                NewFileName = xlw.m_NewFileName;
                Thread.CurrentThread.CurrentCulture = originalCulture;
            }
            catch (Exception)
            {
            }

            return 0;
        }

        string m_NewFileName = string.Empty;
        public ExcelWrapper()
        {
            ExcelApp = null;
            m_ActiveWorkbook = null;

            // Starts an Excel instance with dialog alerts turned off.
            ExcelApp = new Excel.Application();
            ExcelApp.DisplayAlerts = false;

            m_GraphConfigXmlName = "";

            m_RowsCount = 0;
        }

        /// <summary>
        /// The finalizer only drops the reference to the Excel instance and does not quit Excel.
        /// </summary>
        ~ExcelWrapper()
        {
            if (ExcelApp != null)
            {
                ExcelApp = null;
            }
        }

        public void CleanUp()
        {
                
        }


        /// <summary>
        /// Reads StartIndex from the currently loaded file (m_FileName), sheet 0. ConvertXL calls
        /// it while the template is loaded.
        /// </summary>
        public void ReadTemplatedData()
        {

            ZenraFen.AsposeWrapper.GetTemplateIndexOfStartTable(m_FileName, 0, out StartIndex);
        }

        /// <summary>
        /// Reads the first worksheet of the file at TemplatePath through OLE DB and returns its
        /// columns, whose names come from the header row because of HDR=YES. It also resets
        /// m_ActiveSheet to sheet 1 of the active workbook, and that sheet's name selects the
        /// table.
        /// </summary>
        DataColumnCollection GetExcelHeaderNames(string TemplatePath)
        {
            string CON = GetConnDataString(TemplatePath);
            using (OleDbConnection cnExcel = new OleDbConnection(CON))
            {
                m_ActiveSheet = (Excel.Worksheet) m_ActiveWorkbook.Sheets[1];
                // Retrive Records
                cnExcel.Open();
                DataSet dsExcel = NewDataSet(cnExcel, m_ActiveSheet.Name, string.Empty);
                cnExcel.Close();

                return dsExcel.Tables[0].Columns;
            }
        }

        /// <summary>
        /// Builds the charts, trims and formats the active sheet, and saves it to path. When
        /// anything throws, for example a chart node without type, width or height, it shows the
        /// stack trace in a message box and returns false. It returns true after SaveAs.
        /// </summary>
        public bool ProceedAndSaveAs(string path)
        {
            try
            {
                // Rows 1 to StartIndex-1 are deleted near the end; with StartIndex 5 that is
                // A1:A4.
                int topStart = 1;

                int btmEnd = StartIndex - 1;
                string topRange = "A" + topStart.ToString();
                string btmRange = "A" + btmEnd.ToString();

                // Deletes comment 1 until none remain, because the collection reindexes after each
                // delete.
                while ((m_ActiveSheet.Comments != null) && (m_ActiveSheet.Comments.Count > 0) && (m_ActiveSheet.Comments[1] != null))
                {
                    m_ActiveSheet.Comments[1].Delete();
                }


                XmlDocument doc = new XmlDocument();
                if (File.Exists(m_GraphConfigXmlName))
                {
                    doc.Load(m_GraphConfigXmlName);

                    XmlNode chartsNode = doc.SelectSingleNode("charts");
                    if (chartsNode != null && chartsNode.HasChildNodes)
                    {
                        Excel.ChartObjects chartsObjs = null;
                        // Layout is in points. cTop starts below the data at three points per row,
                        // pLT is the left edge of the next chart, and pLeft and pTop hold the
                        // previous chart's width and height.
                        long cTop = m_RowsCount*3 ;
                        long cLeft = 0;
                        long pTop = 0;
                        long pLeft = 0;
                        long pLT = 10;
                        foreach (XmlNode node in chartsNode.ChildNodes)
                        {
                            string chartName = "";
                            string totalRange1 = "";
                            string totalRange2 = "";
                            string curCategoryLabels = "";
                            string labelRange = "";
                            string seriesRange = "";
                            string curDataRange = "";
                            if (node.Attributes["name"] != null)
                                chartName = node.Attributes["name"].Value.ToString();

                            if (node.Attributes["totalRange1"] != null)
                                totalRange1 = node.Attributes["totalRange1"].Value.ToString();

                            if (node.Attributes["totalRange2"] != null)
                                totalRange2 = node.Attributes["totalRange2"].Value.ToString();

                            // Any categoryLabels attribute, whatever its value, passes 1 to
                            // ChartWizard; without the attribute the argument is Missing.
                            object categoryLabels = (node.Attributes["categoryLabels"] == null) ? System.Type.Missing : 1;// categoryLabels
                            if (node.Attributes["dataRange"] != null)
                                curDataRange = node.Attributes["dataRange"].Value.ToString();

                            if (node.Attributes["labelRange"] != null)
                                labelRange = node.Attributes["labelRange"].Value.ToString();

                            if (node.Attributes["seriesRange"] != null)
                                seriesRange = node.Attributes["seriesRange"].Value.ToString();

                            // type, width and height have no null checks, so a node missing them
                            // throws into the outer catch and aborts the whole save.
                            int type = int.Parse(node.Attributes["type"].Value.ToString());
                            bool useLegend = (node.Attributes["legend"] == null) ? false : true;
                            bool useCategory = (node.Attributes["category"] == null) ? false : true;
                            bool shiftRight = false;
                            if (node.Attributes["shiftRight"] != null)
                                shiftRight = node.Attributes["shiftRight"].Value.ToString().Equals("1") ? true : false;
                            // A shifted chart sits to the right of the previous one on the same
                            // row; otherwise a new row starts at left 10 below the previous chart.
                            // With 20 rows cTop starts at 60: a first 300x200 chart lands at
                            // (10,70), a shifted second at (320,70), and an unshifted third at
                            // (10,280).
                            if (shiftRight == true)
                            {
                                pLT = pLT + pLeft + 10;
                            }
                            else
                            {
                                pLT = 10;
                                cTop = cTop + pTop + 10;
                            }
                            // Stored after the position is computed, so they describe this chart
                            // when the next node is placed.
                            pLeft = int.Parse(node.Attributes["width"].Value.ToString());
                            pTop = int.Parse(node.Attributes["height"].Value.ToString());



                            // The type attribute is cast straight to the Excel chart type enum.
                            // Pie is the type ChartWizard gets on Excel below version 12.
                            Excel.XlChartType curChartType = (Excel.XlChartType)type;
                            Excel.XlChartType defaultChartType = Excel.XlChartType.xlPie;
                            // Without startRangeColumn, one chart is built from the fixed range
                            // totalRange1:totalRange2.
                            if (node.Attributes["startRangeColumn"] == null)
                            {
                                // The Charts sheet is added right after the data sheet on first
                                // use. chartsObjs is assigned only here, and m_ChartsSheet then
                                // stays non-null for the rest of the call.
                                if (m_ChartsSheet == null)
                                {
                                    m_ChartsSheet = (Excel.Worksheet)m_ActiveWorkbook.Sheets.Add(System.Type.Missing, m_ActiveSheet, System.Type.Missing, System.Type.Missing);
                                    m_ChartsSheet.Name = "Charts";
                                    chartsObjs = (Excel.ChartObjects)m_ChartsSheet.ChartObjects(Type.Missing);
                                }

                                Excel.ChartObject chartObj = chartsObjs.Add(pLT, cTop, pLeft, pTop);

                                Excel.Range r1 = m_ActiveSheet.get_Range(totalRange1, totalRange2);
                                try
                                {
                                    CreateChart(chartObj.Chart, r1, defaultChartType, curChartType, categoryLabels, useLegend, chartName, useCategory);
                                    // When both dataRange and labelRange are given, series 1's
                                    // values and category labels are overwritten with the cell
                                    // values they list.
                                    if (!curDataRange.Equals(string.Empty) && !labelRange.Equals(string.Empty))
                                    {
                                        object[] cDataRange = GetValuesFromRanges(curDataRange);
                                        object[] cLabelRange = GetValuesFromRanges(labelRange);
                                        Excel.Series sP0 = (Excel.Series)chartObj.Chart.SeriesCollection(1);
                                        sP0.Values = cDataRange;
                                        sP0.XValues = cLabelRange;
                                    }
                                    // seriesRange lists cells whose values name each series.
                                    // labelRange1 and labelRange2 must then exist, or the lookup
                                    // throws and the chart is dropped.
                                    if (!seriesRange.Equals(string.Empty))
                                    {
                                        SetColumnsSettings(chartObj.Chart);
                                        string labelRange1 = node.Attributes["labelRange1"].Value.ToString();
                                        string labelRange2 = node.Attributes["labelRange2"].Value.ToString();
                                        SetSeries(r1, chartObj.Chart, node, labelRange1, labelRange2, seriesRange);
                                    }
                                }
                                catch
                                {
                                    // A chart that fails is deleted and the node skipped. Its
                                    // layout slot was already reserved above, so a gap remains.
                                    if (chartObj != null)
                                        chartObj.Delete();
                                    
                                    continue;
                                }
                            }

                            string startColumn = "";
                            int startIndex = 0;
                            // Grouped mode walks startColumn from StartIndex+1. Each bold cell
                            // titles a group, and the non-bold rows below it form its data, up to
                            // the next bold cell, an empty cell or m_RowsCount. One chart is made
                            // per non-empty group.
                            if (node.Attributes["startRangeColumn"] != null)
                            {
                                startColumn = node.Attributes["startRangeColumn"].Value.ToString();
                                startIndex = StartIndex + 1;

                                string dataRangeColumn = "";
                                if (node.Attributes["dataRangeColumn"] != null)
                                    dataRangeColumn = node.Attributes["dataRangeColumn"].Value.ToString();
                                string labelRangeColumn = node.Attributes["labelRangeColumn"].Value.ToString();
                                
                                
                                int i = 0;
                                // With StartIndex 5, a bold title at row 6, plain rows 7-9 and a
                                // bold row 10 give start 7, end 9 and labels "L7,L8,L9," for
                                // labelRangeColumn L. The inner loop stops at row 10, which the
                                // outer loop reads as the next title; the outer loop ends at the
                                // first non-bold cell.
                                while (startIndex < m_RowsCount)
                                {

                                    curDataRange = string.Empty;
                                    labelRange = string.Empty;
                                    string rangeArg = string.Format(startColumn + "{0}", startIndex);

                                    Excel.Range r1C = m_ActiveSheet.get_Range(rangeArg, rangeArg);
                                    if (!(bool)r1C.Font.Bold)
                                        break;

                                    // The chart title is the node's name followed by the group
                                    // title text; the title cell's Value2 must not be null.
                                    string curTotalName = chartName + r1C.Value2.ToString();

                                    startIndex++;

                                    int start = startIndex;
                                    int end = start - 1;
                                    bool found = false;
                                    while (!found && startIndex < m_RowsCount)
                                    {
                                        rangeArg = string.Format(startColumn + "{0}", startIndex);

                                        r1C = m_ActiveSheet.get_Range(rangeArg, rangeArg);
                                        if (r1C.Value2 == null)
                                            break;
                                        if ((bool)r1C.Font.Bold)
                                        {
                                            found = true;
                                        }
                                        else
                                        {
                                            end++;
                                            if (!dataRangeColumn.Equals(string.Empty))
                                                curDataRange += string.Format(dataRangeColumn + "{0}", startIndex) + ",";

                                            labelRange += string.Format(labelRangeColumn + "{0}", startIndex) + ",";

                                            startIndex++;
                                        }
                                    }
                                    // end starts one below start and grows by one per plain row,
                                    // so end >= start means at least one data row.
                                    if (end >= start)
                                    {
                                        string rangeArgStart = "";
                                        string rangeArgEnd = "";

                                        // With dataRangeColumn set, the source range is
                                        // startColumn over the group rows. Otherwise totalRange1
                                        // and totalRange2 serve as column letters for those rows,
                                        // unlike the first branch, where they are full cell
                                        // addresses.
                                        if (!dataRangeColumn.Equals(string.Empty))
                                        {
                                            rangeArgStart = string.Format(startColumn + "{0}", start);
                                            rangeArgEnd = string.Format(startColumn + "{0}", end);


                                        }
                                        else
                                        {
                                            rangeArgStart = string.Format(totalRange1 + "{0}", start);
                                            rangeArgEnd = string.Format(totalRange2 + "{0}", end);


                                        }
                                        r1C = m_ActiveSheet.get_Range(rangeArgStart, rangeArgEnd);

                                        // Grouped charts are laid out two per row: an even i
                                        // starts a new row at left 10 (moving down after the
                                        // first), and an odd i sits to the right of the previous
                                        // chart.
                                        if (i % 2 == 0)
                                        {
                                            pLT = 10;
                                            if (i > 0)
                                                cTop = cTop + pTop + 10;
                                        }
                                        else
                                        {
                                            pLT = pLT + pLeft + 10;
                                        }

                                        if (m_ChartsSheet == null)
                                        {
                                            m_ChartsSheet = (Excel.Worksheet)m_ActiveWorkbook.Sheets.Add(System.Type.Missing, m_ActiveSheet, System.Type.Missing, System.Type.Missing);
                                            m_ChartsSheet.Name = "Charts";
                                            chartsObjs = (Excel.ChartObjects)m_ChartsSheet.ChartObjects(Type.Missing);
                                        }

                                        Excel.ChartObject chartObj = chartsObjs.Add(pLT, cTop, pLeft, pTop);
                                        CreateChart(chartObj.Chart, r1C, defaultChartType, curChartType, categoryLabels, useLegend, curTotalName, useCategory);
                                        
                                        i++;

                                        if (!seriesRange.Equals(string.Empty))
                                        {
                                            SetColumnsSettings(chartObj.Chart);
                                            string labelRange1 = string.Format(labelRangeColumn + "{0}", start);
                                            string labelRange2 = string.Format(labelRangeColumn + "{0}", end);
                                            SetSeries(r1C, chartObj.Chart, node, labelRange1, labelRange2, seriesRange);
                                        }
                                        else
                                        {
                                            // Trailing commas from the accumulation loop are
                                            // trimmed before the lists are split into cell
                                            // addresses.
                                            if (curDataRange.EndsWith(","))
                                                curDataRange = curDataRange.Remove(curDataRange.Length - 1, 1);
                                            if (labelRange.EndsWith(","))
                                                labelRange = labelRange.Remove(labelRange.Length - 1, 1);
                                            object[] cDataRange = GetValuesFromRanges(curDataRange);
                                            object[] cLabelRange = GetValuesFromRanges(labelRange);
                                            Excel.Series sP0 = (Excel.Series)chartObj.Chart.SeriesCollection(1);
                                            sP0.Values = cDataRange;
                                            try
                                            {
                                                sP0.XValues = cLabelRange;
                                            }
                                            catch
                                            {
                                                // If assigning labels fails, labels are blanked once
                                                // their running length passes 200 characters and the
                                                // assignment is retried. With 60-character labels,
                                                // the fourth and later labels become empty.
                                                int totalLength = 0;
                                                for (int j = 0; j < cLabelRange.Length; j++)
                                                {
                                                    totalLength += cLabelRange[j].ToString().Length;
                                                    if (totalLength > 200)
                                                        cLabelRange[j] = "";
                                                }

                                                sP0.XValues = cLabelRange;
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                }

                // Deletion happens after all chart ranges were read, so the row numbers used above
                // still matched the sheet.
                Excel.Range toDelete = m_ActiveSheet.get_Range(topRange, btmRange);
                toDelete.EntireRow.Delete(Excel.XlDirection.xlUp);
                // Removes the existing output file. LoadFile opened it with Workbooks.Add, which
                // creates a new workbook from the file rather than holding the file open, so
                // SaveAs can write to this path.
                File.Delete(path);
                // Finds the last used column by walking row 2 (row StartIndex+1 before the
                // deletion) from B until a cell is empty. With B2:F2 filled and G2 empty, c ends
                // as 'F'.
                char c = 'B';
                bool foundEnd = false;
                while (!foundEnd)
                {
                    string rangeArg = string.Format("{0}2", c);

                    Excel.Range r1 = m_ActiveSheet.get_Range(rangeArg, rangeArg);
                    if (r1.Value2 == null)
                    {
                        foundEnd = true;
                        c--;
                        break;
                    }

                    c++;
                }

                // The print area spans columns B to c, and B1 through row 100 of column c gets
                // font size 9. When the last column is past E, columns C onward get width 6; with
                // c = 'F' that is C1:F100.
                m_ActiveSheet.PageSetup.PrintArea = "B:" + c.ToString();
                Excel.Range wholeSheet = m_ActiveSheet.get_Range("B1", c.ToString() + "100");
                wholeSheet.Font.Size = 9;
                if (c > 'E')
                {
                    Excel.Range xlCol = m_ActiveSheet.get_Range("C1", c.ToString() + "100");
                    xlCol.ColumnWidth = 6;
                }
                ExcelApp.ActiveWorkbook.SaveAs(path, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, System.Type.Missing, System.Type.Missing, System.Type.Missing, Missing.Value, Missing.Value);
                m_NewFileName = path;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.StackTrace);
                return false;
            }


            return true;
        }

        /// <summary>
        /// Names the chart's series from the cells in seriesRangeStr and sets their category labels
        /// to labelRange1:labelRange2. It optionally colours legend keys from legendColors and
        /// adjusts the axes by Excel version.
        /// </summary>
        private void SetSeries(Excel.Range r1, Excel.Chart chart, XmlNode node, string labelRange1, string labelRange2, string seriesRangeStr)
        {
            string [] seriesColors = null;
            if (node.Attributes["legendColors"] != null)
                seriesColors = node.Attributes["legendColors"].Value.ToString().Split(',');

            Excel.Range xRange = m_ActiveSheet.get_Range(labelRange1, labelRange2);
            string [] seriesRange = seriesRangeStr.Split(',');

            // double.Parse uses the current culture, which ConvertXL sets to en-US, for the
            // decimal point in the version string.
            double ver = (double)double.Parse(ExcelApp.Version);
            try
            {
                // Probes for one more series than seriesRange lists. When that index does not
                // exist, the call throws and the source data is set again by rows, then by
                // columns, with the saved chart type and 3-D settings put back.
                chart.SeriesCollection(seriesRange.Length + 1);
            }
            catch
            {
                Excel.XlChartType ct = chart.ChartType;
                chart.SetSourceData(r1, Excel.XlRowCol.xlRows);
                chart.SetSourceData(r1, Excel.XlRowCol.xlColumns);
                chart.ChartType = ct;
                SetColumnsSettings(chart);
            }
            for (int i = 0; i < seriesRange.Length; i++)
            {
                Excel.Series sP0 = (Excel.Series)chart.SeriesCollection(i + 1);
                Excel.Range rC = m_ActiveSheet.get_Range(seriesRange[i], seriesRange[i]);
                // The format #,##0;;; shows positive values with thousands separators and leaves
                // negative, zero and text labels blank.
                if (sP0.HasDataLabels == true)
                    ((Excel.DataLabels)sP0.DataLabels(System.Type.Missing)).NumberFormat = "#,##0;;;";

                if (rC.Value2 != null)
                    sP0.Name = rC.Value2.ToString();

                try
                {
                    // If the label range cannot be used, the category labels are cleared instead.
                    sP0.XValues = xRange;
                }
                catch
                {
                    sP0.XValues = null;
                }
                // legendColors must hold at least one colour index per series. Below version 12
                // they are used in order, and from 12 on in reverse: with 3 series and "3,5,10",
                // legend entries 1-3 get 3,5,10 or 10,5,3.
                if (seriesColors != null)
                {
                    if (ver < 12)
                    {
                        ((Excel.LegendEntry)chart.Legend.LegendEntries(i + 1)).LegendKey.Interior.ColorIndex = seriesColors[i];
                    }
                    else
                    {
                        ((Excel.LegendEntry)chart.Legend.LegendEntries(i + 1)).LegendKey.Interior.ColorIndex = seriesColors[seriesRange.Length - i - 1];
                    }
                }
            }
            // From version 12 on, the value axis loses its major gridlines and the category axis
            // its title. Below 12, the value axis minor unit is raised to at least 1 and category
            // tick labels get size 8.
            Excel.Axis valAxis = (Excel.Axis)chart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary);
            if (ver >= 12)
            {
                if (valAxis != null)
                {
                    if (valAxis.HasMajorGridlines)
                        valAxis.MajorGridlines.Delete();
                }
                valAxis = (Excel.Axis)chart.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary);
                if (valAxis != null)
                {
                    if (valAxis.AxisTitle != null)
                        valAxis.AxisTitle.Delete();
                }

            }
            else
            {
                if (valAxis != null)
                {
                    
                    if( (int)valAxis.MinorUnit<1 )
                            valAxis.MinorUnit = 1;
                    
                }

                valAxis = (Excel.Axis)chart.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary);
                if (valAxis != null)
                {
                    if (valAxis.TickLabels != null)
                        valAxis.TickLabels.Font.Size = 8;
                }

            }
        }

        /// <summary>
        /// Fills the chart from r1 with ChartWizard, series in columns, then turns on value labels,
        /// with category names when bCategory is set and percentages from version 15. It then moves
        /// the chart onto the Charts sheet, so m_ChartsSheet must already exist. Below version 12
        /// the chart is built as the default type and switched afterwards; from 12 it is switched
        /// right after ChartWizard.
        /// </summary>
        private void CreateChart(Excel.Chart chart, Excel.Range r1, Excel.XlChartType defaultChartType, Excel.XlChartType chartType,
                                object objcategoryLabels, bool bLegend, string chartName, bool bCategory)
        {
            double ver = (double)double.Parse(ExcelApp.Version);
            if (ver < 12)
            {
                chart.ChartWizard(r1, defaultChartType, Missing.Value, Excel.XlRowCol.xlColumns, objcategoryLabels, Missing.Value, bLegend, chartName, bCategory, Missing.Value, Missing.Value);
            }
            else
            {
                chart.ChartWizard(r1, Missing.Value, Missing.Value, Excel.XlRowCol.xlColumns, objcategoryLabels, Missing.Value, bLegend, chartName, bCategory, Missing.Value, Missing.Value);
                chart.ChartType = chartType;
            }
            chart.PlotVisibleOnly = false;
            bool showPercent = (ver >= 15) ? true : false;
            chart.ApplyDataLabels(Excel.XlDataLabelsType.xlDataLabelsShowLabel, false, false, false, false, bCategory, true, showPercent, false, string.Empty);

            // For pie charts, series 1 labels use 0;;;, which shows positive values as whole
            // numbers and hides negative, zero and text labels.
            if (chartType == defaultChartType)
            {
                Excel.Series sP0 = (Excel.Series)chart.SeriesCollection(1);
                if (sP0.HasDataLabels == true)
                    ((Excel.DataLabels)sP0.DataLabels(System.Type.Missing)).NumberFormat = "0;;;";
            }
            else if (ver < 12)
                chart.ChartType = chartType;

            chart.Location(Excel.XlChartLocation.xlLocationAsObject, m_ChartsSheet.Name);
        }

        private void SetColumnsSettings(Excel.Chart chart)
        {
            chart.Elevation = 15;
            chart.Perspective = 30;
            chart.Rotation = 20;
            chart.RightAngleAxes = true;
            chart.HeightPercent = 100;
            chart.AutoScaling = true;
        }


        /// <summary>
        /// Splits a comma-separated list of addresses, where each item is a single cell or an A1:B2
        /// style range. Each item's Value2 is added, so a multi-cell item adds a single array
        /// element; "B7,B8" yields two cell values.
        /// </summary>
        private object[] GetValuesFromRanges(string dataRangeStr)
        {
            string [] dataRange = dataRangeStr.Split(',');
            List<object> toRet = new List<object>();
            for (int i = 0; i < dataRange.Length; i++)
            {
                Excel.Range r;
                if (!dataRange[i].Contains(":"))
                {
                    r = m_ActiveSheet.get_Range(dataRange[i], dataRange[i]);
                }
                else
                {
                    string[] singleRange = dataRange[i].Split(':');
                    r = m_ActiveSheet.get_Range(singleRange[0], singleRange[1]);
                }
                toRet.Add(r.Value2);
            }
            return toRet.ToArray();
        }
        /// <summary>
        /// Selects the sheet by Excel's 1-based index.
        /// </summary>
        public bool SetActiveSheet(int sheetNum)
        {
            m_ActiveSheet = (Excel.Worksheet)m_ActiveWorkbook.Sheets[sheetNum];
            if (m_ActiveSheet == null)
                return false;

            return true;
        }

        /// <summary>
        /// Returns false only when the file does not exist; otherwise it returns true, even if
        /// opening throws. Each call starts a new Excel instance, creates a workbook from the file,
        /// makes its first sheet active and refreshes m_RowsCount.
        /// </summary>
        public bool LoadFile(string FileName)
        {
            if (!File.Exists(FileName))
                return false;

            m_FileName = FileName;

            try
            {
                ExcelApp = new Excel.Application();

                m_ActiveWorkbook = ExcelApp.Workbooks.Add(FileName);
                m_ActiveSheet = (Excel.Worksheet)m_ActiveWorkbook.Sheets[1];
                m_RowsCount = ZenraFen.AsposeWrapper.GetTemplateNumofRowsInSheet(FileName, 0);
            }
            catch (Exception)
            {

            }


            return true;
        }



        /// <summary>
        /// Reads every row of the named sheet into a new DataSet. ']' is removed from the name so
        /// it cannot close the bracketed [Sheet$] table name early.
        /// </summary>
        private DataSet NewDataSet(OleDbConnection cnExcel, string SheetName, string InField1)
        {
            DataSet dsExcel = new DataSet();

            // Create the DataAdapter for this sheet
            using (OleDbDataAdapter daExcel = new OleDbDataAdapter("SELECT * FROM[" + SheetName.Replace("]", string.Empty) + "$]", cnExcel))
            {
                daExcel.Fill(dsExcel);
                daExcel.Dispose();

                return dsExcel;
            }
        }

        /// <summary>
        /// Kills every process named excel that has no main window title, hidden automation
        /// instances included. Errors such as denied access are ignored.
        /// </summary>
        public void CloseAllWorkbooks()
        {
            try
            {
                foreach (Process proc in Process.GetProcessesByName("excel"))
                {
                    if (proc.MainWindowTitle == "")
                        proc.Kill();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the text before the first space, or the whole string when there is no space or
        /// it starts with one; "abc def" gives "abc".
        /// </summary>
        protected static string FixDate(string field)
        {
            int index = field.IndexOf(" ");
            if (index > 0)
            {
                return field.Substring(0, index);
            }
            return field;
        }

        /// <summary>
        /// Inserts FileName into the connection string in place of ####.
        /// </summary>
        private string GetConnDataString(string FileName)
        {
            return ConnDataString.Replace("####", FileName);
        }

        /// <summary>
        /// Replaces each carriage return and line feed with a space, so "a\r\nb" becomes "a  b"
        /// with two spaces. Strings without either are returned as is.
        /// </summary>
        private string RemoveIllegalChars(string str)
        {
            if (!str.Contains("\n") && !str.Contains("\r"))
                return str;

            str = str.Replace("\n", " ");
            str = str.Replace("\r", " ");

            return str;

        }
    }




}
