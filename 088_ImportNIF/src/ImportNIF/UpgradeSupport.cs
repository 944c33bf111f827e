using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;

namespace ImportNIF
{
    [StandardModule]
    internal sealed class UpgradeSupport
    {
        /// <summary>
        /// One shared DAO engine, made from its coclass (DBEngineClass, CLSID CD7791B9-43FD-42C5-AE42-8DD2811F0419)
        /// when the module is first used, as 001's UpgradeSupport makes it; creation fails if that engine is not registered.
        /// </summary>
        internal static Microsoft.Office.Interop.Access.Dao.DBEngine DAODBEngine_definst = new Microsoft.Office.Interop.Access.Dao.DBEngine();
    }
}
