/*
 * Maps option names that have no value to error codes for the service created with
 * SynoFenServiceName.TYPE.
 */
namespace com.soldetro.service.layout {

    public class SynoFenServiceHelper : TSServiceHelper {
        public SynoFenServiceHelper()
            : base(SynoFenServiceName.TYPE) {
        }

        protected internal override int getNotSpecifiedErrorCode(string str) {
            if (java.lang.String.instancehelper_equals("routing:all:graphManager:edgeList", str)) {
                return 27;
            }
            if (java.lang.String.instancehelper_equals("all:all:none:graphManager", str)) {
                return 26;
            }
            // Only the two names matched above have codes; any other name throws a
            // TSRuntimeException that names the option.
            string str2 = new java.lang.StringBuilder().append("This should never happen.It means that we have to add a new error code, that indicates a missing value for the option named ").append(str).append(".").toString();
            throw new com.soldetro.util.TSRuntimeException(str2);
        }
    }
}
