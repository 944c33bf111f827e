using System;
using System.Drawing;

namespace Solbetia.Documents.Interfaces
{
    /// <summary>
    /// Text style: font, text colour and background (highlight) colour.
    /// </summary>
    public interface IElterixDocStyle : IElterixDocObject, IDisposable
    {
        Font Font { get; set; }
        Color Color { get; set; }
        Color BackgroundColor { get; set; }
    }
}
