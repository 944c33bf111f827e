using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace EADAPI
{
    public partial class EADEngine
    {
        // Configuration parameters holding the passwords of the discovery database and of exported
        // settings files; none when they are not set.
        private const string NDR_PASSWORD = "NdrPassword";
        private const string SETTINGS_FILE_PASSWORD = "SettingsFilePassword";

        // Tables of the open discovery file.
        private const string PARAMS = "Params";
        private const string IMPORT_PARAMS = "ImportParams";
        private const string ATTRIBUTES = "Attributes";

        // Attributes of the include-device nodes that only say which devices they are.
        private static readonly string[] s_deviceAddressAttributes = { "IPAddress", "ToIPAddress", "hostName", "Modified" };

        public static string GetAppDir()
        {
            return Module1.GetAppDir();
        }

        /// <summary>
        /// The engine's configuration value, or defaultValue when it is not set.
        /// </summary>
        public static string GetConfigParam(string paramName, string defaultValue)
        {
            return Module1.GetConfigParam(paramName, defaultValue);
        }

        public static string GetNdrPassword()
        {
            return Module1.GetConfigParam(NDR_PASSWORD, "");
        }

        public static string GetSettingsFilePassword()
        {
            return Module1.GetConfigParam(SETTINGS_FILE_PASSWORD, "");
        }

        public static string GetEngineVersion()
        {
            return typeof(EADEngine).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// True when an include-device node carries no settings of its own: besides the attributes
        /// naming its addresses, it has no attribute with a value and no child element.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsDeviceNodeDefault(XmlNode node)
        {
            if (node == null)
            {
                return true;
            }
            if (node.Attributes != null)
            {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    if (Array.IndexOf(s_deviceAddressAttributes, attribute.Name) < 0 && attribute.Value.Length > 0)
                    {
                        return false;
                    }
                }
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    return false;
                }
            }
            return true;
        }

        private static void WriteToLogFile(string msg)
        {
            Module1.WriteToLog(msg, false);
        }

        /// <summary>
        /// Writes to the run log and to the error log.
        /// </summary>
        public void WriteToErrLogFile(string msg)
        {
            Module1.WriteToLog(msg, true);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The open discovery file (the NDR), or an empty string when none is open.
        /// </summary>
        public unsafe string GetNDRPath()
        {
            ADIntf* pADIntf = Module1.GetADIntf();
            string path = pADIntf == null ? "" : Module1.ADIntf_GetFilePath(pADIntf);
            GC.KeepAlive(this);
            return path;
        }

        /// <summary>
        /// Opens a discovery file, or makes a new one when bNew is set; on failure errMsg says why.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool OpenEADFile(string fileName, [MarshalAs(UnmanagedType.U1)] bool bNew, ref string errMsg)
        {
            ADIntf* pADIntf = Module1.GetADIntf();
            if (pADIntf == null)
            {
                GC.KeepAlive(this);
                return false;
            }
            string error;
            bool opened = Module1.ADIntf_OpenFile(pADIntf, fileName, bNew, out error) != 0;
            if (!opened)
            {
                errMsg = error;
            }
            GC.KeepAlive(this);
            return opened;
        }

        public void SetParam(string paramName, string paramValue)
        {
            SetValue(PARAMS, paramName, paramValue);
        }

        public string GetImportParam(string paramName, string defaultValue)
        {
            return GetValue(IMPORT_PARAMS, paramName, defaultValue);
        }

        public void SetImportParam(string paramName, string paramValue)
        {
            SetValue(IMPORT_PARAMS, paramName, paramValue);
        }

        public void SetNDAttrVal(string attrName, string attrValue)
        {
            SetValue(ATTRIBUTES, attrName, attrValue);
        }

        /// <summary>
        /// False, with attrValue left as it was, when the attribute was never set.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetNDAttrVal(string attrName, ref string attrValue)
        {
            string value = GetValue(ATTRIBUTES, attrName, null);
            if (value == null)
            {
                return false;
            }
            attrValue = value;
            return true;
        }

        public unsafe string GetSeedRouter()
        {
            ADIntf* pADIntf = Module1.GetADIntf();
            string seed = pADIntf == null ? "" : Module1.ADIntf_GetSeedRouter(pADIntf);
            GC.KeepAlive(this);
            return seed;
        }

        public unsafe void SetNDRuntimeConfig(string config)
        {
            ADIntf* pADIntf = Module1.GetADIntf();
            if (pADIntf != null)
            {
                Module1.ADIntf_SetRuntimeConfig(pADIntf, config);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Checks what pulling configuration files needs; errMsg lists what is missing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsPullConfigFilePossible(ref string errMsg)
        {
            ADIntf* pADIntf = Module1.GetADIntf();
            if (pADIntf == null)
            {
                GC.KeepAlive(this);
                return false;
            }
            string problem = Module1.ADIntf_PullConfigFileProblem(pADIntf);
            errMsg = problem;
            GC.KeepAlive(this);
            return problem.Length == 0;
        }

        /// <summary>
        /// What the last run updated, as recorded in the open file.
        /// </summary>
        public EADStatistics GetEADStatistics()
        {
            EADStatistics stats = new EADStatistics();
            stats.m_UpdatesStatusMessage = GetValue(ATTRIBUTES, "Statistics", "");
            int.TryParse(GetValue(ATTRIBUTES, "UpdatedNodes", "0"), out stats.m_CountOfUpdatedNodes);
            int.TryParse(GetValue(ATTRIBUTES, "UpdatedSubnets", "0"), out stats.m_CountOfUpdatedSubnets);
            int.TryParse(GetValue(ATTRIBUTES, "UpdatedRouters", "0"), out stats.m_CountOfUpdatedRouters);
            return stats;
        }

        private unsafe string GetValue(string table, string name, string defaultValue)
        {
            ADIntf* pADIntf = Module1.GetADIntf();
            string value = pADIntf == null ? defaultValue : Module1.ADIntf_Get(pADIntf, table, name, defaultValue);
            GC.KeepAlive(this);
            return value;
        }

        private unsafe void SetValue(string table, string name, string value)
        {
            ADIntf* pADIntf = Module1.GetADIntf();
            if (pADIntf != null)
            {
                Module1.ADIntf_Set(pADIntf, table, name, value);
            }
            GC.KeepAlive(this);
        }
    }
}
