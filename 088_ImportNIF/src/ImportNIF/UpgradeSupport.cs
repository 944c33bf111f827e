using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;

namespace ImportNIF
{
    [StandardModule]
    internal sealed class UpgradeSupport
    {
        /// <summary>
        /// One shared DAO engine, created from its CLSID when the module is first used; creation
        /// fails if that engine is not registered.
        /// </summary>
        internal static Microsoft.Office.Interop.Access.Dao.DBEngine DAODBEngine_definst = (Microsoft.Office.Interop.Access.Dao.DBEngine)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("CD7791B9-43FD-42C5-AE42-8DD2811F0419")));
    }
}
