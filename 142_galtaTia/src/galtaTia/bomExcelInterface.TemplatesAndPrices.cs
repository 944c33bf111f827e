using System;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Cells;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MSXML2;

namespace galtaTia
{
    internal partial class bomExcelInterface
    {
        /// <summary>
        /// Opens a copy of the template, made in the report folder: the report is built in it and
        /// saved under its name. False when the template cannot be copied or read.
        /// </summary>
        public bool OpenTemplate()
        {
            ProjectData.ClearProjectError();
            try
            {
                string reportFile = CopyTemplate(M_templatePath);
                if (reportFile == "" || !File.Exists(reportFile))
                    return false;
                m_ActiveWorkbook = new Workbook(reportFile);
                return true;
            }
            catch (Exception e)
            {
                ProjectData.SetProjectError(e);
                ProjectData.ClearProjectError();
                return false;
            }
        }

        /// <summary>
        /// A report of one template: its sections are printed on the template's own sheet, so
        /// nothing is unified and no section sheet is listed.
        /// </summary>
        public int UnifyTemplates(ref string templatePath, ref Collection colSheets, string optionalTemplatesList)
        {
            m_Unified = false;
            return mdlConstants.SUCCESS_ERR_CODE;
        }

        /// <summary>
        /// A report without a price freeze date loses the template's "freezePriceDate" row above
        /// the table; with one, the row stays for the date printed as a header.
        /// </summary>
        public bool SetFreezePrices(ref DOMDocument60 xmlDoc)
        {
            short row = FindHeaderTag(m_DesignSheet, mdlConstants.FREEZE_PRICE_TAG);
            if (row < 0)
                return false;
            string freezeDate = "";
            if (SetFreezePricesDate(ref xmlDoc, ref freezeDate))
                return true;
            m_DesignSheet.Cells.DeleteRows(row, 1);
            return false;
        }

        /// <summary>
        /// The template's "includePL" row above the table lists the report's price lists, one
        /// "vendor - description" a row (column C), in rows of the same style inserted below it;
        /// without price lists the row goes.
        /// </summary>
        public bool SetPriceLists(ref DOMDocument60 xmlDoc)
        {
            short row = FindHeaderTag(m_DesignSheet, mdlConstants.INCLUDEPL_TAG);
            if (row < 0)
                return false;
            string descriptions = "";
            short count = 0;
            if (!GetPLDescription(ref xmlDoc, ref descriptions, ref count) || count == 0)
            {
                m_DesignSheet.Cells.DeleteRows(row, 1);
                return false;
            }
            string[] lists = Strings.Split(Strings.Left(descriptions, Strings.Len(descriptions) - 1), mdlConstants.PL_LIST_DELIM);
            m_DesignSheet.Cells[row, 0].PutValue(null);
            for (int i = 0; i < lists.Length; i++)
            {
                if (i > 0)
                {
                    m_DesignSheet.Cells.InsertRow(row + i);
                    m_DesignSheet.Cells.CopyRows(m_DesignSheet.Cells, row, row + i, 1);
                }
                m_DesignSheet.Cells[row + i, 2].PutValue(lists[i]);
                m_DesignSheet.Cells.SetRowHeight(row + i, mdlConstants.PL_ROW_HIGT);
            }
            return true;
        }

        /// <summary>
        /// A report without non-orderable items clears the master sheet's "hasNonOrderable" row
        /// above the table (its note); the row itself stays, so the rows below keep their places.
        /// </summary>
        private void deleteNonOrderable()
        {
            short row = FindHeaderTag(m_MasterSheet, mdlConstants.HAS_NON_ORDERABLE_TAG);
            if (row >= 0)
                m_MasterSheet.Cells.ClearContents(row, 0, row, m_MasterSheet.Cells.MaxColumn);
        }

        // The row above the table whose column A holds the tag, or -1.
        private short FindHeaderTag(Worksheet sheet, string tag)
        {
            for (short row = 0; row < m_firstTableRow; row++)
                if (string.Compare(Strings.Trim(Conversions.ToString(sheet.Cells[row, 0].Value)), tag, true) == 0)
                    return row;
            return -1;
        }

        /// <summary>
        /// Writes a field's text to a file in the report folder and embeds it in the cell being
        /// printed, shown by the icon of its kind of file. A row holding an embedded file is made
        /// higher (SetFilesRowHeight). Gives the object's index, 0 when nothing was embedded.
        /// </summary>
        public int SetEmbededFile(ref elterixReport.DataCell cell, ref bool inHeaderFooter)
        {
            string filePath = m_tmpDirPath + "\\" + cell.sFileName;
            string text = cell.data;
            mdlConstants.CreateFile(ref filePath, ref text);
            int row = m_nextRowNum;
            int col = cell.col;
            using (System.Drawing.Icon icon = IconFromFilePath(filePath))
            {
                if (icon == null)
                    return 0;
                using (var image = new MemoryStream())
                {
                    icon.ToBitmap().Save(image, ImageFormat.Png);
                    int idx = m_ActiveSheet.OleObjects.Add(row, col, (int)mdlConstants.EMBEDDED_CELL_H, (int)mdlConstants.EMBEDDED_CELL_W, image.ToArray());
                    m_ActiveSheet.OleObjects[idx].FileType = Aspose.Cells.Drawing.OleFileType.File;
                    m_ActiveSheet.OleObjects[idx].ObjectData = File.ReadAllBytes(filePath);
                    m_ActiveSheet.OleObjects[idx].SourceFullName = filePath;
                    if (!inHeaderFooter)
                        m_FileRows.Add(m_ActiveSheet.Cells[row, col]);
                    return idx;
                }
            }
        }
    }
}
