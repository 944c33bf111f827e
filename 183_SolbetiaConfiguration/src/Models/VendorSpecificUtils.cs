/*
 * Runs every hook method registered in the host application with a vendor name and credentials,
 * and reports whether all of them succeeded. The hook list is fetched on the first call and cached
 * in a static field for later calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DxAPI;


namespace Solbetia.Configuration.Models
{
    public class VendorSpecificUtils
    {
        /// <summary>
        /// Stays null until the first call. Once filled, even when empty, it is not fetched again,
        /// so an empty list makes every later call return false.
        /// </summary>
        private static Dictionary<String, DxAPI.MethodInfo> MethodInfoMap = null;

        public static bool InvokeHooking(String userName, String userPass, String vendorName, int loginTimeout = 120)
        {
            if (null == MethodInfoMap)
            {
                MethodInfoMap = new Dictionary<string, DxAPI.MethodInfo>();
                DxAPI.Application.GetHookMethodsInfo(ref MethodInfoMap);
            }

            if ((null == MethodInfoMap) || (MethodInfoMap.Count == 0))
                return false;

            string responseXmlString = string.Empty;
            bool bAllMethodsSuccessful = true;
            foreach (string methodKey in MethodInfoMap.Keys)
            {
                DxAPI.MethodInfo mi = MethodInfoMap[methodKey];
                // Each entry names a module path relative to the application folder, a class with
                // a parameterless constructor, and a bool-returning method. That method takes the
                // vendor name, user name, password and a response string, and the fourth argument
                // is marked by-reference.
                string dllPath = DxAPI.Application.ActiveApplication.AppPath + @"\" + mi.m_ModulePath;
                Assembly methodAssem = Assembly.LoadFile(dllPath);
                Type methodType = methodAssem.GetType(mi.m_ClassName);
                object methodObj = Activator.CreateInstance(methodType);
                ParameterModifier po = new ParameterModifier(6);
                po[0] = false;
                po[1] = false;
                po[2] = false;
                po[3] = true;

                ParameterModifier[] poArray = new ParameterModifier[] { po };
                Object[] methodParams = new Object[] { vendorName, userName, userPass, responseXmlString};
                Object retVal = methodType.InvokeMember(mi.m_MethodName, System.Reflection.BindingFlags.InvokeMethod, null, methodObj, methodParams, poArray, null, null);
                // A false result does not stop the loop: every hook still runs.
                if (bAllMethodsSuccessful && !(bool)retVal)
                    bAllMethodsSuccessful = false;
            }

            return bAllMethodsSuccessful;
        }
    }
}
