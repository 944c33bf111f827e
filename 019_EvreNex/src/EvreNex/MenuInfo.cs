/*
 * Holds a menu name and two ClrMethodInfo descriptions, set through properties or by Generate from
 * a native structure. Generate returns null for a null pointer. Otherwise it reuses
 * ClrMethodInfo.Generate for the method descriptions and copies the name from a string object at
 * offset 36.
 */
namespace ElterixAPI
{
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;

    public class MenuInfo
    {
        protected ClrMethodInfo m_methodInfo;

        protected ClrMethodInfo m_enableMenuMethodInfo;

        protected string m_menuName;

        public MenuInfo()
        {
            m_methodInfo = null;
            m_enableMenuMethodInfo = null;
        }

        public ClrMethodInfo MethodInfo
        {
            get
            {
                return m_methodInfo;
            }
            set
            {
                m_methodInfo = value;
            }
        }

        public ClrMethodInfo EnableMenuMethodInfo
        {
            get
            {
                return m_enableMenuMethodInfo;
            }
            set
            {
                m_enableMenuMethodInfo = value;
            }
        }

        public string MenuName
        {
            get
            {
                return m_menuName;
            }
            set
            {
                m_menuName = value;
            }
        }

        public static unsafe MenuInfo Generate(void* pMenuInfo)
        {
            MenuInfo result;
            if (pMenuInfo == null)
            {
                result = null;
            }
            else
            {
                MenuInfo clrMenuInfo;
                clrMenuInfo = new MenuInfo();
                // ClrMethodInfo.Generate reads its own offsets 4, 8 and 12 from pMenuInfo + 4,
                // which are bytes 8, 12 and 16 of this structure.
                clrMenuInfo.m_methodInfo = ClrMethodInfo.Generate((void*)((long)pMenuInfo + 4));
                // The description at offset 20 is built only when
                // WasMethodEventMapEnableMethodToMethodEvent returns false for the string at
                // offset 24. When it returns true, EnableMenuMethodInfo stays null.
                clrMenuInfo.m_enableMenuMethodInfo = (Module1.WasMethodEventMapEnableMethodToMethodEvent((ATL.BaseSimpleTString*)((long)pMenuInfo + 24)) ? null : ClrMethodInfo.Generate((void*)((long)pMenuInfo + 20)));
                char* pMenuName;
                pMenuName = Module1.COM2CLR__SimpleTString((ATL.BaseSimpleTString*)((long)pMenuInfo + 36));
                clrMenuInfo.m_menuName = new string(pMenuName);
                result = clrMenuInfo;
            }
            return result;
        }
    }
}
