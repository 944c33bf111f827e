using System;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Security;
using System.Security.Policy;
using System.Threading;

namespace Solbetia.Documents.Utils
{
    public class AppDomainHelper
    {
        public void VerifySecurityEvidenceForIsolatedStorage(Assembly assembly)
        {
            bool runTimeHasRights = true;
            Evidence evidence = Thread.GetDomain().Evidence;

            try
            {
                // Opening and immediately disposing the domain store only probes whether isolated
                // storage is usable; the store itself is not needed.
                using (IsolatedStorageFile.GetUserStoreForDomain())
                { }
            }
            catch (IsolatedStorageException)
            {
                runTimeHasRights = false;
            }

            if (!runTimeHasRights)
            {
                
                // The assembly location and the MyComputer zone are added as host evidence so that
                // a domain store can be identified.
                evidence.AddHostEvidence(new Url(assembly.Location));
                evidence.AddHostEvidence(new Zone(SecurityZone.MyComputer));
                AppDomain appDomain = Thread.GetDomain();
                // This non-public field is read and written through reflection, so GetField
                // returns null if the runtime has no such field, and SetValue then throws.
                FieldInfo fieldInfo = appDomain.GetType().GetField("_SecurityIdentity",BindingFlags.Instance | BindingFlags.NonPublic);
                fieldInfo.SetValue(appDomain, evidence);
            }
        }
    }
}
