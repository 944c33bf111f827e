/*
 * Loads small comma-separated configuration files, located through OpenFile, into lookup
 * dictionaries or a typed DataTable. Each loader opens a reader with OpenFile, reads it line by
 * line, splits each line on commas and closes the reader when done. A null from OpenFile, meaning
 * the file was missing or could not be opened, makes the loaders return null. Lines starting with
 * REM, in any case, are treated as comments by the dictionary loaders. splitByComma and the row
 * and column counters are standalone helpers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using System.IO;
using NreAPI;
using System.Data;
using Rule = NreAPI.Rule;

namespace Utils
{
    public class Elterix_CSV_Helper
    {
        // will ignore comment lines.
        // if not found returns null.
        // Input CSV format row is separated by ','.
        // The file is found by getting the current app path and concat with the csv file and directory.
        public static Dictionary<string, Dictionary<string, string[]>> CreateReplaceLogicDictionaryfromCSV(string fileName, string path, int numOfCells)
        {
            StreamReader strReader = OpenFile (fileName, path);
            if (strReader == null) return null;

            Dictionary<string, Dictionary<string, string[]>> retDic = new Dictionary<string, Dictionary<string, string[]>>();

            string[] delimiterChars = { "," };
            string[] words = new string[numOfCells];
            string line = "";
            while ((line = strReader.ReadLine()) != null)
            {
                if (!line.StartsWith("REM", StringComparison.CurrentCultureIgnoreCase))
                {
                    words = line.Split(delimiterChars, StringSplitOptions.None); 

                    if (words.Length < 4) continue;
                    string[] reportIdsList = words[2].Split(';');

                    //zero column index tp2dlogicname First column index 1 ShortName, second index 2 = rep_group_number, index 3 = bind name
                    string[] wordsReturn = new string[]{ words[1], words[3] };
                    string tp2dName = words[0];

                    Dictionary<string, string[]> repIdvalueDic = new Dictionary<string, string[]>();
                    foreach (string rtName in reportIdsList)                   
                    {
                        // A later row with the same report id and logic name replaces the earlier
                        // pair.
                        if (!retDic.ContainsKey(rtName))
                        {
                            repIdvalueDic = new Dictionary<string, string[]>();
                            if (!repIdvalueDic.ContainsKey(tp2dName))
                            {
                                repIdvalueDic.Add(tp2dName, wordsReturn);
                            }
                            else
                            {
                                repIdvalueDic[tp2dName] = wordsReturn;
                            }
                            retDic.Add(rtName, repIdvalueDic);
                        }
                        else
                        {
                            repIdvalueDic = retDic[rtName];
                            if (!repIdvalueDic.ContainsKey(tp2dName))

                            {
                                repIdvalueDic.Add(tp2dName, wordsReturn);
                            }
                            else
                            {
                                repIdvalueDic[tp2dName] = wordsReturn;
                            }
                            retDic[rtName] = repIdvalueDic;
                        }

                    }

                }

            }

           strReader.Close();
           strReader.Dispose();
            


           return retDic;

        }

        /// <summary>
        /// Maps field 0 to field 1 on each line. The first line with a given key wins and later
        /// duplicates are ignored.
        /// </summary>
        public static Dictionary<string, string> CreateIconMapDictionaryfromCSV(string fileName, string path, int numOfCells)
        {
            StreamReader strReader = OpenFile(fileName, path);
            if (strReader == null) return null;

            Dictionary<string, string> retDic = new Dictionary<string, string>();

            string[] delimiterChars = { "," };
            string[] words = new string[numOfCells];
            string line = "";
            while ((line = strReader.ReadLine()) != null)
            {
                if (!line.StartsWith("REM", StringComparison.CurrentCultureIgnoreCase))
                {
                    words = line.Split(delimiterChars, StringSplitOptions.None);
                    // Lines with no comma give a single field and are skipped.
                    if (words.Length > 1 &&!retDic.ContainsKey(words[0])) retDic.Add(words[0], words[1]);
                }
            }

            strReader.Close();
            strReader.Dispose();

            return retDic;
        }

        /// <summary>
        /// Splits on commas, dropping quote marks and keeping commas inside quotes. Holds at most
        /// 100 fields, and unused slots stay null. An unclosed quote throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string[] splitByComma(string line)
        {
           string[] words = new string [100];
           int index = 0;
           int i = 0;
           string word = "";
           while (i < line.Length)
           {
              // Quoted text is copied verbatim without the quote marks, so "a,b",c gives a,b and
              // c.
              if (line[i] == '\"')
              {
                 i++;
                 while (line[i] != '\"') { word += line[i].ToString(); i++; }
                 i++;
                 if (i >= line.Length) break;
              }
              // After a closing quote this reads the next character directly.
              if (line[i] == ',') {words[index] = word; word = ""; index++;}
              else { word += line[i].ToString(); }                     
              i++;
           }// while line lenght

           // The text after the last comma is stored here, so an empty line gives one empty field.
           words[index] = word; 
           return words;
        }

        public static StreamReader OpenFile (string fileName, string pathName)
        {
            // Looks first under the executing assembly's folder, so configuration travels with the
            // binary, for example Config and map.csv give <assembly folder>\Config\map.csv.
            string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ;
            string filePath = Path.Combine(directory, pathName, fileName);

            StreamReader sr = null;
            if (File.Exists(filePath))
            {
                try
                {
                    sr = File.OpenText(filePath);
                }
                catch (Exception e)
                {
                    new Rule().UserMessage(("File " + filePath + " could not be opened."+ e.Message));
                    return null;
                }
            }
            else if (File.Exists(Path.Combine(pathName, fileName)))
            {
                filePath = Path.Combine(pathName, fileName);
                try
                {
                    sr = File.OpenText(filePath);
                }
                catch (Exception e)
                {
                    new Rule().UserMessage(("File " + filePath + " could not be opened." + e.Message));
                    return null;
                }
            }

            // Null when neither location exists; open failures are reported through
            // Rule.UserMessage and also return null.
            return sr;
        }

        //get the number of rows in the csv file
        public static int GetNumberRowsCSV (StreamReader sr)
        {
          if (sr == null) return 0;
          int rows = 0;
          // Reading consumes the reader, so it cannot be passed to the other count method
          // afterwards.
          while (sr.ReadLine() != null) rows++;
          return rows;
        }

        //get the number of columns in the csv file
        public static int GetNumberColsCSV (StreamReader sr)
        {
         if (sr == null) return 0;
          // Counts fields in the next unread line, so "a,b,c" gives 3 and an empty line gives 1.
          string firstLine = sr.ReadLine();
          if (firstLine == null) return 0;
          return firstLine.Split(',').Length;
        }
        // Reads a CSV file into a DataTable; the first line holds the column names.
        public DataTable createDataTablefromCSV(string fileName, int[] columnsTypes, string tableName)
        {
            // An empty path makes OpenFile look in the assembly folder first, then the working
            // directory.
            StreamReader strReader = OpenFile(fileName, "");
            if (strReader == null) return null;

            int i = 0;
            DataTable retTable = null;
            string[] delimiterChars = { "," };
            // Only columnsTypes.Length cells are copied from each data row; extra fields are
            // dropped.
            string[] words = new string[columnsTypes.Length];
            string line = "";
            while ((line = strReader.ReadLine()) != null)
            {
                words = line.Split(delimiterChars, StringSplitOptions.None);
                if (i == 0)
                {
                    // Header words name the columns, and columnsTypes needs an entry for each of
                    // them.
                    retTable = createDataTable(words, columnsTypes, tableName);
                }
                else
                {
                    //add the row to the datatable s
                    DataRow row = retTable.NewRow();
                    for (int j = 0; j < columnsTypes.Length; j++)
                        row[j] = words[j];
                    retTable.Rows.Add(row);
                }
                i++;
            }
            strReader.Close();
            return retTable;
            
        }

        // Col description Return data Type
        //1–the type is System.Int32
        //2–the type is System.Double
        //3–the type is System.String
        //4-reserved for System.DateTime

        private DataTable createDataTable(string[] columns, int[] columnsTypes, string tableName)
        {
            DataTable retTable = new DataTable(tableName);
            for (int i = 0; i < columns.Length; i++) { 
                // Codes other than 1, 2 and 3, including 4, fall to int. For example header
                // "Id,Name" with types {1,3} gives an int Id and a string Name.
                switch (columnsTypes[i])
                {
                case 1:
                    retTable.Columns.Add(columns[i], typeof(int));
                    break;
                case 2:
                    retTable.Columns.Add (columns[i], typeof (double));
                    break;
                case 3:
                    retTable.Columns.Add (columns[i], typeof (string));
                    break;
                default:
                    retTable.Columns.Add (columns[i], typeof (int));
                    break;
                }

            }
            
            return retTable;
        }



        }

}
