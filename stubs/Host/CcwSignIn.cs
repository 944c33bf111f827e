// Stands in for the host's CCW sign-in when it opens a project: with the host's CCW registration (the
// project's <CCW User=".." Password=".." Country=".."/>, which the host keeps in the registry) it signs
// in as its CCW commands do (BribeTia/CCWCommands.cs, compiled into 061), then registers the memcached
// cache for CORE (014 CacheManager.CreateCache) and the online CORE communicator (078
// CORECommunicatorSetter.Init), as the host does before its configurator opens. The endpoints and the
// online CORE and cache settings are CCWURLs.xml under db\files\common beside BeldeTia.dll.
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
            Console.WriteLine("Signed in to CCW as " + (string)ccw.Attribute("User") + "; CORE cache: " + (used == null ? "none" : used.GetType().FullName));
        }
    }
}
