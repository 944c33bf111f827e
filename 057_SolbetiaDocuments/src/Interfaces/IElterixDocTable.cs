using System;
using System.Data;
using System.Drawing;

namespace Solbetia.Documents.Interfaces
{
    /// <summary>
    /// Data table content with its caption, header colour, border size and text style.
    /// </summary>
    public interface IElterixDocTable : IElterixDocObject, IDisposable
    {
        string Caption { get; set; }
        DataTable DataTable { get; set; }
        Color HeaderBackgroundColor { get; set; }
        uint BorderSize { get; set; }
        IElterixDocStyle TextStyle { get; set; }
        bool UseDefaultStyle { get; set; }
        bool HeaderIncluded { get; set; }
    }
}
