/*
 * Plain data holder with no behaviour: public fields for three Word ranges, a Word Comment object,
 * a short index, text and an Ignore flag.
 */
namespace garnoLin
{
    internal class ELTERIXComment
    {
        public Microsoft.Office.Interop.Word.Range Range;
        public Microsoft.Office.Interop.Word.Range Reference;
        public Microsoft.Office.Interop.Word.Range Scope;
        public Microsoft.Office.Interop.Word.Comment CommentObj;
        public short CommentIdx;
        public string Text;
        public bool Ignore;
    }
}
