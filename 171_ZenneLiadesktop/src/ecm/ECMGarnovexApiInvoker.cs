/*
 * Loads an ECM API implementation at run time from a system XML setting written as "ClassName,
 * path". It resolves a relative path against the bin path, loads that assembly and creates the
 * named class. It returns null when the setting, the file or the type does not fit.
 */
using System;
using RenveRix.common;
using RenveRix.common.xml;
using System.Reflection;
using JalreTix ;
using ZenneLia.desktop.utils;
using System.IO;
using RenveRix.common.interfaces;

namespace ZenneLia.desktop.ecm
{
    public class ECMGarnovexApiInvoker
    {
        public static IECMGarnovexApi GetECMGarnovexApi(Context context) 
        {
            ECMXml ecmXml = new ECMXml(context.SystemXmlPath) ;
            // Without a comma the setting can't be split into class and path, so no API is loaded.
            if (string.IsNullOrEmpty(ecmXml.GarnovexECMApiDllPath) || ecmXml.GarnovexECMApiDllPath.IndexOf(",") < 0)  
                return null ;

            string strPath = "" ;
            string strClassName = "" ;

            
            ElterixLogger.Instance.DefaultLogger.WriteInfo("GarnovexECMApiDllPath: "+ecmXml.GarnovexECMApiDllPath);
            // Only the first two comma parts are used, so "Ns.Api, lib\Api.dll" gives class
            // "Ns.Api" and path "lib\Api.dll".
            strPath = ecmXml.GarnovexECMApiDllPath.Split(',')[1].Trim() ;
            strClassName = ecmXml.GarnovexECMApiDllPath.Split(',')[0].Trim() ;

            if (strPath.IndexOf(":") < 0) // path has no drive, so use the local bin path
            {
                string strDir = DxHelper.Instance.BinPath ;
                // A separator is added only when the relative path lacks a leading backslash, so
                // "lib\Api.dll" becomes the bin path plus "\lib\Api.dll".
                if (!strPath.StartsWith("\\"))
                    strDir += "\\" ;
                strDir += strPath ;

                strPath = strDir ;
            }
            if (!File.Exists(strPath))
                return null ;	



            // A file that is not a valid assembly makes LoadFrom throw, and this method does not
            // catch it.
            Assembly assemblyToInvk = Assembly.LoadFrom(strPath) ;
            Object o = assemblyToInvk.CreateInstance(strClassName) ;
            // A class not found or not implementing IECMGarnovexApi yields null rather than an
            // exception.
            if (o is IECMGarnovexApi)
                return (IECMGarnovexApi) o ;

            return null ;

        }
    }
}
