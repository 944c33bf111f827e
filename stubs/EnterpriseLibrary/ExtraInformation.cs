// Stand-in for Enterprise Library 5 Logging.ExtraInformation: providers that add the stack trace and
// the security and COM+ context to an entry's extended properties.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.EnterpriseServices;
using System.Security.Principal;
using System.Threading;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.ExtraInformation
{
    public interface IExtraInformationProvider
    {
        void PopulateDictionary(IDictionary<string, object> dict);
    }

    internal static class Safe
    {
        /// <summary>A value that can't be read here is stored as the error text rather than thrown.</summary>
        internal static object Get(Func<object> read)
        {
            try { return read(); }
            catch (Exception ex) { return "<Error: " + ex.Message + ">"; }
        }
    }

    public class DebugInformationProvider : IExtraInformationProvider
    {
        public void PopulateDictionary(IDictionary<string, object> dict)
        {
            dict["Stack Trace"] = Safe.Get(() => new StackTrace(1, true).ToString());
        }
    }

    public class ManagedSecurityContextInformationProvider : IExtraInformationProvider
    {
        public void PopulateDictionary(IDictionary<string, object> dict)
        {
            dict["AuthenticationType"] = Safe.Get(() => Thread.CurrentPrincipal.Identity.AuthenticationType);
            dict["IdentityName"] = Safe.Get(() => Thread.CurrentPrincipal.Identity.Name);
            dict["IsAuthenticated"] = Safe.Get(() => Thread.CurrentPrincipal.Identity.IsAuthenticated);
        }
    }

    public class UnmanagedSecurityContextInformationProvider : IExtraInformationProvider
    {
        public void PopulateDictionary(IDictionary<string, object> dict)
        {
            dict["CurrentUser"] = Safe.Get(() => Environment.UserDomainName + "\\" + Environment.UserName);
            dict["ProcessAccountName"] = Safe.Get(() => WindowsIdentity.GetCurrent().Name);
        }
    }

    public class ComPlusInformationProvider : IExtraInformationProvider
    {
        public void PopulateDictionary(IDictionary<string, object> dict)
        {
            dict["ActivityId"] = Safe.Get(() => ContextUtil.ActivityId);
            dict["ApplicationId"] = Safe.Get(() => ContextUtil.ApplicationId);
            dict["TransactionId"] = Safe.Get(() => ContextUtil.TransactionId);
            dict["DirectCallerAccountName"] = Safe.Get(() => SecurityCallContext.CurrentCall.DirectCaller.AccountName);
            dict["OriginalCallerAccountName"] = Safe.Get(() => SecurityCallContext.CurrentCall.OriginalCaller.AccountName);
        }
    }
}
