/*
 * Carries RTF markup and inserts it into a Word document as an alternative-format import part.
 * FeedData must be called with the target main document part before Data is read: it adds the
 * part, writes Text into it and sets Data to an AltChunk that references the part, for placement
 * in the body.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Solbetia.Documents.Interfaces;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;

namespace Solbetia.Documents
{
    [Serializable]
    public class ElterixDocTextRtf : IElterixDocText
    {

        #region *************************************** Constant ******************************************
        /// <summary>
        /// Shared by all instances, so each FeedData call in the process gets a distinct suffix:
        /// AltChunkId0, AltChunkId1 and so on.
        /// </summary>
        private static int _mChunkId;
        private const string ChunkName = "AltChunkId";
        #endregion ************************************ Constant ************************************************



        #region **************************************** Constructor ***********************************************
        public ElterixDocTextRtf()
        {
            Text = string.Empty;
        }
        public ElterixDocTextRtf(string text)
        {
            Text = text;
        }
        #endregion ************************************ Constructor **********************************************

        /// <summary>
        /// Each call adds a new part with a new id, so calling it twice leaves two parts, and Data
        /// then refers to the second.
        /// </summary>
        public void FeedData(MainDocumentPart docPart)
        {
            AltFormatChunkId = ChunkName + _mChunkId++;
            var af = docPart.AddAlternativeFormatImportPart(
                AlternativeFormatImportPartType.Rtf, AltFormatChunkId);
            // Text is encoded as ASCII, so any character outside that range becomes '?' in the
            // stored RTF; a null Text throws here.
            using (var memoryStream = new MemoryStream(Encoding.ASCII.GetBytes(Text)))
            {
                af.FeedData(memoryStream);
            }

            Data = new AltChunk { Id = AltFormatChunkId };
        }

        #region ****************************************** Properties *************************************************

        public string Text { get; set; }
        public Font Font { get; set; }
        public Color Color { get; set; }
        public Color BackgroundColor { get; set; }
        protected string AltFormatChunkId { get; set; }
        public AltChunk Data { get; protected set; }
        public Guid Id { get; set; } = Guid.Empty;

        #endregion ************************************ Properties ***************************************************



        #region ******************************** Disposable *******************************************
        public bool Disposed { get; private set; }
        /// <summary>
        /// Only sets the flag; the font is not disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (Disposed) return;

            Disposed = true;
        }

        #endregion ********************************* Disposable *******************************************
        public void Dispose()
        {
            Dispose(true);
        }

    }
}
