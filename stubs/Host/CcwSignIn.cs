// Stands in for the host's CCW sign-in when it opens a project: with the host's CCW registration (the
// project's <CCW User=".." Password=".." Country=".."/>, which the host keeps in the registry) it signs
// in as its CCW commands do (BribeTia/CCWCommands.cs, compiled into 061), then registers the memcached
// cache for CORE (014 CacheManager.CreateCache) and the online CORE communicator (078
// CORECommunicatorSetter.Init), as the host does before its configurator opens. The endpoints and the
// online CORE and cache settings are CCWURLs.xml under db\files\common beside BeldeTia.dll. The host
// takes the CCW token through the communicator it registered (135 TokenBasedCommunicator.Token), so it
// is signed in only when a token came back; an answer 400 of the token service is a refusal.
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Host
{
    internal static class CcwSignIn
    {
        internal static void Run(HostProject project)
        {
            XElement ccw = File.Exists(project.FilePath) ? XDocument.Load(project.FilePath).Root.Element("CCW") : null;
            string cache = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Solbetia.Cache.dll");
            if (ccw == null || !File.Exists(cache)) return;
            Assembly.Load("BribeTia").GetType("Module1", true).GetMethod("SignIn", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Assembly.Load("Solbetia.Cache").GetType("Solbetia.Cache.CacheManager", true).GetMethod("CreateCache").Invoke(null, null);
            Assembly.Load("NreNgConfigConverter").GetType("NreNgConfigConverter.CORECommunicatorSetter", true).GetMethod("Init").Invoke(null, null);
            // The cache of the communicator CORE is now reached through: none without online CORE, or when memcached does not answer.
            object core = Assembly.Load("CCWMediator").GetType("CCWMediator.COREInvoker", true).GetMethod("GetCommunicator").Invoke(null, new object[] { null, null });
            object used = core?.GetType().GetProperty("Cache")?.GetValue(core);
            string user = (string)ccw.Attribute("User");
            string token = core == null ? null : (string)core.GetType().GetProperty("Token").GetValue(core);
            if (!string.IsNullOrEmpty(token))
                Console.WriteLine("Signed in to CCW as " + user + "; CORE cache: " + (used == null ? "none" : used.GetType().FullName));
            else if (core != null && (bool)core.GetType().GetMethod("IsNonValidCridentials").Invoke(core, null))
                Console.WriteLine("CCW refused the sign-in of " + user);
            else
                Console.WriteLine("Not signed in to CCW as " + user);
        }
    }
}
