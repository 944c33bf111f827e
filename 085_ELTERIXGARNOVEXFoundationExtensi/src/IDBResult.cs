/*
 * Lets a result type populate itself from an IDataReader.
 */
using System.Data;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public interface IDBResult
    {
        void Fill(IDataReader reader);
    }
}
