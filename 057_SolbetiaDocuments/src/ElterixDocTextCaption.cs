/*
 * Holds a run of caption text with an optional font, foreground and background colour, and an
 * initially empty Guid; ToString returns the text. Unlike ElterixDocText it has no constructor
 * taking a style, so a font given here is used as passed, not copied.
 */
using System;
using System.Drawing;
using Solbetia.Documents.Interfaces;

namespace Solbetia.Documents
{
    [Serializable]
    public class ElterixDocTextCaption : IElterixDocText
    {
        #region **************************************** Constructor ***********************************************
        /// <summary>
        /// The parameterless form starts with empty text; the other form stores the text as given,
        /// null included, so ToString can return null.
        /// </summary>
        public ElterixDocTextCaption()
        {
            Text = string.Empty;
        }
        public ElterixDocTextCaption(string text, Font font = null, Color color = new Color(), Color backgroundColor = new Color())
        {
            Text = text;
            Font = font;
            Color = color;
            BackgroundColor = backgroundColor;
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
        /// The first call disposes the font passed in, which must then not be used elsewhere; later
        /// calls do nothing.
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
