using DocumentFormat.OpenXml;

namespace Solbetia.Documents
{
    /// <summary>
    /// This class is used to encapsulate the main properties of a element selected to update, replace or delete during task execution. 
    /// </summary>
    public class ElterixParagraphRangeElement
    {
        /// <summary>
        /// Gets the reference of the first OpenXml element selected.
        /// </summary>
        public OpenXmlElement FirstElement { get; private set; }

        /// <summary>
        ///  Gets the reference of the last OpenXml element selected if it exists.
        /// </summary>
        public OpenXmlElement LastElement { get; private set; }

        /// <summary>
        /// Ctor accepting the reference of the first OpenXmlElement and optionally the last one.
        /// </summary>
        /// <param name="firstElement">First OpenXmlElement to set.</param>
        /// <param name="lastElement">Last OpenXmlElement to set, if any.</param>
        public ElterixParagraphRangeElement(OpenXmlElement firstElement, OpenXmlElement lastElement = null)
        {
            // FirstElement is stored even when it is null; nothing here checks it.
            FirstElement = firstElement;
            // A null last element is ignored, so LastElement stays null and the range covers only
            // FirstElement.
            if (lastElement != null)
                LastElement = lastElement;
        }

        /// <summary>
        /// Set the last open xml element if it exists.
        /// </summary>
        /// <param name="lastElement">The reference of the last element.</param>
        public void SetLastElement(OpenXmlElement lastElement)
        {
            // Passing null never clears an existing last element, so once LastElement is set it
            // cannot be reset to null through this method.
            if (lastElement != null)
                LastElement = lastElement;
        }
    }
}
