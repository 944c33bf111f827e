/*
 * Plain data holder grouping Word ranges, a Word comment object, an index, text and a flag, with
 * no behaviour of its own.
 */
using System;

using Word = Microsoft.Office.Interop.Word;

namespace privaZa
{
    class ELTERIXComment
    {
        #region "Properties"
        public Word.Range Range { get; set; }
        public Word.Range Reference { get; set; }
        public Word.Range Scope { get; set; }
        public Word.Comment CommentObj { get; set; }

        public short CommentIdx { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// Defaults to false, so a new instance is not ignored until set.
        /// </summary>
        public bool Ignore { get; set; } = false;
        #endregion //Properties
    }
}
