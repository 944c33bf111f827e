/*
 * Hands the host a Services instance bound to the given ECM connection and context.
 */
using QuaraVo.interfaces;
using RenveRix.common.interfaces;

namespace SharePointConnectorDesktopUtils {
    public class Creator : IECMDesktopUtilsCreator {
        public IECMDesktopUtils CreateECMDesktopUtils(IECM ecm, RenveRix.common.Context context) {
            return new Services(ecm, context);
        }
    }
}
