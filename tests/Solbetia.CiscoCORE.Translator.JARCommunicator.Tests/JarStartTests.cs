using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.CiscoCORE.Translator.Implementation;
using Xunit;

namespace Solbetia.CiscoCORE.Translator.JARCommunicator.Tests
{
    /// <summary>
    /// An install folder in a temp directory laid out as JARInvoker reads it (db\files\CISCO\CORE
    /// with DelTmpFiles.bat, db\files\common\jre6\bin\java.exe), holding copies of the assemblies,
    /// loaded in its own application domain so JARInvoker's one-per-domain state starts fresh.
    /// The paths are Windows paths: Mono finds them with MONO_IOMAP=all, as tests/run sets it.
    /// The Java runtime and ciscoconfigurator.jar can't be had: "java.exe" is a script that starts
    /// the CORE stand-in (stubs/CiscoServices) with the arguments it is given.
    /// </summary>
    public sealed class JarInstall : IDisposable
    {
        /// <summary>
        /// Root holds everything. App is the install folder, Core is the JAR folder inside it, and
        /// RunLog collects one line per script run.
        /// </summary>
        public readonly string Root, App, Core, RunLog;
        readonly AppDomain domain;

        public JarInstall(bool withJava)
        {
            // A fresh GUID per install keeps tests running in parallel from sharing folders or
            // logs.
            Root = Path.Combine(Path.GetTempPath(), "jar-" + Guid.NewGuid().ToString("N"));
            App = Path.Combine(Root, "app");
            Core = Path.Combine(App, "db", "files", "CISCO", "CORE");
            RunLog = Path.Combine(Root, "run.log");
            Directory.CreateDirectory(Core);
            string bin = Path.GetDirectoryName(typeof(JarInstall).Assembly.Location);
            foreach (var f in Directory.GetFiles(bin, "*.dll").Concat(Directory.GetFiles(bin, "CiscoServices.*")).Concat(Directory.GetFiles(bin, "*.csv")).Concat(Directory.GetFiles(bin, "*.pfx")))
                File.Copy(f, Path.Combine(App, Path.GetFileName(f)));
            // The cleanup script only logs its working folder. This lets a test check that it ran
            // from Core before the engine started.
            Script(Path.Combine(Core, "DelTmpFiles.bat"), "echo \"DelTmpFiles $(pwd)\" >> '" + RunLog + "'");
            if (withJava)
            {
                string java = Path.Combine(App, "db", "files", "common", "jre6", "bin");
                Directory.CreateDirectory(java);
                Script(Path.Combine(java, "java.exe"),
                    "echo \"java $$ $(pwd) $*\" >> '" + RunLog + "'\nexec mono '" + Path.Combine(App, "CiscoServices.exe") + "' \"$@\" > /dev/null");
            }
            // ApplicationBase = App makes assemblies resolve from the copies in the install rather
            // than the test's own bin folder.
            domain = AppDomain.CreateDomain("jar", null, new AppDomainSetup { ApplicationBase = App });
        }

        static void Script(string path, string body)
        {
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            // The script becomes executable before it is returned. WaitForExit makes sure it is
            // ready before any call can run it.
            Process.Start("chmod", "+x '" + path + "'").WaitForExit();
        }

        public JarJob Job()
        {
            // JarJob derives from MarshalByRefObject, so this returns a proxy and every call on it
            // runs inside the install's domain.
            return (JarJob)domain.CreateInstanceAndUnwrap(typeof(JarJob).Assembly.FullName, typeof(JarJob).FullName);
        }

        /// <summary>
        /// Empty when no script has run yet.
        /// </summary>
        public string[] Runs() { return File.Exists(RunLog) ? File.ReadAllLines(RunLog) : new string[0]; }

        public void Dispose()
        {
            // Ends the stand-ins this install's "java" started, by the ids they logged.
            foreach (var run in Runs().Where(l => l.StartsWith("java ")))
                try
                {
                    // The second field of a "java" line is the pid. A process that is already gone
                    // throws one of the two exceptions caught below, and is skipped.
                    var p = Process.GetProcessById(int.Parse(run.Split(' ')[1]));
                    p.Kill();
                    p.WaitForExit(5000);
                }
                catch (ArgumentException) { }
                catch (InvalidOperationException) { }
            AppDomain.Unload(domain);
            // A folder that can't be deleted yet is left behind rather than failing the test.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    /// <summary>Runs in the install's domain: the calls COREInvoker makes on the JAR communicator.</summary>
    public class JarJob : MarshalByRefObject, ILogger
    {
        /// <summary>
        /// Collects what the communicator logs, prefixed with INFO or ERROR. Logged hands it back
        /// as an array.
        /// </summary>
        public List<string> Log = new List<string>();
        public void Info(string message) { Log.Add("INFO " + message); }
        public void Error(string message) { Log.Add("ERROR " + message); }
        public void Flush() { }

        /// <summary>
        /// Passes the job itself as the logger, so errors raised during validation land in Log.
        /// </summary>
        public bool IsJarValid() { return JARCommunicator.IsJarValid(this); }

        public string Url() { return new JARCommunicator { Logger = this }.GetURL(); }

        public bool[] Supported(params string[] parts)
        {
            // Each part is asked of the same translator in turn, through a communicator that logs
            // to this job.
            var translator = new CORETranslator(new JARCommunicator { Logger = this });
            return parts.Select(p => translator.IsPartNumberSupported(p)).ToArray();
        }

        public string[] Logged() { return Log.ToArray(); }
    }

    public class JarStartTests
    {
        [Fact]
        public void StartsTheEngineWithJavaInTheJarFolderAndLooksPartsUpThere()
        {
            using (var install = new JarInstall(withJava: true))
            {
                var job = install.Job();
                Assert.True(job.IsJarValid());

                var runs = install.Runs();
                // The cleanup script runs first, from the JAR folder, before java starts.
                Assert.StartsWith("DelTmpFiles " + install.Core, runs[0]);
                // Fields: 0 is "java", 1 is the pid, 2 is the working folder, 3–8 are the fixed
                // arguments, 9 is the HTTP port and 10 is the AJP address.
                string[] java = runs[1].Split(' ');
                Assert.Equal(install.Core, java[2]);
                Assert.Equal("-Xms512m -Xmx512m -Dclient.property=./core_client_en.properties -jar ciscoconfigurator.jar --httpListenAddress=127.0.0.1",
                    string.Join(" ", java, 3, 6));
                // The port is chosen at run time, so only its prefix is checked.
                Assert.StartsWith("--httpPort=", java[9]);
                Assert.Equal("--ajp13ListenAddress=127.0.0.1", java[10]);

                Assert.Equal(new[] { true, false }, job.Supported("C9300-24T-A", "NO-SUCH-PART"));
            }
        }

        [Fact]
        public void WithoutItsJavaProgramTheJarIsNotValidAndTheMissingProgramIsLogged()
        {
            using (var install = new JarInstall(withJava: false))
            {
                var job = install.Job();
                // Without java.exe, validation fails, the URL is empty, the missing program is
                // logged as an error, and nothing is started.
                Assert.False(job.IsJarValid());
                Assert.Equal("", job.Url());
                Assert.Contains(job.Logged(), l => l.StartsWith("ERROR JARInvoker: ") && l.EndsWith("jre6\\bin\\java.exe is not exist!"));
                Assert.DoesNotContain(install.Runs(), l => l.StartsWith("java "));
            }
        }
    }
}
