/*
 * Loads an ECM desktop-utils plug-in assembly from a path and builds its utilities object.
 * CreateECMDesktopUtils first tries a creator type named after the file, then falls back to
 * scanning the assembly for a type that implements IECMDesktopUtilsCreator. If neither gives an
 * instance it logs and returns null. Otherwise the creator builds the utils from the given IECM
 * and context.
 */
using ZenneLia.desktop.ecm.interfaces;
using QuaraVo.interfaces;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;

namespace ZenneLia.desktop.ecm.classes
{
    [ExcludeFromCodeCoverage]
    public class ECMDesktopUtilsFactory : ZenneLia.desktop.ecm.interfaces.IECMDesktopUtilsFactory
    {
        public IECMDesktopUtils CreateECMDesktopUtils(string assemblyPath, RenveRix.common.interfaces.IECM crm, Context context)
        {
            Type creatorType = null;
            object creator = TryFindCreatorDirectly(assemblyPath, ref creatorType) ?? SearchCreatorInAssembly(assemblyPath, ref creatorType);
            if (creator == null)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("Failed to create ECM desktop utils from " + assemblyPath);
                return null;
            }
            return (creator as IECMDesktopUtilsCreator).CreateECMDesktopUtils(crm, context);
        }

        /// <summary>
        /// Example: for Foo.Ecm.dll the file name becomes 'Foo.Ecm', and the type looked up is
        /// 'Foo.Ecm.Creator'. A missing type makes CreateInstance throw, which is swallowed so the
        /// caller can fall back to the scan.
        /// </summary>
        internal object TryFindCreatorDirectly(string assemblyPath, ref Type t)
        {
            try
            {
                Assembly assembly = Assembly.LoadFrom(assemblyPath);
                string assemblyName = new FileInfo(assemblyPath).Name.Replace(".dll", "");
                t = assembly.GetType(assemblyName + ".Creator");
                var obj = Activator.CreateInstance(t);

                return obj;
            }
            catch (Exception)
            {
                return null;
            }

        }

        internal object SearchCreatorInAssembly(string assemblyPath, ref Type t)
        {
            try
            {
                Assembly assembly = Assembly.LoadFrom(assemblyPath);
                // Returns the first type, in GetTypes order, that implements an interface named
                // IECMDesktopUtilsCreator; the match is by interface name only. Load or reflection
                // failures are logged and give null.
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.GetInterface("IECMDesktopUtilsCreator") != null)
                    {
                        var obj = Activator.CreateInstance(type);
                        t = type;
                        return obj;
                    }

                }
                return null;

            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return null;
            }

        }
    }
}
