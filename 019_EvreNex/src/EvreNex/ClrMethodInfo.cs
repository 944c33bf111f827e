/*
 * Holds a managed method's class name, method name and module path as plain strings, set either
 * through the properties or by Generate from a native structure. Generate returns null for a null
 * pointer. Otherwise it reads three string objects at fixed byte offsets from the pointer and
 * turns each into a character pointer through COM2CLR__SimpleTString. It then copies each into a
 * new managed string.
 */
namespace ElterixAPI
{
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;

    public class ClrMethodInfo
    {
        protected string m_MethodName;

        protected string m_ClassName;

        protected string m_ModulePath;

        public ClrMethodInfo(): base()
        {
        }

        public string MethodName
        {
            get
            {
                return m_MethodName;
            }
            set
            {
                m_MethodName = value;
            }
        }

        public string ClassName
        {
            get
            {
                return m_ClassName;
            }
            set
            {
                m_ClassName = value;
            }
        }

        public string ModulePath
        {
            get
            {
                return m_ModulePath;
            }
            set
            {
                m_ModulePath = value;
            }
        }

        /// <summary>
        /// As read here, offset 8 becomes ClassName, 12 becomes MethodName and 4 becomes
        /// ModulePath. Only null is checked, so any non-null pointer must address a structure with
        /// that layout. new string(char*) copies up to the first null character, so the resulting
        /// strings do not depend on the native memory afterwards.
        /// </summary>
        public static unsafe ClrMethodInfo Generate(void* pInfo)
        {
            ClrMethodInfo result;
            if (pInfo == null)
            {
                result = null;
            }
            else
            {
                ClrMethodInfo CLRMethodInfo;
                CLRMethodInfo = new ClrMethodInfo();
                char* pClass;
                pClass = Module1.COM2CLR__SimpleTString((ATL.BaseSimpleTString*)((long)pInfo + 8));
                CLRMethodInfo.m_ClassName = new string(pClass);
                char* pMethod;
                pMethod = Module1.COM2CLR__SimpleTString((ATL.BaseSimpleTString*)((long)pInfo + 12));
                CLRMethodInfo.m_MethodName = new string(pMethod);
                char* pModule;
                pModule = Module1.COM2CLR__SimpleTString((ATL.BaseSimpleTString*)((long)pInfo + 4));
                CLRMethodInfo.m_ModulePath = new string(pModule);
                result = CLRMethodInfo;
            }
            return result;
        }
    }
}
