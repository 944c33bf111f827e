/*
 * Reads a serialized report description named by the single command-line argument and builds the
 * report it describes. The concrete type of the deserialized data picks the producer. Excel data
 * builds an Aspose workbook from template files, saves it, then converts it to PDF or opens it.
 * MHT data renders an HTML file to MHTML through CDO and saves it with an ADODB stream. Vb data is
 * passed field by field to galtaTia.elterixReport.GenerateReportDotNet. The Aspose licence is set
 * before any producer runs.
 */
using ZenraFen;
using System;
using System.Linq;
using ADODB;
using CDO;
using galtaTia;

namespace ElterixReportProcess
{
    public static class ElterixReport
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // Exits without doing anything unless there is exactly one non-empty argument.
            if (args.Length != 1 || string.IsNullOrEmpty(args[0])) return;
            // An argument containing "*" goes through MaskToString to get the path; any other
            // argument is used as the path directly.
            string dataFile = args[0].Contains("*") ? ReportDataSerialization.MaskToString(args[0]) : args[0];
            var data = ReportDataSerialization.DeSerializeReportData(dataFile);                
            Run(dataFile, data);
        }

        private static bool Run(string reportBinaryDataFile, ReportDataSerialization data)
        {
            AsposeWrapper.SetLicense();
            // Checked first, so data with PasteData set takes the workbook branch whatever its
            // type.
            if (data.GetType() == typeof(ReportDataSerializationExcel) || data.PasteData) 
            {
                if (!CreateExcelWorkbook((ReportDataSerializationExcel)data))
                    return false;
            }
            else if (data.GetType() == typeof(ReportDataSerializationMHT))
            {
                if (!CreateMht(data))
                    return false;    
            }
            else if (data.GetType() == typeof(ReportDataSerializationVb)) 
            {
                if (!GenerateExcelFile((ReportDataSerializationVb)data))
                    return false;                
            }
            // Also returns true when the data type matches none of the branches.
            return true;
        }
        private static bool CreateExcelWorkbook(ReportDataSerializationExcel reportData)
        {       
            // Returns false without creating a workbook if the input file, input folder or
            // template map is missing, the folder does not exist, or the map is empty.
            if (string.IsNullOrEmpty(reportData.InputFile) || 
                string.IsNullOrEmpty(reportData.InputFolder) ||
                reportData.TemplateMap == null)
                return false;

            if (!System.IO.Directory.Exists(reportData.InputFolder))
                return false;

            if(!reportData.TemplateMap.Any())
                return false;

            var wb = new Aspose.Cells.Workbook();
            if (!CreateReportInternal(wb, reportData)) return false;        
            // Stores the path with its extension changed, e.g. "out\r.xlsx" becomes "out\r.xltx",
            // so both the PDF conversion and the opening use the saved file.
            reportData.OutputFile = System.IO.Path.ChangeExtension(reportData.OutputFile, "xltx");
            wb.Save(reportData.OutputFile);
            if (reportData.FormatPdf) 
                return AcrobatWrapper.createInstance().ConvertExcelToPDF(reportData.OutputFile, reportData.OpenIt);
            // Succeeds without OpenIt; with OpenIt, success depends on launching the file.
            return !reportData.OpenIt || OpenFile(reportData.OutputFile);
        }
        private static bool GenerateExcelFile(ReportDataSerializationVb reportData)
        {
            if (reportData == null)
                return false;
            short iToolsStatus = 0;
            var rv = galtaTia.elterixReport.GenerateReportDotNet(reportData.Xml,
                reportData.TemplatePath, reportData.GuiMode, reportData.Path, reportData.ParentLeft,
                reportData.ParentTop, reportData.TempDirPath, reportData.OutputFormat, reportData.OptionalTempaltesList,
                reportData.IncludePivot, reportData.OpenIt ? 1 : 0,
                reportData.CustomizeReport, reportData.DefaultReportPath, reportData.CustomizeReportPath, ref iToolsStatus);
            // Only a return value of 0 from the external generator counts as success; OpenIt was
            // passed as 1 or 0.
            return rv==0;
        }
        static string LogHeader => Resource.IDS_LOG_HEADER;

        /// <summary>
        /// index grows only when a sheet is copied, so the first usable template renames sheet 0
        /// and later ones add sheets. For example, with list [a, b, c] and b absent on disk, a
        /// fills sheet 0 and c fills sheet 1.
        /// </summary>
        private static bool CreateReportInternal(Aspose.Cells.Workbook wb, ReportDataSerializationExcel reportData)
        {
            Aspose.Cells.Worksheet existingSheet = wb.Worksheets[0];
            // Writes the workbook to the OutputFile path before any template is copied; the caller
            // later saves to the xltx path.
            wb.Save(reportData.OutputFile);
            int index = 0;
            foreach (string template in reportData.TemplateList)
            {
                if (!reportData.TemplateMap.ContainsKey(template)) continue;
                // Only the template's file name is kept, joined onto InputFolder.
                string tmplName = reportData.InputFolder + @"\" +
                                   System.IO.Path.GetFileName(template);
                string sheetName = reportData.TemplateMap[template];
                if (!System.IO.File.Exists(tmplName)) continue;
                var s = new Aspose.Cells.Workbook(tmplName);
                if (index > 0)
                    wb.Worksheets.Add(sheetName);
                else
                    wb.Worksheets[0].Name = sheetName;                
                if (wb.Worksheets[index] == null)
                {
                    continue;
                }
                wb.Worksheets[index++].Copy(s.Worksheets[0]);      
                try
                {
                    // The template is deleted once copied; a failed delete returns false and
                    // leaves later templates unprocessed.
                    System.IO.File.Delete(tmplName);
                }
                catch
                {
                    return false;
                }
          }
            return true;
        }        
        private static bool OpenFile(string file)
        {
            // Opens the file with its associated application; any exception means failure.
            try { System.Diagnostics.Process.Start(file); }
            catch { return false; }

            return true;
        }
        private static bool CreateMht(ReportDataSerialization reportData) 
        {
            var inputFile = reportData.InputFile;
            if (string.IsNullOrEmpty(inputFile)) return false;            
            var msg = new Message();
            var stm = new Stream();
            try
            {            
                msg.MimeFormatted = true;

                try
                {
                    // Create the MHTML from the specified URL
                    msg.CreateMHTMLBody(inputFile,
                            CdoMHTMLFlags.cdoSuppressNone, "", "");               
                }
                catch {  return false; }
                // Every ".html" becomes ".mht", e.g. "rep.html" gives "rep.mht".
                inputFile = inputFile.Replace(".html", ".mht");
                stm.Mode = ConnectModeEnum.adModeUnknown;
                // Replaces the stream created above with the message's own stream, which holds the
                // MHTML.
                stm = msg.GetStream();
                stm.SaveToFile(inputFile, SaveOptionsEnum.adSaveCreateOverWrite);
            }
            catch (Exception )
            {
                return false;                
            }
            msg = null;
            return true;
        }
    }
}
