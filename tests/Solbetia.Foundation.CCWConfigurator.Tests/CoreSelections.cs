using System;
using System.Collections.Generic;
using System.IO;
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.Foundation.CCWConfigurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;

namespace Solbetia.Foundation.CCWConfigurator.Tests
{
    /// <summary>
    /// The CORE selections the tests configure: a C9300-24T as CORE answered for it, and the
    /// transports CCWConfigurationService talks to CORE through.
    /// </summary>
    public static class CoreSelections
    {
        public static readonly string Dir = Path.GetDirectoryName(typeof(CoreSelections).Assembly.Location);

        public static string Read(string file)
        {
            return File.ReadAllText(Path.Combine(Dir, file));
        }

        /// <summary>A token as a first envelope starts from: the selections request and CORE's response.</summary>
        public static ConfigurationToken Token()
        {
            var token = new ConfigurationToken();
            token.SetValue("request", Read("request.xml"));
            token.SetValue("response", Read("response.xml"));
            return token;
        }

        /// <summary>
        /// CORE as recorded: each selections request is answered with the next recorded response.
        /// The requests are kept.
        /// </summary>
        public class Recorded : IBeldeTia
        {
            private readonly Queue<string> answers;
            public readonly List<string> Requests = new List<string>();

            public Recorded(params string[] responseFiles)
            {
                answers = new Queue<string>(Array.ConvertAll(responseFiles, Read));
            }

            public bool GetResponse(string subURL, string input, out string output)
            {
                Requests.Add(subURL + " " + input);
                output = answers.Count > 0 ? answers.Dequeue() : "";
                return output != "";
            }

            public bool GetResponseEx(string logPrefix, string subURL, string input, out string output) { return GetResponse(subURL, input, out output); }
            public void LogState(string prefix, string request, string response) { }
            public bool OnCheckSupported() { return false; }
            public bool GenerateInitialBundle() { return false; }
            public bool IsLocal() { return false; }
        }

        /// <summary>The CORE communicator of the translator (084), passed through as the suite's CCW configurator does.</summary>
        public class OverCommunicator : IBeldeTia
        {
            private readonly Communicator com;

            public OverCommunicator(Communicator com) { this.com = com; }

            public bool GetResponse(string subURL, string input, out string output) { return com.GetResponse(subURL, input, out output); }
            public bool GetResponseEx(string logPrefix, string subURL, string input, out string output) { return com.GetResponseEx(logPrefix, subURL, input, out output); }
            public void LogState(string prefix, string request, string response) { com.LogState(prefix, request, response); }
            public bool OnCheckSupported() { return com.OnCheckSupported(); }
            public bool GenerateInitialBundle() { return com.IsGenerateInitialBundle(); }
            public bool IsLocal() { return com.IsLocal(); }
        }

        public static IEnumerable<ConsolidatedTreeItem> Items(ConfigurationEnvelop envelop)
        {
            return envelop.ConsolidatedTree.Descendants();
        }
    }
}
