/*
 * Holds a font and two colours for document text, identified by a Guid that starts empty. The
 * style owns its font: the first Dispose call disposes it and later calls do nothing.
 */
using System;
using System.Drawing;
using Solbetia.Documents.Interfaces;

namespace Solbetia.Documents
{
    [Serializable]
    public class ElterixDocStyle : IElterixDocStyle
    {
        #region **************************************** Constructor ***********************************************
        public ElterixDocStyle() { }

        /// <summary>
        /// All parameters are optional; omitted colours stay as the empty Color, and an omitted
        /// font leaves Font null.
        /// </summary>
        public ElterixDocStyle(Font font = null, Color color = new Color(), Color backgroundColor = new Color())
        {
            Font = font;
            Color = color;
            BackgroundColor = backgroundColor;
        }

        #endregion ***************************************************************************************



        #region ****************************************** Properties *************************************************

        public bool Disposed { get; private set; }
        public Font Font { get; set; }
        public Color Color { get; set; }
        public Color BackgroundColor { get; set; }

        public Guid Id { get; set; } = Guid.Empty;
        #endregion ************************************ Properties ***************************************************



        #region ******************************** Disposable *******************************************

        /// <summary>
        /// The disposing flag is not consulted; any font assigned through the constructor or
        /// setter, even one shared with other objects, is disposed here.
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
    }
}
