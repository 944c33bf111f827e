/*
 * Wraps a field device as a grid column descriptor. Caption, help, colour, sort and type data are
 * read from the device on each access rather than held here. The data sources store one instance
 * in each UltraDataColumn's Tag, and their cell handlers read it back to decide how to fill a
 * cell. Only the display text, ID, caption flag and row-header flag are kept locally.
 */
using System;
using System.Drawing;
using ElterixAPI;

namespace WelveZo
{
	public class ElmetecDataColumn
	{
        /// <summary>
        /// Starts as the device's ShortDescription. It is replaced by the device's header text
        /// whenever Caption is read and that text is non-null.
        /// </summary>
        string m_Text;
		ElterixAPI.IDevice m_Source;
        int m_nID;
        bool m_bHasCaption;
        bool m_bRowHeader;
        /// <summary>
        /// The ID is copied once from the device, so a later change to the device's ID is not seen
        /// here unless the setter is used.
        /// </summary>
        public ElmetecDataColumn(ElterixAPI.IDevice source)
        {
            m_Source = source;
            string szHeader = m_Source.ShortDescription;
            m_Text = szHeader;
            this.m_nID = source.ID;
            m_bHasCaption = true;
            m_bRowHeader = false;
        }


        public int ID
        {
            get { return m_nID; }   
            set { m_nID = value; }  
        }

        /// <summary>
        /// Reading this property updates Text as a side effect, so Text and CalculateColumnWidth
        /// give different results depending on whether Caption has been read. Example: header text
        /// "Net|Value" returns "Net\nValue" and sets Text to "Net|Value".
        /// </summary>
        public string Caption
        {
            get {
                string szCaption = string.Empty;
                szCaption = this.m_Source.ColumnHeaderText;
                if (szCaption != null)
                {
                    m_Text = szCaption;
                    szCaption = szCaption.Replace('|', '\n');
                }
                else
                {
                    szCaption = m_Text.Replace('|', '\n');
                }
                    
                return szCaption; }
        }

        public string Text
        {
            get { return m_Text; }
        }

        public bool Hidden
        {
            // A row-header column is never reported as hidden, even when its device's state is
            // hidden.
            get { return (!m_bRowHeader && m_Source.State == States.STATE_HIDE); }
        }

		public ElterixAPI.IDevice Source
		{
			get { return m_Source; }
        }

        public bool IsRowHeader
        {
            get { return m_bRowHeader; }
            set { m_bRowHeader = value; }
        }


        /// <summary>
        /// Returns 0 unless the device reports a dynamic column and a cell is given. Otherwise it
        /// returns the width of the widest segment of the cell's title.
        /// </summary>
        public int CalculateDynamicColumnWidth(Font font, ElterixAPI.IDevice cell)
        {
            if (!IsDynamicColumn())
            {
                return 0;
            }
            if (cell == null)
            {
                return 0;
            }

            return ElmetecCalcUtils.CalculateTextWidth(cell.DynamicTitle, font);
        }

        public string GetDynamicColumnText(ElterixAPI.IDevice cell)
        {
            string szText = cell.DynamicTitle;
            if (szText == null)
            {
                return null;
            }

            string szRetVal = szText.Replace('|', '\n');

            return szRetVal;
        }

        public int CalculateColumnWidth(Font font)
        {
            // Adds 10 pixels to the width of the widest segment of Text.
            return ElmetecCalcUtils.CalculateTextWidth(m_Text, font) + 10;
        }

        public bool IsDynamicColumn()
        {
            return m_Source.IsDynamicColumn();
        }

        public string FieldHelp
        {
            get { return m_Source.FieldHelp; }
            
        }

        public string FieldHyperlink
        {
            get { return m_Source.FieldHyperlink; }

        }

        public bool HasFieldHelp()
        {
            return m_Source.FieldHelp != null;
        }

        public string GetTooltipText()
        {
            return m_Source.FieldHelp;
        }
        public string GetKey()
        {
            return m_Source.Name;
        }

        public bool IsDateColumn()
        {
            return m_Source.IsDateField();
        }


        /// <summary>
        /// The static data source clears this flag when it keys a column by its ID string instead
        /// of its caption.
        /// </summary>
        public bool HasCaption
        {
            get { return m_bHasCaption; }
            set { m_bHasCaption = value; }
        }

        public string SortCompareType
        {
            get {
                if (m_Source == null)
                    return null;

                return m_Source.SortCompareType; }

        }

        public Color RgbColor
        {
            get {
                return m_Source.RgbColor;                
            }

        }

        public bool HasRgbColor
        {
             get {
                return m_Source.HasRgbColor;                
            }
           }

           public Color ColumnHeaderColor1
           {
               get
               {
                   return m_Source.ColumnHeaderColor1;
               }
           }
           public Color ColumnHeaderColor2
           {
               get
               {
                   return m_Source.ColumnHeaderColor2;
               }
           }
           public bool HasColumnHeaderColor
           {
               get
               {
                   return m_Source.HasColumnHeaderColor;
               }
           }
        }
}
