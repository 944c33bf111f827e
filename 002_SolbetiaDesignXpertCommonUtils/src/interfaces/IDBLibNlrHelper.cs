/*
 * Read-only runtime id, which DBLibNlrHelper serves from a static field.
 */
namespace Solbetia.DesignXpert.Common.Utils.interfaces
{
    public interface IDBLibNlrHelper
    {
        string RuntimeId { get; }
    }
}
