/*
 * Probes whether the current application domain may open a user isolated store, and only when that
 * throws IsolatedStorageException adds URL and MyComputer zone host evidence built from the given
 * assembly. The updated evidence is then written into the domain through a non-public field by
 * reflection.
 */
using System;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Runtime.CompilerServices;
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
                // The store is opened and disposed at once; it serves only to test for rights.
                using (IsolatedStorageFile.GetUserStoreForDomain())
                { }
            }
            catch (IsolatedStorageException)
            {
                runTimeHasRights = false;
            }

            if (!runTimeHasRights)
                AddDomainIdentity(assembly, evidence);
        }

        // Kept in a method of its own so that a runtime without Evidence.AddHostEvidence (Mono) fails
        // only when isolated storage is refused, not on every document.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddDomainIdentity(Assembly assembly, Evidence evidence)
        {
            // The URL evidence comes from the assembly's file location, so the identity follows
            // where it was loaded from.
            evidence.AddHostEvidence(new Url(assembly.Location));
            evidence.AddHostEvidence(new Zone(SecurityZone.MyComputer));
            AppDomain appDomain = Thread.GetDomain();
            FieldInfo fieldInfo = appDomain.GetType().GetField("_SecurityIdentity",BindingFlags.Instance | BindingFlags.NonPublic);
            fieldInfo.SetValue(appDomain, evidence);
        }
    }
}
