/*
 * Fills a Word template from an XML request by driving Word, and Excel for spreadsheet content,
 * through COM interop. A first call, GetSharedRequiredReports, opens the source, copies each
 * comment whose text starts with <elterixObject into the XML's elterixObjectList and records those
 * comments in order. A second call, GenerateSharedDocument, opens the source again and walks that
 * record, pairing each usable comment with the next elterixObject node to insert HTML, Excel
 * content or a field value, or to hide a paragraph. Both calls share one static instance holding
 * the Word objects, parsed XML, comment list, password and header values, so the first must come
 * before the second in the same process. The filled document is optionally protected for forms and
 * saved to the header's output path, while an MHT output is converted straight from the source
 * instead.
 */
#region using directives

using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

using static privaZa.mdlGeneral;

using ZenraFen;
using JalreTix;

using CHILKATMHTLib;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;

#endregion

namespace privaZa
{
    /// <summary>
    /// Holds every piece of state for a run in instance fields. The static entry points reach the
    /// single object through currInstance, and the internal methods expect the Word application,
    /// document and XML to have been set up by the step before them.
    /// </summary>
    public class elterixDocument
    {
        #region Private attributes

        /// <summary>
        /// Word application created at the start of each pass; TerminateWord quits it without
        /// saving and sets the field to null.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application m_oWordApp;
        /// <summary>
        /// Parsed request. Header values come from its first header element, GetRequiredReports
        /// appends elterixObject tags to its elterixObjectList, and GenerateWordDocument reads each
        /// object's attributes back from that same list.
        /// </summary>
        private XDocument m_xmlDoc;
        /// <summary>
        /// Document opened or created from m_HeaderSource by InitializeWordDoc; every insert helper
        /// works on this one document and on its application's selection.
        /// </summary>
        private Microsoft.Office.Interop.Word.Document m_oWordDoc;
        /// <summary>
        /// One entry per comment starting with &lt;elterixObject, in the order Word returned them,
        /// including entries marked Ignore. GetRequiredReports fills it, the TerminateWord call at
        /// the end of that pass keeps it, GenerateWordDocument reads it, and only
        /// TerminateWord(true) from GenerateDocument empties it. A second GetRequiredReports with
        /// no GenerateDocument in between adds to the existing entries.
        /// </summary>
        private Collection<privaZa.ELTERIXComment> m_oComtCol = new Collection<ELTERIXComment>();

        /// <summary>
        /// Decoded protection password; when it is empty GenerateWordDocument does not call
        /// Protect. It is set while reading comments in GetRequiredReports and in InitializeWordDoc
        /// and is never reset, so a value from an earlier request stays on the shared instance
        /// until a later comment replaces it.
        /// </summary>
        private string m_ProtectionPassword = string.Empty;
        private readonly string DESIGN_DOCUMENT_DEBUG_TITLE = "Design Document - ";
        /// <summary>
        /// Graphics scale passed to InsertHTMLFile when an object's enhancedGraphicsSupport
        /// attribute is missing or not a number.
        /// </summary>
        private readonly float ENHANCED_GRAPHICS_DEFAULT_FACTOR = 1f;
        private readonly int ZOOM_FACOR_DEFALUT = 100;

        /// <summary>
        /// Source and output paths copied from the first header element. ValidatePath checks a
        /// relative path as if it sat in the program folder but leaves the stored value as written,
        /// and Word and the MHT converter receive it unchanged.
        /// </summary>
        private string m_HeaderSource;
        private string m_HeaderOutput;
        /// <summary>
        /// Zoom percentage from the header, applied to the active pane just before the document is
        /// saved.
        /// </summary>
        private int m_zoomFactor;
        /// <summary>
        /// Comma-separated section numbers, counted from 1, to protect for forms; when this is
        /// empty and a password is set, every section is protected.
        /// </summary>
        private string m_ProtectionSections;

        /// <summary>
        /// Start of the current request, reset by each CreateInstance call; the timing log messages
        /// report the time elapsed since this moment.
        /// </summary>
        private DateTime m_startTick;

        /// <summary>
        /// The one shared instance, created on the first call and reused afterwards, which is how
        /// state carries from GetSharedRequiredReports to GenerateSharedDocument.
        /// </summary>
        private static elterixDocument currInstance = null;
        /// <summary>
        /// Time limit in milliseconds, 120000 or two minutes, handed to the external process that
        /// converts HTML to MHT.
        /// </summary>
        private static readonly int REPORT_PROCESS_TIME_LIMIT_MSEC = 120000;

        #endregion  

        #region ENTRY POINTS

        #region (Internal only)  GenerateDocument, GetAttributeVal

        /// <summary>
        /// Initialize the current instance (if it hasn't been already initialized)
        /// </summary>
        public static void CreateInstance()
        {
            //Check that the class was not initialized by the same process
            if (currInstance == null)
                currInstance = new elterixDocument();

            // The start time is reset on every call, even when the instance already exists, so
            // elapsed times in the log cover only the current request.
            currInstance.m_startTick = DateTime.Now;
        }

        //------------------------------------------------------------------------
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern int GetWindowThreadProcessId(int handle, out int processId);

        //------------------------------------------------------------------------
        public static bool GetSharedRequiredReports(ref string XML)
        {
            // First pass of the two-call sequence. On success XML is replaced by the request plus
            // the template's elterixObject tags, and the comment list built here stays on the
            // shared instance for GenerateSharedDocument.
            CreateInstance();

            var retVal = false;
            if (currInstance != null)
            {
                retVal = currInstance.GetRequiredReports(ref XML);
            }

            return retVal;
        }

        // ----------------------------------------------------------------------------
        /// <param name="XML">XML with html and files to be inserted</param>
        public static bool GenerateSharedDocument(ref string XML, ref int sxMode)
        {
            //Check vbOption parameter
            bool bSxMode = (sxMode == 1 ? true : false);

            CreateInstance();

            var retVal = false;
            if (currInstance != null)
            {
                // An sxMode of 1 becomes true and any other value false. With false, a failed
                // HTML-to-MHT conversion makes GenerateWordDocument stop without saving; with
                // true, that object is skipped and generation goes on.
                retVal = currInstance.GenerateDocument(XML, bSxMode);
            }

            return retVal;
        }

        /// <param name="XML">XML with html and files to be inserted; receives the modified xml</param>
		internal bool GetRequiredReports(ref string XML)
        {
            // Every early exit goes through ExitApp, which quits Word and returns false; XML is
            // written back only on the success path at the end.
            ElterixLogger.Instance.DefaultLogger.WriteInfo(DESIGN_DOCUMENT_DEBUG_TITLE + "Build design document xml file");

            m_oWordApp = new Word.Application();
            if (m_oWordApp == null)
                return(ExitApp());

            if (!LoadXML(XML))
                return ExitApp();

            if(!InitDocumentParams(ref XML))
                return ExitApp();

            //open the template
            if (!InitializeWordDoc())
                return ExitApp();

            privaZa.ELTERIXComment oELTERIXComment;
            // Revision tracking is switched off for the scan, and the original setting is written
            // back before Word is closed.
            bool bTrackRevisions = m_oWordDoc.TrackRevisions;
            m_oWordDoc.TrackRevisions = false;

            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Iteration over document comments");
            // Each comment starting with "<elterixObject" is copied into the XML under elterixObjectList
            // and remembered by its index. Entries whose tag fails validation are marked Ignore
            // but still kept in the list.
            foreach (Word.Comment oComment in m_oWordDoc.Comments)
            {
                if ((oComment.Range != null))
                    if ((oComment.Range.Text != null))
                    {
                        // The prefix test is case-sensitive and must match the very first
                        // characters of the comment text, so a leading space keeps a comment out
                        // of the list.
                        if (oComment.Range.Text.StartsWith("<elterixObject"))
                        {
                            oELTERIXComment = new ELTERIXComment();
                            // Word comment indexes start at 1. GenerateWordDocument later looks up
                            // Comments[CommentIdx] on the document it opens from the same source,
                            // so the pairing holds only while that source keeps the same comments
                            // in the same order.
                            oELTERIXComment.CommentIdx = (short)oComment.Index;
                            string tagContent = oComment.Range.Text.ToString();
                            // AddTag returns false when the type attribute is missing or is not
                            // HTML, EXCEL, FIELD, WORD or PARAGRAPH, or when the XML has no
                            // elterixDocDefinitions element; only a true result puts the tag into
                            // elterixObjectList.
                            oELTERIXComment.Ignore = !AddTag(ref tagContent);
                            m_oComtCol.Add(oELTERIXComment);
                        }

                        // Protection settings come from a comment starting with
                        // "<elterixGlobalParameters". If several are present, the last one read wins.
                        if(oComment.Range.Text.StartsWith("<elterixGlobalParameters"))
                        {
                            string strTemp = string.Empty;
                            // The comment text is parsed as XML outside any try block, so a
                            // comment that starts with this prefix but is not one well-formed
                            // element throws to the caller. A missing password attribute leaves
                            // strTemp empty, which decodes to an empty password.
                            GetAttributeVal(oComment.Range.Text, "password", ref strTemp);
                            m_ProtectionPassword = this.SimpleDecrypt(strTemp);
                            // Passed by ref straight into the field. GetAttributeVal assigns only
                            // when the attribute exists, so a comment without sections keeps the
                            // value from an earlier comment or request.
                            GetAttributeVal(oComment.Range.Text, "sections", ref m_ProtectionSections);
                        }
                    }
            }

            // The caller gets back the input XML with every valid elterixObject tag from the template
            // appended.
            XML = m_xmlDoc.ToString();
            m_oWordDoc.TrackRevisions = bTrackRevisions;
            TerminateWord();

            return true;
        }

        /// <summary>
        /// Succeeds only when the header yields source, output and zoomFactor, both paths pass the
        /// shape check in ValidatePath, and the source extension maps to a Word document, Word
        /// template or HTML file. For example, a source ending in .htm passes and one ending in
        /// .xlsx does not.
        /// </summary>
        internal bool InitDocumentParams(ref string XML)
        {
            if (!GetHeaderAttributes())
                return false;

            if (!ValidatePath(m_HeaderSource) || !ValidatePath(m_HeaderOutput))
                return false;

            FileType FileTypeIn = GetFileType(m_HeaderSource);
            if ((FileTypeIn != FileType.WordDocument && FileTypeIn != FileType.WordTemplate) && FileTypeIn != FileType.HtmlFile)
                return false;

            return true;
        }

        /// <summary>
        /// Quits Word, drops the COM and XML references and forces garbage collection. With
        /// cleanResources it also empties m_oComtCol; only GenerateDocument passes true, which is
        /// why the list built by GetRequiredReports is still there when the second pass starts.
        /// </summary>
        internal bool TerminateWord(bool cleanResources = false)
        {
            string timeMsg;
            AsposeWrapper.GetLogTimeMsg(DESIGN_DOCUMENT_DEBUG_TITLE + "Terminate word process", m_startTick, out timeMsg);
            ElterixLogger.Instance.DefaultLogger.WriteInfo(timeMsg);

            // Removing from the end keeps the remaining indexes valid while the collection
            // shrinks.
            if (cleanResources)
                for (int i = m_oComtCol.Count() - 1; i >= 0; i--)
                    m_oComtCol.RemoveAt(i);

            if (m_oWordApp != null)
            {
                Word._Application wordApp = m_oWordApp;
                try
                {
                    Word._Application app = wordApp;
                    // saveChanges false quits without saving, so any output must already have been
                    // written by SaveAs in GenerateWordDocument; the opened source is not saved
                    // here.
                    object saveChanges = false;
                    object originalFormat = false;
                    object routeDocument = false;
                    app.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                    Marshal.ReleaseComObject(wordApp);
                }
                catch
                {
                    // A failed Quit is only logged; the fields below are still cleared, so the
                    // next pass starts a fresh Word application.
                    ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to terminate word process");
                }
            }
            m_oWordDoc = null;
            m_oWordApp = null;
            m_xmlDoc = null;
            // The two collect-and-wait rounds run the finalizers of COM wrappers that are no
            // longer referenced, releasing their hold on the Word process; the second round picks
            // up objects freed by the finalizers of the first.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            return true;
        }

        internal bool LoadXML(string XML)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Load xml document");

            try
            {
                // On a parse failure m_xmlDoc is left as it was, which after a TerminateWord is
                // null.
                m_xmlDoc = XDocument.Parse(XML);
            }
            catch
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to load xml document");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Lets failure paths write return ExitApp(): Word is shut down and false is returned.
        /// Unlike the end of GenerateDocument, it does not empty m_oComtCol.
        /// </summary>
        internal bool ExitApp()
        {
            TerminateWord();
			return false;
		}

        /// <summary>
        /// Reads the first header element found anywhere in the XML. A missing header, or a header
        /// missing source, output or zoomFactor, throws inside the try (by indexing an empty list
        /// or reading Value of a null attribute) and turns into false.
        /// </summary>
        internal bool GetHeaderAttributes()
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Read xml header attributes (input and output file names)");

            try
            {
                // The query runs again for each ToList call below; all three use element 0, so any
                // later header elements are ignored.
                var headerElements = from e1 in m_xmlDoc.Descendants("header")
                                     select new
                                     {
                                         sourceFile = e1.Attribute("source").Value,
                                         outputFile = e1.Attribute("output").Value,
                                         zoomFactor = e1.Attribute("zoomFactor").Value
                                     };

                m_HeaderSource = headerElements.ToList()[0].sourceFile.ToString();
                m_HeaderOutput = headerElements.ToList()[0].outputFile.ToString();
                ValidateZoomFactor(headerElements.ToList()[0].zoomFactor.ToString(), out m_zoomFactor);
            }
            catch
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to load xml header attributes (input and output file names)");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks only the shape of the path: a file name must be present and its extension must be
        /// three or four characters long. Whether the file exists is not checked.
        /// </summary>
        internal bool ValidatePath(string filePath)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Validate design document file path");

            // The program folder is prefixed only for this check; the caller's string and the
            // stored header value stay unchanged.
            if (!Path.IsPathRooted(filePath))
                filePath = StartPath + "\\" + filePath;

            if (string.IsNullOrEmpty(Path.GetFileName(filePath))) 
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Wrong file path (" + filePath + ")"); 
                return false;
            } 

            int fileSize = filePath.Length;
            // The path passes when a dot sits four or five characters from the end. "out.doc" has
            // its dot at length-4 and "out.docx" at length-5, so both pass. "out.md" has its dot
            // at length-3 and fails, as does a name with no dot.
            if ((fileSize <= 4) || (filePath[fileSize - 4] != '.' && filePath[fileSize - 5] != '.')) 
            {
                ElterixLogger.Instance.DefaultLogger.WriteError (DESIGN_DOCUMENT_DEBUG_TITLE + "Wrong file path (" + filePath + ")"); 
                return false;
            } 

            return true;
        }

        /// <summary>
        /// Accepts any integer of zero or more. "150" gives 150 and true, while "-5" parses and is
        /// then rejected with an error log and false.
        /// </summary>
        internal bool ValidateZoomFactor(string zoomFactor, out int zoomFactorNum)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Validate design document zoom factor");

            zoomFactorNum = ZOOM_FACOR_DEFALUT;

            bool isValid = int.TryParse(zoomFactor, out zoomFactorNum);
            if (zoomFactorNum < 0)
                isValid = false;

            if (!isValid)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError (DESIGN_DOCUMENT_DEBUG_TITLE + "zoom factor is not a valid number (" + zoomFactor + ")"); 
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps the text after the last dot, trimmed and upper-cased, to a FileType.
        /// "C:\out\Report.Docx" gives DOCX and so WordDocument. ".xlsx" and ".dotm" fall through to
        /// OtherFile, as does "C:\a.b\report", whose last dot belongs to a folder name and yields
        /// "B\REPORT".
        /// </summary>
        internal FileType GetFileType(string FilePath)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Get file type");

            if (!FilePath.Contains("."))
                return FileType.OtherFile;

            string fileExtention = FilePath.Substring(FilePath.LastIndexOf(".") + 1).Trim().ToUpper();
            switch (fileExtention)
            {
                case "DOC" : case "DOCX":
                    return FileType.WordDocument; 
                case "DOT" : case "DOTX":
                    return FileType.WordTemplate; 
                case "XLS" : 
                    return FileType.ExcelFile; 
                case "HTML" : case "HTM" :
                    return FileType.HtmlFile; 
                case "TXT" : 
                    return FileType.TextFile; 
                case "JPG" : case "JIF" : case "EMF" : 
                    return FileType.ImageFile; 
                case "MHT" : 
                    return FileType.MHTFile; 
                default : 
                    return FileType.OtherFile; 
            }
        }

        /// <summary>
        /// Opens m_HeaderSource hidden in the Word instance, or creates a new hidden document from
        /// it when it is a template, and leaves the result in m_oWordDoc.
        /// </summary>
        internal bool InitializeWordDoc()
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Initalize design document");

            object oType; 
            object oNull;
            object oTrue;
            object oFalse;

            // The test is case-sensitive. Only names ending in upper-case .DOT or .DOTX create a
            // new document from the template; any other name, including one ending in .dotx, is
            // opened directly with Documents.Open.
            if (this.m_HeaderSource.EndsWith(".DOT") || this.m_HeaderSource.EndsWith(".DOTX"))
            {
                oType = this.m_HeaderSource;
                oNull = Type.Missing;
                oTrue = Type.Missing;
                oFalse = false;
                // The arguments are Template, NewTemplate, DocumentType and Visible, so this
                // creates a hidden document based on the template, and revision marks are then not
                // shown.
                m_oWordDoc = m_oWordApp.Documents.Add(ref oType, ref oNull, ref oTrue, ref oFalse);
                m_oWordDoc.ShowRevisions = false;
            }
            else
            {
                oType = m_HeaderSource;
                oNull = Type.Missing;
                oTrue = false;
                oFalse = Type.Missing;

                // Here oTrue holds false and oFalse holds Type.Missing. In Open's parameter order
                // that passes ReadOnly false as the third argument and Visible false as the
                // twelfth, and every other argument is Type.Missing.
                m_oWordDoc = m_oWordApp.Documents.Open(
                    ref oType, 
                    ref oNull, 
                    ref oTrue, 
                    ref oFalse, 
                    ref oFalse, 
                    ref oFalse, 
                    ref oFalse, 
                    ref oFalse, 
                    ref oFalse, 
                    ref oFalse, 
                    ref oFalse, 
                    ref oTrue, 
                    ref oNull, 
                    ref oFalse, 
                    ref oFalse, 
                    ref oFalse);

                ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Iteration over design document comments");
                // Only the non-template branch reads elterixGlobalParameters here. When that
                // comment yields a password and the opened document is protected, the document is
                // unprotected with that password.
                foreach (Word.Comment oComment in m_oWordDoc.Comments)
                {
                    if ((oComment.Range != null))
                        if ((oComment.Range.Text != null))
                            if (oComment.Range.Text.StartsWith("<elterixGlobalParameters"))
                            {
                                string strTemp = string.Empty;
                                GetAttributeVal(oComment.Range.Text, "password", ref strTemp);
                                m_ProtectionPassword = this.SimpleDecrypt(strTemp);
                                if (!m_ProtectionPassword.Equals(string.Empty))
                                {
                                    if (m_oWordDoc.ProtectionType != Word.WdProtectionType.wdNoProtection)
                                    {
                                        ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Unprotect design document");

                                        Word.Document doc = m_oWordDoc;
                                        oFalse = m_ProtectionPassword;
                                        doc.Unprotect(ref oFalse);
                                        // Returning here skips the three settings below, so an
                                        // unprotected document keeps its revision tracking and
                                        // as-you-type checking as Word opened them.
                                        return true;
                                    }
                                }
                            }
                }

                // Turns off revision tracking and background spelling and grammar checks for the
                // rest of the run; the template branch leaves these settings alone.
                m_oWordDoc.TrackRevisions = false;
                m_oWordApp.Options.CheckGrammarAsYouType = false;
                m_oWordApp.Options.CheckSpellingAsYouType = false;
            }
            return true;
        }

        /// <summary>
        /// Parses the Word version string, such as "16.0", into a float; a string that does not
        /// parse gives 0. GenerateWordDocument compares the result with 12.
        /// </summary>
        internal float GetLocalWordVersion()
        {
            float fWordVersion = 0;
            float.TryParse(m_oWordApp.Version, out fWordVersion);
                
            return fWordVersion;
        }
        
        /// <summary>
        /// Ensures the list nodes exist, checks the type attribute and appends a copy of the tag.
        /// Types are compared after trimming and upper-casing, so " excel " is accepted. WORD
        /// passes this check, but GenerateWordDocument has no branch for it, so such objects are
        /// paired with their comment and only reach the comment removal step.
        /// </summary>
        internal bool AddTag(ref string TagContent)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Add tag for design document");

            if (!AddMainNodes())
                return false;

            var type = string.Empty;
            var templatePath = string.Empty;
            var filePath = string.Empty;
            // Like every string-overload call, these parse TagContent before any try block, so
            // text that is not well-formed XML throws to GetRequiredReports; a missing type leaves
            // the variable empty and is rejected below.
            GetAttributeVal(TagContent, "type", ref type);
            GetAttributeVal(TagContent, "templatePath", ref templatePath);
            GetAttributeVal(TagContent, "filePath", ref filePath);

            if (type.Equals(string.Empty))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Attribute type is empty");
                return false;
            }

            if (!type.Trim().ToUpper().Equals("HTML") & !type.Trim().ToUpper().Equals("EXCEL") & !type.Trim().ToUpper().Equals("FIELD") &  !type.Trim().ToUpper().Equals("WORD") & !type.Trim().ToUpper().Equals("PARAGRAPH"))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Wrong attribute type");
                return false;
            }

            // The tag is parsed and copied, and the copy is appended to the first
            // elterixObjectList, which AddMainNodes, called first, has created when it was
            // missing.
            XElement tag = new XElement(XElement.Parse(TagContent));
            var nodeTag = (from e1 in m_xmlDoc.Descendants("elterixObjectList") select e1).FirstOrDefault();

            if (nodeTag != null)
                nodeTag.Add(tag);

            return true;
        }

        /// <summary>
        /// Parses the text with XElement.Parse before delegating. The parse sits outside the other
        /// overload's try block, so malformed input throws to the caller instead of returning
        /// false.
        /// </summary>
        internal bool GetAttributeVal(string XML, string attrName, ref string attrVal)
        {
            return GetAttributeVal(XElement.Parse(XML), attrName, ref attrVal);
        }
        /// <summary>
        /// Finds attributes whose name matches exactly, including case, and copies the first match.
        /// When none matches, attrVal keeps the value it came in with and false is returned, which
        /// is why callers reset their variables to string.Empty before each lookup.
        /// </summary>
        internal bool GetAttributeVal(XElement xmlElement, string AttrName, ref string attrVal)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Get attribute value for " + AttrName);

            try
            {
                var retVal = from x in xmlElement.Attributes()
                             where x.Name.ToString().Equals(AttrName)
                             select new
                             {
                                 TemplateName = x.Value.ToString()
                             };

                if (retVal.Count() > 0)
                    attrVal = retVal.ToList()[0].TemplateName;
                else
                {
                    ElterixLogger.Instance.DefaultLogger.WriteWarning(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to get attribute value for " + AttrName);
                    return false;
                }
            }

            catch
            {
                ElterixLogger.Instance.DefaultLogger.WriteWarning(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to get attribute value for " + AttrName);
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Folder of the running executable, used by ValidatePath to check relative paths.
        /// </summary>
        internal static string StartPath
        {
            get
            {
                return Application.StartupPath;
            }
        }

        /// <summary>
        /// Decodes by reducing each character's code by its position in the string. For example,
        /// "ace" gives 'a'-0, 'c'-1 and 'e'-2, which is "abc". An empty input gives an empty
        /// result.
        /// </summary>
        internal string SimpleDecrypt(string str2Decode)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Decrypt password for design document");

            string strOut = string.Empty;
            for (int i = 0; i < (str2Decode.Length ); i++)
            {
                try
                {
                    // When the reduced code falls below 0, Convert.ToChar throws. That character
                    // is then dropped with a warning and decoding goes on with the next one, so
                    // the result can be shorter than the input.
                    strOut = strOut + Convert.ToChar(Convert.ToInt32(str2Decode.Substring(i, 1)[0]) - i).ToString();
                }

                catch
                {
                    ElterixLogger.Instance.DefaultLogger.WriteWarning(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to decrypt Decrypt password");
                }

            }

            return strOut;
        }

        /// <summary>
        /// This makes sure elterixDocDefinitions/body/elterixObjectList exists, creating body and the list
        /// when missing. It fails only when the elterixDocDefinitions root is absent.
        /// </summary>
        internal bool AddMainNodes()
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Add nodes for design document xml file");

            var nodeRoot = (from e1 in m_xmlDoc.Descendants("elterixDocDefinitions") select e1).FirstOrDefault();
            if (nodeRoot == null)
                return false;

            // Both body and elterixObjectList are looked up anywhere in the document, so existing
            // nodes at other depths are reused rather than new ones being created under the root.
            var nodeBody = (from e1 in m_xmlDoc.Descendants("body") select e1).FirstOrDefault();
            if (nodeBody == null)
            {
                nodeBody = new XElement("body");
                nodeRoot.Add(nodeBody);
            }

            var nodeList = (from e1 in m_xmlDoc.Descendants("elterixObjectList") select e1).FirstOrDefault();
            if (nodeList == null)
            {
                nodeList = new XElement("elterixObjectList");
                nodeBody.Add(nodeList);
            }

            return true;
        }

        /// <summary>
        /// Converts the source into a single MHT file at the output path with images embedded;
        /// GenerateDocument uses it when the output extension is MHT. Exceptions from the converter
        /// are swallowed and treated like a zero result.
        /// </summary>
        internal bool GenerateMHTDocument(string XML)
        {
            string timeMsg;
            AsposeWrapper.GetLogTimeMsg(DESIGN_DOCUMENT_DEBUG_TITLE + "Generate MHT document", m_startTick, out timeMsg);
            ElterixLogger.Instance.DefaultLogger.WriteInfo(timeMsg);

            ChilkatMHT chilkatMHT = new ChilkatMHT();

            chilkatMHT.UnlockComponent("CHILKAT_UNLOCK_CODE");
            chilkatMHT.EmbedImages = 1;

            int iOK = 0;
            try
            {
                iOK = chilkatMHT.GetAndSaveMHT(this.m_HeaderSource, m_HeaderOutput);
            }
            catch
            {}
            // A result of 0, or an exception that left iOK at 0, is logged and gives false.
            if (iOK == 0)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to generate MHT document");
                return false;
            }

            chilkatMHT = null;
            return true;
        }

        /// <summary>
        /// Finds the last row, counted from row 1 of the sheet, that holds a non-empty value
        /// between the two columns. It returns -1 for a null sheet, and 1 when no such row is found
        /// or reading the values fails.
        /// </summary>
        internal int GetLastReportRow(Excel._Worksheet oWorkSheet, string FirstCol, string LastCol)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Get report last row index");

            if (oWorkSheet == null)
                return -1;
            // The scan covers 20 rows beyond the used-row count; with 40 used rows, rows 1 to 60
            // are read.
            int rowCount = oWorkSheet.UsedRange.Rows.Count + 20;

            // Only the first letter of each column name is used, and 'A' (code 65) maps to 1. So
            // "C" gives 3, "AB" gives 1, and a lower-case letter gives a number 32 higher.
            int startIdx = FirstCol[0] - 64;
            int endIdx = LastCol[0] - 64;

            Excel.Range oRange = oWorkSheet.Range[oWorkSheet.Cells[1, startIdx], oWorkSheet.Cells[rowCount, endIdx]];
            Array data = null;
            try
            {
                // Reading Value of a multi-cell range returns a 1-based two-dimensional array.
                // Array row i is sheet row i, and sheet column j sits at array column j -
                // (startIdx - 1); with FirstCol "C", column C is array column 1.
                data = (Array)oRange.Value[Excel.XlRangeValueDataType.xlRangeValueDefault];
                // Rows are walked from the bottom up, so the first non-empty cell found gives the
                // last used row; a cell holding only an empty string counts as empty.
                for (int i = rowCount; i >= 1; i--)
                    for (int j = startIdx; j <= endIdx; j++)
                    {
                        if ((i >= 1 & i <= data.GetLength(0)) & (j >= startIdx - 1 & j <= data.GetLength(1)))
                            if (data.GetValue(i, j - (startIdx - 1)) != null)
                                if (System.Convert.ToString(data.GetValue(i, j - (startIdx - 1))) != string.Empty)
                                {
                                    ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Finished GetLastReportRow");
                                    return i;
                                }
                    }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }

            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Finished GetLastReportRow");
            return 1;
        }

        /// <summary>
        /// Returns true only when every row of the range is hidden: bHidden is set as soon as a
        /// visible row is seen, and the result is its negation. Rows that are hidden, hidden and
        /// visible give false; a range with no rows gives true.
        /// </summary>
        internal bool RangeIsHidden(ref Excel.Range oRange)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Check if range is hidden");

            var bHidden = false;
            for (int i = 1; i<= oRange.Rows.Count; i++)
                if (!oRange.Rows[i].Hidden)
                    bHidden = true;

            return !bHidden;
        }

        /// <summary>
        /// For each table inside the range it can fit the table to the window, then draws outset
        /// 0.75 pt borders in automatic colour on the outer and inner edges and sets only the line
        /// style on the two diagonals. Each property is set in its own try, so one failure does not
        /// stop the others, and the method always returns true.
        /// </summary>
        internal bool SetCommentContent(ref Word.Range CommentRange, bool AutoFit = true)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Set comment content (" + CommentRange.Text + ")");

            foreach (Word.Table oTable in CommentRange.Tables)
            {
                if (AutoFit)
                {
                    try { oTable.AllowAutoFit = true; }
                    catch
                    { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set comment content) fail to define AutoFit property"); }

                    try { oTable.AutoFitBehavior(Word.WdAutoFitBehavior.wdAutoFitWindow); }
                    catch
                    { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set comment content) fail to define AutoFitBehavior property"); }
                }

                SetTableBorder(oTable, Word.WdBorderType.wdBorderLeft, true, true, true);
                SetTableBorder(oTable, Word.WdBorderType.wdBorderRight, true, true, true);
                SetTableBorder(oTable, Word.WdBorderType.wdBorderTop, true, true, true);
                SetTableBorder(oTable, Word.WdBorderType.wdBorderBottom, true, true, true);
                SetTableBorder(oTable, Word.WdBorderType.wdBorderHorizontal, true, true, true);
                SetTableBorder(oTable, Word.WdBorderType.wdBorderVertical, true, true, true);
                SetTableBorder(oTable, Word.WdBorderType.wdBorderDiagonalDown, true, false, false);
                SetTableBorder(oTable, Word.WdBorderType.wdBorderDiagonalUp, true, false, false);

                try { oTable.Borders.Shadow = false; }
                catch
                { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set comment content) fail to set shadow property"); }

                // These set Word's global default border options, not this table's borders. They
                // are applied once per table, so a range without tables leaves the defaults as
                // they were.
                Word.Global oGlobal = new Word.Global();

                try { oGlobal.Options.DefaultBorderLineStyle = Word.WdLineStyle.wdLineStyleOutset; }
                catch
                {ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set comment content) fail to set line style"); }

                try { oGlobal.Options.DefaultBorderLineWidth = Word.WdLineWidth.wdLineWidth075pt; }
                catch 
                { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set comment content) fail to set line width"); }

                try { oGlobal.Options.DefaultBorderColor = Word.WdColor.wdColorAutomatic; }
                catch
                { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set comment content) fail to set color"); }
            }

            return true;
        }

        /// <summary>
        /// Sets the line style, width and colour of one border kind, each only when its flag is
        /// true and each in its own try, so a border that Word rejects for one property still gets
        /// the others.
        /// </summary>
        internal void SetTableBorder(Word.Table oTable, Word.WdBorderType border, bool bSetLieStyle, bool bLineWidth, bool bColor)
        {
            if (bSetLieStyle)
            {
                try
                {
                    oTable.Borders[border].LineStyle = Word.WdLineStyle.wdLineStyleOutset;
                }
                catch
                { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set comment content) fail to set line style"); }
            }

            if (bLineWidth)
            {
                try
                {
                    oTable.Borders[border].LineWidth = Word.WdLineWidth.wdLineWidth075pt;
                }
                catch
                { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set comment content) fail to set line width"); }
            }

            if (bColor)
            {
                try
                {
                    oTable.Borders[border].Color = Word.WdColor.wdColorAutomatic;
                }
                catch
                { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set comment content) fail to set color"); }
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="MyRange">Is is the MS Word range object in which to insert the HTML File</param>
        /// <param name="fileName">Is the HTML File Name</param>
        /// <param name="IsIcon">Indicates whether to paste the HTML file as an icon</param>
        /// <param name="IconCaption">Indicates the Icon Caption</param>
        /// <returns>True / False depending on the outcome of the Process</returns>
        internal bool InsertHTMLFile(ref Word.Range MyRange, ref string fileName, ref bool IsIcon, ref string IconCaption, float graphicsFactor = 1.0f)
        {
            if ((MyRange == null))
                return false;

            string timeMsg;

            if (IsIcon)
            {
                AsposeWrapper.GetLogTimeMsg(DESIGN_DOCUMENT_DEBUG_TITLE + "Insert HTML file into design document as icon", m_startTick, out timeMsg);
                ElterixLogger.Instance.DefaultLogger.WriteInfo(timeMsg);

                try
                {
                    MyRange.Select();
                    // Only the first inline shape in the range is removed before the icon is
                    // added, so a range holding several shapes keeps the rest.
                    if (MyRange.InlineShapes.Count > 0)
                        MyRange.InlineShapes[1].Delete();

                    // Adds the file as a non-linked OLE object of class mhtmlfile shown as an
                    // icon, taking icon 1 from the program file in GetExploerPath and using
                    // IconCaption as the label.
                    MyRange.InlineShapes.AddOLEObject("mhtmlfile", fileName, false, true, GetExploerPath, 1, IconCaption, Type.Missing);
                }
                catch
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to insert HTML file content into design document");
                    return false;
                }
            }

            else
            {
                AsposeWrapper.GetLogTimeMsg(DESIGN_DOCUMENT_DEBUG_TITLE + "Insert HTML file into design document", m_startTick, out timeMsg);
                ElterixLogger.Instance.DefaultLogger.WriteInfo(timeMsg);

                try
                {
                    MyRange.Select();
                    // Inserts the file's content at the range, then rescales inline shapes; an
                    // exception in either step is logged and gives false.
                    MyRange.InsertFile(fileName, "", false, false, false);
                    EnhanceHtmlGraphics(graphicsFactor);
                }
                catch
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to insert HTML file content into design document");
                    return false;
                }
           }

            return true;
        }

        /// <summary>
        /// Scaling happens only when the page is wider than 9999 points. In that case every inline
        /// shape in the whole document, not only the ones just inserted, is scaled by 0.9, so a 200
        /// by 100 shape becomes 180 by 90.
        /// </summary>
        internal void EnhanceHtmlGraphics(float graphicsFactor = 1)
        {
            if (m_oWordDoc.PageSetup.PageWidth > 9999)
            {
                graphicsFactor = (float)0.9;
                foreach (var shape in m_oWordDoc.InlineShapes)
                {
                    var inlineShape = (shape as Word.InlineShape);
                    inlineShape.Width = (float)graphicsFactor * inlineShape.Width;
                    inlineShape.Height = (float)graphicsFactor * inlineShape.Height;
                }
            }
        }

        /// <summary>
        /// Replaces the text under a comment with FieldValue and puts a new comment with the same
        /// text over the result, so the later removal steps still find it. Each Word step has its
        /// own try, so a failed step is logged and the rest still run; the method returns false
        /// only for a null comment.
        /// </summary>
        internal bool InsertField(ELTERIXComment CurrentComment, ref string FieldValue)
        {
            string timeMsg;
            AsposeWrapper.GetLogTimeMsg(DESIGN_DOCUMENT_DEBUG_TITLE + "Insert field into design document" + FieldValue, m_startTick, out timeMsg);
            ElterixLogger.Instance.DefaultLogger.WriteInfo(timeMsg);

            //Check comment existence
            if ((CurrentComment == null))
                return false;

            //Set the range to be added the content
            Word.Range oRange = CurrentComment.Scope;
            // CommentEnd holds the start of the comment's scope; after the scope is cut and the
            // new text written, the range is reset to run from this start to its new end. The
            // value is trimmed, so "  42 " becomes "42", and an empty or blank value becomes a
            // single space so that the re-added comment has text to cover.
            int CommentEnd = oRange.Start;

            //Insert the Content
            if ((CurrentComment.CommentObj != null))
            {
                //Cut the comment from the document
                try { CurrentComment.Scope.Cut(); }
                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert field) fail to cut comment"); }

                //Delete the comment
                try { CurrentComment.CommentObj.Delete(); }
                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert field) fail to delete comment"); }

                //Set the field value
                try { oRange.Text = (string.IsNullOrEmpty(FieldValue) || FieldValue.Trim().Equals(string.Empty)) ? " " : FieldValue.Trim(); }
                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert field) fail to set comment text"); }

                //Reset Range
                try { oRange.SetRange(CommentEnd, oRange.End); }
                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert field) fail to set object range"); }

                //Re-add the comment
                try { m_oWordDoc.Comments.Add(oRange, CurrentComment.Text); }
                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert field) fail to add object"); }
            }

            AsposeWrapper.GetLogTimeMsg(DESIGN_DOCUMENT_DEBUG_TITLE + "finished inserting field" + FieldValue, m_startTick, out timeMsg);
            ElterixLogger.Instance.DefaultLogger.WriteInfo(timeMsg);
            return true ;
        } 

        /// <summary>
        /// Fixed program path, used only as the icon source for HTML objects shown as icons.
        /// </summary>
        internal string GetExploerPath
        {
            get { return "C:\\Program Files\\Internet Explorer\\iexplore.exe"; }
        }
        /// <summary>
        /// Reads the Path value of Excel's App Paths registry entry and appends EXCEL.EXE,
        /// returning an empty string when the key or the value is absent. It is used as the icon
        /// source for Excel objects shown as icons.
        /// </summary>
        internal string GetExcelApplicationPath
        {
            get 
            {
                Microsoft.Win32.RegistryKey softwareKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\\\Microsoft\\\\Windows\\\\CurrentVersion\\\\App Paths\\\\EXCEL.EXE");
                if (softwareKey == null)
                    return string.Empty;
                
                object retVal = softwareKey.GetValue("Path");
                if (retVal != null)
                    return retVal.ToString() + "EXCEL.EXE";

                return string.Empty;
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="CurrentComment">The comment whose range receives the MS Excel File</param>
        /// <param name="fileName">The file name to insert in the document</param>
        /// <param name="IsIcon">Indicates whether to paste as an icon</param>
        /// <param name="IconCaption">The icon caption associated with the icon</param>
        /// <param name="bCommentVisible">Indicates whether to paste the file or just remove the comment tag</param>
        /// <returns>True / False depending on the outcome of the Process</returns>
        internal bool InsertExcelFile(ELTERIXComment CurrentComment, ref string fileName
                                      , ref bool IsIcon
                                      , ref string IconCaption
                                      , ref bool bCommentVisible
                                      , ref string TableStyle
                                      , ref string TablePageBreakRow
                                      , ref bool bSetWebStyle)
        {
            // Replaces the comment's range with either an Excel icon or the content of the
            // workbook's sheets. It then re-adds the comment with its saved text, formats the
            // pasted tables and shuts down the Excel process it started. Most Word and Excel
            // failures are logged rather than returned, and the method returns false only for a
            // null comment.
            string timeMsg;
            AsposeWrapper.GetLogTimeMsg(DESIGN_DOCUMENT_DEBUG_TITLE + "Insert Excel file into design document" + fileName, m_startTick, out timeMsg);
            ElterixLogger.Instance.DefaultLogger.WriteInfo(timeMsg);

            //Check comment existence
            if ((CurrentComment == null))
                return false;

            string TableFitBehavior = string.Empty;
            bool bHidden = false;
            Excel.Workbook oWB = null; 
            Excel.Worksheet oWS;
            Word.InlineShape oInline = null;
            Excel.Range oData = null; 
            Word.Range oRange;
            int CommentEnd;
            short k;
            string SheetCaption;
            string IconPath = string.Empty; 
            string classType = string.Empty;
            string TablesPageErr = string.Empty;
            string[] TableRows;
            bool bBlank = false;
            Excel.Application oExcelApp = null;
            oRange = CurrentComment.Scope;
            // CommentEnd is the start of the comment's scope; each later SetRange stretches the
            // range from here to its current end so it covers whatever was pasted. An empty range
            // first gets a single space.
            CommentEnd = oRange.Start;
            m_oWordDoc.Activate();
            if (string.IsNullOrEmpty(oRange.Text))
                oRange.Text = " ";

            // Selects, cuts and deletes the original comment. CurrentComment.Text, saved by
            // GenerateWordDocument, is used later to put an identical comment back.
            if ((CurrentComment.CommentObj != null))
            {
                //Select the comment scope
                try { CurrentComment.Scope.Select(); }
                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert Excel) fail to select comment in scope"); }

                //Cut the comment from the document
                try { CurrentComment.Scope.Cut(); }
                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert Excel) fail to cut comment"); }

                //Delete the comment
                try { CurrentComment.CommentObj.Delete(); }
                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert Excel) fail to delete comment"); }
            }

            //Insert as icon or paste the content
            if (IsIcon)
            {
                ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Paste Excel file as icon");

                // When bCommentVisible is false, no icon is added and oInline stays null, so the
                // range reset below falls into its catch and the comment is re-added on the
                // unchanged range.
                if (bCommentVisible)
                {
                    m_oWordDoc.Activate();
                    SheetCaption = "Excel.Sheet." + classType;
                    IconPath = GetExcelApplicationPath;
                    oInline = oRange.InlineShapes.AddOLEObject("Excel.Sheet." + classType, fileName, false, true, IconPath, 1, IconCaption);
                }

                //First reset the Range
                try { oRange.SetRange(oInline.Range.Start, oInline.Range.End); }
                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set comment content) fail to set object range"); }

                //Re-add the comment
                try { m_oWordDoc.Comments.Add(oRange, CurrentComment.Text); }
                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set comment content) fail to add object to document"); }
            }
            else
            {
                //Paste the content from the clip board
                ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Paste Excel file content");

                bool FileExist = File.Exists(fileName);
                if (! FileExist)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteInfo(DESIGN_DOCUMENT_DEBUG_TITLE + "Failed to create Excel file(" + fileName + ").");
                }

                if (bCommentVisible && FileExist)
                {
                    try
                    {
                        oExcelApp = new Excel.Application();
                        oWB = oExcelApp.Workbooks.Open(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing
                                                             , Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                        // Sheets are processed from last to first, and each one's content is
                        // pasted at the same range.
                        for (int i = oWB.Worksheets.Count; i >= 1; i--)
                        {
                            bHidden = false;
                            bBlank = false;
                            oWS = oWB.Worksheets[i];
                            string printArea = oWS.PageSetup.PrintArea;
                            if (!string.IsNullOrEmpty(printArea))
                            {
                                printArea = printArea.Replace("$", "");
                                // A print area such as "$A$1:$F$40" becomes "A1:F40", is split on
                                // ':' and loses its row digits, giving columns A and F. The copied
                                // range is then A2 down to the row found by GetLastReportRow, so
                                // row 1 is never copied.
                                TableRows = printArea.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.TrimEnd("0123456789".ToCharArray())).ToArray();
                                oData = oWS.Range[TableRows[0] + "2:" + TableRows[1] + GetLastReportRow(oWS, TableRows[0], TableRows[1]).ToString()];
                                // A print-area range whose rows are all hidden is marked hidden
                                // and nothing is copied; a one-row range with merged cells is
                                // unmerged before copying.
                                if (RangeIsHidden(ref oData))
                                {
                                    bHidden = true;
                                }
                                else
                                {
                                    if ((bool)(oData.Rows.Count == 1 & oData.MergeCells))
                                        oData.MergeCells = false;

                                    oData.Copy(Type.Missing);
                                }
                            }
                            else
                            {
                                // Without a print area, the sheet is treated as blank when cell O1
                                // (row 1, column 15) holds "999"; otherwise its whole used range
                                // is copied.
                                if (oWS.Cells[1, 15].Value == "999")
                                    bBlank = true;
                                else
                                    oWS.UsedRange.Copy(Type.Missing);
                            }

                            oRange.Select();
                            // A hidden or blank sheet leaves a single space in the range;
                            // otherwise the clipboard is pasted and each table in the range is
                            // fitted to its content.
                            if (bBlank | bHidden)
                            {
                                oRange.Text = " ";
                            }
                            else
                            {
                                oRange.Paste();
                                for (int iTable = 1; iTable <= oRange.Tables.Count; iTable++)
                                    oRange.Tables[iTable].AutoFitBehavior(Word.WdAutoFitBehavior.wdAutoFitContent);
                            }

                            //Reset Range
                            try { oRange.SetRange(CommentEnd, oRange.End); }
                            catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set comment content) fail to set object range"); }

                            // Charts are pasted after the table. The selection moves down one
                            // line, and each chart is selected, copied and pasted inline as a
                            // metafile picture before the selection moves to the next line; the
                            // range is then stretched again from CommentEnd.
                            if (oWS.ChartObjects(Type.Missing).Count > 0)
                            {
                                m_oWordDoc.Application.Selection.MoveDown(Word.WdUnits.wdLine, 1, Word.WdMovementType.wdMove);
                                for (k = 1; k <= oWS.ChartObjects(Type.Missing).Count; k++)
                                {
                                    //------------------------ Select Range
                                    try { oWS.ChartObjects(k).Select(); }
                                    catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert Excel) fail to select chart objects from scope"); }

                                    //------------------------ Copy Range
                                    try { oWS.ChartObjects(k).Copy(); }
                                    catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert Excel) fail to copy chart objects"); }

                                    //------------------------ Word Paste Special
                                    try { m_oWordDoc.Application.Selection.PasteSpecial(Type.Missing, false, Word.WdOLEPlacement.wdInLine, false, Word.WdPasteDataType.wdPasteMetafilePicture, Type.Missing, Type.Missing); }
                                    catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert Excel) fail to paste chart objects"); }

                                    //------------------------ Move Cursot
                                    try { m_oWordDoc.Application.Selection.GoTo(Word.WdGoToItem.wdGoToLine, Word.WdGoToDirection.wdGoToNext, 1, Type.Missing); }
                                    catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert Excel) fail to move cursor"); }
                                }

                                //Reset Range
                                try { oRange.SetRange(CommentEnd, oRange.End); }
                                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert Excel) fail to set object range"); }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteInfo(DESIGN_DOCUMENT_DEBUG_TITLE + "Failed to insert Excel file(" + fileName + "). " + ex.Message);
                    }
                }
                else
                    bHidden = true;

                //Clear the range
                if ((bHidden) && (!bCommentVisible))
                    oRange.Text = " ";

                // bHidden is true when the object is not shown, when the file is missing, or when
                // the last sheet handled (the workbook's first) had only hidden rows; bBlank
                // likewise reflects that sheet. The range is stretched from CommentEnd and the
                // saved comment is re-added over it, and for hidden or blank content the text is
                // then emptied.
                try { oRange.SetRange(CommentEnd, oRange.End); }
                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert Excel) fail to set object range");}

                //Paste comment
                try { m_oWordDoc.Comments.Add(oRange, CurrentComment.Text); }
                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Insert Excel) fail to add object to document"); }

                //Remove if necessary
                if ((bHidden | bBlank))
                    oRange.Text = string.Empty;

                //Set web style (Transfrom table to view page)
                if (bSetWebStyle)
                {
                    bool bFit;
                    // bFit is true for an empty value or FitToPageWidth, which makes
                    // SetCommentContent fit each table to the window.
                    if (TableFitBehavior.Trim().Equals("FitToPageWidth") | string.IsNullOrEmpty(TableFitBehavior.ToString().Trim()))
                        bFit = true;
                    else
                        bFit = false;
                   
                    SetCommentContent(ref oRange, bFit);
                }

                //Format tble
                SetTablesStyle(ref oRange, ref TableStyle, ref TablePageBreakRow, ref TablesPageErr);
                
                // The workbook and Excel are opened only when the object is shown and the file
                // exists; the null checks cover the case where the file was missing.
                if (bCommentVisible)
                {
                    //-------------------------------- Close Process
                    try 
                    {
                        if ((oWB != null))
                        {
                            oWB.Application.DisplayAlerts = false;
                            // Closes without saving and with alerts off, so Excel does not ask
                            // whether to save the workbook.
                            oWB.Close(false, Type.Missing, Type.Missing);
                        }
                    }
                    catch (Exception ex)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteInfo(DESIGN_DOCUMENT_DEBUG_TITLE + "Failed to close excel process (" + fileName + "). " + ex.Message);
                    }

                    if ((oExcelApp != null))
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Kill excel process");
                        int processId = 0;
                        // The process id is read from Excel's window handle before Quit, and that
                        // process is then killed, so the Excel instance ends even while COM
                        // references to it are still alive.
                        GetWindowThreadProcessId(oExcelApp.Hwnd, out processId);

                        oExcelApp.Quit();
                        Process.GetProcessById(processId).Kill();

                        oExcelApp = null;
                    }
                }
            }

            //Close Object
            oInline = null;
            AsposeWrapper.GetLogTimeMsg(DESIGN_DOCUMENT_DEBUG_TITLE + "Finished inserting"+ fileName, m_startTick, out timeMsg);
            ElterixLogger.Instance.DefaultLogger.WriteInfo(timeMsg);

            return true;
        }

        /// <summary>
        /// Marks rows taken from TablePageBreakRow, in every table of the range, as allowed to
        /// break across pages and as repeated heading rows. It returns false for a null range, an
        /// empty value, or a value that is not a number and does not contain '-' with at least two
        /// characters.
        /// </summary>
        internal bool SetTablesStyle(ref Word.Range CommentRange,ref string TableStyle,ref string TablePageBreakRow, ref string errMsg)
        {
            ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Set table style");

            //Check the existence of the range
            if ((CommentRange == null))
                return false;

            //Abort if there are no Rows defined
            if (string.IsNullOrEmpty(TablePageBreakRow.Trim()))
                return false;

            string[] strRows;
            float fVal;
            bool isNumeric = float.TryParse(TablePageBreakRow, out fVal);
            // "3-5" splits into {"3","5"}. A plain number is doubled first, so "4" becomes "4-4"
            // and then {"4","4"}. "-3" contains '-' and splits into {"3"} alone.
            if ((TablePageBreakRow.Contains("-") && TablePageBreakRow.Length > 1))
                strRows = TablePageBreakRow.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            
            else
                if (isNumeric)
                {
                    TablePageBreakRow = TablePageBreakRow + "-" + TablePageBreakRow;
                    strRows = TablePageBreakRow.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                    return false;

            //Iterater over the tables
            foreach (Word.Table oTable in CommentRange.Tables)
            {
                if ((oTable.Rows.Count >= strRows.GetUpperBound(0)) && (strRows.GetLowerBound(0) <= strRows.GetUpperBound(0)))
                {
                    // GetUpperBound(0) is the last index, 1 for two entries, so the loop runs only
                    // for i = 0 and only the first number is applied: "3-5" marks row 3, "4" marks
                    // row 4 and "-3" marks nothing. The condition above also requires the table to
                    // have at least as many rows as that upper bound.
                    for (int i = strRows.GetLowerBound(0); i < strRows.GetUpperBound(0); i++)
                    {
                        isNumeric = float.TryParse(strRows[i], out fVal);
                        if (isNumeric)
                        {
                            //Allow the row to break across pages
                            try
                            {
                                // -1 is Word's True for these properties. The cast truncates a
                                // fractional value, so "2.5" marks row 2, and a row number past
                                // the end of the table throws into the catch.
                                oTable.Rows[(int)fVal].AllowBreakAcrossPages = -1;
                            }
                            catch
                            {
                                ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set table style) fail to set 'AlloBreakPage' property"); 
                            }

                            //Strech the header upper-bound to appear in every page
                            try
                            {
                                oTable.Rows[(int)fVal].HeadingFormat = -1;
                            }
                            catch
                            {
                                ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "(Set table style) fail to set 'Heightformat' property"); 
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <param name="XML">XML with html and files to be inserted</param>
        /// <returns>False when the document could not be initialized</returns>
        internal bool GenerateDocument(string XML, bool bSxMode = false)
        {
            // Returns false only when setup fails (Word, the XML, the header or opening the
            // source). A failed MHT conversion or Word generation calls ExitApp but still falls
            // through to TerminateWord(true) and returns true. Output types other than MHT, Word
            // document or Word template get nothing beyond setup and cleanup.
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Start Generate complete Document");

            string timeMsg;
            AsposeWrapper.GetLogTimeMsg(DESIGN_DOCUMENT_DEBUG_TITLE + "Generate design document", m_startTick, out timeMsg);
            ElterixLogger.Instance.DefaultLogger.WriteInfo(timeMsg);

            m_oWordApp = new Word.Application();
            if (m_oWordApp == null)
                return ExitApp();

            if (!LoadXML(XML))
                return ExitApp();

            if(!InitDocumentParams(ref XML))
                return ExitApp();
            
            //when the output file is an MHT file, the source is converted by the Chilkat component,
            //otherwise the Word document is generated from the template.
            
            FileType TypeOut = GetFileType(m_HeaderOutput);
            // An MHT output converts m_HeaderSource directly, so no comments are processed on this
            // path and the Word instance is only started and closed.
            if (TypeOut == FileType.MHTFile)
            {
                if (!GenerateMHTDocument(XML))
                    ExitApp();
            }
            else if ((TypeOut == FileType.WordTemplate | TypeOut == FileType.WordDocument))
                {
                    if ((m_oWordApp == null))
                        return ExitApp();
    
                    //open the template
                    if (!InitializeWordDoc())
                        return ExitApp();

                    if (!GenerateWordDocument(XML, bSxMode))
                        ExitApp();
                }

            // This cleanup empties m_oComtCol, so another GenerateDocument needs a fresh
            // GetRequiredReports first.
            TerminateWord(true);
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Finish Generate complete Document");
            
            return true;
        }
        #endregion

        /// <summary>
        /// Walks the recorded comments and replaces each one's content according to its paired
        /// elterixObject node. It then updates tables of contents, removes comments, applies form
        /// protection and saves to m_HeaderOutput. It returns false when the list nodes are
        /// missing, when an HTML conversion fails outside sx mode, or when saving fails.
        /// </summary>
        internal bool GenerateWordDocument(string XML, bool bSxMode = false)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Start Generate design document");

            //Define Variables
			int position = 0;
            int iOK = 0;
			
            string type;
            string strFileName;
            string strBlobField;
            string filePath;
            string IconPath = string.Empty;
            string IconCaption = string.Empty;
            string isIcon;
            string width; 
            string removeComments;
            string removeAllComments;
            string processMHT;
            string graphicsSupport;
            bool bTrackRevisions;
            bool bIsIcon = false;
            bool bRemoveComments;
            bool bRemoveAllComments;
            bool bShowObject;
            bool bProcessMHTOnSeparatedProcess = false;
            string tblStyle = string.Empty;
            string setWebStyle; //Flag to discover if this should be converted to simple web style
            bool bSetWebStyle;
            string tableRows = string.Empty;

            float enhancedGraphicsSupport = ENHANCED_GRAPHICS_DEFAULT_FACTOR;

            Word.Comment oComment = null;
            // Revision tracking is switched off so the replacements are not recorded as revisions,
            // and it is restored after the loop.
            bTrackRevisions = m_oWordDoc.TrackRevisions;
            m_oWordDoc.TrackRevisions = false;

            // One converter instance is unlocked once and reused for every HTML object in the
            // loop.
            ChilkatMHT chilkatMHT = new ChilkatMHT();
            chilkatMHT.UnlockComponent("CHILKAT_UNLOCK_CODE");
            int iCommentIdx = 0;
			bool bShowComments = true;
            // Overwritten for every object that is not ignored, from that object's removeComments
            // attribute.
            bool bForceRemoveAllComments = true;

            if (!AddMainNodes())
                return false;
            var nodeList = (from e1 in m_xmlDoc.Descendants("elterixObjectList") select e1).FirstOrDefault();
            if (nodeList == null)
                return false;
            var nodes = from e1 in nodeList.Descendants("elterixObject") select e1;

            if (nodes == null)
                return false;
            // Only elterixObject elements under the first elterixObjectList are paired, and their
            // document order decides which comment each one serves.
            List<XElement> linqNodeList = nodes.ToList<XElement>();

            //for each comment
            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Iteration over design document comments");
            // Comments are paired with elterixObject nodes by position. The n-th entry of m_oComtCol
            // that is not ignored reads its attributes from the n-th node of the list. The counter
            // does not move on for ignored entries, and the loop stops once the nodes run out.
            foreach (ELTERIXComment nodeComment in m_oComtCol)
            {
                // Comments left over once every node has been used are not touched.
                if (iCommentIdx >= linqNodeList.Count)
                    break;

                try
                {
                    // A comment index that no longer exists in the opened document makes the
                    // lookup throw. That entry is skipped with continue, which also skips the
                    // counter step at the end, so its node goes to the next entry.
                    oComment = m_oWordDoc.Comments[nodeComment.CommentIdx];
                }
                catch
                {
                    continue;
                }

                if (!nodeComment.Ignore)
                {
                    //Get Values
                    isIcon = string.Empty;
                    GetAttributeVal(linqNodeList[iCommentIdx], "showObject", ref isIcon);
                    // A showObject of "1", or a missing attribute, shows the object; any other
                    // value, such as "0" or "true", hides it.
                    bShowObject = isIcon.Equals("1") || isIcon.Equals(string.Empty);

                    tblStyle = string.Empty; 
                    GetAttributeVal(linqNodeList[iCommentIdx], "tableStyle", ref tblStyle);

                    type = string.Empty; 
                    GetAttributeVal(linqNodeList[iCommentIdx], "type", ref type);

                    isIcon = string.Empty; 
                    tableRows = string.Empty; 
                    setWebStyle = string.Empty;

                    GetAttributeVal(linqNodeList[iCommentIdx], "setWebStyle", ref setWebStyle);
                    // Only "1" turns web styling on.
                    bSetWebStyle = setWebStyle.Equals("1");

                    GetAttributeVal(linqNodeList[iCommentIdx], "tablePageBreakRow", ref tableRows);
                    strFileName = string.Empty; 
                    filePath = string.Empty;
                    strBlobField = string.Empty;

                    IconCaption = string.Empty; 
                    width = string.Empty; 

                    tblStyle = tblStyle.ToUpper().Trim();
                    type = type.ToUpper().Trim();
                    tblStyle = tblStyle.ToUpper().Trim();
                    isIcon = isIcon.ToUpper().Trim();
                    tableRows = tableRows.ToUpper().Trim();
                    // FIELD objects read only value, and PARAGRAPH objects read no file
                    // attributes; every other type reads the file, icon, MHT and graphics
                    // attributes below.
                    if (type.Equals("FIELD"))
                    {
                        GetAttributeVal(linqNodeList[iCommentIdx],"value",ref strBlobField);
                    }
                    else if (!type.Equals("PARAGRAPH"))
                    {
                        strFileName = string.Empty; 
                        filePath = string.Empty;
                        IconCaption = string.Empty; 
                        strBlobField = string.Empty; 
                        width = string.Empty;
                        processMHT = string.Empty; 
                        graphicsSupport = string.Empty;

                        GetAttributeVal(linqNodeList[iCommentIdx],"templatePath",ref strFileName);
                        GetAttributeVal(linqNodeList[iCommentIdx],"filePath",ref filePath);
                        GetAttributeVal(linqNodeList[iCommentIdx],"IsIcon",ref isIcon);
                        GetAttributeVal(linqNodeList[iCommentIdx],"IconCaption",ref IconCaption);
                        GetAttributeVal(linqNodeList[iCommentIdx],"width",ref width);
                        GetAttributeVal(linqNodeList[iCommentIdx],"ProcessMHT",ref processMHT);
                        GetAttributeVal(linqNodeList[iCommentIdx],"enhancedGraphicsSupport",ref graphicsSupport);

                        bool bBoolTemp = false;
						// bool.TryParse accepts only the words true or false, in any case. So
						// IsIcon="True" shows an icon, while IsIcon="1" or a missing attribute
						// does not; ProcessMHT is read the same way.
						bIsIcon = (string.IsNullOrEmpty(isIcon) || (!bool.TryParse(isIcon, out bBoolTemp))) ? false : bBoolTemp;
						bBoolTemp = false;
						bProcessMHTOnSeparatedProcess = (string.IsNullOrEmpty(processMHT) || (!bool.TryParse(processMHT, out bBoolTemp))) ? false : bBoolTemp;
						// A missing or non-numeric enhancedGraphicsSupport falls back to 1, while
						// "0.5" gives 0.5.
						if (!float.TryParse(graphicsSupport, out enhancedGraphicsSupport))
							enhancedGraphicsSupport = ENHANCED_GRAPHICS_DEFAULT_FACTOR;
                    }

                    removeComments = string.Empty; 
                    GetAttributeVal(linqNodeList[iCommentIdx],"removeComments",ref removeComments);
                    bRemoveComments = false;
                    // Only removeComments="true", in any case, deletes this object's comment right
                    // after insertion; anything else leaves it for the final step.
                    bForceRemoveAllComments = (string.IsNullOrEmpty(removeComments) || (!bool.TryParse(removeComments, out bRemoveComments))) ? false : bRemoveComments;
                    
                    removeAllComments = string.Empty; 
                    GetAttributeVal(linqNodeList[iCommentIdx], "removeAllComments",ref removeAllComments);

                    if (!bShowComments)
                    {
                        bRemoveAllComments = false;
                        bShowComments = (string.IsNullOrEmpty(removeAllComments) || (!bool.TryParse(removeAllComments, out bRemoveAllComments))) ? false : bRemoveAllComments;
                    }
 
                    // The comment's COM objects and text are stored on the entry so the insert
                    // helpers can cut the comment and put an identical one back after changing its
                    // scope.
                    nodeComment.CommentObj = oComment;
                    nodeComment.Range = oComment.Range;
                    nodeComment.Scope = oComment.Scope;
                    nodeComment.Reference = oComment.Reference;
                    nodeComment.Text = oComment.Range.Text;

                    // Because && binds tighter than ||, a type of HTM alone copies filePath into
                    // strFileName, while HTML also needs an empty templatePath and a filePath
                    // ending in upper-case .HTM or .HTML.
                    if (type.Equals("HTM") || type.Equals("HTML") && strFileName.Equals(string.Empty) && !filePath.Equals(string.Empty) && (filePath.EndsWith(".HTM") || filePath.EndsWith(".HTML")))
                       strFileName = filePath; 

                    switch (type.ToUpper().Trim())
                    {
                        case "HTML":
                            //Insert Text from File
                            if (bShowObject)
                            {
                                chilkatMHT.EmbedImages = 1;
                                // Word version 12 or later gets UseCids 0, and older versions get
                                // 1.
                                chilkatMHT.UseCids = GetLocalWordVersion() >= (float)12 ? 0 : 1;

                                // For a filePath such as "C:\r\a.html", IconPath becomes ".html",
                                // and the MHT file is "C:\r\a.mht", made by replacing that
                                // extension text in the path.
                                if (filePath.EndsWith(".HTML") || filePath.EndsWith(".html") || filePath.EndsWith(".htm"))
                                    IconPath = filePath.Substring(filePath.LastIndexOf(".")); 

                                try 
                                {
                                    // With ProcessMHT true, the conversion runs in a separate
                                    // process under the two-minute limit; otherwise the shared
                                    // converter writes the MHT file beside the HTML file.
                                    if (bProcessMHTOnSeparatedProcess)
                                        iOK = GenerateMHTOnSeparatedProcess(filePath) == true ? 1 : 0;
                                    else
                                        iOK = chilkatMHT.GetAndSaveMHT(filePath, filePath.Replace(IconPath, ".mht"));
                                }
                                catch
                                {
                                    ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Faile to convert HTML to MHT");
                                }
                                
                                // iOK carries the conversion result, and only 1 leads to
                                // insertion.
                                if (iOK == 1)
                                {
                                    // The MHT content goes into the comment's scope. The reference
                                    // range is then stretched back to the scope's original start,
                                    // the comment is deleted, and a new one with the saved text is
                                    // added over the widened reference.
                                    position = nodeComment.Scope.Start;
                                    var scope = nodeComment.CommentObj.Scope;
                                    var strContentToInsert = filePath.Replace(IconPath, ".mht");

                                    InsertHTMLFile(ref scope,ref strContentToInsert, ref bIsIcon, ref IconCaption, enhancedGraphicsSupport);
                                    try
                                    {
                                        nodeComment.Reference.SetRange(position, nodeComment.Reference.End);
                                    }
                                    catch 
                                    {
                                        ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to set MHT range");
                                    }
                                    try
                                    {
                                        nodeComment.CommentObj.Delete();
                                    }
                                    catch 
                                    {
                                        ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to delete MHT comment");
                                    }
                                    try
                                    {
                                        m_oWordDoc.Comments.Add(nodeComment.Reference, nodeComment.Text);
                                    }
                                    catch 
                                    {
                                        ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to add MHT comment object");
                                    }
                                }
                                else
                                {
                                    // Outside sx mode, one failed conversion ends the whole method
                                    // with false before anything is saved; in sx mode the object
                                    // is left as it was.
                                    if (!bSxMode)
                                        return false;
                                }
                            }

                            else
                            {
                                // For a hidden HTML object, the scope is replaced by a space, the
                                // comment is deleted and re-added over the range from the old
                                // start, and the scope text is then cleared.
                                position = nodeComment.Scope.Start;
                                try
                                {
                                    nodeComment.Scope.Select();
                                }
                                catch { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to select html object"); }

                                nodeComment.Scope.Text = " ";
                                //----------- Delete the Comment
                                try { nodeComment.CommentObj.Delete(); }
                                catch 
                                    { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to delete html object"); }

                                try { nodeComment.Reference.SetRange(position, nodeComment.Scope.End); }
                                catch 
                                    { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to set html range"); }

                                try { m_oWordDoc.Comments.Add(nodeComment.Reference, nodeComment.Text); }
                                catch 
                                    { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to add html object"); }

                                nodeComment.Scope.Text = null;
                            }
                            break;
                        case "EXCEL":
                            // bShowObject is passed as bCommentVisible, so a hidden Excel object
                            // is cleared rather than inserted.
                            InsertExcelFile(nodeComment, ref filePath, ref bIsIcon, ref IconCaption, ref bShowObject, ref tblStyle, ref tableRows, ref bSetWebStyle);   
                            break;
                        case "FIELD":
                            //Insert field value
                            if (bShowObject)
                                InsertField(nodeComment, ref strBlobField);
                            break;
                        case "PARAGRAPH":
                            m_oWordDoc.Comments[nodeComment.CommentIdx].Scope.Select();
                            // Word's Font.Hidden takes 1 to hide and 0 to show, so a paragraph
                            // whose showObject is not "1" is hidden but stays in the document.
                            m_oWordDoc.Application.Selection.Font.Hidden = bShowObject ? 0 : 1 ;
                            break;
                    }
                    //Remove Comment
                    try
                    {
                        // This deletes whichever comment now sits at the recorded index; the
                        // inserts above delete and re-add comments, which can change which comment
                        // that is. A failure is only logged.
                        if (bForceRemoveAllComments)
                        {
                            m_oWordDoc.Comments[nodeComment.CommentIdx].Delete();
                        }
                    }
                    catch (Exception ex)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteWarning(DESIGN_DOCUMENT_DEBUG_TITLE + "elterixDocument.GenerateWordDocument() cannot delete comment\n", ex);
                    }
                }
                if (!nodeComment.Ignore)
                    iCommentIdx += 1;
            }

            // Page numbers in every table of contents are refreshed after the inserts have changed
            // the page layout.
            foreach (Word.TableOfContents oTOC in m_oWordDoc.TablesOfContents)
            {
                oTOC.UpdatePageNumbers();
            }

            m_oWordDoc.TrackRevisions = bTrackRevisions;
            // Comments are hidden in the view of the saved document.
            m_oWordDoc.ActiveWindow.View.ShowComments = false;

            //Remove all comments?
            try
            {
                // When bShowComments is true, every remaining comment, including those re-added by
                // the insert helpers, is deleted before saving; a failure is only logged.
                if (bShowComments)
                    m_oWordDoc.DeleteAllComments();
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteWarning(DESIGN_DOCUMENT_DEBUG_TITLE + "elterixDocument.GenerateWordDocument() cannot delete all comments\n", ex);
            }

            m_oWordApp.WordBasic.DisableAutoMacros(0);

            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Protect design document");

            // Protection is applied only when a non-empty password was read from an
            // elterixGlobalParameters comment.
            if (m_ProtectionPassword != string.Empty)
            {
                // With a sections list such as "1,3", every section is first cleared and then
                // sections 1 and 3 are protected for forms. An entry that is not a number or is
                // out of range is logged and skipped.
                if (!string.IsNullOrEmpty(m_ProtectionSections))
                {
                    var SectionsArr = m_ProtectionSections.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (Word.Section oSection in m_oWordDoc.Sections)
                        oSection.ProtectedForForms = false;

                    foreach (var sSection in SectionsArr)
                    {
                        try
                        {
                            int Section = Convert.ToInt32(sSection);
                            m_oWordDoc.Sections[Section].ProtectedForForms = true;
                        }
                        catch
                        {  ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to protect document"); }
                    }
                }
                else
                {
                    // Without a list, every section is protected for forms.
                    foreach (Word.Section oSection in m_oWordDoc.Sections)
                        oSection.ProtectedForForms = true;
                }

                Word.Document doc = m_oWordDoc;
                object noReset = false;
                object password = m_ProtectionPassword;
                object useIRM = Type.Missing;
                object enforceStyleLock = Type.Missing;
                // Form-field protection allows edits only in the form fields of protected
                // sections; noReset false lets Word reset form fields to their default values
                // while protecting.
                doc.Protect(Word.WdProtectionType.wdAllowOnlyFormFields, ref noReset, ref password, ref useIRM, ref enforceStyleLock);
            }

            ElterixLogger.Instance.DefaultLogger.WriteDebug(DESIGN_DOCUMENT_DEBUG_TITLE + "Save design document file");
            // The header's zoom is applied to the active pane just before saving.
            m_oWordDoc.ActiveWindow.ActivePane.View.Zoom.Percentage = m_zoomFactor;
            try
            {
                Word.Document doc = m_oWordDoc;
                object outputFile = m_HeaderOutput;
                // wdFormatDocumentDefault writes the default format whatever extension the output
                // name has. A failed save is logged, and the method returns false.
                object fileFormat = Word.WdSaveFormat.wdFormatDocumentDefault;
                object missing = Type.Missing;
                doc.SaveAs(ref outputFile, ref fileFormat, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
            }
            catch 
            { ElterixLogger.Instance.DefaultLogger.WriteError(DESIGN_DOCUMENT_DEBUG_TITLE + "Fail to save design document file"); return false; }

            XML = m_xmlDoc.ToString();
            chilkatMHT = null;
			oComment= null;
            ElterixLogger.Instance.DefaultLogger.WriteDebug("Finish to generate design document");

            return true;
        }

        /// <summary>
        /// Prepares the shared MHT serializer for the file, writes its data and runs the external
        /// conversion within REPORT_PROCESS_TIME_LIMIT_MSEC; either step failing gives false.
        /// </summary>
        internal bool GenerateMHTOnSeparatedProcess(string strFilePath)
        {
            var process = ReportDataSerializationMHT.GetInstance;
            process.Init(strFilePath, false);
           
            if (!ReportDataSerialization.SerializeReportData(process))
                return false;

            if (!process.RunProcess(REPORT_PROCESS_TIME_LIMIT_MSEC, ProceeRunType.MHT))
                return false;

            return true;
        }

        #endregion
    }
}
