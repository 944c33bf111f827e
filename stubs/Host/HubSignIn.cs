// Stands in for the host's Hub sign-in when it starts: the host signs the user in to the Hub with the user's
// Hub account (the project's <Hub User=".." Password=".."/>, which the host keeps with its registration) through
// the Hub client beside it (182 HubDAL.SetHubCredentials, which keeps the credentials for the user's next start;
// without a <Hub> element HubDAL signs in with those it kept). The Hub's address is HubDAL's db/Common/HubDAL.config.
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Host
{
    internal static class HubSignIn
    {
        internal static void Run(HostProject project)
        {
            XElement hub = File.Exists(project.FilePath) ? XDocument.Load(project.FilePath).Root.Element("Hub") : null;
            string dal = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Solbetia.DXHubDAL.dll");
            if (hub == null || !File.Exists(dal)) return;
            Type hubDal = Assembly.Load("Solbetia.DXHubDAL").GetType("Solbetia.DXHubDAL.HubDAL", true);
            object instance = hubDal.GetMethod("GetInstance").Invoke(null, new object[] { null });
            string user = (string)hub.Attribute("User");
            bool signedIn = (bool)hubDal.GetMethod("SetHubCredentials").Invoke(instance, new object[] { user, (string)hub.Attribute("Password"), false });
            Console.WriteLine(signedIn ? "Signed in to the Hub as " + user : "The Hub refused the sign-in of " + user);
        }
    }
}
