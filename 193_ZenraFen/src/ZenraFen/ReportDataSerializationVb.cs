using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZenraFen
{
    /// <summary>
    /// serialization of vb report parameters and extracted data to file and call to excel and vb extension
    /// </summary>
    [Serializable]
    public class ReportDataSerializationVb : ReportDataSerializationExcel
    {        
        /// <summary>
        /// Shares CurrInst with the other report types, so the cast rule there applies.
        /// </summary>
        public static ReportDataSerializationVb GetInstance
        {
            get
            {
                if (CurrInst == null)
                    CurrInst = new ReportDataSerializationVb();
                return (ReportDataSerializationVb)CurrInst;
            }
        }

        // init vb entities
        public string Xml { get; private set; }
        public string TemplatePath { get; private set; }
        public short GuiMode { get; private set; }
        /// <summary>
        /// Inside this class, the simple name Path refers to this property rather than
        /// System.IO.Path.
        /// </summary>
        public string Path { get; private set; }
        public int ParentLeft { get; private set; }
        public int ParentTop { get; private set; }
        public string TempDirPath { get; private set; }
        public string OutputFormat { get; private set; }
        public string OptionalTempaltesList { get; private set; }
        public int IncludePivot { get; private set; }
        public int CustomizeReport { get; private set; }
        public string DefaultReportPath { get; private set; }
        public string CustomizeReportPath { get; private set; }
        
        /// <summary>
        /// vb init excel data init function fron extension dll
        /// </summary>
        /// <param name="xml">full xml string</param>
        /// <param name="templatePath">report templates path</param>
        /// <param name="guiMode">0-hide,1-view only,2-gui</param>
        /// <param name="path">report path</param>
        /// <param name="parentLeft">left window position for relative gui </param>
        /// <param name="parentTop">top window position for relative gui</param>
        /// <param name="tempDirPath">full path for temprary  report folder</param>
        /// <param name="outputFormat">pdf / csv / xls / xlsx</param>
        /// <param name="optionalTempaltesList">list of reports for gui to dislay</param>
        /// <param name="includePivot">2- include outlines nested pivot 1-included  pivot 0-dont include pivot templates</param>
        /// <param name="customizeReport">0-if same version as embedded report then paste embedded else take from cust, 1-take from cust or default, 2-take  from  cust</param>
        /// <param name="defaultReportPath">embedded report path</param>
        /// <param name="customReportPath">custom report path</param>
        public void Init(string xml, string templatePath, short guiMode, string path, int parentLeft, int parentTop,
                  string tempDirPath, string outputFormat, string optionalTempaltesList, int bIncludePivot, int bOpenIt, int bCustomizeReport, string defaultReportPath, string customReportPath)
        {
            // This Init leaves InputFile, FormatPdf, InputFolder and the template data untouched,
            // so values from any earlier Init on the shared instance remain.
            Xml = xml;
            TemplatePath = templatePath;
            GuiMode = guiMode;
            Path = path;
            ParentLeft = parentLeft;
            ParentTop = parentTop;
            TempDirPath = tempDirPath;
            OutputFormat = outputFormat;
            OptionalTempaltesList = optionalTempaltesList;
            IncludePivot = bIncludePivot;
            // Only 1 turns OpenIt on; any other value, including 2, leaves it off.
            OpenIt = bOpenIt == 1;
            CustomizeReport = bCustomizeReport;
            DefaultReportPath = defaultReportPath;
            CustomizeReportPath = customReportPath;
            // Vb reports do not paste data.
            PasteData = false;
        }
    }    
}
