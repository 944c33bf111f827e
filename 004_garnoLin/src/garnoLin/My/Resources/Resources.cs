namespace garnoLin.My.Resources
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    
    [StandardModule]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    [HideModuleName]
    internal sealed class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(Resources.resourceMan, null))
                    Resources.resourceMan = new ResourceManager("garnoLin.Resources", typeof(Resources).Assembly);
                return Resources.resourceMan;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return Resources.resourceCulture;
            }
            set
            {
                Resources.resourceCulture = value;
            }
        }
        
        internal static string str1 => ResourceManager.GetString("str1", resourceCulture);
        
        internal static string str10 => ResourceManager.GetString("str10", resourceCulture);
        
        internal static string str101 => ResourceManager.GetString("str101", resourceCulture);
        
        internal static string str102 => ResourceManager.GetString("str102", resourceCulture);
        
        internal static string str103 => ResourceManager.GetString("str103", resourceCulture);
        
        internal static string str104 => ResourceManager.GetString("str104", resourceCulture);
        
        internal static string str105 => ResourceManager.GetString("str105", resourceCulture);
        
        internal static string str11 => ResourceManager.GetString("str11", resourceCulture);
        
        internal static string str12 => ResourceManager.GetString("str12", resourceCulture);
        
        internal static string str13 => ResourceManager.GetString("str13", resourceCulture);
        
        internal static string str14 => ResourceManager.GetString("str14", resourceCulture);
        
        internal static string str15 => ResourceManager.GetString("str15", resourceCulture);
        
        internal static string str16 => ResourceManager.GetString("str16", resourceCulture);
        
        internal static string str17 => ResourceManager.GetString("str17", resourceCulture);
        
        internal static string str18 => ResourceManager.GetString("str18", resourceCulture);
        
        internal static string str19 => ResourceManager.GetString("str19", resourceCulture);
        
        internal static string str2 => ResourceManager.GetString("str2", resourceCulture);
        
        internal static string str20 => ResourceManager.GetString("str20", resourceCulture);
        
        internal static string str21 => ResourceManager.GetString("str21", resourceCulture);
        
        internal static string str22 => ResourceManager.GetString("str22", resourceCulture);
        
        internal static string str23 => ResourceManager.GetString("str23", resourceCulture);
        
        internal static string str24 => ResourceManager.GetString("str24", resourceCulture);
        
        internal static string str25 => ResourceManager.GetString("str25", resourceCulture);
        
        internal static string str3 => ResourceManager.GetString("str3", resourceCulture);
        
        internal static string str4 => ResourceManager.GetString("str4", resourceCulture);
        
        internal static string str5 => ResourceManager.GetString("str5", resourceCulture);
        
        internal static string str6 => ResourceManager.GetString("str6", resourceCulture);
        
        internal static string str7 => ResourceManager.GetString("str7", resourceCulture);
        
        internal static string str8 => ResourceManager.GetString("str8", resourceCulture);
        
        internal static string str9 => ResourceManager.GetString("str9", resourceCulture);
    }
}
