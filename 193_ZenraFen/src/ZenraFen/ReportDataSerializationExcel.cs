using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZenraFen
{
    /// <summary>
    /// serialization of report data to file and call to excel and vb extension
    /// </summary>
    [Serializable]
    public class ReportDataSerializationExcel : ReportDataSerialization
    {
        /// <summary>
        /// Creates an instance only if no subclass has created one yet; otherwise it reuses that
        /// object.
        /// </summary>
        public static ReportDataSerializationExcel GetInstance
        {
            get
            {
                if (CurrInst == null)
                    CurrInst = new ReportDataSerializationExcel();
                return (ReportDataSerializationExcel)CurrInst;
            }
        }
        public string InputFolder { get; private set; }
        public Dictionary<string, string> TemplateMap { get; private set; }
        public List<string> TemplateList { get; private set; }
        public string OutputFile { get; set; }

        /// <summary>
        /// initialize the excel data
        /// </summary>
        /// <param name="inputFile">excel input/output file name</param>
        /// <param name="inputFolder">template input folder</param>
        /// <param name="templateMap">mapping template keys to values</param>
        /// <param name="templateList">list of templates</param>
        /// <param name="bOpenIt">open excel file after report</param>
        /// <param name="bFormatPdf">format excel file for pdf conversion</param>
        /// <param name="outputFileName">create separate file option (not used yet)</param>
        public void Init(string inputFile, string inputFolder, Dictionary<string, string> templateMap, List<string> templateList,
            bool bOpenIt = false, bool bFormatPdf = false, string outputFileName = "")
        {
            // The base Init sets InputFile, OpenIt and FormatPdf; this overload then adds the
            // template data.
            Init(inputFile, bOpenIt, bFormatPdf);
            InputFolder = inputFolder;
            // The dictionary and list are stored by reference, so later changes made by the caller
            // show up in what gets serialized.
            TemplateMap = templateMap;
            TemplateList = templateList;
            OutputFile = outputFileName;
            // Excel reports paste data, while the Vb Init clears this flag.
            PasteData = true;
         }
    }  
}
