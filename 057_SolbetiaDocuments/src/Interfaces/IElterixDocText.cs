using System;
using System.Drawing;

namespace Solbetia.Documents.Interfaces
{
    /// <summary>
    /// Styled text content; also the key that names a placeholder.
    /// </summary>
    public interface IElterixDocText : IElterixDocObject, IDisposable
    {
        string Text { get; set; }
        Font Font { get; set; }
        Color Color { get; set; }
        Color BackgroundColor { get; set; }
    }
}
