/*
 * Server-side entry point that turns a fully qualified class name into a TSService instance by
 * reflection and forwards a request string to it. runRemote first sets a licensing user name for
 * two known service classes and initialises licensing, then reloads the service and returns its
 * runRemote reply. getTextDescription relies on a service already loaded by setServiceName or
 * runRemote.
 */
using com.soldetro.licensing;
using com.soldetro.service;
using com.soldetro.util;

namespace com.soldetro.service.server
{
    public class TSSOAPServiceServer
    {
        /// <summary>
        /// Base Constructor
        /// </summary>
        public TSSOAPServiceServer()
        {
            service = null;
        }/*TSSOAPServiceServer*/

        private const string LAYOUT_SERVICE_NAME = "Layout Server";

        public virtual void setServiceName(string s)
        {
            try
            {
                TSSystem.useReflection("com.soldetro.service.analysis.server.TSAnalysisService");
                TSSystem.useReflection("com.soldetro.service.layout.server.SynoFenService");
                TSSystem.checkReflection(s);
                // The class needs a public no-argument constructor and must be a TSService, or the
                // cast fails. Reflection failures become TSServiceException code 80, except an
                // access failure, which is code 81.
                java.lang.Class class1 = java.lang.Class.forName(s);
                java.lang.reflect.Constructor constructor2 = class1.getConstructor(new java.lang.Class[0]);
                service = (TSService)constructor2.newInstance(new object[0]);
            }
            catch (java.lang.InstantiationException instantiationexception)
            {
                throw new TSServiceException(80, instantiationexception.getMessage());
            }
            catch (java.lang.IllegalAccessException illegalaccessexception)
            {
                throw new TSServiceException(81, illegalaccessexception.getMessage());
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
                throw new TSServiceException(80, invocationtargetexception.getMessage());
            }
        }/*setServiceName*/

        public virtual string runRemote(string s, string s1)
        {
          // The match is exact and case-sensitive on the full class name; any other name leaves
          // the licensing user name as it was.
          if("com.soldetro.service.analysis.server.TSAnalysisService".Equals(s))
             TSLicenseManager.setUserName("analysis service user");
          else if("com.soldetro.service.layout.server.SynoFenService".Equals(s))
             TSLicenseManager.setUserName("layout service user");

          TSLicenseManager.InitializeLicensingSafely();

            // A fresh service instance is created on every call and replaces the one from any
            // earlier call.
            setServiceName(s);
            TSSystem.println("TSSOAPServiceServer.runRemote debug: Called with input string:\n" + s1, 3);
            if (service != null)
                return service.runRemote(s1);
            else
                throw new TSServiceException(80, "Service type was not set.");
        }/*runRemote*/

        public virtual string getTextDescription()
        {
            TSSystem.println("TSISOAPServiceProxy debug: About to redirect getTextDescription call to actual service.", 3);
            // service stays null until setServiceName or runRemote has succeeded, so calling this
            // first fails on a null reference.
            string s = service.getTextDescription();
            TSSystem.println("TSSOAPServiceServer debug: Have returned from getTextDescription call, value is:\n" + s, 3);
            return s;
        }/*getTextDescription*/

        private TSService service;
    }
}
