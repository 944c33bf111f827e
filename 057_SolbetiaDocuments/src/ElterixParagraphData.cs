using System;
using System.Collections.Generic;

using Solbetia.Documents.Interfaces;

namespace Solbetia.Documents
{
    /// <summary>
    /// This class is used to wrap all data needed to replace and update the content of a paragraph by a given caption.
    /// </summary>
    [Serializable]
    public class ElterixParagraphData
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public ElterixParagraphData() { }
        /// <summary>
        /// Ctor with params.
        /// </summary>
        /// <param name="caption">Caption of the paragraph to locate.</param>
        /// <param name="replaceValuesCollection">Values with the content that replaces the current paragraph located by the caption.</param>
        public ElterixParagraphData(string caption = null, Dictionary<IElterixDocText, IElterixDocObject> replaceValuesCollection = null)
        {
            // A null or empty caption is stored as an empty string, so Caption is never null after
            // this constructor; the default constructor leaves it null.
            Caption = string.IsNullOrEmpty(caption) ? string.Empty : caption;
            // A null or empty dictionary is not kept, so ReplaceValuesCollection stays null rather
            // than empty, and callers must check for null before reading it.
            if (replaceValuesCollection != null && replaceValuesCollection.Count > 0)
                ReplaceValuesCollection = replaceValuesCollection;
        }

        /// <summary>
        /// Get or set the caption of the paragraph.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Get a reference of the dictionary with paragraph replace values. Key: type of text, Value: values to replace.
        /// </summary>
        public Dictionary<IElterixDocText, IElterixDocObject> ReplaceValuesCollection { get; protected set; }
    }
}
