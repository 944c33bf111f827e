/*
 * Wraps one of three transport-specific service proxies behind a single client object, choosing
 * the implementation by a case-insensitive type string: direct, soap or servlet. The first
 * constructor stores the service name and then builds the inner proxy through
 * createServiceTypeProxy, which reads that name back; the second constructor accepts a ready-made
 * inner proxy instead. Description queries and run are forwarded to the inner proxy, and run turns
 * the errorCode left in the output data into a TSServiceException. Failures while building the
 * proxy, including reflection errors, surface as TSServiceException.
 */
using com.soldetro.service;
using com.soldetro.util;
using com.soldetro.util.option;
using ikvm.extensions;

namespace com.soldetro.service.client
{
    /// <exclude />
    public class TSServiceProxy
    {
        protected internal TSServiceProxy(TSServiceName tssn, string s, string s1)
        {
            // Must come before the next line, because createServiceTypeProxy passes
            // getServiceName() to every proxy it builds.
            serviceName = tssn;
            serviceProxy = createServiceTypeProxy(s, s1);
        }/*TSServiceProxy*/

        protected internal TSServiceProxy(TSServiceName tssn, TSIServiceProxy tsisp)
        {
            serviceName = tssn;
            serviceProxy = tsisp;
        }/*TSServiceProxy*/

        /// <summary>
        /// s selects the transport and is compared without regard to case; s1 is handed only to the
        /// SOAP and servlet proxies, and the direct proxy ignores it. Any other type value,
        /// including null, ends in "Invalid service type."
        /// </summary>
        protected internal virtual TSIServiceProxy createServiceTypeProxy(string s, string s1)
        {
            if (TSSystem.isDebugLevelOn(3))
                TSSystem.println("TSServiceProxy debug: Starting " + this.getClass().getSimpleName() + " debug:createServiceTypeProxy execution with arguments: \n"
                  + "   " + getServiceName() + ",\n"
                  + "   " + s + ",\n"
                  + "   " + s1, 3);
            try
            {
                TSIServiceProxy tsisp;
                if ( string.Equals(DIRECT, s, System.StringComparison.OrdinalIgnoreCase) )
                {
                    TSSystem.useReflection( "com.soldetro.service.client.TSIDirectServiceProxy" );
                    TSSystem.checkReflection( s_classDirectServiceProxy );
                    // The direct proxy is loaded by class name rather than referenced, so it must
                    // expose a public constructor taking one TSServiceName; a missing class or
                    // constructor lands in the catch blocks below as code 80.
                    java.lang.Class class1 = java.lang.Class.forName(s_classDirectServiceProxy);

                    TSSystem.println( "Class classDefinition = " + class1, 3 );

                    java.lang.reflect.Constructor constructor2 = class1.getConstructor(new java.lang.Class[] { typeof(TSServiceName) });
                    tsisp = (TSIServiceProxy)constructor2.newInstance(new object[] {getServiceName()});

                    TSSystem.println("TSServiceProxy debug: Allocated internal service proxy class " + s_classDirectServiceProxy + ".", 3);
                }
                else if ( string.Equals(SOAP, s, System.StringComparison.OrdinalIgnoreCase) )
                {
                    // During construction serverClass is still null, so unless a subclass
                    // overrides getServerClass, the label set here is DefaultServerClass.
                    tsisp = new TSIAxisServiceProxy(getServiceName(), s1);
                    ((TSIAxisServiceProxy) tsisp).SetServiceLabel(getServerClass());
                    TSSystem.println("TSServiceProxy debug: Allocated internal service proxy class " + s_classAxisServiceProxy + ".", 3);
                }
                else if ( string.Equals(SERVLET, s, System.StringComparison.OrdinalIgnoreCase) )
                {
                    tsisp = new TSIServletServiceProxy(getServiceName(), s1);
                    TSSystem.println("TSServiceProxy debug: Allocated internal service proxy class " + s_classServletServiceProxy + ".", 3);
                }
                else
                {
                    TSSystem.println("TSServiceProxy debug: Did NOT allocate internal service proxy class due to invalid service type. Exception will be thrown.", 3);
                    throw new TSServiceException("Invalid service type.");
                }

                return tsisp;
            }
            catch (java.lang.InstantiationException instantiationexception)
            {
                throw new TSServiceException(80, instantiationexception.getMessage());
            }
            catch (java.lang.IllegalAccessException illegalaccessexception)
            {
                throw new TSServiceException(80, illegalaccessexception.getMessage());
            }
            catch (java.lang.ClassNotFoundException classnotfoundexception)
            {
                throw new TSServiceException(80, classnotfoundexception.getMessage());
            }
            catch (java.lang.NoSuchMethodException nosuchmethodexception)
            {
                throw new TSServiceException(80, nosuchmethodexception.getMessage());
            }
            catch (java.lang.reflect.InvocationTargetException invocationtargetexception)
            {
                TSServiceException sse;
                // A failure thrown inside the inner proxy's constructor gets code 82 and a setup
                // message for the direct type, and code 80 with the wrapped message otherwise;
                // either way the cause is printed and attached to the new exception.
                if ( string.Equals(s, DIRECT, System.StringComparison.OrdinalIgnoreCase) )
                {
                    sse = new TSServiceException(82, "Invalid setup: your CLASSPATH is missing some jar files. Check the configuration guide for detailed instructions.");
                }
                else
                {
                    sse = new TSServiceException(80, invocationtargetexception.getMessage() );
                }
                TSSystem.printException(invocationtargetexception);
                sse.setOriginalException(invocationtargetexception);
                throw sse;
            }
            catch (TSServiceException)
            {
                // Lets the invalid-type exception raised above pass out unchanged.
                throw;
            }
        }/*createServiceTypeProxy*/

        public virtual string getServerClass()
        {
            return null == serverClass ? DefaultServerClass : serverClass;
        }/*getServerClass*/

        public virtual TSServiceName getServiceName()
        {
            return serviceName;
        }/*getServiceName*/

        public virtual string getTextDescription()
        {
            return serviceProxy.getTextDescription();
        }/*getTextDescription*/

        public virtual TSOptionItemDescriptionManager getInputDescription()
        {
            return serviceProxy.getInputDescription();
        }/*getInputDescription*/

        public virtual TSOptionItemDescriptionManager getOutputDescription()
        {
            return serviceProxy.getOutputDescription();
        }/*getOutputDescription*/

        public virtual void run(TSServiceInputData tssid, TSServiceOutputData tssod)
        {
            try
            {
                serviceProxy.run(tssid, tssod);
            }
            catch (System.Exception exception)
            {
                // When the inner run fails, the code is read from the output data's errorCode
                // value, or is 3 if there is no output object; the original exception is attached
                // only if it is a Java exception.
                int i = tssod == null ? 3
                                    : tssod.getValueAsInteger(null, "errorCode");
                TSServiceException sse = new TSServiceException(i);
                if (exception is java.lang.Exception)
                {
                    sse.setOriginalException((java.lang.Exception) exception);
                }
                throw sse;
            }
            // After a normal return only code 0 counts as success, and a null output object counts
            // as code 3; for example, errorCode 5 is logged at level 1 and thrown as
            // TSServiceException(5).
            int j = tssod == null ? 3 : tssod.getValueAsInteger(null, "errorCode");
            if (j != 0)
            {
                TSSystem.println("Service Proxy returned code: " + j, 1);
                throw new TSServiceException(j);
            }
        }/*run*/

        public virtual void setServerClass(string s)
        {
            serverClass = s;
        }/*setServerClass*/

        public const string DIRECT = "direct";

        public const string SOAP = "soap";

        public const string SERVLET = "servlet";

        /// <summary>
        /// Only the direct class name is loaded; the Axis and servlet names appear only in debug
        /// messages, since those proxies are created with new.
        /// </summary>
        private static string s_classDirectServiceProxy  = "com.soldetro.service.client.TSIDirectServiceProxy";
        private static string s_classAxisServiceProxy    = "com.soldetro.service.client.TSIAxisServiceProxy";
        private static string s_classServletServiceProxy = "com.soldetro.service.client.TSIServletServiceProxy";

        /// <summary>
        /// Returned by getServerClass until setServerClass stores a non-null value; setting null
        /// again brings this default back.
        /// </summary>
        internal static string DefaultServerClass = "TSSOAPServiceServer";

        private TSIServiceProxy serviceProxy;

        private TSServiceName serviceName;

        private string serverClass;
    }/*TSServiceProxy*/
}
