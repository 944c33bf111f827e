/*
 * Extension methods that edit a Word document's Open XML tree in place to fill a template.
 * RebuildRunners regroups a paragraph's runs so that a tag between a begin and an end character
 * sits whole in one run, and CountRunnerWithTag counts the tags that result.
 * ReplaceParagraphObject and ReplaceTableObject then swap matching text for styled text, RTF
 * content, images or tables, with the table path going through UpdateTableData and AddRemoveRows.
 * Runs are split by cloning, so each piece keeps the original formatting, and AddSpaces moves
 * leading and trailing spaces into runs of their own marked to preserve space. Each image
 * insertion advances a caller-owned id counter by two.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Solbetia.Documents.Interfaces;

using A = DocumentFormat.OpenXml.Drawing;
using D = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using Color = System.Drawing.Color;

namespace Solbetia.Documents.Utils
{
    /// <summary>
    /// Holds no state of its own; every method works on the elements and objects passed in, plus
    /// DocumentService helpers.
    /// </summary>
    internal static class Extensions
    {
        /// <summary>
        /// Replaces only the run's Text children, so RunProperties and other children such as
        /// existing Breaks stay. Returns the same run so calls can be chained, as
        /// CloneNodeAfterSelf does with InsertAfterSelf.
        /// </summary>
        internal static Run ReplaceRunnerText(this Run run, Text newText, bool lineBreak = false)
        {
            run.RemoveAllChildren<Text>();
            if (!lineBreak)
                run.AppendChild(newText);
            else
            {
                // Splitting on all three line-ending forms handles mixed input. An empty string
                // yields one empty line, so the run still gets one Text.
                var lines = newText.Text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
                var counter = 0;
                lines.ToList().ForEach(line =>
                {
                    run.AppendChild(new Text(line));
                    // A Break goes between lines but not after the last: for "a\nb" the run ends
                    // up Text a, Break, Text b.
                    if (counter++ < lines.Count() - 1)
                        run.AppendChild(new Break());
                });
            }

            return run;
        }

        /// <summary>
        /// Only direct children are checked, and only EmbeddedObject and the VML Picture, so a run
        /// holding a DrawingML Drawing returns false.
        /// </summary>
        internal static bool HasPictureObject(this Run run)
        {
            if (run == null)
                return false;

            return run.Elements().OfType<EmbeddedObject>().Any() ||
                run.Elements().OfType<Picture>().Any();
        }

        /// <summary>
        /// A null style leaves the run untouched. Otherwise existing formatting is discarded and
        /// rebuilt from the style alone, so properties the style does not set, such as italic or
        /// underline, are lost.
        /// </summary>
        internal static void SetStyle(this Run run, IElterixDocStyle style)
        {
            if (style == null)
                return;

            run.RemoveAllChildren<RunProperties>();
            var runProperties = new RunProperties();

            if (style.Font != null)
            {
                // Only the Ascii font slot is set; the other script slots stay unset.
                runProperties.Append(new RunFonts() { Ascii = style.Font.FontFamily.ToString() });
                // This writes the font size in half-points, the unit Word reads FontSize in.
                runProperties.Append(new FontSize() { Val = ((int)Math.Round(style.Font.Size * 2)).ToString(CultureInfo.InvariantCulture) });
                if (style.Font.Bold)
                    runProperties.Append(new Bold());
            }

            // Color.Empty means unset, so default(Color) values add no color or highlight.
            if (!style.Color.Equals(Color.Empty))
                runProperties.Append(new DocumentFormat.OpenXml.Wordprocessing.Color() { Val = DocumentService.HexConverter(style.Color) });

            if (!style.BackgroundColor.Equals(Color.Empty))
                runProperties.Append(new Highlight() { Val = DocumentService.HighlightConverter(style.BackgroundColor) });

            // The new properties are appended after any content already in the run.
            run.Append(runProperties);
        }

        /// <summary>
        /// Moves a leading or trailing space into a separate run holding one preserved space,
        /// cloned from this run so it keeps the formatting. Null, empty and whitespace-only runs
        /// are left alone, and the run's own text is not trimmed.
        /// </summary>
        internal static void AddSpaces(this Run run)
        {
            if (run == null || run.InnerText.Trim().Equals(string.Empty))
                return;

            if (run.InnerText.StartsWith(" "))
            {
                var addSpace = (Run)run.CloneNode(true);
                // Space=preserve keeps Word from dropping a text node that is only whitespace.
                run.InsertBeforeSelf(addSpace.ReplaceRunnerText(new Text(" ") { Space = new EnumValue<SpaceProcessingModeValues> { InnerText = "preserve" } }));
            }

            // Example: "Total " gets a " " run inserted after it, and " x " gets one before and
            // one after.
            if (run.InnerText.Length <= 1 || !run.InnerText.EndsWith(" "))
                return;

            {
                var addSpace = (Run)run.CloneNode(true);
                run.InsertAfterSelf(addSpace.ReplaceRunnerText(new Text(" ") { Space = new EnumValue<SpaceProcessingModeValues> { InnerText = "preserve" } }));
                run.NextSibling<Run>();
            }
        }

        /// <summary>
        /// Splits a run in two pieces that share its formatting. The run keeps runnerText, or its
        /// current text when runnerText is null, and a deep clone placed right after it gets
        /// clonedRunnerText. An empty clonedRunnerText still makes a run; only null skips. Both
        /// pieces then go through AddSpaces.
        /// </summary>
        internal static void CloneNodeAfterSelf(this Run run, string clonedRunnerText, string runnerText = null)
        {
            if (run == null || clonedRunnerText == null)
                return;

            if (runnerText != null)
                ReplaceRunnerText(run, new Text(runnerText));

            var clonedRun = (Run)run.CloneNode(true);
            // InsertAfterSelf returns the inserted clone, so AddSpaces sees the new run first.
            AddSpaces(run.InsertAfterSelf(ReplaceRunnerText(clonedRun, new Text(clonedRunnerText))));
            AddSpaces(run.NextSibling<Run>());
        }

        /// <summary>
        /// Returns how many runs carry each distinct tag text, keyed by the run's whole text; it
        /// also mutates the paragraph. The paragraph is always regrouped around '&lt;' and '&gt;'
        /// first, whatever the parameters are, and endCharacter is not read. Example: runs
        /// "&lt;Name&gt;", " and ", "&lt;Name&gt;" give {"&lt;Name&gt;": 2}, while a run "Dear
        /// &lt;Name&gt;" counts under that full string.
        /// </summary>
        internal static Dictionary<string, int> CountRunnerWithTag(this Paragraph paragraph, string beginCharacter, string endCharacter)
        {
            RebuildRunners(paragraph, "<", ">");
            var tags = new Dictionary<string, int>();
            var run = paragraph.Elements<Run>().FirstOrDefault();
            while (run != null)
            {
                var runnerText = run.InnerText;

                if (runnerText.Contains(beginCharacter))
                {
                    if (!tags.ContainsKey(runnerText))
                        tags.Add(runnerText, 1);
                    else
                        tags[runnerText]++;
                }

                run = run.NextSibling<Run>();
            }

            return tags;
        }

        /// <summary>
        /// Reshapes the runs so that a tag from beginCharacter through endCharacter ends up in one
        /// run. It does this by cutting runs after the end character and folding the text of the
        /// runs a tag spans into the run that closes it. Split-off pieces are clones, so they keep
        /// the formatting of their source run. Runs are visited left to right.
        /// </summary>
        internal static Paragraph RebuildRunners(this Paragraph paragraph, string beginCharacter, string endCharacter)
        {
            var run = paragraph.Elements<Run>().FirstOrDefault();
            while (run != null)
            {
                // Continuing without moving is correct here because the ref argument has already
                // stepped run to its next sibling. When run becomes null the loop ends.
                if (!NeedToRebuildRunner(beginCharacter, endCharacter, ref run))
                    continue;

                var begin = run.InnerText.IndexOf(beginCharacter, StringComparison.InvariantCultureIgnoreCase);
                var end = run.InnerText.Substring(begin);
                // start is the text before the tag, and end is the rest from the tag onward.
                var start = run.InnerText.Substring(0, begin);

                // The tag closes inside this run, so the run is cut just after the first end
                // character. Example: "<Name>, hi" has its end character at index 5, so the run
                // keeps "<Name>" and a clone after it gets ", hi".
                if (end.Contains(endCharacter))
                {
                    begin = run.InnerText.IndexOf(endCharacter, StringComparison.InvariantCultureIgnoreCase);
                    end = run.InnerText.Substring(begin + 1);
                    start = run.InnerText.Substring(0, begin + 1);
                    CloneNodeAfterSelf(run, end, start);
                    // Together with the step at the bottom of the loop, this moves two siblings
                    // on, past the split-off piece.
                    run = run.NextSibling<Run>();
                }
                else
                {
                    // The tag opens here but closes in a later run. This run keeps only the text
                    // before the tag, and the tag's opening part is carried in containsTag.
                    ReplaceRunnerText(run, new Text(start));
                    AddSpaces(run);
                    var containsTag = end;
                    run = run.NextSibling<Run>();

                    // Runs lying fully inside the tag give their text to containsTag and are
                    // emptied. Replacing InnerXml also drops their formatting, and the empty runs
                    // stay in the paragraph.
                    while (run != null && !run.InnerText.Contains(endCharacter))
                    {
                        containsTag += run.InnerText;
                        run.InnerXml = new Run(new Text("")).InnerXml;
                        run = run.NextSibling<Run>();
                    }

                    // No run closes the tag, so run is null and continue ends the loop.
                    if (run == null)
                        continue;

                    // The closing run is cut after its first end character, and its prefix
                    // completes the tag.
                    begin = run.InnerText.IndexOf(endCharacter, StringComparison.InvariantCultureIgnoreCase);

                    end = run.InnerText.Substring(begin + 1);
                    start = run.InnerText.Substring(0, begin + 1);

                    // Example: runs "Hi<Na", "m", "e>!" end up as "Hi", an empty run, "<Name>" and
                    // "!". The middle run was emptied, and the remainder "!" moved to a new run
                    // cloned from the closing one.
                    ReplaceRunnerText(run, new Text(containsTag + start));

                    // The remainder is prepended to the following run's text rather than given a
                    // run of its own, so it takes that run's formatting.
                    if (run.NextSibling<Run>() != null)
                    {
                        ReplaceRunnerText(run.NextSibling<Run>(), new Text(end + run.NextSibling<Run>().InnerText));
                        AddSpaces(run.NextSibling<Run>());
                    }
                    else
                    {
                        // When this is the last run, the remainder goes into a clone, even when it
                        // is empty, and the cursor moves onto that clone.
                        CloneNodeAfterSelf(run, end, null);
                        run = run.NextSibling<Run>();
                    }
                }

                // run can be null after the branches above, hence the null-conditional.
                run = run?.NextSibling<Run>();
            }

            return paragraph;
        }

        /// <summary>
        /// Decides whether run needs regrouping. For runs that don't, it moves the caller's cursor
        /// one sibling on and returns false, which is why run is passed by ref. Because &amp;&amp;
        /// binds tighter than ||, a run is skipped if it has a picture object, has no text, lacks
        /// the begin character, or already starts with the begin and ends with the end character.
        /// </summary>
        private static bool NeedToRebuildRunner(string beginCharacter, string endCharacter, ref Run run)
        {
            if (HasPictureObject(run) ||
                run.InnerText.Equals(string.Empty) ||
                !run.InnerText.Contains(beginCharacter) ||
                run.InnerText.StartsWith(beginCharacter) &&
                run.InnerText.EndsWith(endCharacter))
            {
                // Any skipped run whose text is empty or whitespace-only, picture runs included,
                // has its text replaced by one preserved space.
                if (run.InnerText.Trim().Equals(string.Empty))
                    ReplaceRunnerText(run, new Text(" ") { Space = new EnumValue<SpaceProcessingModeValues> { InnerText = "preserve" } });

                run = run.NextSibling<Run>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Replaces, in this paragraph, every Text containing a key (trimmed, case-insensitive)
        /// with that key's value. Text and RTF values go through SetText; image and table values
        /// are added at the end of the run's parent. Values of any other kind are skipped, and
        /// ElterixDocTextCaption keys are left to ReplaceTableObject. When replaceObjectsStatus is
        /// given, its existing entry for each replaced key is set to true.
        /// </summary>
        internal static void ReplaceParagraphObject(this Paragraph paragraph, WordprocessingDocument wordDoc, Dictionary<IElterixDocText, IElterixDocObject> replaceObjectCollection, ref int uniqueId, Dictionary<IElterixDocText, bool> replaceObjectsStatus = null)
        {
            // A ref parameter cannot be used inside the lambdas below, so the id is counted in a
            // local and written back at the end.
            var tmpUniqueId = uniqueId;

            if (replaceObjectCollection == null)
                return;

            if (paragraph == null)
                return;

            // With no document or no entries, the error is reported through DocumentService.Error.
            // If that returns, the loop runs on, and without a document RTF values are not fed and
            // images are not inserted.
            if (wordDoc == null || replaceObjectCollection.Count == 0)
                DocumentService.Error(string.Format(Resource.IDS_PARAGRAPH_DATA_IS_EMPTY), null);

            replaceObjectCollection.Keys.ToList().ForEach(replaceText =>
            {
                if (replaceText is ElterixDocTextCaption)
                    return;

                IElterixDocText txtObj = replaceObjectCollection[replaceText] as IElterixDocText;
                IElterixDocImage imageObj = replaceObjectCollection[replaceText] as IElterixDocImage;
                IElterixDocTable tableObj = replaceObjectCollection[replaceText] as IElterixDocTable;

                if (txtObj == null && imageObj == null && tableObj == null)
                    return;

                ElterixDocTextRtf txtRtfObj = txtObj as ElterixDocTextRtf;
                bool bFound = false;

                // Runs and Text nodes are copied with ToList because SetText appends and removes
                // Text nodes while these loops run.
                var runs = paragraph.Elements<Run>().Where(run1 => !run1.HasPictureObject());
                runs.ToList().ForEach(run =>
                {
                    var textList = run.Elements<Text>().Where(text => text.Text.Trim().ToLower().Contains(replaceText.ToString().Trim().ToLower()));
                    textList.ToList().ForEach(text =>
                    {
                        if (txtObj != null)
                        {
                            if (txtRtfObj != null && wordDoc != null)
                            {
                                // The RTF object is fed the main document part before SetText
                                // inserts its Data.
                                txtRtfObj.FeedData(wordDoc.MainDocumentPart);
                                SetText(text, replaceText, txtRtfObj);
                            }
                            else
                                SetText(text, replaceText, txtObj);

                            bFound = true;
                        }

                        if (imageObj != null)
                        {
                            // The matched Text is emptied, not removed. The image or table goes at
                            // the end of the run's parent, not where the text was.
                            text.Text = string.Empty;
                            if (wordDoc != null)
                            {
                                MainDocumentPart mainPart = wordDoc.MainDocumentPart;

                                // Every inserted image gets a new part of type Jpeg, whose bytes
                                // are read from the file at ImagePath.
                                ImagePart imagePart = mainPart.AddImagePart(ImagePartType.Jpeg);

                                string imagePath = imageObj.ImagePath;
                                using (FileStream stream = new FileStream(imagePath, FileMode.Open))
                                {
                                    // Each image consumes two ids, counted from the caller's
                                    // value: 10 becomes 12 for the first image and 14 for the
                                    // second.
                                    tmpUniqueId += 2;
                                    imagePart.FeedData(stream);

                                    string relationshipID = mainPart.GetIdOfPart(imagePart);

                                    Drawing drawing = DocumentService.CreateImage(wordDoc, relationshipID, imageObj.WidthEmus, imageObj.HeightEmus, tmpUniqueId);

                                    run.Parent.AppendChild(new Run(drawing));
                                    bFound = true;
                                }
                            }
                        }

                        if (tableObj != null)
                        {
                            text.Text = string.Empty;

                            var tb = DocumentService.CreateTable(tableObj.DataTable, tableObj.HeaderBackgroundColor, tableObj.BorderSize);
                            // A clone is appended, so the table object that was created is not
                            // itself placed in the tree.
                            run.Parent.AppendChild(tb.CloneNode(true));
                            bFound = true;
                        }
                    });
                });

                // Only keys already present in the status dictionary are updated; no entries are
                // added.
                if (bFound && replaceObjectsStatus != null && replaceObjectsStatus.ContainsKey(replaceText))
                    replaceObjectsStatus[replaceText] = true;
            });

            uniqueId = tmpUniqueId;
        }

        internal static void ReplaceParagraphText(this Paragraph paragraph, string text)
        {
            ReplaceParagraphText(paragraph, new Text(text));
        }

        /// <summary>
        /// Leaves the paragraph with a single run holding the text. The first run, or a new one, is
        /// restyled when a style is given and its Text is replaced. Then all runs are removed and
        /// that run is appended back, so it ends up after the paragraph's other children. A null
        /// paragraph makes this a no-op.
        /// </summary>
        internal static void ReplaceParagraphText(this Paragraph paragraph, Text text, IElterixDocStyle style = null, bool lineBreak = false)
        {
            if (text == null)
                return;

            var run = paragraph?.GetFirstChild<Run>() ?? new Run();
            if (style != null)
                run.SetStyle(style);

            run.ReplaceRunnerText(text, lineBreak);
            paragraph?.RemoveAllChildren<Run>();
            paragraph?.AppendChild(run);
        }

        /// <summary>
        /// Turns a paragraph whose text contains "SEQ" into plain text: its first word followed by
        /// everything from the first digit after the last "SEQ". Example: "Table SEQ Table \*
        /// ARABIC 3: Results" becomes "Table 3: Results", because seq is "Table " and the greedy
        /// pattern swallows everything up to the digit.
        /// </summary>
        internal static void RemoveHeadingStyleWithChapterNumbering(this Paragraph paragraph)
        {
            if (paragraph == null || !paragraph.InnerText.Contains("SEQ"))
                return;

            // seq is the text up to and including the first space. With no space, IndexOf gives
            // -1, so seq is empty.
            string seq = paragraph.InnerText.Substring(0, paragraph.InnerText.IndexOf(' ') + 1);
            string subString = Regex.Replace(paragraph.InnerText, @"[\s\S]*SEQ[^\d]*", seq);

            var run = paragraph.Elements<Run>().FirstOrDefault();
            if (run == null)
                return;

            // The first run gets the whole result, and later runs are emptied, losing their
            // formatting and any field elements they held.
            run.ReplaceRunnerText(new Text(subString));

            run = run.NextSibling<Run>();
            while (run != null)
            {
                run.InnerXml = new Run(new Text("")).InnerXml;
                run = run.NextSibling<Run>();
            }
        }

        /// <summary>
        /// Joins every descendant Text, including those in nested runs, and trims the result. A
        /// null paragraph gives null.
        /// </summary>
        internal static string GetText(this Paragraph paragraph)
        {
            if (paragraph == null)
                return null;

            var paragraphText = new StringBuilder();
            paragraph.Descendants<Text>()
                .ToList()
                .ForEach(p => paragraphText.Append(p.Text));
            return paragraphText.ToString().Trim();
        }

        /// <summary>
        /// An exact, case-sensitive match of the trimmed texts. Null or empty text never matches.
        /// </summary>
        internal static bool TextEquals(this Paragraph paragraph, string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;

            return GetText(paragraph).Equals(text.Trim());
        }

        /// <summary>
        /// Re-embeds each run's first inline DrawingML picture as a new JPEG part at twice the
        /// width and height reported by ElterixDocImage, then removes the old Drawing. The old
        /// image part stays in the package. Anchored drawings are skipped because drawing.Inline is
        /// null for them. UniqueId goes up by two per image.
        /// </summary>
        internal static Paragraph UpdateParagraphImage(this Paragraph paragraph, WordprocessingDocument wordDoc, ref int UniqueId)
        {
            if (paragraph == null)
                return paragraph;

            ParagraphProperties paragraphProperties = paragraph.ParagraphProperties;

            // The run list is copied first because new runs are inserted while looping.
            var runners = paragraph.Descendants<Run>().ToList();
            foreach (Run run in runners)
            {
                var drawing = run.Descendants<Drawing>().FirstOrDefault();

                //Loops through each Drawing object found in a Run
                if (drawing != null)
                {
                    var picture = drawing.Inline?.Graphic?.GraphicData?.Descendants<PIC.Picture>().FirstOrDefault();
                    if (picture == null)
                        continue;
                    string relId = picture.BlipFill.Blip.Embed.Value;

                    // The embed id must name an image part of the main document part; otherwise
                    // the cast throws.
                    ImagePart part = (ImagePart)wordDoc.MainDocumentPart.GetPartById(relId);
                    using (var image = Image.FromStream(part.GetStream()))
                    {
                        var newImage = new ElterixDocImage(image);

                        MainDocumentPart mainPart = wordDoc.MainDocumentPart;
                        ImagePart imagePart = mainPart.AddImagePart(ImagePartType.Jpeg);
                        string imagePath = newImage.ImagePath;
                        using (FileStream stream = new FileStream(imagePath, FileMode.Open))
                        {
                            UniqueId += 2;
                            imagePart.FeedData(stream);

                            string relationshipID = mainPart.GetIdOfPart(imagePart);

                            Drawing newDrawing = DocumentService.CreateImage(wordDoc, relationshipID, newImage.WidthEmus * 2, newImage.HeightEmus * 2, UniqueId);

                            // If there is a previous run, the new drawing run goes at the end of
                            // that run's parent; otherwise it goes directly before this run. The
                            // old run stays, minus its Drawing.
                            var preRun = run.PreviousSibling<Run>();
                            if (preRun != null && preRun.Parent != null)
                                preRun.Parent.AppendChild(new Run(newDrawing));
                            else
                                run.InsertBeforeSelf(new Run(newDrawing));

                            drawing.Remove();
                        }
                    }
                }
            }

            return paragraph;
        }

        /// <summary>
        /// Fills the table from data.DataTable after AddRemoveRows has matched the row count.
        /// Values are flattened row by row and written cell by cell over the table's rows, nested
        /// table rows included. Example: a 2×3 DataTable with HeaderIncluded false fills the six
        /// cells of the second and third rows in order and leaves the header row as it was.
        /// </summary>
        internal static DocumentFormat.OpenXml.Wordprocessing.Table UpdateTableData(this DocumentFormat.OpenXml.Wordprocessing.Table table, IElterixDocTable data)
        {
            if (data?.DataTable == null)
                return table;

            AddRemoveRows(table, data);
            var newTextList = new List<string>();
            foreach (DataRow row in data.DataTable.Rows)
            {
                // ToString turns DBNull into an empty string, so null database values blank their
                // cell.
                row.ItemArray.ToList().ForEach(cell => newTextList.Add(cell.ToString()));
            }

            var counter = 0;
            foreach (var r in table.Descendants<TableRow>())
            {
                // The first table row is skipped only when the DataTable has no header row.
                // Setting the flag makes the skip happen once and leaves data.HeaderIncluded true
                // for the caller.
                if (!data.HeaderIncluded)
                {
                    data.HeaderIncluded = true;
                    continue;
                }
                foreach (var cell in r.Descendants<TableCell>())
                {
                    if (counter < newTextList.Count && newTextList[counter] != null)
                    {
                        // The style is applied only to cells that were empty, or to all cells when
                        // UseDefaultStyle is set; otherwise cells with text keep their run
                        // formatting.
                        var setStyle = data.TextStyle != null && (string.IsNullOrEmpty(cell.InnerText) || data.UseDefaultStyle);
                        cell.ReplaceCellText(newTextList[counter], setStyle ? data.TextStyle : null, true);
                    }
                    // The counter moves for every cell, so cell n always takes value n even when a
                    // value is skipped.
                    counter++;
                }
            }

            return table;
        }

        /// <summary>
        /// Grows or shrinks the table so its data rows, meaning all rows but the first, match the
        /// DataTable's data rows. Example: a header plus 5 rows against 3 data rows gives rowDif 2
        /// and removes the last two children. A header plus 1 row against 4 DataTable rows with a
        /// header gives rowDif -2 and appends two copies of the second row.
        /// </summary>
        private static DocumentFormat.OpenXml.Wordprocessing.Table AddRemoveRows(this DocumentFormat.OpenXml.Wordprocessing.Table table, IElterixDocTable data)
        {
            if (table == null || data?.DataTable == null)
                return table;

            int existingRows = table.Descendants<TableRow>().Count() - 1; // expcet for the header
            int newRows = data.DataTable.Rows.Count - (data.HeaderIncluded ? 1 : 0); // except for the header
            int rowDif = existingRows - newRows;
            if (rowDif < 0)
            {
                // Missing rows are deep copies of the first row after the header, so they carry
                // its formatting and text until UpdateTableData overwrites them. A table with
                // fewer than two rows is left as it is.
                TableRow tr = table.GetFirstChild<TableRow>();
                if (tr == null)
                    return table;

                tr = tr.NextSibling<TableRow>();
                if (tr == null)
                    return table;

                while (rowDif++ < 0)
                    table.AppendChild(tr.CloneNode(true));
            }
            else // newRows <= existingRows
            {
                while (rowDif-- != 0)
                    table.LastOrDefault()?.Remove();
            }
            return table;
        }

        /// <summary>
        /// Appends a clone of the background properties to every child element of the row at the
        /// zero-based index among the direct rows, then stops. An index past the last row leaves
        /// the table unchanged.
        /// </summary>
        internal static DocumentFormat.OpenXml.Wordprocessing.Table SetRowsBackground(this DocumentFormat.OpenXml.Wordprocessing.Table table, uint index, Color backgroungColor = default(Color))
        {
            var tcp = DocumentService.SetTablePropertiesBackground(backgroungColor);
            var rowIndex = 0;
            foreach (var r in table.Elements<TableRow>())
            {
                if (index == rowIndex)
                {
                    r.ChildElements.ToList().ForEach(c => c.Append(tcp.CloneNode(true)));
                    return table;
                }
                rowIndex++;
            }
            return table;
        }

        /// <summary>
        /// Colors the child at position index in each direct row. Positions count every child
        /// element of the row, not only cells. bWithOutHeader skips the first row.
        /// </summary>
        internal static DocumentFormat.OpenXml.Wordprocessing.Table SetColumnsBackground(this DocumentFormat.OpenXml.Wordprocessing.Table table, uint index, Color backgroungColor = default(Color), bool bWithOutHeader = false)
        {
            var tcp = DocumentService.SetTablePropertiesBackground(backgroungColor);
            foreach (var r in table.Elements<TableRow>())
            {
                if (bWithOutHeader)
                {
                    bWithOutHeader = false;
                    continue;
                }
                var colIndex = 0;
                r.ChildElements.ToList().ForEach(col =>
                {
                    if (colIndex == index)
                        col.Append(tcp.CloneNode(true));
                    colIndex++;
                });

            }
            return table;
        }

        /// <summary>
        /// Colors one child element, counted as in SetColumnsBackground, of the row at zero-based
        /// rowIndex. rCounter starts at -1 because it is incremented before the comparison.
        /// </summary>
        internal static DocumentFormat.OpenXml.Wordprocessing.Table SetCellBackground(this DocumentFormat.OpenXml.Wordprocessing.Table table, uint rowIndex, uint colIndex, Color backgroungColor = default(Color))
        {
            var rCounter = -1;
            var tcp = DocumentService.SetTablePropertiesBackground(backgroungColor);
            foreach (var r in table.Elements<TableRow>())
            {
                rCounter++;
                if (rowIndex != rCounter)
                    continue;

                var colCounter = 0;
                r.ChildElements.ToList().ForEach(col =>
                {
                    if (colCounter == colIndex)
                        col.Append(tcp.CloneNode(true));
                    colCounter++;
                });
                    
            }
            return table;
        }

        /// <summary>
        /// Looks for ElterixDocTextCaption keys whose text occurs in tableCaption (case-sensitive)
        /// and applies their values. A table value refills this table and may supply a new caption;
        /// a caption value supplies the new caption text. originalCaption gets the matched key's
        /// text. The result is true whenever tableCaption is non-empty and no matched value is
        /// unusable, even if no key matched.
        /// </summary>
        internal static bool ReplaceTableObject(
            this DocumentFormat.OpenXml.Wordprocessing.Table table, 
            string tableCaption, 
            Dictionary<IElterixDocText, IElterixDocObject> replaceObjectCollection,
            out string originalCaption,
            out string newTableCaption,
            Dictionary<IElterixDocText, bool> replaceObjectsStatus = null)
        {
            newTableCaption = null;
            originalCaption = null;
            // The error is reported through DocumentService.Error, and processing goes on only if
            // that call returns.
            if (table == null || replaceObjectCollection == null || replaceObjectCollection.Count == 0)
                DocumentService.Error(string.Format(Resource.IDS_TABLE_NOT_DATA_IS_EMPTY), null);

            if (replaceObjectCollection == null || string.IsNullOrEmpty(tableCaption))
                return false;

            // Only ElterixDocTextCaption keys that occur in the caption are considered. If several
            // keys match, the last one sets the outputs.
            foreach (var key in replaceObjectCollection.Keys.Where(key => tableCaption.Contains(key.ToString())))
            {
                if (!(key is ElterixDocTextCaption))
                    continue;

                var tableObj = replaceObjectCollection[key] as IElterixDocTable;
                var capObj = replaceObjectCollection[key] as ElterixDocTextCaption;

                // A matched key with an unusable value ends the search at once with false. Outputs
                // set by earlier keys remain.
                if (tableObj == null && capObj == null)
                    return false;

                originalCaption = key.ToString();

                if (tableObj != null)
                {
                    UpdateTableData(table, tableObj);
                    // An empty table caption keeps newTableCaption as set earlier, or null if
                    // nothing set it.
                    if (!string.IsNullOrEmpty(tableObj.Caption))
                        newTableCaption = tableObj.Caption;
                }
                else
                    newTableCaption = capObj.ToString();

                if (replaceObjectsStatus != null && replaceObjectsStatus.ContainsKey(key))
                    replaceObjectsStatus[key] = true;
            }

            return true;
        }

        /// <summary>
        /// Keeps only the cell's first paragraph and writes the text into it through
        /// ReplaceParagraphText; a cell without a paragraph is left alone. The kept paragraph is
        /// moved after the cell's other children, such as its properties.
        /// </summary>
        internal static void ReplaceCellText(this TableCell cell, string text, IElterixDocStyle style = null, bool lineBreak = false)
        {
            var paragraph = cell?.GetFirstChild<Paragraph>();
            if (paragraph == null)
                return;

            cell.RemoveAllChildren<Paragraph>();
            cell.AppendChild(paragraph);

            cell.GetFirstChild<Paragraph>().ReplaceParagraphText(new Text(text), style, lineBreak);
        }

        /// <summary>
        /// Replaces textObj's text inside this Text node with newTextObj's text and styles the
        /// whole run it sits in. RTF values go to the private overload, and a value that is neither
        /// RTF nor ElterixDocText changes nothing. The result is appended at the end of the parent
        /// run and the original Text removed. Example: "Total: &lt;Sum&gt;" with key "&lt;Sum&gt;"
        /// and value "42" becomes "Total: 42".
        /// </summary>
        internal static void SetText(this Text text, IElterixDocText textObj, IElterixDocText newTextObj)
        {
            if (text.Parent == null)
                return;

            ElterixDocTextRtf newTextRtfObj = newTextObj as ElterixDocTextRtf;
            if (newTextRtfObj != null)
            {
                // The static type ElterixDocTextRtf makes overload resolution pick the private RTF
                // overload here.
                SetText(text, textObj, newTextRtfObj);
            }
            else
            {                
                ElterixDocText newTxtObj = newTextObj as ElterixDocText;
                if (newTxtObj == null)
                    return;

                // The new properties are set on the run's existing RunProperties, replacing the same
                // ones there, or on a new one placed first in the run.
                var runProperties = text.Parent.GetFirstChild<RunProperties>() ?? text.Parent.PrependChild(new RunProperties());
                if (newTxtObj.Font != null)
                {
                    runProperties.RunFonts = new RunFonts() { Ascii = newTxtObj.Font.FontFamily.ToString() };
                    runProperties.FontSize = new FontSize() { Val = ((int)Math.Round(newTxtObj.Font.Size * 2)).ToString(CultureInfo.InvariantCulture) };
                    if (newTextObj.Font.Bold)
                        runProperties.Bold = new Bold();
                }

                if (!newTxtObj.Color.Equals(Color.Empty))
                    runProperties.Color = new DocumentFormat.OpenXml.Wordprocessing.Color() { Val = DocumentService.HexConverter(newTextObj.Color) };

                if (!newTxtObj.BackgroundColor.Equals(Color.Empty))
                    runProperties.Highlight = new Highlight() { Val = DocumentService.HighlightConverter(newTxtObj.BackgroundColor) };

                var replaceTxt = text.Text.Replace(textObj.ToString(), newTxtObj.ToString());
                replaceTxt = replaceTxt.Replace("\r\n", Environment.NewLine);
                replaceTxt = replaceTxt.Replace("\n", Environment.NewLine);
                // Multi-line text becomes one Text per line, each followed by a Break, the last
                // line included.
                if (replaceTxt.Contains(Environment.NewLine))
                {
                    replaceTxt.Split(new[] { Environment.NewLine }, StringSplitOptions.None).ToList()
                        .ForEach(t => text.Parent.AppendChild(new Text(t)).Parent.AppendChild(new Break()));
                }
                else
                {
                    text.Parent.AppendChild(new Text(replaceTxt));
                }

                // The original Text is removed only after the new ones exist, so text.Parent is
                // still valid above.
                text.Remove();
            }
        }

        /// <summary>
        /// Puts RTF content in place of the placeholder by splitting the paragraph. Runs before the
        /// placeholder's run move to a new paragraph inserted before, runs after it move to one
        /// inserted after, and the RTF Data is appended to the original paragraph. Both new
        /// paragraphs are run-less clones of the original, so they keep its paragraph properties,
        /// and each is inserted only if it ends up with text.
        /// </summary>
        private static void SetText(this Text text, IElterixDocText textObj, ElterixDocTextRtf newTextObj)
        {
            if (text.Parent?.Parent == null)
                return;

            if (newTextObj?.Data == null)
                return;

            var parent = text.Parent.Parent;
            var beforeElem = parent.CloneNode(true);
            var afterElem = parent.CloneNode(true);
            beforeElem.RemoveAllChildren<Run>();
            afterElem.RemoveAllChildren<Run>();

            var runs = new List<Run>();
            var exitingRuns = new List<Run>();
            var nextElements = new List<Run>();
            var hasPassed = false;
            // Empty runs are ignored here and so stay in the paragraph. The run whose whole text
            // equals this Text node's text, ignoring case, marks the split: it and earlier runs go
            // to exitingRuns, and later ones go to nextElements.
            foreach (var item in parent.ChildElements.OfType<Run>().Where(item => !item.InnerText.Equals(string.Empty)))
            {
                runs.Add((Run)item.CloneNode(true));
                if (hasPassed)
                    nextElements.Add((Run)item.CloneNode(true));
                else
                    exitingRuns.Add((Run)item.CloneNode(true));

                if (item.InnerText.Equals(text.Text, StringComparison.OrdinalIgnoreCase))
                    hasPassed = true;
            }

            // Clears the placeholder first by replacing it with empty text through the non-RTF
            // path.
            SetText(text, textObj, new ElterixDocText(string.Empty, null, default(Color), default(Color)));

            // Removal matches by InnerXml captured before the clearing. The placeholder's run,
            // whose content has just changed, stays, while the other collected runs, and any child
            // with identical content, are removed.
            foreach (var r in runs.Select(item => parent.ChildElements.Where(c => c.InnerXml.Equals(item.InnerXml)).ToList()).SelectMany(nodes => nodes))
                r.Remove();

            parent.Append(newTextObj.Data);

            // The last entry is the placeholder's run, so it is left out of the leading paragraph.
            foreach (var run in exitingRuns.Take(exitingRuns.Count - 1))
                beforeElem.AppendChild(run);

            foreach (var run in nextElements)
                afterElem.AppendChild(run);

            if(!beforeElem.InnerText.Equals(string.Empty)) parent.InsertBeforeSelf(beforeElem);
            if(!afterElem.InnerText.Equals(string.Empty)) parent.InsertAfterSelf(afterElem);
        }
    }
}
