/*
 * Holds only a nested enumeration of file kinds.
 */
using Word = Microsoft.Office.Interop.Word;
using System.Windows;

namespace privaZa
{
    class mdlGeneral
    {
        public enum FileType
        {
            /// <summary>
            /// Values start at 1, so default(FileType), which is 0, matches no named member.
            /// </summary>
            WordDocument = 1,
            WordTemplate = 2,
            ExcelFile = 3,
            TextFile = 4,
            ImageFile = 5,
            HtmlFile = 6,
            MHTFile = 7,
            OtherFile = 8,
        }
    }
}
