// Stand-in for Aspose.Cells.Comment: the note of one cell in the ClosedXML sheet.
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Comment
    {
        private readonly IXLCell cell;

        internal Comment(IXLCell cell) { this.cell = cell; }

        internal IXLCell Cell => cell;

        /// <summary>The note's text.</summary>
        public string Note
        {
            get { return cell.HasComment ? cell.GetComment().Text : string.Empty; }
            set
            {
                IXLComment comment = cell.HasComment ? cell.GetComment() : cell.CreateComment();
                comment.ClearText();
                comment.AddText(value ?? string.Empty);
            }
        }

        /// <summary>The note as HTML; the stand-in keeps its text.</summary>
        public string HtmlNote
        {
            get { return Note; }
            set { Note = value; }
        }

        public bool AutoSize
        {
            get { return cell.HasComment && cell.GetComment().Style.Alignment.AutomaticSize; }
            set { (cell.HasComment ? cell.GetComment() : cell.CreateComment()).Style.Alignment.AutomaticSize = value; }
        }
    }
}
