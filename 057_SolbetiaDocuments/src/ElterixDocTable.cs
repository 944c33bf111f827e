/*
 * Describes a table for a document: its rows come from a private copy of a DataTable, along with a
 * caption, header background colour, border size and optional text style. The copy lets the caller
 * keep using or changing its own table, and Dispose releases only the copy.
 */
using System;
using System.Data;
using System.Drawing;
using Solbetia.Documents.Interfaces;

namespace Solbetia.Documents
{
    [Serializable]
    public class ElterixDocTable : IElterixDocTable
    {
        /// <summary>
        /// The short form sets no text style, turns off the default style and the header flag, and
        /// uses a border size of 10 when none is given; a null table leaves DataTable null.
        /// </summary>
        public ElterixDocTable(DataTable dataTable, string caption = null, Color headerBackgroundColor = new Color(),
                uint borderSize = (uint) 10)
        {
            if (dataTable != null)
                DataTable = dataTable.Copy();
            Caption = string.IsNullOrEmpty(caption) ? string.Empty : caption;
            HeaderBackgroundColor = headerBackgroundColor;
            BorderSize = borderSize;
            TextStyle = null;
            UseDefaultStyle = false;
            HeaderIncluded = false;
        }

        /// <summary>
        /// A null style leaves TextStyle at its default of null. In both constructors a null or
        /// empty caption becomes an empty string, so ToString returns an empty string rather than
        /// null right after construction.
        /// </summary>
        public ElterixDocTable(DataTable dataTable, string caption, Color headerBackgroundColor, uint borderSize, 
                            IElterixDocStyle textStyle, bool useDefaultStyle, bool headerIncluded)
        {
            if (dataTable != null) 
                DataTable = dataTable.Copy();
            Caption = string.IsNullOrEmpty(caption) ? string.Empty : caption;
            HeaderBackgroundColor = headerBackgroundColor;
            BorderSize = borderSize;
            if (textStyle != null)  
                TextStyle = textStyle;
            UseDefaultStyle = useDefaultStyle;
            HeaderIncluded = headerIncluded;
        }

        public override string ToString()
        {
            return Caption;
        }

        #region ****************************************** Properties *************************************************
        public bool Disposed { get; private set; }
        public string Caption { get; set; }
        public DataTable DataTable { get; set; }
        public Guid Id { get; set; } = Guid.Empty;
        public Color HeaderBackgroundColor { get; set; }
        public uint BorderSize { get; set; }
        public IElterixDocStyle TextStyle { get; set; }
        public bool UseDefaultStyle { get; set; }
        public bool HeaderIncluded { get; set; }
        #endregion ********************************* Properties ***************************************************



        #region ******************************** Disposable *******************************************
        /// <summary>
        /// TextStyle is not disposed with the table, so a style shared between tables stays usable.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (Disposed) return;

            DataTable?.Dispose();

            Disposed = true;
        }

        #endregion ********************************* Disposable *******************************************
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
