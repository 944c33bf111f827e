/*
 * Connectivity export helpers: builds the connectivity model from all devices grouped per IP, and
 * classifies a link type as physical by its discovery method.
 */
using NDEngine.General;
using NDEngine.Output;

namespace NDEngine.Utils
{
    public class ConnectivityHelper
    {
        public static Connectivity GetConnectivity(ExportContext exportContext)
        {
            return NDSerializeHelper.GetConnectvity(DeviceList.Inst.GetAllDevicesPerIP(), exportContext, null);
        }

        public static bool IsPhysical(ConectivityType type)
        {
            // A null type or empty method gives false; matching ignores case, so "lldp" counts as
            // physical while any method outside the four listed does not.
            string typeMethod = type?.Method;
            return !string.IsNullOrEmpty(typeMethod) &&
                (typeMethod.Equals("CDP", System.StringComparison.InvariantCultureIgnoreCase) ||
                    typeMethod.Equals("LLDP", System.StringComparison.InvariantCultureIgnoreCase) ||
                    typeMethod.Equals("STACK", System.StringComparison.InvariantCultureIgnoreCase) ||
                    typeMethod.Equals("BRIDGE", System.StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
