/*
 * Turns the rows of a query grid into a query-builder XML document, nesting attribute elements
 * according to the open- and close-bracket text in the grid's bound table. GenerateXML loads the
 * header into a new document and starts GenerateXMLRec at the first grid row. Each leading open
 * bracket starts a nested collection through a recursive call that begins at that same row, and a
 * close bracket ends the current collection. Both bracket helpers strip the bracket they consume
 * from the table cell, so a run alters the source table.
 */
using Infragistics;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;


namespace NNetDX.XMLParsers
{




    public class FindXMLParser
    {

        #region Public Methods
        /// <summary>
        /// Returns null when the grid has no rows; grid rows are read in display order and mapped
        /// to table rows through ListIndex.
        /// </summary>
        public static XmlDocument GenerateXML(UltraGrid ultraGrid, DataTable Source)
        {
            int nRowsCnt = ultraGrid.Rows.Count;
            if (nRowsCnt == 0)
                return null;

            // create base XML-Tree for QueryBuilder
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Resource.IDS_QUERY_BUILDER_HEADER);

            XmlNode rootNode = doc.FirstChild;

            int nStartInd = 0;
            GenerateXMLRec(ultraGrid, Source, nRowsCnt, ref nStartInd, rootNode, doc);

            return doc;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Appends a new attribute collection under rootNode, then adds one attribute element per
        /// grid row from nStartInd on, skipping rows whose list index falls outside the table.
        /// </summary>
        private static void GenerateXMLRec(UltraGrid ultraGrid, DataTable Source, int nRowsCnt,
                                    ref int nStartInd, XmlNode rootNode, XmlDocument doc)
        {

            XmlNode AttrsCollectionNode = doc.CreateElement(Resource.IDS_ATTRS_COLLECTION);
            rootNode.AppendChild(AttrsCollectionNode);

            for (int i = nStartInd; i < nRowsCnt; i++)
            {
                UltraGridRow gridRow = ultraGrid.Rows[i];
                if (gridRow != null)
                {
                    int rowIndex = gridRow.ListIndex;
                    if (rowIndex >= 0 && Source.Rows.Count >= rowIndex + 1)
                    {
                        DataRow tblRow = Source.Rows[rowIndex];
                        if (tblRow != null)
                        {
                            XmlNode AttributeNode = doc.CreateElement(Resource.IDS_ATTRIBUTE);
                            XmlAttribute logicOpAttr = doc.CreateAttribute(Resource.IDS_LOGIC_OPERATOR);
                            // A DBNull cell gives a null value through the as cast.
                            logicOpAttr.Value = tblRow[Resource.IDS_LOGIC_OPERATOR] as string;
                            AttributeNode.Attributes.Append(logicOpAttr);

                            XmlAttribute attrGroupAttr = doc.CreateAttribute(Resource.IDS_ATTR_GROUP);
                            attrGroupAttr.Value = tblRow[Resource.IDS_ATTR_GROUP] as string;
                            AttributeNode.Attributes.Append(attrGroupAttr);

                            XmlAttribute nameAttr = doc.CreateAttribute(Resource.IDS_ATTR_NAME);
                            nameAttr.Value = tblRow[Resource.IDS_ATTR_NAME] as string;
                            AttributeNode.Attributes.Append(nameAttr);

                            XmlAttribute operationAttr = doc.CreateAttribute(Resource.IDS_OPERATOR);
                            operationAttr.Value = tblRow[Resource.IDS_OPERATOR] as string;
                            AttributeNode.Attributes.Append(operationAttr);

                            XmlAttribute valueAttr = doc.CreateAttribute(Resource.IDS_ATTR_VAL);
                            valueAttr.Value = tblRow[Resource.IDS_ATTR_VAL] as string;
                            AttributeNode.Attributes.Append(valueAttr);

                            AttrsCollectionNode.AppendChild(AttributeNode);

                            // The leading "(" is removed before recursing, so the nested call,
                            // which starts at this same row, sees one fewer; a row with "(("
                            // therefore opens two levels.
                            if (ShouldIndent(tblRow) == true)
                            {
                                GenerateXMLRec(ultraGrid, Source, nRowsCnt, ref i,
                                               AttributeNode, doc);
                            }

                            // A row whose close-bracket text contains ")" ends the current
                            // collection after its element is added, and one character is trimmed
                            // from the end of that text for each level it ends.
                            if (i >= nRowsCnt || ShouldCloseIndent(ultraGrid.Rows[i], Source) == true)
                            {
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the open-bracket text starts with "(", in which case that first character is
        /// removed from the table cell; a DBNull cell reads as empty text and returns false.
        /// </summary>
        private static bool ShouldIndent(DataRow tblRow)
        {
            string bucketOpen = tblRow[Resource.IDS_BRACKET_OPEN] != null ? tblRow[Resource.IDS_BRACKET_OPEN].ToString() : String.Empty;
            if ((bucketOpen != null) && (bucketOpen.IndexOf("(") == 0))
            {
                tblRow[Resource.IDS_BRACKET_OPEN] = bucketOpen.Remove(0, 1);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks for ")" anywhere in the close-bracket text of the table row behind a grid row and,
        /// if found, removes the cell's last character; a negative list index counts as not
        /// closing.
        /// </summary>
        private static bool ShouldCloseIndent(UltraGridRow ultraGridRow, DataTable Source)
        {
            int rowIndex = ultraGridRow.ListIndex;
            if (rowIndex < 0)
            {
                return false;
            }

            DataRow tblRow = Source.Rows[rowIndex];
            if (tblRow == null)
            {
                return false;
            }

            string bucketEnd = tblRow[Resource.IDS_BRACKET_CLOSE] != null ? tblRow[Resource.IDS_BRACKET_CLOSE] as string : string.Empty;
            if ((bucketEnd != null) && (bucketEnd.IndexOf(")") >= 0))
            {
                tblRow[Resource.IDS_BRACKET_CLOSE] = bucketEnd.Remove(bucketEnd.Length - 1);

                return true;
            }

            return false;
        }
        #endregion

    }




}
