using System;

namespace Solbetia.Documents
{
    /// <summary>
    /// This class is used to wrap all data needed to replace and update the content of a range of paragraphs.
    /// </summary>
    [Serializable]
    public class ElterixParagrapgRange
    {
        /// <summary>
        /// Ctor with params.
        /// </summary>
        /// <param name="firstParagraphCaption">Caption of the first paragraph to locate in the range. It is mandatory.</param>
        /// <param name="paragraphCaption">Caption of the last paragraph to locate in the range.</param>
        public ElterixParagrapgRange(string firstParagraphCaption, string paragraphCaption = null)
        {
            // This caption is documented as mandatory, but null or empty is not rejected here.
            FirstParagraphCaption = firstParagraphCaption;
            // A null last caption means the range has no end caption.
            LastParagrahpCaption = paragraphCaption;
        }

        /// <summary>
        /// Gets the caption of the first paragraph to locate in the range.
        /// </summary>
        public string FirstParagraphCaption { get; }

        /// <summary>
        /// Gets the caption of the last paragraph to locate in range if it exists.
        /// </summary>
        public string LastParagrahpCaption { get; }
    }
}
