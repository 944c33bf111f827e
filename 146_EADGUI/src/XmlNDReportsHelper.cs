/*
 * Loads and saves a list of report definitions kept as XML beside the executable. LoadFromXML
 * resolves the file path, deserializes the file into the shared static Reports, and reports
 * success only when at least one report was read. GetReportsList and SaveToFile both work on that
 * same static state, so Reports must be loaded or assigned before either is called. ReportsList
 * sets the XML shape the serializer reads and writes.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using System.Xml;
using NDDB;

namespace EADGUI
{
    public class XmlNDReportsHelper
    {
        static string _fileName;
        public static String _reportNameTag
        {
            get { return "ReportName"; }
        }

        public static ReportsList Reports { get; set;}

        public XmlNDReportsHelper()
        {
        }

        /* helper function */
        private static void SetReportsFileLocation()
        {
            // The path is the executing assembly's folder plus a fixed relative path, joined with
            // backslashes.
            _fileName = Path.GetDirectoryName(new FileInfo(Assembly.GetExecutingAssembly().Location).ToString()) + "\\DB\\files\\MibsMap\\ReportsConfiguration.xml";           
        }
        //---------------------------------------------------------------
        // Get Reports list
        public static List<ReportData> GetReportsList()
        {
            // Needs Reports to be set first, for example by a successful LoadFromXML.
            return Reports.ReportsLst;
        }

        //---------------------------------------------------------------
        // Load
        public static bool LoadFromXML()
        {
            SetReportsFileLocation();

            // A missing file returns false and leaves any earlier Reports untouched.
            if (File.Exists(_fileName) == false)
            {
                return false;
            }
           
            try
            {
               
                  XmlSerializer serializer = new XmlSerializer(typeof(ReportsList));

                  using (FileStream objStreamReader = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                  {
                      using (XmlReader xmlReader = XmlReader.Create(objStreamReader))
                      {
                          if (serializer.CanDeserialize(xmlReader))
                          {
                              // Reports is replaced before the count check, so a file with zero
                              // reports still overwrites it but returns false.
                              Reports = (ReportsList)serializer.Deserialize(xmlReader);

                              //if there are reports - true else false
                              if (GetReportsList().Count > 0)
                                  return true;
                              else
                                  return false;
                          }
                      }
                  }
                return false;
            }
            catch (Exception)
            {
                // Any read or parse error returns false.
                return false;
            }
        }
        static public bool SaveToFile(string fileToSave)
        {
           
            XmlSerializer serializer = new XmlSerializer(typeof(ReportsList));

            try
            {

                // FileMode.Create overwrites an existing file at this path.
                using (FileStream objStreamWriter = new FileStream(fileToSave, FileMode.Create, FileAccess.Write))
                {
                  
                    serializer.Serialize(objStreamWriter, Reports);                   
                    return true;
                  
                }
            }
            catch { };
            return false;
        }
    }


        [Serializable]
        [XmlRoot("ReportArray")]
        public class ReportsList
        {
            /// <summary>
            /// The XML nests ReportData items inside a Reports element under the ReportArray root.
            /// </summary>
            [XmlArray("Reports")]
            [XmlArrayItem("ReportData", typeof(ReportData))]
            public List<ReportData> ReportsLst { get; set; }
            public ReportsList()
            {
                // Starting with an empty list means a file without report items yields Count 0.
                ReportsLst = new List<ReportData>();
            }
        }

        

    


}
