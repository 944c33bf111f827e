/*
 * Plain state holders used while building spreadsheet output. bomField describes one output field
 * and bomGroup one grouping level with Header, Footer and Body collections. bomHyperlink and
 * bomIndent record cell positions, and bomMapItem pairs a value with a reference. bomSheet wraps
 * an Aspose.Cells worksheet and bomTotal holds summing settings. None of these types calls
 * another; the only logic is the defaults set in constructors, bomGroup's name and indent checks,
 * and bomTotal's string-backed boolean.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace galtaTia
{

    /// <summary>
    /// Describes one output field through public fields that callers set directly. Only m_IsEmbeded
    /// is given a value on construction; the strings stay null and m_MergedCells stays 0 until
    /// assigned.
    /// </summary>
    class bomField
    {
        public String m_DisplayName;
        public String m_Name;
        public elterixReport.eFormatType m_Format;
        public bool m_IsEmbeded;
        public String m_FileExt;
        public String m_LookupValues;
        public int m_MergedCells;

        /// <summary>
        /// Called once from the constructor. It sets m_IsEmbeded to false explicitly, which matches
        /// the default a bool field would have anyway.
        /// </summary>
        private void Class_Initialize_Renamed()
        {
            this.m_IsEmbeded = false;
        }
        public bomField()
        {
            Class_Initialize_Renamed();
        }
    }

    /// <summary>
    /// One grouping level with public layout flags, three collections for header, footer and body
    /// content, and table-of-contents state. The constructor sets every default through
    /// Class_Initialize_Renamed.
    /// </summary>
    class bomGroup
    {
        public String m_Name;
        public bool m_bSheetBreak;
        public short m_headerCell;
        public bool m_headerLine;
        public bool m_bPageBreak;
        public bool m_bSubTotal;
        public bool m_bSubTotalEmptyChassis;
        public short m_Indent;
        public bool m_bNoHeader;
        /// <summary>
        /// The three collections are created in Class_Initialize_Renamed, so they are non-null
        /// after construction. They become null only if a setter assigns null or
        /// Class_Terminate_Renamed runs.
        /// </summary>
        private Microsoft.VisualBasic.Collection m_Header;
        private Microsoft.VisualBasic.Collection m_Footer;
        private Microsoft.VisualBasic.Collection m_Body;
        private mdlConstants.eHeaderFooterType m_HeaderFooterType;
        /// <summary>
        /// Untyped because the CreateTOC property accepts any value. It stays null until the
        /// property is assigned.
        /// </summary>
        private object mvarCreateTOC;
        private short mvarLastTOCItem;

        public short LastTOCItem
        {
            get
            {
                return this.mvarLastTOCItem;
            }
            set
            {
                this.mvarLastTOCItem = value;
            }
        }
        public object CreateTOC
        {
            get
            {
                // Both branches return the same value, so the IsReference test has no effect on
                // the result. RuntimeHelpers.GetObjectValue returns a boxed copy for boxed value
                // types, so callers do not share the stored box.
                if (Microsoft.VisualBasic.Information.IsReference(RuntimeHelpers.GetObjectValue(this.mvarCreateTOC)))
                {
                    return RuntimeHelpers.GetObjectValue(this.mvarCreateTOC);
                }
                else
                {
                    return RuntimeHelpers.GetObjectValue(this.mvarCreateTOC);
                }
            }
            set
            {
                // Whichever branch runs, the value is stored the same way. The string exclusion
                // only decides which branch stores it.
                if (Microsoft.VisualBasic.Information.IsReference(RuntimeHelpers.GetObjectValue(value)) & !(value is string))
                    this.mvarCreateTOC = RuntimeHelpers.GetObjectValue(value);
                else
                {
                    this.mvarCreateTOC = RuntimeHelpers.GetObjectValue(value);
                }
            }
        }
        public mdlConstants.eHeaderFooterType HeaderFooterType
        {
            get
            {
                return this.m_HeaderFooterType;
            }
            set
            {
                this.m_HeaderFooterType = value;
            }
        }
        public Microsoft.VisualBasic.Collection Body
        {
            get
            {
                return this.m_Body;
            }
            set
            {
                this.m_Body = value;
            }
        }
        public Microsoft.VisualBasic.Collection Footer
        {
            get
            {
                return this.m_Footer;
            }
            set
            {
                this.m_Footer = value;
            }
        }
        public Microsoft.VisualBasic.Collection Header
        {
            get
            {
                return this.m_Header;
            }
            set
            {
                this.m_Header = value;
            }
        }

        /// <summary>
        /// The defaults are an empty name, header cell 1, and m_bSubTotalEmptyChassis true, with
        /// the other listed flags false and indent 0. m_bNoHeader, HeaderFooterType, CreateTOC and
        /// LastTOCItem are not set here, so they keep their type defaults of false, enum value 0,
        /// null and 0.
        /// </summary>
        private void Class_Initialize_Renamed()
        {
            this.m_Name = "";
            this.m_bPageBreak = false;
            this.m_bSheetBreak = false;
            this.m_headerCell = 1;
            this.m_headerLine = false;
            this.m_bSubTotal = false;
            this.m_bSubTotalEmptyChassis = true;
            this.m_Indent = 0;
            this.m_Header = new Microsoft.VisualBasic.Collection();
            this.m_Footer = new Microsoft.VisualBasic.Collection();
            this.m_Body = new Microsoft.VisualBasic.Collection();
        }
        public bomGroup()
        {
            Class_Initialize_Renamed();
        }
        /// <summary>
        /// Only a strictly positive indent counts, so 0 and any negative value give false.
        /// </summary>
        public bool HasIndent()
        {
            if (this.m_Indent > 0)
                return true;
            else
            {
                return false;
            }
        }
        /// <summary>
        /// The test is true when the name contains "lineitem" in any case, or equals "chassis" in
        /// any case. For example "SubLineItems" and "CHASSIS" give true, while "MyChassis" gives
        /// false because the chassis test needs an exact match. The non-short-circuit | evaluates
        /// both comparisons every time.
        /// </summary>
        public bool IsLineItem()
        {
            if (Strings.InStr(1, Strings.UCase(this.m_Name), Strings.UCase("lineitem"), Constants.vbTextCompare) > 0 | Operators.CompareString(Strings.UCase(this.m_Name), Strings.UCase("chassis"), false) == 0)
                return true;
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Drops the references to all three collections. After this runs, Header, Footer and Body
        /// return null until they are assigned again.
        /// </summary>
        private void Class_Terminate_Renamed()
        {
            this.m_Header = null;
            this.m_Footer = null;
            this.m_Body = null;
        }
    }

    /// <summary>
    /// Plain record of a caption with the current row, current column and design row. The ProgId
    /// attribute fixes the COM name it is registered under, and the short fields limit positions to
    /// 32767.
    /// </summary>
    [ProgId("bomHyperlink_NET.bomHyperlink")]
    public class bomHyperlink
    {
        private string mvarCaption;
        private short mvarCurrentRow;
        private short mvarCurrentCol;
        private short mvarDesignRow;
        public bomHyperlink()
        {
        }

        public short DesignRow
        {
            get
            {
                return this.mvarDesignRow;
            }
            set
            {
                this.mvarDesignRow = value;
            }
        }
        public short CurrentCol
        {
            get
            {
                return this.mvarCurrentCol;
            }
            set
            {
                this.mvarCurrentCol = value;
            }
        }
        public short CurrentRow
        {
            get
            {
                return this.mvarCurrentRow;
            }
            set
            {
                this.mvarCurrentRow = value;
            }
        }
        public string Caption
        {
            get
            {
                return this.mvarCaption;
            }
            set
            {
                this.mvarCaption = value;
            }
        }
    }

    /// <summary>
    /// Stores one row, column and indent triple, which callers read back through the Get methods.
    /// All three values are zero after construction or after Init.
    /// </summary>
    class bomIndent
    {
        /// <summary>
        /// The parameters are ref, but only their values are read, so the caller's variables are
        /// left unchanged. For example, SetIndent(ref 12, ref 3, ref 2) makes GetRow 12, GetCol 3
        /// and GetIndent 2.
        /// </summary>
        public void SetIndent(ref int lRow, ref Int16 iCol, ref Int16 iIndent)
        {
            this.m_Row = lRow;
            this.m_Col = iCol;
            this.m_Indent = iIndent;
        }

        private int m_Row;
        private Int16 m_Col;
        private Int16 m_Indent;

        private void Class_Initialize_Renamed()
        {
            this.Init();
        }
        public bomIndent()
        {
            Class_Initialize_Renamed();
        }
        /// <summary>
        /// Resets the same way Init does, so a terminated instance reads as zero row, column and
        /// indent.
        /// </summary>
        private void Class_Terminate_Renamed()
        {
            this.Init();
        }
        /// <summary>
        /// Public so a caller can reuse one instance; it clears all three values back to zero.
        /// </summary>
        public void Init()
        {
            this.m_Row = 0;
            this.m_Col = 0;
            this.m_Indent = 0;
        }
        public int GetRow()
        {
            return this.m_Row;
        }
        public Int16 GetCol()
        {
            return this.m_Col;
        }
        public Int16 GetIndent()
        {
            return this.m_Indent;
        }
    }

    /// <summary>
    /// Pairs an arbitrary value with an arbitrary reference object. Both are null until set.
    /// </summary>
    class bomMapItem
    {
        private object m_Value;
        private object m_Reference;
        public bomMapItem()
        {
        }

        public object Reference
        {
            get
            {
                // Both branches return the stored object, and a boxed value type comes back as a
                // copy through GetObjectValue.
                if (Microsoft.VisualBasic.Information.IsReference(RuntimeHelpers.GetObjectValue(this.m_Reference)))
                {
                    return RuntimeHelpers.GetObjectValue(this.m_Reference);
                }
                else
                {
                    return RuntimeHelpers.GetObjectValue(this.m_Reference);
                }
            }
            set
            {
                // Each branch stores the value identically, whether it is a string, a reference or
                // a value type.
                if (Microsoft.VisualBasic.Information.IsReference(RuntimeHelpers.GetObjectValue(value)) & !(value is string))
                    this.m_Reference = RuntimeHelpers.GetObjectValue(value);
                else
                {
                    this.m_Reference = RuntimeHelpers.GetObjectValue(value);
                }
            }
        }

        public object Value
        {
            get
            {
                // As with Reference, the branch taken does not change what is returned.
                if (Microsoft.VisualBasic.Information.IsReference(RuntimeHelpers.GetObjectValue(this.m_Value)))
                {
                    return RuntimeHelpers.GetObjectValue(this.m_Value);
                }
                else
                {
                    return RuntimeHelpers.GetObjectValue(this.m_Value);
                }
            }
            set
            {
                // Every kind of input, including null, is stored as given.
                if (Microsoft.VisualBasic.Information.IsReference(RuntimeHelpers.GetObjectValue(value)) & !(value is string))
                    this.m_Value = RuntimeHelpers.GetObjectValue(value);
                else
                {
                    this.m_Value = RuntimeHelpers.GetObjectValue(value);
                }
            }
        }
    }

    /// <summary>
    /// Couples an Aspose.Cells worksheet with an AllowEmpty flag. SheetObject is null and
    /// AllowEmpty false until assigned.
    /// </summary>
    class bomSheet
    {
        private Aspose.Cells.Worksheet mvarSheetObject;
        private bool mvarAllowEmpty;
        public bomSheet()
        {
        }

        public bool AllowEmpty
        {
            get
            {
                return this.mvarAllowEmpty;
            }
            set
            {
                this.mvarAllowEmpty = value;
            }
        }
        public Aspose.Cells.Worksheet SheetObject
        {
            get
            {
                return this.mvarSheetObject;
            }
            set
            {
                this.mvarSheetObject = value;
            }
        }
    }

    /// <summary>
    /// Settings for one total, exposed as properties over private fields. Column positions are
    /// Int16, and most options are kept as strings that stay null until set.
    /// </summary>
    [ProgId("bomTotal_NET.bomTotal")]
    public class bomTotal
    {
        private Int16 mvarHiddenCol;
        private Int16 mvarSummingCol;
        private Int16 mvarIndex;
        private string mvarProjetSumming;
        private bool mvarIsPrice;
        private string mvarSummingColName;
        private string mvarMaterialsHeaderName;
        private string mvarTotalVat;
        private string mvarVatHeader;
        /// <summary>
        /// Initialised to "False" so HideTotalCurrency reads false before it is ever set. The other
        /// string fields have no initialiser and start as null.
        /// </summary>
        private string mvarHideTotalCurrency = "False";
        /// <summary>
        /// This field backs the SumLevels property.
        /// </summary>
        private string mvarSumlLevels;
        private string mvarSumDivisor;
        private string mvarSumDivider;

        public bomTotal()
        {
        }

        public bool IsPrice
        {
            get
            {
                return this.mvarIsPrice;
            }
            set
            {
                this.mvarIsPrice = value;
            }
        }
        public string SummingColName
        {
            get
            {
                return this.mvarSummingColName;
            }
            set
            {
                this.mvarSummingColName = value;
            }
        }
        public string MaterialsHeaderName
        {
            get
            {
                return this.mvarMaterialsHeaderName;
            }
            set
            {
                this.mvarMaterialsHeaderName = value;
            }
        }
        public string TotalVat
        {
            get
            {
                return this.mvarTotalVat;
            }
            set
            {
                this.mvarTotalVat = value;
            }
        }
        public string VatHeader
        {
            get
            {
                return this.mvarVatHeader;
            }
            set
            {
                this.mvarVatHeader = value;
            }
        }
        /// <summary>
        /// The flag is stored as text and converted on each read. Setting true stores "True"
        /// through Conversions.ToString, and reading it back gives true; the initial "False" gives
        /// false.
        /// </summary>
        public bool HideTotalCurrency
        {
            get
            {
                return Conversions.ToBoolean(this.mvarHideTotalCurrency);
            }
            set
            {
                this.mvarHideTotalCurrency = Conversions.ToString(value);
            }
        }
        public string SumLevels
        {
            get
            {
                return this.mvarSumlLevels;
            }
            set
            {
                this.mvarSumlLevels = value;
            }
        }
        public string SumDivisor
        {
            get
            {
                return this.mvarSumDivisor;
            }
            set
            {
                this.mvarSumDivisor = value;
            }
        }
        public string SumDivider
        {
            get
            {
                return this.mvarSumDivider;
            }
            set
            {
                this.mvarSumDivider = value;
            }
        }
        public string ProjetSumming
        {
            get
            {
                return this.mvarProjetSumming;
            }
            set
            {
                this.mvarProjetSumming = value;
            }
        }
        public Int16 Index
        {
            get
            {
                return this.mvarIndex;
            }
            set
            {
                this.mvarIndex = value;
            }
        }
        public Int16 SummingCol
        {
            get
            {
                return this.mvarSummingCol;
            }
            set
            {
                this.mvarSummingCol = value;
            }
        }
        public Int16 HiddenCol
        {
            get
            {
                return this.mvarHiddenCol;
            }
            set
            {
                this.mvarHiddenCol = value;
            }
        }
    }
}
