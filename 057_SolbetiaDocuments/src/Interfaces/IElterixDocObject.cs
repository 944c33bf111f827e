using System;

namespace Solbetia.Documents.Interfaces
{
    /// <summary>
    /// Any content that can be put into a document in place of a placeholder (text, table, image).
    /// </summary>
    public interface IElterixDocObject
    {
        Guid Id { get; set; }
    }
}
