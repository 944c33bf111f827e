using System.Drawing;

namespace Solbetia.Documents.Interfaces
{
    /// <summary>
    /// Image content saved to a temporary file, with its display size in EMUs.
    /// </summary>
    public interface IElterixDocImage : IElterixDocObject
    {
        Size Size { get; }
        long WidthEmus { get; }
        long HeightEmus { get; }
        string ImagePath { get; }
    }
}
