/*
 * Edits a Word document on a temporary working copy with the Open XML SDK. The constructor copies
 * the caller's input file to a temporary file, strips bookmarks and rebuilds paragraph runs. Text
 * replacement, table updates, background colouring and cloning or removal of paragraph ranges then
 * work in one of two ways: with multi-process mode on, the arguments are packed into an
 * ElterixSerializedObject and handed to DocumentService; otherwise the temporary copy is opened,
 * edited and saved on dispose. Content is found through marker text in paragraphs. Save refreshes
 * the table of contents through Word automation and copies the temporary file to the output path.
 * The static Instance and UniqueId are shared by all calls, so CreateInstance must run before any
 * edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using ZenraFen;
using Solbetia.Documents.Interfaces;
using Solbetia.Documents.Utils;

namespace Solbetia.Documents
{
    /// <summary>
    /// One editing session over one temporary copy. Tables are found by their start and end caption
    /// paragraphs, and paragraph ranges by the text of their first and last marker paragraphs.
    /// </summary>
    public class ElterixDocument
    {
        /// <summary>
        /// Holds the object from the latest successful CreateInstance and is overwritten on each
        /// such call. Many operations read the paths and MultiProcessMode from it rather than from
        /// this, so a call on an older object acts on the newest instance's files.
        /// </summary>
        protected static ElterixDocument Instance;

        /// <summary>
        /// The temporary working copy, not the path the caller passed in. Every in-process edit and
        /// the table-of-contents update write to this file.
        /// </summary>
        public string InputFilePath { get; }
        /// <summary>
        /// The destination that Save copies the working file to.
        /// </summary>
        public string OutputFilePath { get; }
        /// <summary>
        /// When true, each edit method hands its arguments off through
        /// DocumentService.RunProcessForInvokeMethod instead of opening the file itself.
        /// </summary>
        public bool MultiProcessMode { get; protected set; }

        /// <summary>
        /// Private, so CreateInstance, which first checks that the input exists and the output path
        /// is non-empty, is the only way to build one.
        /// </summary>
        private ElterixDocument(string inputFilePath, string outputFilePath, bool multiProcessMode = true)
        {
            // The assembly's security evidence is checked before any file is touched.
            var securityConfig = new AppDomainHelper();
            securityConfig.VerifySecurityEvidenceForIsolatedStorage(this.GetType().Assembly);

            var tempDoc = DocumentService.GetTempDocFile;
            // An existing temporary file is reused only in single-process mode. Otherwise the
            // input is copied again and rebuilt, so each multi-process instance starts from the
            // caller's file.
            if (!File.Exists(tempDoc) || multiProcessMode)
            {
                var createTempFile = DocumentService.CreateTempFile(inputFilePath, ref tempDoc);
                // If the copy fails, the constructor returns with both paths null and
                // MultiProcessMode false, and CreateInstance still returns that object.
                if (!createTempFile)
                    return;

                // Set before RebuildDocument because RebuildDocument opens InputFilePath.
                InputFilePath = tempDoc;
                RebuildDocument();
            }

            // Assigned again so that the branch which reuses an existing temporary file also gets
            // the path.
            InputFilePath = tempDoc;
            OutputFilePath = outputFilePath;
            MultiProcessMode = multiProcessMode;
        }

        /// <summary>
        /// Shared id counter. It is passed by ref to the paragraph helpers, so values they advance
        /// carry over to later calls. Each clone operation resets it with Random.Next(300, 5000),
        /// which yields 300 to 4999 because the upper bound is exclusive.
        /// </summary>
        public static int UniqueId = 100;
        
        /// <summary>
        /// Returns null and logs a failure when the input path is empty or missing, or the output
        /// path is empty. For example, an existing input with an empty output path gives null and
        /// no Instance change.
        /// </summary>
        public static ElterixDocument CreateInstance(string inputFilePath, string outputFilePath, dynamic logger = null, bool multiProcessMode = true)
        {
            // Logging is set up only when a logger object is supplied.
            if (logger != null)
                LoggerWrapper.CreateInstance(logger);

            if (!string.IsNullOrEmpty(inputFilePath) && File.Exists(inputFilePath) && !string.IsNullOrEmpty(outputFilePath))
            {
                Instance = new ElterixDocument(inputFilePath, outputFilePath, multiProcessMode);
                return Instance;
            }

            DocumentService.Error(string.Format(Resource.IDS_CREATE_INSTANCE_FAILED, nameof(ElterixDocument)));

            return null;
        }

        /// <summary>
        /// Returns whatever DocumentService reports for deleting its temporary files.
        /// </summary>
        public static bool CleanTemporaryData()
        {
            return DocumentService.DeleteTemporaryFiles();
        }

        /// <summary>
        /// Writes the working copy to OutputFilePath and, when bOpen is set, opens the result. Any
        /// exception in the first block is logged with the temporary-folder message, and the open
        /// attempt still runs afterwards.
        /// </summary>
        public void Save(bool bOpen = false)
        {
            try
            {
                // Runs before the copy so that the refreshed table of contents is part of the file
                // copied out.
                UpdateToc(); //обновляем оглавление

                // The read-only flag is cleared so File.Copy can overwrite an output left
                // read-only by an earlier Save, and it is set again right after.
                AsposeWrapper.SetFileReadOnly(OutputFilePath, false);
                File.Copy(InputFilePath, OutputFilePath, true);
                AsposeWrapper.SetFileReadOnly(OutputFilePath, true);

                // The deletion runs on a background task that is not awaited, so Save returns
                // before the temporary files are gone.
                var deleteTemporaryFiles = Task.Factory.StartNew(() => DocumentService.DeleteTemporaryFiles(true));
            }
            catch (Exception ex)
            {
                DocumentService.Error(
                    string.Concat(string.Format(Resource.IDS_FAILED_TO_CLEAN_TEMPORARY_FOLDER)), ex.Message);
            }

            if (!bOpen)
                return;

            try
            {
                // Starting a document path as a process opens it with the application associated
                // with its file type.
                System.Diagnostics.Process.Start(OutputFilePath);
            }
            catch
            {
                DocumentService.Error(string.Format(Resource.IDS_OPEN_DOCUMENT_FAILED));
            }
        }

        /// <summary>
        /// Returns true when the cleanup finished. Any exception during the edit is logged and
        /// gives false. Changes are written back when the package is disposed, because the document
        /// was opened as editable.
        /// </summary>
        protected bool RebuildDocument()
        {
            bool result;

            using (var wordDoc = WordprocessingDocument.Open(InputFilePath, true))
            {
                try
                {
                    // RemoveAllChildren removes only direct children of Body, so bookmarks nested
                    // inside paragraphs are left in place.
                    wordDoc.MainDocumentPart.Document.Body.RemoveAllChildren<BookmarkStart>();
                    wordDoc.MainDocumentPart.Document.Body.RemoveAllChildren<BookmarkEnd>();
                    // The paragraph list is snapshotted with ToList, so rebuilding runs does not
                    // disturb the enumeration. Descendants also reaches paragraphs inside table
                    // cells.
                    var paragraphs = wordDoc.MainDocumentPart.Document.Body.Descendants().OfType<Paragraph>().ToList();
                    paragraphs.ForEach(p =>
                    {
                        // Each paragraph's runs are rebuilt around the document's angle-bracket
                        // begin and end delimiters before any marker search takes place.
                        p.RebuildRunners(DocumentService.AngleBracketBegin, DocumentService.AngleBracketEnd);
                        p.RemoveHeadingStyleWithChapterNumbering();
                    });
                }
                catch (Exception ex)
                {
                    LoggerWrapper.WriteError(string.Format(Resource.IDS_FAILED_CREATE_DOCUMENT_INSTANCE, ex.Message));
                    result = false;
                    return result;
                }
                finally
                {
                    wordDoc.Dispose();
                }
            }

            result = true;
            return result;
        }

        /// <summary>
        /// Starts Word through COM interop, opens the working file, refreshes the first table of
        /// contents, saves and quits. Any failure is reported through DocumentService.Error, and no
        /// exception leaves the method.
        /// </summary>
        protected void UpdateToc()
        {
            Microsoft.Office.Interop.Word.Application app = new Microsoft.Office.Interop.Word.Application();
            try
            {
                var documents = app.Documents;
                // The path comes from the static Instance, not from this object.
                object fileName = Instance.InputFilePath;
                // Missing.Value fills each optional COM parameter, so Word uses its defaults for
                // the open.
                object oMissing = System.Reflection.Missing.Value;
                Microsoft.Office.Interop.Word.Document doc = documents.Open(ref fileName, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                // COM collections are 1-based, so index 1 is the document's first table of
                // contents.
                doc.TablesOfContents[1]?.Update();
                doc.Save();
                // The document has already been saved, so the quit arguments are left at their
                // defaults.
                object doNotSaveChanges = System.Reflection.Missing.Value;
                object originalFormat = System.Reflection.Missing.Value;
                object routeDocument = System.Reflection.Missing.Value;
                app.Quit(ref doNotSaveChanges,
                    ref originalFormat,
                    ref routeDocument);
            }
            catch
            {
                DocumentService.Error(string.Format(Resource.IDS_FAILED_TO_UPDATE_TOC));
            }
        }

        /// <summary>
        /// The default argument is false, so calling this with no argument switches to in-process
        /// editing. Edit methods read Instance.MultiProcessMode, which is this flag only when this
        /// object is the latest instance.
        /// </summary>
        public void SetMultiProcessMode(bool bMultiProcessMode = false)
        {
            MultiProcessMode = bMultiProcessMode;
        }

        /// <summary>
        /// replace document text wiithe value
        /// </summary>
        /// <param name="replaceSource"></param>
        /// <param name="replaceTarget"></param>
        /// <returns></returns>
        public bool ReplaceData(IElterixDocText replaceSource, IElterixDocObject replaceTarget)
        {
            // A null key or value is logged, and the call returns whatever DocumentService.Error
            // returns.
            if (replaceSource == null || replaceTarget == null)
                return DocumentService.Error(string.Format(Resource.IDS_FAILED_TO_REPLACE_TEXT_NO_DATA));

            // Only the concrete ElterixDocText is accepted as the search key. Other IElterixDocText types
            // are logged as missing data.
            var replaceKey = replaceSource as ElterixDocText;
            if (replaceKey == null)
                return DocumentService.Error(string.Format(Resource.IDS_FAILED_TO_REPLACE_TEXT_NO_DATA));

            // The dictionary key is the caller's original object, so the status map is keyed the
            // same way.
            var replaceDataCollection = new Dictionary<IElterixDocText, IElterixDocObject> { { replaceSource, replaceTarget } };
            return ReplaceDataOpenXmlInternal(replaceDataCollection);
        }

        /// <summary>
        /// replace document data; Key is the search; Value is the replacement
        /// </summary>
        /// <param name="replaceDataCollection">Key is the search; Value is the replacement</param>
        /// <returns></returns>
        public bool ReplaceData(Dictionary<IElterixDocText, IElterixDocObject> replaceDataCollection)
        {
            // Null or empty collections are rejected inside ReplaceDataOpenXmlInternal.
            return ReplaceDataOpenXmlInternal(replaceDataCollection);
        }

        /// <summary>
        /// Applies every key-to-value replacement to every paragraph of the working file. It
        /// returns true once the pass completes, even when some keys were never found, because
        /// those keys are only logged.
        /// </summary>
        public bool ReplaceDataOpenXmlInternal(Dictionary<IElterixDocText, IElterixDocObject> replaceDataCollection)
        {
            if (replaceDataCollection == null || replaceDataCollection.Count == 0)
                return DocumentService.Error(string.Format(Resource.IDS_FAILED_TO_REPLACE_TEXT_NO_DATA));

            // This branch has the same shape as in the methods below: the current method's own
            // name, both paths and the arguments are serialized, and the result of the delegated
            // run is returned unchanged.
            if (Instance.MultiProcessMode)
            {
                var serializeData = new ElterixSerializedObject(MethodBase.GetCurrentMethod().Name, Instance.InputFilePath, Instance.OutputFilePath, replaceDataCollection);
                return DocumentService.RunProcessForInvokeMethod(serializeData);
            }

            using (var wordDoc = WordprocessingDocument.Open(Instance.InputFilePath, true))
            {
                // One status map covers the whole document, so a key counts as matched if any
                // paragraph contained it. After the pass, the map is given to the logger.
                var replaceValueStatus = DocumentService.CreateLoggingMap(replaceDataCollection);

                var paragraphs = wordDoc.MainDocumentPart.Document.Body.Descendants().OfType<Paragraph>().ToList();
                // UniqueId is passed by ref, so ids the helper advances keep increasing from one
                // paragraph to the next.
                paragraphs.ForEach(p => p.ReplaceParagraphObject(wordDoc, replaceDataCollection, ref UniqueId, replaceValueStatus));

                DocumentService.WriteReplaceMapErrorsToLogger(replaceValueStatus);
            }

            return true;
        }

        /// <summary>
        /// Finds the table that follows the caption markers, fills it from table, and by default
        /// deletes the start and end caption paragraphs.
        /// </summary>
        public bool UpdateTable(IElterixDocTable table, bool bRemoveCaption = true)
        {
            if (table == null)
                return DocumentService.Error(string.Format(Resource.IDS_INPUT_DATA_IS_EMPTY));

            if (Instance.MultiProcessMode)
            {
                var serializeData = new ElterixSerializedObject(MethodBase.GetCurrentMethod().Name, Instance.InputFilePath, Instance.OutputFilePath, table, bRemoveCaption);
                return DocumentService.RunProcessForInvokeMethod(serializeData);
            }

            using (var wordDoc = WordprocessingDocument.Open(Instance.InputFilePath, true))
            {
                Table foundTable;
                Tuple<OpenXmlElement, OpenXmlElement> tableCaptionElements;
                var result = FindTable(wordDoc, table.Caption, out foundTable, out tableCaptionElements);
                // A failed search returns false here. FindTable logs only in some of its failure
                // cases.
                if (result == false)
                    return false;

                foundTable.UpdateTableData(table);

                // Only the two marker paragraphs are removed. Paragraphs between them stay, unlike
                // in RemoveTable.
                if (bRemoveCaption == false)
                    return true;
                tableCaptionElements.Item1.Remove();
                tableCaptionElements.Item2.Remove();
            }

            return true;
        }

        /// <summary>
        /// Batch form of UpdateTable. One scan of the document locates the captions of all tables
        /// before any table is filled.
        /// </summary>
        public bool UpdateTables(IEnumerable<IElterixDocTable> tableList, bool bRemoveCaption = true)
        {
            if (tableList == null || !tableList.Any())
                return DocumentService.Error(string.Format(Resource.IDS_INPUT_DATA_IS_EMPTY));

            if (Instance.MultiProcessMode)
            {
                var serializeData = new ElterixSerializedObject(MethodBase.GetCurrentMethod().Name, Instance.InputFilePath, Instance.OutputFilePath, tableList, bRemoveCaption);
                return DocumentService.RunProcessForInvokeMethod(serializeData);
            }

            using (var wordDoc = WordprocessingDocument.Open(Instance.InputFilePath, true))
            {
                Dictionary<string, Table> captionToTableMap;
                Dictionary<string, Tuple<OpenXmlElement, OpenXmlElement>> tableCaptionElementList;
                // Empty captions are dropped later in FindTables. The order of this list has no
                // effect on matching.
                var list = tableList.Select(t => t.Caption).ToList();
                var result = FindTables(wordDoc, list, out captionToTableMap, out tableCaptionElementList);
                if (result == false)
                    return false;

                // Keys of captionToTableMap are caption prefixes, as built in
                // FindTablesByCaptions. Each found table is matched back to its input by a
                // substring test.
                captionToTableMap.ToList().ForEach(t =>
                {
                    // Contains is a substring test, so a short caption can match several keys.
                    // FirstOrDefault then takes the first matching input.
                    var tableInfo = tableList.Where(t1 => t.Key.Contains(t1.Caption));
                    if (tableInfo != null)
                    {
                        t.Value.UpdateTableData(tableInfo.FirstOrDefault());

                        // This return leaves only the current lambda, so ForEach goes on to the
                        // next table.
                        if (bRemoveCaption == false)
                            return;
                        var tableCaption = tableCaptionElementList.Where(k => k.Key.Equals(t.Key));
                        if (tableCaption != null && tableCaption.Any())
                        {
                            tableCaption.FirstOrDefault().Value?.Item1?.Remove();
                            tableCaption.FirstOrDefault().Value?.Item2?.Remove();
                        }
                    }
                });
            }

            return true;
        }

        /// <summary>
        /// The default colour argument is default(Color), which is Color.Empty. What the table
        /// helper does with it is decided there.
        /// </summary>
        public bool SetTableRowBackground(IElterixDocTable table, uint rowIndex, System.Drawing.Color backgroungColor = new System.Drawing.Color())
        {
            // Forwards the table's Caption string to the protected string overload.
            return table == null ? DocumentService.Error(string.Format(Resource.IDS_INPUT_DATA_IS_EMPTY)) : SetTableRowBackground(table.Caption, rowIndex, backgroungColor);
        }

        public bool SetTableRowBackground(ElterixDocTextCaption tableCaption, uint rowIndex, System.Drawing.Color backgroungColor = new System.Drawing.Color())
        {
            // The caption object is turned into its string form with ToString before the lookup.
            return tableCaption == null ? DocumentService.Error(string.Format(Resource.IDS_INPUT_DATA_IS_EMPTY)) : SetTableRowBackground(tableCaption.ToString(), rowIndex, backgroungColor);
        }

        public bool SetTableColBackground(ElterixDocTextCaption tableCaption, uint colndex, System.Drawing.Color backgroungColor = new System.Drawing.Color(), bool bWithOutHeader = false)
        {
            return tableCaption == null ? DocumentService.Error(string.Format(Resource.IDS_INPUT_DATA_IS_EMPTY)) : SetTableColBackground(tableCaption.ToString(), colndex, backgroungColor, bWithOutHeader);
        }

        public bool SetTableCellBackground(IElterixDocTable table, uint rowIndex, uint colIndex, System.Drawing.Color backgroungColor = new System.Drawing.Color())
        {
            return table == null ? DocumentService.Error(string.Format(Resource.IDS_INPUT_DATA_IS_EMPTY)) : SetTableCellBackground(table.Caption, rowIndex, colIndex, backgroungColor);
        }

        public bool SetTableCellBackground(ElterixDocTextCaption tableCaption, uint rowIndex, uint colIndex, System.Drawing.Color backgroungColor = new System.Drawing.Color())
        {
            return tableCaption == null ? DocumentService.Error(string.Format(Resource.IDS_INPUT_DATA_IS_EMPTY)) : SetTableCellBackground(tableCaption.ToString(), rowIndex, colIndex, backgroungColor);
        }

        /// <summary>
        /// A null table gives a null caption, which the string overload rejects as empty input.
        /// </summary>
        public bool RemoveTable(IElterixDocTable table, bool bRemoveCaption = true) => RemoveTable(table?.Caption, bRemoveCaption);

        /// <summary>
        /// Deletes the table after the caption and, by default, the paragraph span from the start
        /// caption through the end caption.
        /// </summary>
        public bool RemoveTable(string tableCaption, bool bRemoveCaption = true)
        {
            if (string.IsNullOrEmpty(tableCaption))
                return DocumentService.Error(string.Format(Resource.IDS_INPUT_DATA_IS_EMPTY));

            if (Instance.MultiProcessMode)
            {
                var serializeData = new ElterixSerializedObject(MethodBase.GetCurrentMethod().Name, Instance.InputFilePath, Instance.OutputFilePath, tableCaption, bRemoveCaption);
                return DocumentService.RunProcessForInvokeMethod(serializeData);
            }

            using (var wordDoc = WordprocessingDocument.Open(Instance.InputFilePath, true))
            {
                Table foundTable;
                Tuple<OpenXmlElement, OpenXmlElement> tableCaptionElements;
                var result = FindTable(wordDoc, tableCaption, out foundTable, out tableCaptionElements);
                if (result == false)
                    return false;

                // The table is removed first, so the following walk over paragraph siblings meets
                // only paragraphs.
                foundTable.Remove();

                if (bRemoveCaption == false)
                    return true;

                var tableElementStart = tableCaptionElements.Item1;
                var tableElementEnd = tableCaptionElements.Item2;

                // Each step moves to the next paragraph sibling and deletes the one before it.
                // With start, P1, P2, end as siblings, the loop deletes start, then P1, then P2,
                // and stops at end. The line after the loop then deletes end, so all four are
                // gone.
                while (tableElementStart.NextSibling<Paragraph>() != null && tableElementStart != tableElementEnd)
                {
                    tableElementStart = tableElementStart.NextSibling<Paragraph>();
                    tableElementStart.PreviousSibling<Paragraph>().Remove();
                }

                tableElementStart.Remove();
            }

            return true;
        }

        /// <summary>
        /// Resolves the caption into its prefix and postfix markers and finds their paragraphs. It
        /// then walks the siblings after the start paragraph and returns the first Table it meets.
        /// Reaching a paragraph whose text exactly equals the prefix ends the search with false.
        /// </summary>
        protected bool FindTable(WordprocessingDocument wordDoc, string tableCaption, out Table table, out Tuple<OpenXmlElement, OpenXmlElement> tableCaptionElements)
        {
            var tableCaptionPrefix = DocumentService.GetTableCaptionPrefix(tableCaption);
            var tableCaptionPostfix = DocumentService.GetTableCaptionPostfix(tableCaption);
            table = null;
            tableCaptionElements = null;

            if (string.IsNullOrEmpty(tableCaption))
                return DocumentService.Error(string.Format(Resource.IDS_TABLE_NOT_FOUND));

            tableCaptionElements = FindTableByCaptions(wordDoc, new Tuple<string, string>(tableCaptionPrefix, tableCaptionPostfix));
            if (tableCaptionElements == null)
                return DocumentService.Error(string.Format(Resource.IDS_TABLE_NOT_FOUND));

                // Only siblings of the start paragraph are checked, so the table must sit at the
                // same level in the document tree as that paragraph.
                var element = tableCaptionElements.Item1.NextSibling();
                while (element != null)
                {
                    table = element as Table;
                    if (table != null)
                        return true;

                    var paragraph = element as Paragraph;
                    // A paragraph whose text exactly equals the prefix marks another table's
                    // start, so the search stops there without logging.
                    if (paragraph != null && paragraph.InnerText.Equals(tableCaptionPrefix))
                        break;

                    element = element.NextSibling();
                }

                return false;
        }

        /// <summary>
        /// Returns false when no usable caption is given. Otherwise it returns true once the
        /// markers are found, even when some captions end up with no table in captionToTableMap.
        /// </summary>
        protected bool FindTables(WordprocessingDocument wordDoc, IEnumerable<string> tablesCaption, out Dictionary<string, Table> captionToTableMap, out Dictionary<string, Tuple<OpenXmlElement, OpenXmlElement>> tableCaptionToElementMap)
        {
            captionToTableMap = null;
            tableCaptionToElementMap = null;
            if (tablesCaption == null || !tablesCaption.Any())
                return false;

            var tablesCaptionList = new List<Tuple<string, string>>();
            // Each non-empty caption becomes a (prefix, postfix) pair. Empty ones are dropped
            // without an error.
            tablesCaption.Where(c => !string.IsNullOrEmpty(c)).ToList().ForEach(c =>
            {
                tablesCaptionList.Add(new Tuple<string, string>(DocumentService.GetTableCaptionPrefix(c),
                    DocumentService.GetTableCaptionPostfix(c)));
            });

            if (!tablesCaptionList.Any())
                return false;

            tableCaptionToElementMap = FindTablesByCaptions(wordDoc, tablesCaptionList);
            if(tableCaptionToElementMap == null)
                return DocumentService.Error(string.Format(Resource.IDS_TABLE_NOT_FOUND));

            captionToTableMap = new Dictionary<string, Table>();

            // C# does not allow out parameters inside a lambda, so the map is filled through a
            // local copy and assigned back afterwards.
            var captionToTableMapTemp = captionToTableMap;
            tableCaptionToElementMap.ToList().ForEach(item => GetTableRef(captionToTableMapTemp, item));
            captionToTableMap = captionToTableMapTemp;
             
            return true;
        }

        /// <summary>
        /// Walks every sibling after the start paragraph to the end of its parent. Because of the
        /// ContainsKey check, the map keeps the first Table met, and later tables do not replace
        /// it.
        /// </summary>
        private static void GetTableRef(Dictionary<string, Table> captionToTableMap,
            KeyValuePair<string, Tuple<OpenXmlElement, OpenXmlElement>> tElement)
        {
            var element = tElement.Value.Item1.NextSibling();
            while (element != null)
            {
                var table = element as Table;
                if (table != null && !captionToTableMap.ContainsKey(tElement.Key))
                    captionToTableMap.Add(tElement.Key, table);

                element = element.NextSibling();
            }
        }

        /// <summary>
        /// set up background color for a table row
        /// </summary>
        /// <param name="tableCaption"></param>
        /// <param name="rowIndex">идентификатор строки начиная с 0</param>
        /// <param name="backgroungColor"></param>
        /// <returns></returns>
        protected bool SetTableRowBackground(string tableCaption, uint rowIndex, System.Drawing.Color backgroungColor = new System.Drawing.Color())
        {
            if (string.IsNullOrEmpty(tableCaption))
                return DocumentService.Error(string.Format(Resource.IDS_INPUT_DATA_IS_EMPTY));

            if (Instance.MultiProcessMode)
            {
                // The uint index and the colour are serialized together with the caption.
                var serializeData = new ElterixSerializedObject(MethodBase.GetCurrentMethod().Name, Instance.InputFilePath, Instance.OutputFilePath, tableCaption, rowIndex, backgroungColor);
                return DocumentService.RunProcessForInvokeMethod(serializeData);
            }

            using (var wordDoc = WordprocessingDocument.Open(Instance.InputFilePath, true))
            {
                Table foundTable;
                Tuple<OpenXmlElement, OpenXmlElement> tableCaptionElements;
                var result = FindTable(wordDoc, tableCaption, out foundTable, out tableCaptionElements);
                if (result == false)
                    return false;

                // The existing summary gives the rule that row indexes start at 0.
                foundTable.SetRowsBackground(rowIndex, backgroungColor);
            }

            return true;
        }

        /// <summary>
        /// Same flow as the row version. bWithOutHeader is passed through to SetColumnsBackground
        /// unchanged.
        /// </summary>
        protected bool SetTableColBackground(string tableCaption, uint colIndex, System.Drawing.Color backgroungColor = new System.Drawing.Color(), bool bWithOutHeader = false)
        {
            if (string.IsNullOrEmpty(tableCaption))
                return DocumentService.Error(string.Format(Resource.IDS_INPUT_DATA_IS_EMPTY));

            if (Instance.MultiProcessMode)
            {
                var serializeData = new ElterixSerializedObject(MethodBase.GetCurrentMethod().Name, Instance.InputFilePath, Instance.OutputFilePath, tableCaption, colIndex, backgroungColor, bWithOutHeader);
                return DocumentService.RunProcessForInvokeMethod(serializeData);
            }

            using (var wordDoc = WordprocessingDocument.Open(Instance.InputFilePath, true))
            {
                Table foundTable;
                Tuple<OpenXmlElement, OpenXmlElement> tableCaptionElements;
                var result = FindTable(wordDoc, tableCaption, out foundTable, out tableCaptionElements);
                if (result == false)
                    return false;

                foundTable.SetColumnsBackground(colIndex, backgroungColor, bWithOutHeader);
            }

            return true;
        }

        /// <summary>
        /// Same flow as the row version, with both indexes forwarded to SetCellBackground.
        /// </summary>
        protected bool SetTableCellBackground(string tableCaption, uint rowIndex, uint colIndex, System.Drawing.Color backgroungColor = new System.Drawing.Color())
        {
            if (string.IsNullOrEmpty(tableCaption))
                return DocumentService.Error(string.Format(Resource.IDS_INPUT_DATA_IS_EMPTY));

            if (Instance.MultiProcessMode)
            {
                var serializeData = new ElterixSerializedObject(MethodBase.GetCurrentMethod().Name, Instance.InputFilePath, Instance.OutputFilePath, tableCaption, rowIndex, colIndex, backgroungColor);
                return DocumentService.RunProcessForInvokeMethod(serializeData);
            }

            // This opens this object's InputFilePath. It is the same file as in the other methods
            // only when this object is the latest Instance.
            using (var wordDoc = WordprocessingDocument.Open(InputFilePath, true))
            {
                Table foundTable;
                Tuple<OpenXmlElement, OpenXmlElement> tableCaptionElements;
                var result = FindTable(wordDoc, tableCaption, out foundTable, out tableCaptionElements);
                if (result == false)
                    return false;

                foundTable.SetCellBackground(rowIndex, colIndex, backgroungColor);
            }

            return true;
        }

        /// <summary>
        /// clone content between two paragraphs, startCaption and endCaption, in the paragraph with first caption, replace old data contain in paragraph by replaseDictionary object data
        /// </summary>
        /// <param name="paragraphRange">first and last caption to extract content</param>
        /// <param name="paragraphData">replace the given content with given data</param>
        /// <param name="bRemoveParagraph">remove the source content after cloning</param>
        /// <param name="bRemovedTableCaptions">skip table caption paragraphs when cloning</param>
        /// <param name="bRemoveFlags">after clone the content remove paragraph border</param>
        /// <returns></returns>
        public bool CloneParagraph(ElterixParagrapgRange paragraphRange, ElterixParagraphData paragraphData = null, bool bRemoveParagraph = false, bool bRemovedTableCaptions = true, bool bRemoveFlags = true)
        {
            if (string.IsNullOrEmpty(paragraphRange.FirstParagraphCaption))
                return DocumentService.Error(string.Format(Resource.IDS_FAILED_TO_UPDATE_PARAGRAPH_NO_DATA));

            if (Instance.MultiProcessMode)
            {
                var serializeData = new ElterixSerializedObject(MethodBase.GetCurrentMethod().Name, Instance.InputFilePath,
                    Instance.OutputFilePath, paragraphRange, paragraphData, bRemoveParagraph, bRemovedTableCaptions, bRemoveFlags);
                return DocumentService.RunProcessForInvokeMethod(serializeData);
            }

            // The id counter is reset to a value from 300 to 4999 before any clone gets ids.
            UniqueId = new Random().Next(300, 5000);
            using (var wordDoc = WordprocessingDocument.Open(Instance.InputFilePath, true))
            {
                OpenXmlElement paragraphEnd;
                List<object> paragraphList;
                var result = Instance.CreateParagraphsList(wordDoc, paragraphRange, bRemoveParagraph, bRemoveFlags, out paragraphEnd, out paragraphList);
                if (result == false)
                    return false;

                // A data object without a caption is replaced by one holding only the first
                // caption. Any replacement values it carried are dropped, and AddParagraphs always
                // receives a non-null object.
                if (string.IsNullOrEmpty(paragraphData?.Caption))
                    paragraphData = new ElterixParagraphData { Caption = paragraphRange.FirstParagraphCaption };

                Instance.AddParagraphs(wordDoc, paragraphRange.FirstParagraphCaption, paragraphList, ref paragraphEnd, paragraphData, bRemovedTableCaptions);
                // The end element is deleted only after the copies have been inserted after it.
                if (bRemoveFlags && paragraphEnd != null)
                    paragraphEnd.Remove();
            }

            return true;
        }

        /// <summary>
        /// Makes one copy of the range for each data object, or a single copy when paragraphData is
        /// null.
        /// </summary>
        public bool CloneParagraphs(ElterixParagrapgRange paragraphRange, List<ElterixParagraphData> paragraphData = null, bool bRemoveParagraph = false, bool bRemovedTableCaptions = true, bool bRemoveFlags = true)
        {
            if (string.IsNullOrEmpty(paragraphRange.FirstParagraphCaption))
                return DocumentService.Error(string.Format(Resource.IDS_FAILED_TO_UPDATE_PARAGRAPH_NO_DATA));

            if (Instance.MultiProcessMode)
            {
                var serializeData = new ElterixSerializedObject(MethodBase.GetCurrentMethod().Name, Instance.InputFilePath,
                    Instance.OutputFilePath, paragraphRange, paragraphData, bRemoveParagraph, bRemovedTableCaptions, bRemoveFlags);
                return DocumentService.RunProcessForInvokeMethod(serializeData);
            }

            UniqueId = new Random().Next(300, 5000);
            using (var wordDoc = WordprocessingDocument.Open(Instance.InputFilePath, true))
            {
                OpenXmlElement paragraphEnd;
                List<object> paragraphList;
                var result = Instance.CreateParagraphsList(wordDoc, paragraphRange, bRemoveParagraph, bRemoveFlags, out paragraphEnd, out paragraphList);
                if (result == false)
                    return false;

                if (paragraphData == null)
                    Instance.AddParagraphs(wordDoc, paragraphRange.FirstParagraphCaption, paragraphList, ref paragraphEnd, null, bRemovedTableCaptions);
                else
                {
                    // Each call inserts right after the same paragraphEnd, so the most recent
                    // insert lands first. Going from the last item down keeps list order: for [A,
                    // B, C], inserting C, then B, then A leaves end, A, B, C.
                    for (var i = paragraphData.Count - 1; i >= 0; i--)
                        Instance.AddParagraphs(wordDoc, paragraphRange.FirstParagraphCaption, paragraphList, ref paragraphEnd, paragraphData[i], bRemovedTableCaptions);
                }

                if (bRemoveFlags && paragraphEnd != null)
                    paragraphEnd.Remove();
            }

            return true;
        }

        /// <summary>
        /// remove paragraph by paragraphRange
        /// </summary>
        /// <param name="paragraphRange"> [FirstParagraphCaption, LastParagrahpCaption)</param>
        /// <param name="bRemoveFlags">true - remove paragraph flags, false - skip(default true)</param>
        /// <returns></returns>
        public bool RemoveParagraph(ElterixParagrapgRange paragraphRange, bool bRemoveFlags = true)
        {
            if (string.IsNullOrEmpty(paragraphRange?.FirstParagraphCaption))
                return DocumentService.Error(string.Format(Resource.IDS_FAILED_TO_UPDATE_PARAGRAPH_NO_DATA));

            if (Instance.MultiProcessMode)
            {
                var serializeData = new ElterixSerializedObject(MethodBase.GetCurrentMethod().Name, Instance.InputFilePath, Instance.OutputFilePath, paragraphRange, bRemoveFlags);
                return DocumentService.RunProcessForInvokeMethod(serializeData);
            }

            using (var wordDoc = WordprocessingDocument.Open(InputFilePath, true))
            {
                ElterixParagraphRangeElement paragraphElemnts;
                // FindParagraphByText keeps the last paragraph matching the first caption, so that
                // is the occurrence removed.
                var result = FindParagraphByText(wordDoc, paragraphRange, out paragraphElemnts);
                if (result == false)
                    return DocumentService.Error(string.Format(Resource.IDS_PARAGRAPH_HAS_NO_FOUND), paragraphRange.FirstParagraphCaption);

                var firstNode = paragraphElemnts.FirstElement;
                if (paragraphRange.LastParagrahpCaption == null)
                    firstNode?.Remove();

                else
                {
                    var paragraphToRemove = new Dictionary<string, ElterixParagraphRangeElement>();
                    paragraphToRemove.Add(paragraphRange.FirstParagraphCaption, paragraphElemnts);
                    RemoveParagraphsList(wordDoc, paragraphToRemove, bRemoveFlags);
                }
            }

            return true;
        }
        
        /// <summary>
        /// Batch form of RemoveParagraph. One scan finds the markers of every range before anything
        /// is removed.
        /// </summary>
        public bool RemoveParagraphs(List<ElterixParagrapgRange> paragraphRangeList, bool bRemoveFlags = true)
        {
            if (paragraphRangeList == null || paragraphRangeList.Count == 0)
                return DocumentService.Error(string.Format(Resource.IDS_FAILED_TO_UPDATE_PARAGRAPH_NO_DATA));

            if (Instance.MultiProcessMode)
            {
                var serializeData = new ElterixSerializedObject(MethodBase.GetCurrentMethod().Name, Instance.InputFilePath, Instance.OutputFilePath, paragraphRangeList, bRemoveFlags);
                return DocumentService.RunProcessForInvokeMethod(serializeData);
            }

            using (var document = WordprocessingDocument.Open(InputFilePath, true))
            {
                Dictionary<string, ElterixParagraphRangeElement> paragraphElementList;
                var result = FindParagraphsByText(document, paragraphRangeList, out paragraphElementList);
                if (result == false)
                    return DocumentService.Error(string.Format(Resource.IDS_PARAGRAPH_HAS_NO_FOUND));

                paragraphRangeList.ForEach(p =>
                {
                    // Ranges whose first caption was never found are skipped without an error.
                    if (paragraphElementList.ContainsKey(p.FirstParagraphCaption))
                    {
                        if (p.LastParagrahpCaption == null)
                        {
                            var elemnt = paragraphElementList[p.FirstParagraphCaption].FirstElement;
                            // The Parent check avoids removing an element that an earlier range in
                            // the list has already detached.
                            if (elemnt?.Parent != null)
                                paragraphElementList[p.FirstParagraphCaption].FirstElement.Remove();
                        }
                        else
                        {
                            var value = paragraphElementList[p.FirstParagraphCaption];
                            // Markers are removed here only when bRemoveFlags is set.
                            RemoveParagraphElement(document, value, bRemoveFlags);
                        }
                    }
                });
            }

            return true;
        }

        /// <summary>
        /// Every paragraph whose text equals the first caption starts a new range with no end, so
        /// the last occurrence wins. The end is set only by a matching paragraph that comes after
        /// that start. For example, a first caption at paragraphs 2 and 8 and a last caption at
        /// paragraph 5 gives (8, no end). The result is true whenever a start was found, even
        /// without an end.
        /// </summary>
        protected bool FindParagraphByText(WordprocessingDocument document, ElterixParagrapgRange paragraphRange, out ElterixParagraphRangeElement paragraphElement)
        {
            paragraphElement = null;
            if (document == null || string.IsNullOrEmpty(paragraphRange.FirstParagraphCaption))
                return DocumentService.Error(string.Format(Resource.IDS_PARAGRAPH_HAS_NO_FOUND));

            ElterixParagraphRangeElement paragraphTmp = null;

            document.MainDocumentPart.Document.Body.Descendants().OfType<Paragraph>().ToList().ForEach(p =>
            {
                if (p.TextEquals(paragraphRange.FirstParagraphCaption))
                    paragraphTmp = new ElterixParagraphRangeElement(p, null);

                if (p.TextEquals(paragraphRange.LastParagrahpCaption) && paragraphTmp != null)
                {
                    paragraphTmp.SetLastElement(p);
                }
            });

            paragraphElement = paragraphTmp;
            return paragraphElement != null;
        }

        /// <summary>
        /// For each paragraph, first-caption keys are checked and then last-caption keys. A start
        /// is recorded only once, so the first occurrence wins, unlike FindParagraphByText. The end
        /// can be overwritten, so the last matching paragraph after the start wins. The result is
        /// true when at least one start was found.
        /// </summary>
        protected bool FindParagraphsByText(WordprocessingDocument document, IEnumerable<ElterixParagrapgRange> lookupKeys, out Dictionary<string, ElterixParagraphRangeElement> paragraphElements)
        {
            paragraphElements = null;
            var lookupKeysList = lookupKeys as IList<ElterixParagrapgRange> ?? lookupKeys.ToList();
            if (document == null && !lookupKeysList.Any())
                return DocumentService.Error(string.Format(Resource.IDS_DOCUMENT_IS_EMPTY));

            // The capacity is set from the number of keys, because each key adds at most one
            // entry.
            var elements = new Dictionary<string, ElterixParagraphRangeElement>(lookupKeysList.Count());

            var paragraphs = document.MainDocumentPart.Document.Body.Descendants().OfType<Paragraph>().ToList();
            paragraphs.ForEach(paragraph =>
            {
                lookupKeysList.ToList().ForEach(key =>
                {
                    // Keys with a null first caption are ignored entirely.
                    if (key.FirstParagraphCaption == null || !paragraph.TextEquals(key.FirstParagraphCaption)) return;
                    if (!elements.ContainsKey(key.FirstParagraphCaption))
                        elements.Add(key.FirstParagraphCaption, new ElterixParagraphRangeElement(paragraph, null));
                });

                lookupKeysList.ToList().ForEach(key =>
                {
                    if (key.LastParagrahpCaption == null || !paragraph.TextEquals(key.LastParagrahpCaption)) return;
                    // An end is attached only when a start for the same key has already been
                    // recorded in an earlier or the same paragraph.
                    if (elements.ContainsKey(key.FirstParagraphCaption))
                        elements[key.FirstParagraphCaption].SetLastElement(paragraph);
                });
            });

            paragraphElements = elements;
            return paragraphElements.Count > 0;
        }

        /// <summary>
        /// Inserts a copy of the collected range after paragraphEnd. The first element gets the
        /// caption replacement, and when data is given, the remaining paragraphs and tables get the
        /// value replacements. The first element must be a Paragraph, because the cast throws
        /// otherwise.
        /// </summary>
        protected void AddParagraphs(WordprocessingDocument wordDoc, string paragraphCaption, List<object> paragraphList, ref OpenXmlElement paragraphEnd, ElterixParagraphData paragraphData = null, bool bRemovedTableCaptions = true)
        {
            if (paragraphList == null || paragraphList.Count == 0)
                return;

            // insert the first paragraph
            var newItem = ((Paragraph)paragraphList[0]).CloneNode(true);
            // top is dynamic, so the later InsertAfterSelf calls bind at runtime whether the
            // inserted node is a Paragraph or a Table. Each insert advances top, which keeps the
            // source order.
            dynamic top = paragraphEnd.InsertAfterSelf(newItem);

            // The source caption is replaced with the data caption, or with itself when no data
            // caption is given.
            var replaceDataCollection = new Dictionary<IElterixDocText, IElterixDocObject>
                {
                    {new ElterixDocText(paragraphCaption), new ElterixDocText(!string.IsNullOrEmpty(paragraphData?.Caption) ? paragraphData.Caption : paragraphCaption)}
                };
            ((Paragraph)top).ReplaceParagraphObject(wordDoc, replaceDataCollection, ref UniqueId);
            // With no data, only the first element is inserted, and the loop over the rest is not
            // reached.
            if (paragraphData == null)
                return;

            // The status map is built only when values exist. newItem and top refer to the same
            // inserted paragraph, so the value replacement below applies to the node already
            // placed in the document.
            Dictionary<IElterixDocText, bool> replaceValueStatus = null;
            if (paragraphData?.ReplaceValuesCollection != null && paragraphData.ReplaceValuesCollection.Count > 0)
                replaceValueStatus = DocumentService.CreateLoggingMap(paragraphData.ReplaceValuesCollection);

            ((Paragraph)newItem).ReplaceParagraphObject(wordDoc, paragraphData.ReplaceValuesCollection, ref UniqueId, replaceValueStatus);

            // Starts at 1 because element 0 was inserted above.
            for (var i = 1; i < paragraphList.Count; i++)
            {
                if (paragraphList[i] == null)
                    continue;

                // tableElement holds the Paragraph cast and paragraphElement holds the Table cast.
                var tableElement = paragraphList[i] as Paragraph;;
                var paragraphElement = paragraphList[i] as Table;
                if (tableElement != null)
                {
                    // When bRemovedTableCaptions is set, paragraphs that begin with the table
                    // start or end marker are left out of the copy.
                    if (bRemovedTableCaptions && (tableElement.InnerText.StartsWith(@"<ElterixTableStart") || tableElement.InnerText.StartsWith(@"<ElterixTableEnd")))
                        continue;

                    var tmp = (Paragraph)tableElement.CloneNode(true);
                    // UpdateParagraphImage may return a different paragraph, so its result
                    // replaces tmp.
                    tmp = tmp.UpdateParagraphImage(wordDoc, ref UniqueId);

                    if (paragraphData.ReplaceValuesCollection != null)
                        tmp.ReplaceParagraphObject(wordDoc, paragraphData.ReplaceValuesCollection, ref UniqueId, replaceValueStatus);

                    if (tmp != null)
                        top = top.InsertAfterSelf(tmp);
                }
                else if (paragraphElement != null)
                {
                    Paragraph tableCaption = null;
                    // A table is copied only if a start-marker paragraph comes before it in the
                    // collected list. Otherwise it is skipped.
                    if (!FindTableCaption(paragraphList, i, ref tableCaption))
                        continue;

                    paragraphElement = (Table)paragraphElement.CloneNode(true);
                    if (paragraphData.ReplaceValuesCollection != null)
                    {
                        string oldTableCaption;
                        string replaceTableCaption;
                        // The start marker's text is passed in, and the helper reports the caption
                        // it replaced and the caption it used.
                        var result = paragraphElement.ReplaceTableObject(tableCaption.InnerText,
                            paragraphData.ReplaceValuesCollection, out replaceTableCaption, out oldTableCaption, replaceValueStatus);

                        if (result == false)
                        {
                            // On failure, both the table and the element right after it in the
                            // list are skipped.
                            i++;
                            continue;;
                        }
                        
                        // This runs only when the markers are kept and the caption text changed.
                        // Marker paragraphs holding the used caption are rewritten: the next
                        // matching one in the source list gets the old postfix, and the nearest
                        // inserted one before top gets the old prefix.
                        if (bRemovedTableCaptions == false && replaceTableCaption != null && oldTableCaption != null && replaceTableCaption.Equals(oldTableCaption) == false)
                        {
                            var f = i + 1;
                            while (f < paragraphList.Count)
                            {
                                var pTable = paragraphList[f] as Paragraph;
                                if (pTable == null || !pTable.InnerText.Contains(replaceTableCaption))
                                {
                                    f++;
                                    continue;;
                                }

                                // This changes the collected source paragraph itself, so the text
                                // is already rewritten when that entry is cloned later in the
                                // loop.
                                pTable.ReplaceParagraphText(DocumentService.GetTableCaptionPostfix(oldTableCaption));
                                break;
                            }

                            var cloneParagraph = (Paragraph)top;
                            // Walks back through the inserted paragraph siblings to the nearest
                            // one that contains the used caption.
                            while (cloneParagraph != null && !cloneParagraph.InnerText.Contains(replaceTableCaption))
                            {
                                cloneParagraph = cloneParagraph.PreviousSibling<Paragraph>();
                            }

                            if (cloneParagraph != null && cloneParagraph.InnerText.Contains(replaceTableCaption))
                                cloneParagraph.ReplaceParagraphText(DocumentService.GetTableCaptionPrefix(oldTableCaption));
                        }
                    }

                    // The cloned table is inserted after the current top, and top moves to it.
                    if (paragraphElement != null)
                        top = top.InsertAfterSelf(paragraphElement);
                }
            }

            // Unmatched values are logged with the paragraph caption as context.
            DocumentService.WriteReplaceMapErrorsToLogger(replaceValueStatus, paragraphCaption);
        }

        /// <summary>
        /// Walks backwards from the element before tableIndex and returns the nearest Paragraph
        /// whose text starts with the table start marker. For [P0, start, P2, table] and tableIndex
        /// 3, index 2 does not match and index 1 does.
        /// </summary>
        protected bool FindTableCaption(List<object> paragraphList, int tableIndex, ref Paragraph tableCaption)
        {
            if (paragraphList == null)
                return false;

            // An index outside the list gives false, and tableCaption is left unchanged.
            if (tableIndex < 0 || tableIndex > paragraphList.Count - 1)
                return false;

            var i = tableIndex - 1;
            while (i >= 0)
            {
                var paragraph = paragraphList[i] as Paragraph;
                if (paragraph == null)
                {
                    i--;
                    continue;
                }

                if (paragraph.InnerText.StartsWith(@"<ElterixTableStart"))
                {
                    tableCaption = paragraph;
                    return true;
                }

                i--;
            }

            return false;
        }

        /// <summary>
        /// extract content between two captions
        /// right bracket is not include
        /// </summary>
        /// <param name="document"></param>
        /// <param name="paragraphRange"></param>
        /// <param name="bRemoveParagraph"></param>
        /// <param name="bRemoveFlags"></param>
        /// <param name="paragraphEnd"></param>
        /// <param name="paragraphList"></param>
        /// <returns></returns>
        protected bool CreateParagraphsList(WordprocessingDocument document, ElterixParagrapgRange paragraphRange, bool bRemoveParagraph, bool bRemoveFlags, out OpenXmlElement paragraphEnd, out List<object> paragraphList)
        {
            paragraphEnd = null;
            paragraphList = null;

            ElterixParagraphRangeElement paragraphElements;
            var result = FindParagraphByText(document, paragraphRange, out paragraphElements);
            if (result == false)
                return DocumentService.Error(string.Format(Resource.IDS_PARAGRAPH_HAS_NO_FOUND), paragraphRange.FirstParagraphCaption);

            var nextNode = paragraphElements.FirstElement;
            paragraphList = new List<object>();
            OpenXmlElement previousNode = null;

            var paragraphFirst = nextNode;
            nextNode = nextNode.NextSibling();
            // LastParagrahpCaption must be non-null here, because string.Contains throws on a null
            // argument. The match is by substring, while the start marker was matched by whole
            // text.
            while (nextNode != null && !nextNode.InnerText.Contains(paragraphRange.LastParagrahpCaption))
            {
                previousNode = nextNode.PreviousSibling();
                // Clones are stored, so removing the originals below when bRemoveParagraph is set
                // does not affect the list.
                paragraphList.Add(nextNode.CloneNode(true));
                var collectedNode = nextNode;
                nextNode = nextNode.NextSibling();

                if (bRemoveParagraph)
                    collectedNode.Remove();
            }
            paragraphEnd = nextNode ?? previousNode;

            // The first marker is removed only after the walk, because the walk starts from its
            // NextSibling.
            if (bRemoveFlags && paragraphFirst != null)
                paragraphFirst.Remove();

            return paragraphList.Count != 0 || DocumentService.Error(string.Format(Resource.IDS_PARAGRAPH_DATA_IS_EMPTY));
        }

        /// <summary>
        /// Returns false for a null or empty map. Otherwise each range is cleared and the result is
        /// true, whatever each single removal reports.
        /// </summary>
        protected bool RemoveParagraphsList(WordprocessingDocument document, Dictionary<string, ElterixParagraphRangeElement> paragraphList, bool bRemoveFlags = false)
        {
            if (paragraphList == null || !paragraphList.Any())
                return false;

            paragraphList.Values.ToList().ForEach(p => RemoveParagraphElement(document, p, bRemoveFlags));

            return true;
        }

        /// <summary>
        /// Removes the siblings strictly between the first and last elements and, when bRemoveFlags
        /// is set, the two markers as well. The last element must be a later sibling of the first,
        /// because otherwise the loop stops only when siblings run out. The result is true only if
        /// at least one node in between was removed.
        /// </summary>
        protected bool RemoveParagraphElement(WordprocessingDocument document, ElterixParagraphRangeElement paragraph, bool bRemoveFlags = false)
        {
            if (paragraph == null)
                return false;

            bool bResult = false;
            if (paragraph.FirstElement != null && paragraph.LastElement != null)
            {
                var nextNode = paragraph.FirstElement.NextSibling();
                var lastNode = paragraph.LastElement;
                var paragraphFirst = paragraph.FirstElement;

                while (nextNode != null && nextNode != lastNode)
                {
                    var removeNode = nextNode;
                    // The next sibling is read before Remove detaches the current node, since a
                    // detached node has no siblings.
                    nextNode = nextNode.NextSibling();
                    removeNode.Remove();
                    bResult = true;
                }

                if (bRemoveFlags)
                {
                    // The Parent checks skip markers that are already detached.
                    if (paragraphFirst != null && paragraphFirst.Parent != null)
                        paragraphFirst.Remove();

                    if (lastNode != null && lastNode.Parent != null)
                        lastNode.Remove();
                }
            }

            return bResult;
        }

        /// <summary>
        /// Scans every paragraph in document order. Each paragraph containing the prefix becomes
        /// the start, so the last one before the end wins. The scan stops at the first paragraph
        /// containing the postfix. A single paragraph containing both is both start and end. The
        /// result is null when either marker is missing.
        /// </summary>
        protected Tuple<OpenXmlElement, OpenXmlElement> FindTableByCaptions(WordprocessingDocument wordDoc, Tuple<string, string> tableCaptions)
        {
            OpenXmlElement tableCaptionElementStart = null;
            OpenXmlElement tableCaptionElementEnd = null;

            var paragraphs = wordDoc.MainDocumentPart.Document.Body.Descendants().OfType<Paragraph>().ToList();
            foreach (var paragraph in paragraphs)
            {
                var paragraphText = paragraph.GetText();
                if (paragraphText.Contains(tableCaptions.Item1))
                    tableCaptionElementStart = paragraph;

                if (!paragraphText.Contains(tableCaptions.Item2)) continue;
                tableCaptionElementEnd = paragraph;
                break;
            }

            return tableCaptionElementStart == null || tableCaptionElementEnd == null
                ? null
                : new Tuple<OpenXmlElement, OpenXmlElement>(tableCaptionElementStart, tableCaptionElementEnd);
        }

        /// <summary>
        /// Batch form of FindTableByCaptions. It is keyed by prefix, which is why UpdateTables
        /// matches captions against these keys by substring. For each pair, the first paragraph
        /// containing the prefix is the start, and every later or same paragraph containing the
        /// postfix overwrites the end. The result is null when no start was found.
        /// </summary>
        protected Dictionary<string, Tuple<OpenXmlElement, OpenXmlElement>> FindTablesByCaptions(WordprocessingDocument wordDoc, IEnumerable<Tuple<string, string>> tableCaptions)
        {
            Dictionary<string, Tuple<OpenXmlElement, OpenXmlElement>> dictTablesElements =
                new Dictionary<string, Tuple<OpenXmlElement, OpenXmlElement>>();

            var paragraphs = wordDoc.MainDocumentPart.Document.Body.Descendants().OfType<Paragraph>().ToList();
            paragraphs.ForEach(p =>
            {
                var paragraphText = p.GetText();
                tableCaptions.ToList().ForEach(c =>
                {
                    OpenXmlElement tableCaptionElementStart = null;
                    OpenXmlElement tableCaptionElementEnd = null;

                    // Only the first paragraph containing a prefix is recorded, because later ones
                    // fail the ContainsKey check.
                    if (paragraphText.Contains(c.Item1) && !dictTablesElements.ContainsKey(c.Item1))
                    {
                        tableCaptionElementStart = p;
                        dictTablesElements.Add(c.Item1,
                            new Tuple<OpenXmlElement, OpenXmlElement>(tableCaptionElementStart, null));
                    }

                    // An end is recorded only for a prefix that already has a start, which can be
                    // the same paragraph.
                    if (!paragraphText.Contains(c.Item2) || !dictTablesElements.ContainsKey(c.Item1)) return;
                    tableCaptionElementEnd = p;
                    dictTablesElements[c.Item1] = new Tuple<OpenXmlElement, OpenXmlElement>(dictTablesElements[c.Item1].Item1, tableCaptionElementEnd);
                });
            });

            return !dictTablesElements.Any() ? null : dictTablesElements;
        }
    }
}
