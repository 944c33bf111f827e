// Stand-in for java.lang.System, java.lang.Runtime, java.lang.Thread and java.lang.SecurityManager.
using System;

namespace java.lang
{
    public sealed class System
    {
        private System() { }
        public static java.io.PrintStream @out = new java.io.PrintStream(global::System.Console.OpenStandardOutput());
        public static java.io.PrintStream err = new java.io.PrintStream(global::System.Console.OpenStandardError());
        private static java.util.Properties props;

        private static java.util.Properties Props()
        {
            if (props != null) return props;
            var p = new java.util.Properties();
            bool windows = global::System.IO.Path.DirectorySeparatorChar == '\\';
            // java.version and java.vendor are fixed strings in this stub, whatever runtime is
            // running, unlike Java, which reports the running JVM.
            p.setProperty("java.version", "1.8.0");
            p.setProperty("java.vendor", "IKVM stand-in");
            p.setProperty("java.home", global::System.AppDomain.CurrentDomain.BaseDirectory);
            p.setProperty("java.class.path", global::System.AppDomain.CurrentDomain.BaseDirectory);
            p.setProperty("java.io.tmpdir", global::System.IO.Path.GetTempPath());
            // os.name is cut down to Windows, Mac OS X or Linux here, where Java gives the full
            // system name.
            p.setProperty("os.name", windows ? "Windows" : global::System.Environment.OSVersion.Platform == PlatformID.MacOSX ? "Mac OS X" : "Linux");
            p.setProperty("os.version", global::System.Environment.OSVersion.Version.ToString());
            p.setProperty("os.arch", global::System.Environment.Is64BitProcess ? "amd64" : "x86");
            p.setProperty("file.separator", global::System.IO.Path.DirectorySeparatorChar.ToString());
            p.setProperty("path.separator", global::System.IO.Path.PathSeparator.ToString());
            p.setProperty("line.separator", global::System.Environment.NewLine);
            p.setProperty("file.encoding", "UTF-8");
            p.setProperty("user.name", global::System.Environment.UserName);
            p.setProperty("user.home", global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.UserProfile));
            p.setProperty("user.dir", global::System.Environment.CurrentDirectory);
            return props = p;
        }

        public static string getProperty(string key) => Props().getProperty(key);
        public static string getProperty(string key, string def) => Props().getProperty(key, def);
        public static string setProperty(string key, string value) => (string)Props().setProperty(key, value);
        public static string clearProperty(string key) => (string)Props().remove(key);
        public static java.util.Properties getProperties() => Props();
        public static string getenv(string name) => global::System.Environment.GetEnvironmentVariable(name);
        public static string lineSeparator() => global::System.Environment.NewLine;
        public static long currentTimeMillis() => (global::System.DateTime.UtcNow.Ticks - 621355968000000000L) / 10000;
        public static long nanoTime() => global::System.Diagnostics.Stopwatch.GetTimestamp() * (1000000000L / global::System.Diagnostics.Stopwatch.Frequency);
        public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
        {
            if (src == null || dest == null) throw new NullPointerException();
            // Arguments that are not arrays fail here with the .NET InvalidCastException, not
            // Java's ArrayStoreException.
            var s = (Array)src; var d = (Array)dest;
            if (srcPos < 0 || destPos < 0 || length < 0 || srcPos + length > s.Length || destPos + length > d.Length)
                throw new ArrayIndexOutOfBoundsException("arraycopy: last source index " + (srcPos + length) + " out of bounds");
            Array.Copy(s, srcPos, d, destPos, length);
        }
        public static int identityHashCode(object o) => o == null ? 0 : global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
        public static void exit(int status) => global::System.Environment.Exit(status);
        public static void gc() => global::System.GC.Collect();
        public static void runFinalization() => global::System.GC.WaitForPendingFinalizers();
        public static SecurityManager getSecurityManager() => null;
        public static void setOut(java.io.PrintStream s) { @out = s; }
        public static void setErr(java.io.PrintStream s) { err = s; }
    }

    public class SecurityManager : Object
    {
        public virtual void checkPermission(object permission) { }
        public virtual void checkRead(string file) { }
        public virtual void checkWrite(string file) { }
        public virtual void checkSystemClipboardAccess() { }
        public virtual void checkPrintJobAccess() { }
    }

    public class Runtime : Object
    {
        private static readonly Runtime current = new Runtime();
        private Runtime() { }
        public static Runtime getRuntime() => current;
        public long freeMemory() => Math.max(0L, totalMemory() - global::System.GC.GetTotalMemory(false));
        /// <summary>
        /// The process working set stands in here for Java's heap size, and maxMemory never reports
        /// a heap limit.
        /// </summary>
        public long totalMemory() => global::System.Diagnostics.Process.GetCurrentProcess().WorkingSet64;
        public long maxMemory() => long.MaxValue;
        public int availableProcessors() => global::System.Environment.ProcessorCount;
        public void gc() => global::System.GC.Collect();
        public Process exec(string command) => exec(new java.util.StringTokenizer(command).ToArray());
        public Process exec(string[] cmdarray)
        {
            var info = new global::System.Diagnostics.ProcessStartInfo(cmdarray[0], string.Join(" ", global::System.Linq.Enumerable.Select(global::System.Linq.Enumerable.Skip(cmdarray, 1), a => a.IndexOf(' ') >= 0 ? "\"" + a + "\"" : a)))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true };
            try { return new Process(global::System.Diagnostics.Process.Start(info)); }
            catch (global::System.ComponentModel.Win32Exception x) { throw new java.io.IOException("Cannot run program \"" + cmdarray[0] + "\": " + x.Message); }
        }
    }

    /// <summary>java.lang.Process over a started System.Diagnostics.Process.</summary>
    public class Process : Object
    {
        private readonly global::System.Diagnostics.Process process;
        internal Process(global::System.Diagnostics.Process p) { process = p; }
        public java.io.InputStream getInputStream() => new java.io.InputStreamWrapper(process.StandardOutput.BaseStream);
        public java.io.InputStream getErrorStream() => new java.io.InputStreamWrapper(process.StandardError.BaseStream);
        public java.io.OutputStream getOutputStream() => new java.io.OutputStreamWrapper(process.StandardInput.BaseStream);
        public int waitFor() { process.WaitForExit(); return process.ExitCode; }
        public int exitValue()
        {
            if (!process.HasExited) throw new IllegalThreadStateException("process hasn't exited");
            return process.ExitCode;
        }
        public void destroy() { try { process.Kill(); } catch (global::System.InvalidOperationException) { } }
    }

    public class Thread : Object, Runnable
    {
        [ThreadStatic] private static Thread current;
        private readonly Runnable target;
        private global::System.Threading.Thread thread;
        private string name;
        private bool daemon;
        private volatile bool interruptFlag;

        public Thread() { name = "Thread-" + global::System.Threading.Interlocked.Increment(ref count); }
        public Thread(Runnable target) : this() { this.target = target; }
        public Thread(Runnable target, string name) { this.target = target; this.name = name; }
        public Thread(string name) { this.name = name; }
        private static int count;

        public static Thread currentThread()
        {
            if (current == null) current = new Thread(global::System.Threading.Thread.CurrentThread.Name ?? "main") { thread = global::System.Threading.Thread.CurrentThread };
            return current;
        }
        public static void sleep(long ms)
        {
            try { global::System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(ms)); }
            catch (global::System.Threading.ThreadInterruptedException) { throw new InterruptedException(); }
        }
        public static bool interrupted()
        {
            Thread t = currentThread(); bool r = t.interruptFlag; t.interruptFlag = false; return r;
        }
        public static void yield() => global::System.Threading.Thread.Yield();
        public virtual void run() { target?.run(); }
        public void start()
        {
            // Unlike Java, a second start or a setDaemon call after start throws no
            // IllegalThreadStateException, and a second start runs a new thread.
            thread = new global::System.Threading.Thread(() => { current = this; run(); }) { IsBackground = daemon, Name = name };
            thread.Start();
        }
        public void join() { thread?.Join(); }
        /// <summary>
        /// A zero ms returns at once here, while Java's join(0) waits with no limit.
        /// </summary>
        public void join(long ms) { thread?.Join(TimeSpan.FromMilliseconds(ms)); }
        /// <summary>
        /// Only a flag is set: unlike Java, a thread blocked in sleep, wait or join is not woken
        /// with InterruptedException.
        /// </summary>
        public void interrupt() { interruptFlag = true; }
        public bool isInterrupted() => interruptFlag;
        public bool isAlive() => thread != null && thread.IsAlive;
        public void setDaemon(bool on) { daemon = on; }
        public bool isDaemon() => daemon;
        public string getName() => name;
        public void setName(string n) { name = n; }
        /// <summary>
        /// The priority is ignored in this stub.
        /// </summary>
        public void setPriority(int p) { }
        public ClassLoader getContextClassLoader() => ClassLoader.getSystemClassLoader();
    }
}
