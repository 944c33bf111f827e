/*
 * Prepares Word documents through Open XML and runs a separate report process. A temp working copy
 * of a source file goes under the user's application data folder. Colors are turned into hex fills
 * or Word highlight values, a DataTable becomes a bordered table with shaded header cells, an
 * inline picture is built from an image relationship id, and unapplied replacement keys are
 * logged. For the report process, a request object is serialized to a binary file next to the
 * executable, the process is started with that file's path and an anonymous pipe handle, and a
 * result framed by marker lines is read back. The binary file path and the lazily built color map
 * are static state shared by every caller.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using ZenraFen;
using Solbetia.Documents.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;

namespace Solbetia.Documents.Utils
{
    public class DocumentService
    {
        /// <summary>
        /// Relative path with a trailing backslash, placed under the ApplicationData folder by
        /// GetDocumentTempFolder.
        /// </summary>
        protected const string DocumentFolderPath = "Solbetia\\DesignXpert\\Documents\\";

        protected const string DocumentTempFile = "tempDoc";

        protected const string ProcessExeName = "Solbetia.Documents.ReportProcess.exe";

        protected const string BinaryFileName = "Solbetia.Documents.BinaryData.dat";

        /// <summary>
        /// Empty until HighlightConverter's first call fills it, then reused by all later calls.
        /// </summary>
        protected static Dictionary<System.Drawing.Color, DocumentFormat.OpenXml.Wordprocessing.HighlightColorValues> ColorConvertMap;

        internal const string AngleBracketBegin = "<";

        internal const string AngleBracketEnd = ">";

        internal const string UnderScoreSpace = "_";

        internal const string Space = " ";

        internal const string Backslash = "\\";

        /// <summary>
        /// Has no closing bracket on purpose: GetTableCaptionPrefix appends "_", the caption text
        /// and "&gt;".
        /// </summary>
        internal const string TablePrefix = "<ElterixTableStart";

        internal const string TablePostfix = "<ElterixTableEnd";

        internal const string DocExtension = ".docx";

        /// <summary>
        /// The child process must write its result between a line starting with PipeStart and one
        /// starting with PipeEnd; GetFuncReturnValue ignores anything outside them.
        /// </summary>
        public const string PipeStart = "PIPE_START_SYNC";

        public const string PipeEnd = "PIPE_END_SYNC";


        /// <summary>
        /// Resolved beside the running executable, so the report process must be deployed in the
        /// same folder.
        /// </summary>
        internal static string ProcessExePath
        {
            get
            {
                return Path.Combine(Application.StartupPath, ProcessExeName);
            }
        }

        /// <summary>
        /// One fixed file: SerializeData overwrites it, the child process gets it as its quoted
        /// first argument, and DeSerializeData reads it back.
        /// </summary>
        protected static string BinaryFilePath
        {
            get
            {
                return Path.Combine(Application.StartupPath, BinaryFileName);
            }
        }







        internal static string GetDocumentTempFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), DocumentFolderPath);
            }
        }

        internal static string GetTempDocFile
        {
            get
            {
                // For example "...\AppData\Roaming\Solbetia\DesignXpert\Documents\tempDoc.docx"
                // under the current user's profile.
                return Path.Combine(GetDocumentTempFolder, DocumentTempFile) + DocExtension;
            }
        }

        /// <summary>
        /// Always returns false so callers can write "return Error(...)"; logs only when message is
        /// non-empty, appending ": errDesc" when a description is given.
        /// </summary>
        internal static bool Error(string message, string errDesc = null)
        {
            if (!string.IsNullOrEmpty(message))
                LoggerWrapper.WriteWarning(
                    (string.IsNullOrEmpty(errDesc) ? message : message + ": " + errDesc));
            return false;
        }

        /// <summary>
        /// Returns false on an empty source path, on a leftover temp file that cleanup cannot
        /// remove, or on a copy IOException; tempFilePath is passed by ref but never reassigned
        /// here.
        /// </summary>
        internal static bool CreateTempFile(string filePath, ref string tempFilePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return false;

            if (File.Exists(tempFilePath))
            {
                // Runs the cleanup on a task and blocks until it finishes; it removes every file
                // in the temp folder and the folder itself, not only this file.
                Task.Factory.StartNew(() => DocumentService.DeleteTemporaryFiles()).Wait();
                if (File.Exists(tempFilePath))
                    return false;
            }

            var documentTempFolder = GetDocumentTempFolder;
            // Needed because DeleteTemporaryFiles deletes the folder along with its files.
            if (!Directory.Exists(documentTempFolder))
            {
                Directory.CreateDirectory(documentTempFolder);
            }

            try
            {

                // File.Copy without overwrite throws IOException if the target appeared meanwhile;
                // the read-only flag is cleared so the copy can be edited.
                File.Copy(filePath, tempFilePath);
                AsposeWrapper.SetFileReadOnly(tempFilePath, false);
            }
            catch (IOException ex)
            {


                // When the message says the source is in use, retries with a stream copy whose
                // source is opened with ReadWrite and Delete sharing, so a file another process
                // holds open can still be read; exceptions from the retry are swallowed and
                // control then logs the original message and returns false.
                if (ex.Message.Contains("in use"))
                {
                    try
                    {
                        using (var source = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                        using (var target = new FileStream(tempFilePath, FileMode.Create, FileAccess.Write))
                            source.CopyTo(target);
                    }
                    catch (Exception)
                    {
                    }

                }
                return Error(ex.Message);
            }

            return true;
        }

        /// <summary>
        /// Records the source's read-only flag, clears it for the copy and puts it back on both the
        /// failure and success paths; an existing target is overwritten and the target is made
        /// writable.
        /// </summary>
        protected static bool CopyFile(string filePathSource, string filePathTarget)
        {
            bool isReadOnly = DXUtils.IsFileReadOnly(filePathSource);
            DXUtils.SetFileReadOnly(filePathSource, false);

            try
            {
                File.Copy(filePathSource, filePathTarget, true);
            }
            catch (Exception ex)
            {
                if (isReadOnly)
                    DXUtils.SetFileReadOnly(filePathSource, true);
                return Error(ex.Message);
            }

            if (isReadOnly)
                DXUtils.SetFileReadOnly(filePathSource, true);
            DXUtils.SetFileReadOnly(filePathTarget, false);
            return true;
        }

        /// <summary>
        /// With bSleep the call first blocks for 10 seconds. Any exception, including a missing
        /// temp folder making Directory.GetFiles throw, yields false instead of propagating.
        /// </summary>
        public static bool DeleteTemporaryFiles(bool bSleep = false)
        {
            if (bSleep)
                Thread.Sleep(10000);

            try
            {

                Directory.GetFiles(GetDocumentTempFolder).ToList().
                    ForEach(file => AsposeWrapper.DeleteFile(file));
                AsposeWrapper.DeleteDirectory(GetDocumentTempFolder);
            }
            catch
            {


                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds "#RRGGBB" from the red, green and blue bytes and ignores alpha, e.g.
        /// Color.FromArgb(255, 128, 0) gives "#FF8000"; the default empty Color gives "#000000".
        /// The string converts implicitly to StringValue.
        /// </summary>
        internal static StringValue HexConverter(System.Drawing.Color color)
        {
            string hex = null;
            try
            {
                hex = "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
            }
            catch
            {
                return string.Empty;
            }
            return hex;
        }

        /// <summary>
        /// Maps a color to the highlight value of the same name. System.Drawing.Color equality also
        /// compares names, so Color.Red matches but Color.FromArgb(255, 0, 0) does not; unmatched
        /// colors yield HighlightColorValues.None, never null.
        /// </summary>
        internal static HighlightColorValues? HighlightConverter(System.Drawing.Color color)
        {
            if (ColorConvertMap == null)
            {
                ColorConvertMap = new Dictionary<System.Drawing.Color, HighlightColorValues>();

                foreach (HighlightColorValues value in Enum.GetValues(typeof(HighlightColorValues)))
                {
                    // Color.FromName turns each enum name into a color key; the ContainsKey check
                    // skips a name that was already added, so duplicates do not throw.
                    var col = System.Drawing.Color.FromName(value.ToString());

                    if (ColorConvertMap != null && !ColorConvertMap.ContainsKey(col))
                        ColorConvertMap.Add(col, value);
                }
            }
            return (HighlightColorValues?)((ColorConvertMap != null && ColorConvertMap.ContainsKey(color)) ? ColorConvertMap[color] : HighlightColorValues.None);
        }

        /// <summary>
        /// Returns null for null input, otherwise one entry per replacement key, all starting at
        /// false; WriteReplaceMapErrorsToLogger later reports every key still false.
        /// </summary>
        internal static Dictionary<IElterixDocText, bool> CreateLoggingMap(Dictionary<IElterixDocText, IElterixDocObject> replaceDataCollection)
        {
            Dictionary<IElterixDocText, bool> replaceValueStatus = null;

            if (replaceDataCollection == null)
                return null;

            replaceValueStatus = new Dictionary<IElterixDocText, bool>();

            replaceDataCollection.Keys.ToList().ForEach(key => replaceValueStatus.Add(key, false));

            return replaceValueStatus;
        }

        /// <summary>
        /// Logs nothing for a null or empty map or when no entry is false; otherwise writes a
        /// header with the failure count and caption (empty when none), then one warning per failed
        /// key formatted through its ToString.
        /// </summary>
        internal static void WriteReplaceMapErrorsToLogger(Dictionary<IElterixDocText, bool> replaceValueStatus, string caption = null)
        {
            if (replaceValueStatus == null
                || replaceValueStatus.Count == 0)
                return;

            // Lazy query, evaluated again by both Count and ToList below.
            var failedCollection = replaceValueStatus.Keys.Where(key => replaceValueStatus[key].Equals(false));

            var failedCount = failedCollection.Count();
            if (failedCount == 0)
                return;

            LoggerWrapper.WriteWarning(string.Format(Resource.IDS_KEY_NOT_FOUND_HEADER, failedCount, string.IsNullOrEmpty(caption) ? string.Empty : caption));
            failedCollection.ToList().ForEach(key => LoggerWrapper.WriteWarning(string.Format(Resource.IDS_LOGGER_FAILED_TO_REPLACE_OBJECT, key)));
        }

        /// <summary>
        /// Returns null for a null DataTable. The default header color is the empty Color, which
        /// HexConverter turns into a "#000000" fill. brderSize goes to all six borders; Open XML
        /// measures border size in eighths of a point, so the default 10 is 1.25 pt.
        /// </summary>
        internal static Table CreateTable(DataTable dataTable, System.Drawing.Color headerBackgroungColor = new System.Drawing.Color(), uint brderSize = 10)
        {
            if (dataTable == null)
                return null;

            var table = new Table();

            table.AppendChild(new TableProperties(
                new TableBorders(
                    new TopBorder()
                    {
                        Val = new EnumValue<BorderValues>(BorderValues.Single),
                        Size = UInt32Value.FromUInt32(brderSize)
                    },
                    new BottomBorder()
                    {
                        Val = new EnumValue<BorderValues>(BorderValues.Single),
                        Size = UInt32Value.FromUInt32(brderSize)
                    },
                    new LeftBorder()
                    {
                        Val = new EnumValue<BorderValues>(BorderValues.Single),
                        Size = UInt32Value.FromUInt32(brderSize)
                    },
                    new RightBorder()
                    {
                        Val = new EnumValue<BorderValues>(BorderValues.Single),
                        Size = UInt32Value.FromUInt32(brderSize)
                    },
                    new InsideHorizontalBorder()
                    {
                        Val = new EnumValue<BorderValues>(BorderValues.Single),
                        Size = UInt32Value.FromUInt32(brderSize)
                    },
                    new InsideVerticalBorder()
                    {
                        Val = new EnumValue<BorderValues>(BorderValues.Single),
                        Size = UInt32Value.FromUInt32(brderSize)
                    }
                )
            ));

            // Built once and deep-cloned for each header cell, because an Open XML element can
            // belong to only one parent.
            var cellProps = SetTablePropertiesBackground(headerBackgroungColor);

            var headerRow = new TableRow();

            // The header row holds one cell per DataColumn, showing its ColumnName.
            foreach (var cell in dataTable.Columns.Cast<DataColumn>().Select((colHeader) =>
            new TableCell(new Paragraph(new Run(new Text(colHeader.ColumnName))))))
            {
                // The properties are added before the paragraph, so they are the first child of
                // the cell.
                cell.PrependChild(cellProps.CloneNode(true));
                headerRow.Append(cell);
            }

            table.Append(headerRow);

            // Data cells get no shading; each value is written through ToString, so a DBNull field
            // becomes an empty cell.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                var row = new TableRow();
                foreach (var cell in dataRow.ItemArray.Select((cell) =>
                new TableCell(new Paragraph(new Run(new Text(cell.ToString()))))))
                    row.Append(cell);
                table.Append(row);
            }

            return table;
        }

        internal static TableCellProperties SetTablePropertiesBackground(System.Drawing.Color backgroungColor)
        {
            TableCellProperties cellProps = new TableCellProperties();

            // Clear pattern with an automatic pattern color, so only Fill decides the cell's
            // background.
            var shade = new Shading() { Color = "Auto", Fill = HexConverter(backgroungColor), Val = ShadingPatternValues.Clear };

            cellProps.Append(shade);

            return cellProps;
        }
        /// <summary>
        /// Tags built here and in GetTableCaptionPostfix mark where a table belongs in the document
        /// text.
        /// </summary>
        internal static string GetTableCaptionPrefix(string text)
        {
            // Gives "<ElterixTableStart_" + text + ">", e.g. "Parts" gives "<ElterixTableStart_Parts>";
            // empty text gives null.
            return string.IsNullOrEmpty(text) ? null : TablePrefix + UnderScoreSpace + text + AngleBracketEnd;
        }

        internal static string GetTableCaptionPostfix(string text)
        {
            // Matches the start tag, e.g. "<ElterixTableEnd_Parts>".
            return string.IsNullOrEmpty(text) ? null : TablePostfix + UnderScoreSpace + text + AngleBracketEnd;
        }

        /// <summary>
        /// Builds an inline picture sized widthEmus by heightEmus (EMU, 914400 per inch) whose blip
        /// embeds the image by relationshipId. It takes two ids: uniqueId for DocProperties and
        /// uniqueId + 1 for the picture's drawing properties, so two images given ids 1 and 2 would
        /// both use 2.
        /// </summary>
        internal static Drawing CreateImage(WordprocessingDocument wordDoc, string relationshipId, long widthEmus, long heightEmus, int uniqueId)
        {
            // The cast from int happens without overflow checks, so a negative id wraps, e.g. -1
            // becomes 4294967295.
            uint pictureCount = (uint)uniqueId;

            var element =
                 new Drawing(
                     new DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline(
                         new DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent()
                         {
                             Cx = widthEmus,
                             Cy = heightEmus
                         },
                         new DocumentFormat.OpenXml.Drawing.Wordprocessing.EffectExtent()
                         {
                             LeftEdge = 0L,
                             TopEdge = 0L,
                             RightEdge = 500L,
                             BottomEdge = 500L
                         },
                         new DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties()
                         {
                             Id = pictureCount,
                             Name = "Picture 1"
                         },
                         new DocumentFormat.OpenXml.Drawing.Wordprocessing.NonVisualGraphicFrameDrawingProperties(
                             new DocumentFormat.OpenXml.Drawing.GraphicFrameLocks()
                             {
                                 NoChangeAspect = true
                             }),
                         new DocumentFormat.OpenXml.Drawing.Graphic(
                             new DocumentFormat.OpenXml.Drawing.GraphicData(
                                 new DocumentFormat.OpenXml.Drawing.Pictures.Picture(
                                     new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureProperties(
                                         new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualDrawingProperties()
                                         {
                                             Id = ++pictureCount,
                                             Name = "New Bitmap Image.jpg"
                                         },
                                         new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureDrawingProperties()),
                                     new DocumentFormat.OpenXml.Drawing.Pictures.BlipFill(
                                         new DocumentFormat.OpenXml.Drawing.Blip(
                                             new DocumentFormat.OpenXml.Drawing.BlipExtensionList(
                                                 new DocumentFormat.OpenXml.Drawing.BlipExtension()
                                                 {
                                                     Uri = "{28A0092B-C50C-407E-A947-70E740481C1C}"
                                                 })
                                         )
                                         {
                                             // Must be the id of the relationship from the
                                             // document part to the image part holding the picture
                                             // data.
                                             Embed = relationshipId,
                                             CompressionState =
                                             DocumentFormat.OpenXml.Drawing.BlipCompressionValues.Print
                                         },
                                         new DocumentFormat.OpenXml.Drawing.Stretch(
                                             new DocumentFormat.OpenXml.Drawing.FillRectangle())),
                                     new DocumentFormat.OpenXml.Drawing.Pictures.ShapeProperties(
                                         new DocumentFormat.OpenXml.Drawing.Transform2D(
                                             new DocumentFormat.OpenXml.Drawing.Offset()
                                             {
                                                 X = 500L,
                                                 Y = 500L
                                             },
                                             new DocumentFormat.OpenXml.Drawing.Extents()
                                             {
                                                 Cx = widthEmus,
                                                 Cy = heightEmus
                                             }),
                                         new DocumentFormat.OpenXml.Drawing.PresetGeometry(
                                             new DocumentFormat.OpenXml.Drawing.AdjustValueList()
                                         )
                                         { Preset = DocumentFormat.OpenXml.Drawing.ShapeTypeValues.Rectangle }))
                             )
                             { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" })
                     )
                     {
                         // The picture keeps 550 EMU of space from text on the left and right and
                         // none above or below.
                         DistanceFromTop = 0U,
                         DistanceFromBottom = 0U,
                         DistanceFromLeft = 550U,
                         DistanceFromRight = 550U,
                         EditId = "50D07946"
                     });

            return element;
        }


        /// <summary>
        /// Fails and logs when dataObject is null or binary serialization fails; a success
        /// overwrites whatever an earlier call left in the shared file.
        /// </summary>
        internal static bool SerializeData(ElterixSerializedObject dataObject)
        {
            if (dataObject == null || !DXUtils.SerializeBinary<ElterixSerializedObject>(dataObject, BinaryFilePath))
            {
                LoggerWrapper.WriteError(string.Format(Resource.IDS_FAILED_TO_SERIALIZE_DATA, dataObject?.MethodName.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads from the same file SerializeData writes; ref lets the deserializer give the caller
        /// a new object.
        /// </summary>
        public static bool DeSerializeData(ref ElterixSerializedObject dataObject)
        {
            if (!DXUtils.DesSrializeBinary<ElterixSerializedObject>(BinaryFilePath, ref dataObject))
            {
                LoggerWrapper.WriteError(string.Format(Resource.IDS_FAILED_TO_DESERIALIZE_DATA, dataObject?.MethodName.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// With data null nothing is serialized, so the child reads whatever the binary file
        /// already holds. Returns false when serialization fails, when the child reports "0", or
        /// when killing a still-running child throws.
        /// </summary>
        internal static bool RunProcessForInvokeMethod(ElterixSerializedObject data = null)
        {
            if (data != null)
                if (!SerializeData(data))
                    return false;

            var startInfo = new ProcessStartInfo
            {
                FileName = ProcessExePath,
                UseShellExecute = false,
            };

            bool status = true;

            using (AnonymousPipeServerStream pipeServer =
                new AnonymousPipeServerStream(PipeDirection.In, HandleInheritability.Inheritable))
            {
                // Arguments are the quoted binary file path, then the pipe's client handle as a
                // string; the handle is inheritable, which works because UseShellExecute is false.
                startInfo.Arguments =
                    string.Format("\"{0}\"", BinaryFilePath) + " " +
                    pipeServer.GetClientHandleAsString();

                using (Process reportProcess = Process.Start(startInfo))
                {
                    // The parent must drop its copy of the client handle once the child has it;
                    // otherwise the write end stays open here and ReadLine would never see end of
                    // stream after the child exits.
                    pipeServer.DisposeLocalCopyOfClientHandle();
                    // Reads the pipe before WaitForExit so a child writing more than the pipe
                    // buffer holds is not blocked while the parent waits.
                    status = GetFuncReturnValue(pipeServer);

                    if (reportProcess != null)
                    {
                        reportProcess.WaitForExit();
                        if (!reportProcess.HasExited)
                            try { reportProcess.Kill(); }
                            catch
                            {
                                LoggerWrapper.WriteError(Resource.IDS_FAILED_TO_KILL_PROCESS);
                                return false;
                            }
                    }
                }

            }
            return status;
        }

        /// <summary>
        /// Returns false only when exactly one line lies between the markers and it equals "0".
        /// Missing markers, zero lines or several lines give true, e.g. lines "PIPE_START_SYNC",
        /// "1", "PIPE_END_SYNC" give true.
        /// </summary>
        private static bool GetFuncReturnValue(AnonymousPipeServerStream pipe)
        {
            if (pipe == null)
                return true;

            List<string> val = new List<string>();
            // Disposing the reader also disposes the pipe stream; the caller's using block
            // disposes it again afterwards.
            using (var sr = new StreamReader(pipe))
            {
                string temp;
                // Skips lines until one starts with PipeStart; a null from ReadLine (pipe closed
                // before the marker) ends the loop.
                do
                    temp = sr.ReadLine();
                while (temp != null && !temp.StartsWith(PipeStart));

                // If no start marker was found, temp is already null and this loop adds nothing; a
                // missing end marker just reads until the child closes the pipe.
                while ((temp = sr.ReadLine()) != null && !temp.StartsWith(PipeEnd))
                {
                    val.Add(temp);
                }
            }
            if (val.Count != 1)
                return true;

            return (val[0].Equals("0")) ? false : true;
        }

    }
}
