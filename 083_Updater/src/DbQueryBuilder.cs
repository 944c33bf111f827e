/*
 * Turns .sql script files into lists of single-statement strings, and builds INSERT statements
 * from DataRow values. BuildQueriesListFromFolder finds every .sql file and hands each to
 * GenerateQueryList. GenerateQueryList reads a file as blocks separated by blank lines: the first
 * line of a block is a command prefix, and each later line becomes one query through
 * AddQueryToList. Update prefixes that carry a column list in parentheses are rewritten by
 * CreateUpdateQuery, which pairs those columns with delimited values taken from the line, after
 * FixQueryValuesLine removes U+FFFD characters inside quoted text. BuildPaInsertQuery does not
 * touch files and formats one row as an INSERT into its table.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using UpdaterUtils;

namespace Updater
{
    public class DbQueryBuilder
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// CreateUpdateQuery splits values on this character when it appears after the first
        /// position of the values text; otherwise it splits on 'ÿ'.
        /// </summary>
        private const char QueryValuesSplitChar = '\uFFFD';
        private const char QueryValuesSplitCharSmx = 'ÿ';
        private const char QueryValuesStartCharSmx = 'þ';
        private const char QueryValuesEndCharSmx = 'ý';

        public static List<string> BuildQueriesListFromFolder(string p1ExtractedPath, SearchOption searchOption = SearchOption.AllDirectories)
        {
            var files = Directory.GetFiles(p1ExtractedPath, "*.sql", searchOption);
            var queriesList = new List<string>();
            foreach (var file in files)
            {
                var newQueriesList = GenerateQueryList(file);
                // A failed file yields null and is skipped, so the other files still load.
                if (newQueriesList != null)
                    queriesList.AddRange(newQueriesList);
            }
            return queriesList;
        }

        public static List<string> GenerateQueryList(string filePath)
        {
            // The setting defaults to 1, so by default a single bad line discards the whole file's
            // queries, not just that line.
            bool breakOnError = Utils.GetValFromAppConfig("BreakOnP1SyntaxError", 1, "Updater") == 1 ? true : false;
            var queryList = new List<string>();
            try
            {
                using (var sr = new StreamReader(filePath))
                {
                    var line = sr.ReadLine();
                    var commandLine = line;

                    // The outer loop starts one block per pass, and commandLine keeps that block's
                    // first line as the prefix for every query in it.
                    while (line != null)
                    {
                        while (!String.IsNullOrEmpty(line))
                        {
                            // The next line may be null at end of file or blank at the end of a
                            // block; AddQueryToList accepts both without adding anything, and the
                            // inner loop then exits.
                            line = sr.ReadLine();
                            if (!AddQueryToList(commandLine, line, queryList) && breakOnError)
                            {
                                Logger.ErrorFormat("Failed to generate queries list (breakOnError = 1) - No queries were generated. <SqlFile = {0}>", filePath);
                                return null;
                            }
                        }
                        line = sr.ReadLine();
                        commandLine = line;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Exception while trying to generate queries list .<SqlFile = {0}> <Exception = {1}", filePath, e);
                return null;
            }
            return queryList;
        }

        /// <summary>
        /// Returns false only when building the query throws, for example when an Update line lacks
        /// the "=" or "WHERE" that CreateUpdateQuery slices around.
        /// </summary>
        private static bool AddQueryToList(string commandLine, string line, List<string> queryList)
        {
            bool succeeded = true;
            if (String.IsNullOrEmpty(line) || String.IsNullOrEmpty(line.Trim()))
            {
                return true;
            }
            try
            {
                line = line.Trim();
                if (commandLine.StartsWith("Update"))
                {
                    // An Update prefix without a column list is treated like any other command and
                    // joined to the line with a space.
                    if (commandLine.IndexOf("(", StringComparison.Ordinal) == -1)
                    {
                        queryList.Add(commandLine + " " + line);
                    }
                    else
                    {
                        queryList.Add(CreateUpdateQuery(commandLine, line));
                    }
                }
                else
                {
                    queryList.Add(commandLine + " " + line);
                }
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Exception while trying to add query line to list. <CommandLine = {0}>, <Line = {1}> <Excpetion = {2}", commandLine, line, e.Message);
                succeeded = false;
            }
            return succeeded;
        }

        private static string CreateUpdateQuery(string commandLine, string line)
        {
           
            // For commandLine "Update T (a,b)" and line "SET a= þ1ÿ'z'ý WHERE id=3", the columns
            // are a and b, the values text " þ1ÿ'z'ý " is trimmed to "1ÿ'z'", and the result is
            // "Update T a=1,b='z' WHERE id=3".
            line = FixQueryValuesLine(line);

            // For "Update T (a,b)" the prefix is "Update T " and the columns slice is "a,b",
            // because columnsEnd points at ")" and Substring stops before it.
            string update = commandLine.Substring(0, commandLine.IndexOf("(", StringComparison.Ordinal)) + " ";
            int columnsStart = commandLine.IndexOf("(", StringComparison.Ordinal) + 1;
            int columnsEnd = commandLine.IndexOf(")", StringComparison.Ordinal);

            var columnsToInsert =
                commandLine.Trim().Substring(columnsStart, columnsEnd - columnsStart).Split(',');

            // The values span from just after the first "=" to the last "WHERE", so the first "="
            // must come before the values and the last "WHERE" must start the condition.
            columnsStart = line.IndexOf("=", StringComparison.Ordinal) + 1;
            columnsEnd = line.LastIndexOf("WHERE", StringComparison.Ordinal);

            string valuesToInsert = line.Substring(columnsStart, columnsEnd - columnsStart);

            // The start and end markers are removed only when found after position 0, and
            // everything before 'þ' and from 'ý' onward is dropped.
            int idx = valuesToInsert.IndexOf('þ');
            if (idx > 0) {valuesToInsert = valuesToInsert.Remove(0, idx + 1);}
            
            idx = valuesToInsert.IndexOf('ý');
            if (idx > 0)
            {
                valuesToInsert = valuesToInsert.Remove(idx);
            }

            idx = valuesToInsert.IndexOf(QueryValuesSplitChar);

           var arg = valuesToInsert.Split(idx > 0 ? QueryValuesSplitChar : 'ÿ');
            int startPos = line.LastIndexOf("WHERE", StringComparison.Ordinal);
            string whereClause = line.Substring(startPos);

            var queryStr = new StringBuilder();
            queryStr.Append(update);
            int k = 0;

            // Blank values are skipped and do not use up a column, and values beyond the number of
            // columns are ignored, so k counts only the columns actually assigned.
            for (int i = 0; i < arg.Length; i++)
            {
                if (!String.IsNullOrEmpty(arg[i].Trim()))
                {

                    if (k < columnsToInsert.Length)
                    {
                        if (k > 0)
                        {
                            queryStr.Append(",");
                        }
                        queryStr.Append((columnsToInsert[k] + "=" + arg[i]));
                        k++;
                    }
                }
            }
            queryStr.Append(" " + whereClause);
            return queryStr.ToString();
        }

        private static string FixQueryValuesLine(string line)
        {
            var fixedLine = new StringBuilder(line.Length);
            for (int i = 0; i < line.Length; i++)
            {
                fixedLine.Append(line[i]);
                if (line[i] == '\'')
                {
                    i++;
                    // j is the closing quote, which is copied too; if no closing quote exists, j
                    // is -1, nothing runs, and copying simply continues after the opening quote.
                    for (int j = line.IndexOf('\'', i); i <= j; i++)
                    {
                        if (line[i] != 65533/*�*/)
                            fixedLine.Append(line[i]);
                    }
                    // Steps back one so the outer i++ lands just past the closing quote, keeping
                    // that quote from being read as a new opening one.
                    i--;
                }
            }
            return fixedLine.ToString();
        }

        /// <summary>
        /// Emits values by position with no column names, reading each value's type from the
        /// paTable column at the same index; for example the row ("O'Neil", empty, 5) gives "INSERT
        /// INTO T VALUES('O''Neil',NULL,5)".
        /// </summary>
        public static string BuildPaInsertQuery(DataRow row, DataTable paTable, bool isSql)
        {
            var strQuery = "INSERT INTO " + paTable.TableName + " VALUES(";

            var sbRowItemString = new StringBuilder(row.ItemArray.Length * 50);
            int i = 0;
            foreach (var t in row.ItemArray)
            {
                var rowItem = t;

                var rowItemColumn = paTable.Columns[i];
                var rowItemString = "";

                // Null and empty-string items both become an unquoted NULL.
                if (rowItem == null || rowItem.ToString() == "")
                {
                    rowItemString = "NULL";
                }
                else
                {
                    rowItemString = rowItem.ToString();
                }

                if (sbRowItemString.Length > 0)
                {
                    sbRowItemString.Append(",");
                }
                // With isSql, every boolean that is not "True", including a NULL one, is written
                // as 0.
                if (isSql && rowItemColumn.DataType.Name == "Boolean")
                {
                    if (rowItemString == "True")
                        rowItemString = "1";
                    else
                        rowItemString = "0";
                }
                // strip ' and change to '' for text and datetime
                if (rowItemColumn.DataType.Name == "String" || rowItemColumn.DataType.Name == "DateTime" ||
                    rowItemColumn.DataType.Name == "Double")
                {
                    if (rowItemString != "NULL")
                    {
                        if (isSql && rowItemColumn.DataType.Name == "DateTime")
                        {
                            // With isSql, dates are formatted as yyyy-MM-dd HH:mm:ss; otherwise
                            // the item's own ToString text is quoted.
                            rowItemString = Convert.ToDateTime(rowItem).ToString("yyyy-MM-dd HH:mm:ss");
                        }

                        // Doubling each single quote keeps a value such as O'Neil inside its
                        // quoted literal.
                        rowItemString = rowItemString.Replace("'", "''");
                        sbRowItemString.Append("'" + rowItemString + "'");
                    }
                    else
                    {
                        sbRowItemString.Append(rowItemString);
                    }
                }
                else
                {
                    sbRowItemString.Append(rowItemString);
                }
                i++;
            }
            sbRowItemString.Append(")");

            string query = strQuery + sbRowItemString;

            return query;
        }
    }
}
