using System;
using System.Drawing;
using Solbetia.Documents.Interfaces;

namespace Solbetia.Documents
{
    /// <summary>
    /// Plain styled text content that disposes its font when disposed.
    /// </summary>
    [Serializable]
    public class ElterixDocText : IElterixDocText
    {
        #region **************************************** Constructor ***********************************************
        public ElterixDocText()
        {
            Text = string.Empty;
        }
        /// <summary>
        /// Text is kept as given and may be null.
        /// </summary>
        public ElterixDocText(string text, Font font = null, Color color = new Color(), Color backgroundColor = new Color())
        {
            Text = text;
            Font = font;
            Color = color;
            BackgroundColor = backgroundColor;
        }

        /// <summary>
        /// The text takes its own copy of the style's font, so disposing the text leaves the style
        /// and other texts usable. A null style leaves the font null and the colours empty.
        /// </summary>
        public ElterixDocText(string text, IElterixDocStyle style)
        {
            Text = text;

            if (style == null) return;
            Font = (Font)style.Font?.Clone();
            Color = style.Color;
            BackgroundColor = style.BackgroundColor;
        }
        #endregion ************************************ Constructor **********************************************



        #region ****************************************** Properties *************************************************

        public bool Disposed { get; private set; }
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color Color { get; set; }
        public Color BackgroundColor { get; set; }
        public Guid Id { get; set; } = Guid.Empty;
        #endregion ********************************* Properties ***************************************************



        #region ******************************** Disposable *******************************************

        /// <summary>
        /// The first call disposes the font, including the copy taken from a style; later calls do
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (Disposed) return;
            Font?.Dispose();

            Disposed = true;
        }

        #endregion ********************************* Disposable *******************************************
        public void Dispose()
        {
            Dispose(true);
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
