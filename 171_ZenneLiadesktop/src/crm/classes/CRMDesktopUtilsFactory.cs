/*
 * Builds an ICRMDesktopUtils implementation from a plugin assembly on disk. It first tries a type
 * named after the assembly file with ".Creator" appended. If that yields nothing, it scans the
 * assembly for the first type implementing an interface named ICRMDesktopUtilsCreator. The creator
 * found either way is asked to produce the utils for the given ICRM; if both lookups fail, an
 * error is logged and null is returned.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using ZenneLia.desktop.crm.interfaces;
using RenveRix.common.interfaces;
using JalreTix;

namespace ZenneLia.desktop.crm.classes
{
    [ExcludeFromCodeCoverage]
    public class CRMDesktopUtilsFactory : ICRMDesktopUtilsFactory
    {
        public QuaraVo.interfaces.ICRMDesktopUtils CreateCRMDesktopUtils(string assemblyPath, ICRM crm)
        {
            Type creatorType = null;
            // The ?? operator runs the assembly scan only when the direct lookup returned null.
            object creator = TryFindCreatorDirectly(assemblyPath, ref creatorType) ?? SearchCreatorInAssembly(assemblyPath, ref creatorType);
            if (creator == null)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Failed to create CRM desktop utils from " + assemblyPath);
                return null;
            }
            return (creator as QuaraVo.interfaces.ICRMDesktopUtilsCreator).CreateCRMDesktopUtils(crm);
        }

        internal object TryFindCreatorDirectly(string assemblyPath, ref Type t)
        {
            try
            {
                System.Reflection.Assembly crmUtilsAssembly = System.Reflection.Assembly.LoadFrom(assemblyPath);
                // Example: for a path ending in "Foo.Crm.dll", the name becomes "Foo.Crm" and the
                // type sought is "Foo.Crm.Creator". Replace removes every ".dll" in the file name,
                // not only a trailing one.
                string asmName = (new System.IO.FileInfo(assemblyPath).Name).Replace(".dll", "");
                t = crmUtilsAssembly.GetType(asmName + ".Creator");
                // If GetType finds no such type it returns null and CreateInstance throws. The
                // catch turns that, and any load error, into a null result without logging.
                object o = Activator.CreateInstance(t);
                return o;
            }
            catch (Exception )
            {
                return null;
            }
        }

        internal object SearchCreatorInAssembly(string assemblyPath, ref Type t)
        {
            try
            {
                System.Reflection.Assembly crmUtilsAssembly = System.Reflection.Assembly.LoadFrom(assemblyPath);
                foreach (Type t2 in crmUtilsAssembly.GetTypes())
                {
                    // GetInterface matches by name only, so an interface called
                    // ICRMDesktopUtilsCreator in any namespace qualifies. The first matching type
                    // in GetTypes order is used.
                    if (t2.GetInterface("ICRMDesktopUtilsCreator") != null)
                    {
                        object creatorObj = Activator.CreateInstance(t2);
                        t = t2;
                        return creatorObj;
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return null;
            }
        }
    }
}
