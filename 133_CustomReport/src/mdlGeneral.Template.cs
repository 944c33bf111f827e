/*
 * Writes the wizard's settings into the template's design sheet through Excel automation. OnFinish
 * first checks the menu name, then has GetTemplatePath(true) copy the base template or back up the
 * existing one, and then calls WriteTemplate. WriteTemplate finds the tagged rows and rebuilds the
 * table's columns from the old field list to the new one. It then sets the line item's price
 * formulas and stores xmlDocSelected's XML in the hidden reportDef row before saving. After a
 * successful write, m_xmlLoaded is replaced by the new settings, so the next write starts from the
 * layout the file now has. Each method that starts Excel closes the workbook unsaved and quits and
 * releases Excel in its finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MSXML2;

namespace CustomReport
{
    /// <summary>
    /// Writing the template: its design sheet (row tags in column A, the titles on the "starttable" row, one design
    /// row per group, line item and total up to "endtable") gets a column per selected field in the order chosen,
    /// each keeping the cells its field had, the price formulas of the line item and the settings in "reportDef".
    /// </summary>
    internal sealed partial class mdlGeneral
    {
        /// <summary>
        /// These tags mark the row just past the last design row and the row that gets the price
        /// formulas.
        /// </summary>
        private const string C_END_TABLE_TAG = "endtable";
        private const string C_LINE_ITEM_TAG = "lineitem";

        /// <summary>Writes the template; false (and the reason shown) when it cannot be written.</summary>
        public static bool OnFinish()
        {
            // A menu option needs a name, and this check runs before any file is copied or
            // written.
            if (Form.chkCreateMenu.CheckState == CheckState.Checked && Strings.Trim(Form.txtMenuOptionName.Text) == "")
            {
                Interaction.MsgBox(mdlConstants.MSG_MENU_NAME, MsgBoxStyle.Information, mdlConstants.C_APP_NAME);
                return false;
            }
            string target = "";
            try
            {
                // The base template is copied or the backup is made at most once per session,
                // before the first write.
                target = GetTemplatePath(true);
                // Only a new report records the base template it was copied from, and
                // GetBaseTemplatePath reads that back for an edited one.
                if (Form.optNewReport.Checked)
                    xmlDocSelected.documentElement.attributes.setNamedItem(NewAttribute("baseTemplate", Form.txtCopyTemplate.Text));
                WriteTemplate(target);
                m_OutputTemplatePath = target;
                // fileFormatHasChanged is true only when the target ends in .xlt, compared
                // case-insensitively.
                Application.fileFormatHasChanged = string.Equals(Path.GetExtension(target), ".xlt", StringComparison.OrdinalIgnoreCase);
                // The written settings become the loaded ones, so a later Finish maps columns from
                // the file's new layout.
                m_xmlLoaded = new DOMDocument60();
                m_xmlLoaded.loadXML(xmlDocSelected.xml);
                Log("Finish", Path.GetFileName(target), "OK");
                return true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // Only an edited template has a backup (~name), and it is copied back over the
                // target. A new template stays as far as it was written.
                if (!Form.optNewReport.Checked && m_TemplateBKCreated && File.Exists(WorkingCopy(target)))
                    File.Copy(WorkingCopy(target), target, true);
                Log("Finish", ex.Message, "ERROR");
                Interaction.MsgBox(mdlConstants.MSG_CREATE_TEMPLATE_ERR + "\r\n" + mdlConstants.MSG_CONTACT_TECH, MsgBoxStyle.Critical, mdlConstants.C_APP_NAME);
                ProjectData.ClearProjectError();
                return false;
            }
        }

        /// <summary>The parameters a template keeps in its "reportDef" row; null when it cannot be read or has none.</summary>
        private static DOMDocument60 ReadTemplateXml(string path)
        {
            Excel.Application app = new Excel.Application();
            Excel.Workbook wb = null;
            try
            {
                wb = app.Workbooks.Open(path);
                Excel.Worksheet sheet = (Excel.Worksheet)wb.Sheets[1];
                int row;
                // The result is null when there is no reportDef row, and also when column B's text
                // does not parse as XML.
                if (!TagRows(sheet).TryGetValue(C_REPORT_DEF_TAG, out row))
                    return null;
                DOMDocument60 doc = new DOMDocument60();
                return doc.loadXML(Conversions.ToString(((Excel.Range)sheet.Cells[row, 2]).Value2)) ? doc : null;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Log("Read template", ex.Message, "ERROR");
                ProjectData.ClearProjectError();
                return null;
            }
            finally
            {
                if (wb != null)
                    wb.Close(false);
                app.Quit();
                NAR(wb);
                NAR(app);
            }
        }

        /// <summary>
        /// Alerts are off so that SaveAs over the opened file asks nothing. A missing starttable or
        /// endtable tag throws, and OnFinish reports it.
        /// </summary>
        private static void WriteTemplate(string target)
        {
            Excel.Application app = new Excel.Application();
            app.DisplayAlerts = false;
            Excel.Workbook wb = app.Workbooks.Open(target);
            try
            {
                Excel.Worksheet sheet = (Excel.Worksheet)wb.Sheets[1];
                Dictionary<string, int> rows = TagRows(sheet);
                if (!rows.ContainsKey(mdlConstants.C_HEADING_ROW_TAG) || !rows.ContainsKey(C_END_TABLE_TAG))
                    throw new InvalidDataException(mdlConstants.MSG_INVALID_TEMPLATE_FORMAT_ERR);
                List<string> fields = FieldNames(xmlDocSelected);
                // The old columns come from the file's settings as last loaded or written, and the
                // new ones from the current selection. The design rows run from the starttable row
                // up to the row before endtable.
                RebuildColumns(sheet, rows[mdlConstants.C_HEADING_ROW_TAG], rows[C_END_TABLE_TAG], FieldNames(m_xmlLoaded), fields);
                int line;
                if (rows.TryGetValue(C_LINE_ITEM_TAG, out line))
                    SetPriceFormulas(sheet, line, fields);

                int def;
                // A template without a reportDef row gets one just past its used range: a used
                // range starting at row 1 with 40 rows puts it on row 41.
                if (!rows.TryGetValue(C_REPORT_DEF_TAG, out def))
                {
                    Excel.Range used = sheet.UsedRange;
                    def = used.Row + used.Rows.Count;
                    sheet.Cells[def, 1] = C_REPORT_DEF_TAG;
                }
                sheet.Cells[def, 2] = xmlDocSelected.xml;
                ((Excel.Range)sheet.Rows[def]).Hidden = true;
                // The print area spans column B to the last field, so 5 fields give $B:$F and the
                // tags in column A stay out.
                sheet.PageSetup.PrintArea = "$B:$" + ColumnName(1 + fields.Count);
                wb.SaveAs(target);
            }
            finally
            {
                wb.Close(false);
                app.Quit();
                NAR(wb);
                NAR(app);
            }
        }

        /// <summary>
        /// Lays the design rows' columns out for the fields: each field takes the cells its column had (through a copy
        /// kept right of the table while the columns are laid out); a new field takes the first old column's formats,
        /// without its contents. The "starttable" row gets the fields' titles.
        /// </summary>
        private static void RebuildColumns(Excel.Worksheet sheet, int start, int end, List<string> oldNames, List<string> newNames)
        {
            // width covers the wider layout, so the clear below wipes every old column. With 3 old
            // and 5 new fields, the table is B..F and scratch starts at column I, leaving G and H
            // empty.
            int width = Math.Max(oldNames.Count, newNames.Count);
            int scratch = 2 + width + 2;
            NcTemplateMatrix matrix = new NcTemplateMatrix();
            // The matrix gets one column more than the old fields, for the "default" entry.
            short columns = (short)(oldNames.Count + 1), rowCount = (short)(end - start);
            matrix.Init(ref columns, ref rowCount);
            // The old design cells are copied aside before the table is cleared, and the matrix
            // points at these copies.
            if (oldNames.Count > 0)
                ((Excel.Range)sheet.Range[sheet.Cells[start, 2], sheet.Cells[end - 1, 1 + oldNames.Count]]).Copy(sheet.Cells[start, scratch]);
            for (int r = start; r < end; r++)
            {
                // An untagged row is keyed as "#" plus its row number, so two untagged rows never
                // share a key.
                string rowKey = RowKey(sheet, r);
                for (int i = 0; i < oldNames.Count; i++)
                {
                    string column = oldNames[i];
                    NcMatrixItem item = new NcMatrixItem { Column = column, Row = rowKey, ItemRange = new NcCell(scratch + i, r, false) };
                    matrix.SetCellStyle(ref column, ref rowKey, ref item);
                    // The first old column also fills the row's "default" entry.
                    if (i == 0)
                    {
                        string fallback = "default";
                        matrix.SetCellStyle(ref fallback, ref rowKey, ref item);
                    }
                }
            }
            ((Excel.Range)sheet.Range[sheet.Cells[start, 2], sheet.Cells[end - 1, 1 + width]]).Clear();
            for (int j = 0; j < newNames.Count; j++)
            {
                string column = newNames[j];
                for (int r = start; r < end; r++)
                {
                    string rowKey = RowKey(sheet, r);
                    NcMatrixItem item = matrix.GetCellStyle(ref column, ref rowKey);
                    // When there is nothing stored for this field and row, the cleared cell stays
                    // empty.
                    if (item == null)
                        continue;
                    ((Excel.Range)sheet.Cells[item.ItemRange.Y, item.ItemRange.X]).Copy(sheet.Cells[r, 2 + j]);
                    // A field that was not in the old layout keeps only the copied formats, and
                    // its value is blanked.
                    if (!oldNames.Contains(column))
                        ((Excel.Range)sheet.Cells[r, 2 + j]).Value2 = null;
                }
                // The starttable row is itself a design row, so its copied value is replaced by
                // the field's title.
                sheet.Cells[start, 2 + j] = GetFieldDisplayName(ref column);
            }
            // The scratch copy is removed once every field is placed.
            if (oldNames.Count > 0)
                ((Excel.Range)sheet.Range[sheet.Cells[start, scratch], sheet.Cells[end - 1, scratch + oldNames.Count - 1]]).Clear();
        }

        /// <summary>The line item's final price (unit price less discount) and total (final price by quantity).</summary>
        private static void SetPriceFormulas(Excel.Worksheet sheet, int row, List<string> fields)
        {
            // A field's cell on the line-item row, counting from column B: the third field on row
            // 12 is D12. The result is null when the field is not selected.
            Func<string, string> cell = name => fields.Contains(name) ? ColumnName(2 + fields.IndexOf(name)) + row : null;
            string unit = cell("unitPrice1"), discount = cell("discount"), final = cell("finalPrice1"), quantity = cell("quantity");
            // finalPrice1 gets its formula only when the unit price is selected, and a missing
            // discount field becomes 0.
            if (final != null && unit != null)
                ((Excel.Range)sheet.Range[final]).Formula = mdlConstants.C_TOTAL_PRICE_FORMULA.Replace("?UNIT_PRICE?", unit).Replace("?DISCOUNT?", discount ?? "0");
            // price1 uses finalPrice1, or unitPrice1 when that is absent, and quantity 1 when no
            // quantity field is selected.
            if (cell("price1") != null && (final ?? unit) != null)
                ((Excel.Range)sheet.Range[cell("price1")]).Formula = mdlConstants.C_FINAL_PRICE_FORMULA.Replace("?FINAL_PRICE?", final ?? unit).Replace("?QTY?", quantity ?? "1");
        }

        /// <summary>The first row of each tag of column A.</summary>
        private static Dictionary<string, int> TagRows(Excel.Worksheet sheet)
        {
            // Tags match case-insensitively, and a repeated tag keeps its first row.
            Dictionary<string, int> rows = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            Excel.Range used = sheet.UsedRange;
            // The scan runs from row 1 to the last used row, even when the used range starts
            // lower.
            for (int r = 1; r < used.Row + used.Rows.Count; r++)
            {
                string tag = Strings.Trim(Conversions.ToString(((Excel.Range)sheet.Cells[r, 1]).Value2));
                if (tag != "" && !rows.ContainsKey(tag))
                    rows[tag] = r;
            }
            return rows;
        }

        private static string RowKey(Excel.Worksheet sheet, int row)
        {
            string tag = Strings.Trim(Conversions.ToString(((Excel.Range)sheet.Cells[row, 1]).Value2));
            return tag == "" ? "#" + row : tag;
        }

        private static List<string> FieldNames(DOMDocument60 doc)
        {
            List<string> names = new List<string>();
            // A null document, such as a template whose settings could not be read, gives an empty
            // list.
            if (doc != null)
                foreach (IXMLDOMNode node in doc.selectNodes(mdlConstants.C_TEMPLATE_ROOT_XML + "/" + mdlConstants.C_BOM_FIELDS + "/" + mdlConstants.C_BOM_FIELDS_TAG))
                    names.Add(Attr(node, "name"));
            return names;
        }

        private static IXMLDOMNode NewAttribute(string name, string value)
        {
            // The attribute is created on xmlDocSelected, the document OnFinish adds it to.
            IXMLDOMNode attr = xmlDocSelected.createNode(tagDOMNodeType.NODE_ATTRIBUTE, name, "");
            attr.nodeValue = value;
            return attr;
        }

        /// <summary>A column's letters: 1 is A, 28 is AB.</summary>
        private static string ColumnName(int column)
        {
            string name = "";
            // Each pass takes the last letter, then moves up a place: 52 gives Z with 1 left over,
            // then A, so AZ. A column of 0 or less gives "".
            for (; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }
    }
}
