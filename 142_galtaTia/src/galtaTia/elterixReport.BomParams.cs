/*
 * Reads the report's field and grouping definitions from the loaded XML into keyed collections and
 * passes the resulting layout to the Excel writer. LoadBomParams first walks the field nodes,
 * numbering columns from 1 and creating a bomTotal for each summed field. It then walks the group
 * nodes and adds a line-item group if the template gave none. Every flag attribute read here goes
 * through IsOn. PrintNodeVertically prints a group's header or footer fields through the row
 * positions the Excel writer already holds, and loadXML turns any parse failure into false.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MSXML2;

namespace galtaTia
{
    public partial class elterixReport
    {
        /// <summary>
        /// Reads the template parameters that come with the report XML: the fields
        /// (*/bomFields/bomField: name, dxName, format, embedded, fileExt, lookupValues,
        /// mergedCells; total="1" makes a summed column, with its total options) and the
        /// grouping levels (*/bomGrouping/group: name, sheetBreak, pageBreak, subTotal,
        /// subTotalEmptyChassis, indent, headerCell, headerLine, noHeader, createTOC, and the
        /// group's header/footer fields). Field n prints in column n (column A holds the row
        /// tags). Line items always have their group. With its fields known the table is printed.
        /// False when no field is defined or the parameters cannot be read.
        /// </summary>
        private bool LoadBomParams()
        {
            try
            {
                // The collections are rebuilt on each call, so a second load keeps nothing from
                // the first one.
                m_ColFields = new Collection();
                m_ColGroups = new Collection();
                m_ColTotals = new Collection();
                NumOfGroups = 0;

                IXMLDOMNodeList fields = m_xmlDoc.selectNodes(mdlConstants.xmlFildQuery);
                // Returning here leaves m_PrintTable untouched, so the table is only printed after
                // a load that succeeds.
                if (fields.length == 0)
                    return false;

                short col = 0;
                foreach (IXMLDOMNode node in fields)
                {
                    IXMLDOMNode fieldNode = node;
                    // The counter is incremented before use, so the first field gets column 1;
                    // once the loop ends, col holds the field count.
                    col = (short)(col + 1);
                    var field = new bomField();
                    field.m_Name = GetNodeAttr(ref fieldNode, "name");
                    field.m_DisplayName = GetNodeAttr(ref fieldNode, "dxName");
                    if (field.m_DisplayName == "")
                        field.m_DisplayName = field.m_Name;
                    switch (Strings.UCase(GetNodeAttr(ref fieldNode, "format")))
                    {
                        case "TEXT": field.m_Format = eFormatType.Text; break;
                        case "NUMBER": field.m_Format = eFormatType.Number; break;
                        case "GENERAL": field.m_Format = eFormatType.fGeneral; break;
                        default: field.m_Format = eFormatType.Notdefind; break;
                    }
                    field.m_IsEmbeded = IsOn(GetNodeAttr(ref fieldNode, "embedded"));
                    field.m_FileExt = GetNodeAttr(ref fieldNode, "fileExt");
                    field.m_LookupValues = GetNodeAttr(ref fieldNode, "lookupValues");
                    // Val reads the leading number, so "2px" gives 2 and an empty or non-numeric
                    // attribute gives 0.
                    field.m_MergedCells = (int)Conversion.Val(GetNodeAttr(ref fieldNode, "mergedCells"));
                    // The field name is the key, so a repeated name makes Collection.Add throw,
                    // and the catch below then returns false.
                    m_ColFields.Add(field, field.m_Name);

                    if (IsOn(GetNodeAttr(ref fieldNode, "total")))
                    {
                        var total = new bomTotal();
                        // Index is 1-based, in the order the summed fields appear; for example,
                        // the second total field gets 2.
                        total.Index = (short)(m_ColTotals.Count + 1);
                        total.SummingCol = col;
                        total.SummingColName = field.m_Name;
                        // Column CA holds each row's grouping level, which the subtotals sum by.
                        total.HiddenCol = 78;
                        // The search ignores case, so "UnitPrice" and "PRICE_EUR" both count as
                        // price columns.
                        total.IsPrice = Strings.InStr(field.m_Name, "price", CompareMethod.Text) > 0;
                        total.ProjetSumming = "";
                        total.SumLevels = GetNodeAttr(ref fieldNode, "sumLevels");
                        total.SumDivisor = GetNodeAttr(ref fieldNode, "sumDivisor");
                        total.SumDivider = GetNodeAttr(ref fieldNode, "sumDivider");
                        total.MaterialsHeaderName = GetNodeAttr(ref fieldNode, "materialsHeaderName");
                        total.TotalVat = GetNodeAttr(ref fieldNode, "totalVat");
                        total.VatHeader = GetNodeAttr(ref fieldNode, "vatHeader");
                        total.HideTotalCurrency = IsOn(GetNodeAttr(ref fieldNode, "hideTotalCurrency"));
                        m_ColTotals.Add(total);
                    }
                }

                bool sheetBreak = false;
                foreach (IXMLDOMNode node in m_xmlDoc.selectNodes(mdlConstants.xmlGroupQuery))
                {
                    IXMLDOMNode groupNode = node;
                    var group = new bomGroup();
                    group.m_Name = GetNodeAttr(ref groupNode, "name");
                    group.m_bSheetBreak = IsOn(GetNodeAttr(ref groupNode, "sheetBreak"));
                    group.m_bPageBreak = IsOn(GetNodeAttr(ref groupNode, "pageBreak"));
                    group.m_bSubTotal = IsOn(GetNodeAttr(ref groupNode, "subTotal"));
                    // This flag is only assigned when the attribute is present; otherwise the
                    // bomGroup keeps its own default. The same applies to headerCell below.
                    if (GetNodeAttr(ref groupNode, "subTotalEmptyChassis") != "")
                        group.m_bSubTotalEmptyChassis = IsOn(GetNodeAttr(ref groupNode, "subTotalEmptyChassis"));
                    group.m_Indent = (short)Conversion.Val(GetNodeAttr(ref groupNode, "indent"));
                    if (GetNodeAttr(ref groupNode, "headerCell") != "")
                        group.m_headerCell = (short)Conversion.Val(GetNodeAttr(ref groupNode, "headerCell"));
                    group.m_headerLine = IsOn(GetNodeAttr(ref groupNode, "headerLine"));
                    group.m_bNoHeader = IsOn(GetNodeAttr(ref groupNode, "noHeader"));
                    group.CreateTOC = IsOn(GetNodeAttr(ref groupNode, "createTOC"));
                    SetGroupFields(ref group, ref groupNode);
                    m_ColGroups.Add(group, group.m_Name);
                    // NumOfGroups counts only the template's groups; the line-item group added
                    // below is not counted.
                    NumOfGroups = NumOfGroups + 1;
                    // If any single group breaks sheets, the whole report is marked as having
                    // sheet breaks.
                    sheetBreak = sheetBreak | group.m_bSheetBreak;
                }

                // Because Add appends, a line-item group created here always comes after every
                // template group.
                if (!m_ColGroups.Contains(mdlConstants.LINE_ITEM_TAG))
                {
                    var lineItem = new bomGroup();
                    lineItem.m_Name = mdlConstants.LINE_ITEM_TAG;
                    lineItem.CreateTOC = false;
                    m_ColGroups.Add(lineItem, lineItem.m_Name);
                }

                m_ExcelRep.Fields = m_ColFields;
                m_ExcelRep.SetLastCol(ref col);
                m_ExcelRep.HasSheetBreak = sheetBreak;
                m_ExcelRep.HasTotal = m_ColTotals.Count > 0;
                m_ExcelRep.TotalCol = Conversions.ToString(GetTotalCol());
                short first = 0, last = 0;
                foreach (bomTotal total in m_ColTotals)
                {
                    // A column of 0 means that no total has been seen yet, which works because
                    // field columns start at 1. For example, totals in columns 3 and 5 give first
                    // 3 and last 5; with no totals, both stay 0.
                    if (first == 0 || total.SummingCol < first)
                        first = total.SummingCol;
                    if (total.SummingCol > last)
                        last = total.SummingCol;
                }
                m_ExcelRep.FirstTotalCol = first;
                m_ExcelRep.LastTotalCol = last;
                // With its fields known the section's table is printed.
                m_PrintTable = true;
                return true;
            }
            catch (Exception err)
            {
                // Any exception raised while reading, including a duplicate field or group name,
                // is reported as a failed load.
                return false;
            }
        }

        private static bool IsOn(string flag)
        {
            // Only "1" or "true" in any letter case turns a flag on; "yes", "0" and an empty
            // attribute all mean off.
            return flag == "1" || Strings.UCase(flag) == "TRUE";
        }

        /// <summary>
        /// The old header/footer layout: each field of the group that the template lists as a
        /// "group.field" row is printed on a row of its own, its label in column B and its value
        /// in column C.
        /// </summary>
        private void PrintNodeVertically(ref bomGroup oGroup, ref Collection oGroupFields, ref IXMLDOMNode oNode, ref short indent, ref bool IsHeader)
        {
            foreach (bomField field in oGroupFields)
            {
                string key = oGroup.m_Name + "." + field.m_Name;
                // Only fields that the template places as "group.field" rows are printed; every
                // other field of the group is skipped.
                if (!m_ExcelRep.m_colGroupFieldsDefinedPos.Contains(key))
                    continue;

                string label = ((bomRow)m_ExcelRep.m_colGroupFieldsDefinedPos[key]).m_DisplayName;
                var cells = new DataCell[2];
                cells[0].col = 1;
                // A blank label on the defined row falls back to the field's display name.
                cells[0].data = Strings.Trim(label) != "" ? label : field.m_DisplayName;
                cells[1].col = 2;
                cells[1].data = GetNodeAttr(ref oNode, field.m_Name);
                cells[1].dFormat = field.m_Format;

                // These values are held in locals because PrintDataRow takes every argument by
                // reference.
                bool isTotal = false;
                bool isHeaderOrFooter = true;
                m_ExcelRep.PrintDataRow(ref cells, ref key, ref indent, ref isTotal, ref isHeaderOrFooter);
            }
        }

        private bool loadXML(ref DOMDocument60 doc, ref string XML)
        {
            try
            {
                // Returns the DOM's own success flag; an exception thrown while parsing also
                // yields false.
                return doc.loadXML(XML);
            }
            catch (Exception err)
            {
                return false;
            }
        }
    }
}
