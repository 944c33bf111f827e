/*
 * Contract for a separate database that is opened, checked, queried for vendor names by number and
 * closed. It is IDisposable, so it can sit in a using block.
 */
using System;

namespace NDEngine.DbDal
{
    public interface INddbDal : IDisposable
    {
        bool OpenDb();

        bool IsDbOpen();
        string GetDbPath();   

        string GetVendorName(long vendorNumber);

        void CloseDb();
    }
}
