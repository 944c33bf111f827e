/*
 * Builds the desktop utilities object for each call by passing the IECM instance and context into
 * a new Services.
 */
using RenveRix.common;
using RenveRix.common.interfaces;

using QuaraVo.interfaces;


namespace PrineRia {
    public class Creator : IECMDesktopUtilsCreator {
        public IECMDesktopUtils CreateECMDesktopUtils(IECM ecm, Context context) {
            return new Services(ecm, context);
            }
        }
    }
