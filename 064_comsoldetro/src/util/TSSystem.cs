/*
 * Process-wide static helpers built on Java library types: diagnostic output to System.err
 * filtered by a shared debug level, assertions and checks, string and URL utilities,
 * security-manager permission probes, and a set of class names registered for reflection. Each
 * gated method compares its message level against the static debugLevel. The static constructor
 * sets that level to 0, so level-1 output stays silent until setDebugLevel raises it. The static
 * constructor also fills the line separator, the protocol list, the default URL prefix and the
 * tooltip format before any method runs.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.util
{
	public abstract class TSSystem : global::java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Reset()
		{
		}

		/// <summary>
		/// A message passes when its level is at or below the current level; with the level set to
		/// DEBUG_WARNING (2), levels 1 and 2 pass and DEBUG_DEBUG (3) does not.
		/// </summary>
		public static bool isDebugLevelOn(int debugLevel)
		{
			return debugLevel <= TSSystem.debugLevel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void println(object s, int debugLevel)
		{
			if (debugLevel <= TSSystem.debugLevel)
			{
				global::java.lang.System.err.println(s);
			}
		}

		public static string eol;

		/// <summary>
		/// The same reference, including two nulls, counts as equal; otherwise equals is called on
		/// the non-null side with the other, so a single null is never dereferenced.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool equals(object a, object b)
		{
			if (a == b)
			{
				return true;
			}
			if (a != null)
			{
				return global::java.lang.Object.instancehelper_equals(a, b);
			}
			if (b != null)
			{
				return global::java.lang.Object.instancehelper_equals(b, a);
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void printException(Exception t)
		{
			printException(t, 1);
		}

		public static void checkReflection(string className)
		{
		}

		/// <summary>
		/// Adds the name to the synchronized set built in the static constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void useReflection(string className)
		{
			TSSystem.ReflectiveNames.add(className);
		}

		[Obsolete]
		public static string TOOLTIP_PLACEHOLDER;

		/// <summary>
		/// Replaces every occurrence of oldStr, resuming the search just after each inserted text
		/// so matches inside newStr are never replaced again. For replace("aaa", "a", "ba"), the
		/// match at 0 gives "baaa" and the search resumes at 2. That gives "babaa" and resumes at
		/// 4, then "bababa", which ends at 6 with no match. A null val returns null, a null or
		/// empty oldStr returns val unchanged, and a null newStr deletes the matches.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string replace(string val, string oldStr, string newStr)
		{
			if (val == null)
			{
				return null;
			}
			string @string = val;
			// An empty oldStr would match at every index, so it is rejected before the loop.
			if (oldStr == null || oldStr.Length == 0)
			{
				return @string;
			}
			if (newStr == null)
			{
				newStr = "";
			}
			int length = newStr.Length;
			int length2 = oldStr.Length;
			for (int num = 0; (num = @string.IndexOf(oldStr, num, StringComparison.Ordinal)) != -1; num += length)
			{
				@string = new global::java.lang.StringBuilder().append(@string.Substring(0, num)).append(newStr).append(@string.Substring(num + length2)).toString();
			}
			return @string;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void printException(Exception t, int debugLevel)
		{
			if (debugLevel <= TSSystem.debugLevel)
			{
				global::java.lang.Throwable.instancehelper_printStackTrace(t);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.lang.Boolean valueOf(bool b)
		{
			global::java.lang.Boolean result;
			if (b)
			{
				result = global::java.lang.Boolean.TRUE;
			}
			else
			{
				result = global::java.lang.Boolean.FALSE;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void print(string s)
		{
			TSSystem.print(s, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void println(object s)
		{
			TSSystem.println(s, 1);
		}

		/// <summary>
		/// The throwable is printed only when the debug level is at least DEBUG_ERROR, since
		/// printException uses level 1, but the process exits with status 1 in every case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void fail(string s)
		{
			Exception t = new global::java.lang.Throwable(s);
			TSSystem.printException(t);
			global::java.lang.System.exit(1);
		}

		/// <summary>
		/// Prefixes that getValidatedURL treats as already carrying a scheme; the match is an
		/// ordinal StartsWith of the prefix followed by a colon.
		/// </summary>
		public static readonly string[] VALID_PROTOCOLS;

		/// <summary>
		/// Prefix that getValidatedURL adds to strings with no recognized scheme; it includes the
		/// "://" separator.
		/// </summary>
		internal static string DefaultUrlProtocol;

		public static string getDefaultURLProtocol()
		{
			return TSSystem.DefaultUrlProtocol;
		}

		/// <summary>
		/// HTML wrapper in which TOOLTIP_PLACEHOLDER marks where the tooltip text goes; it is built
		/// in the static constructor.
		/// </summary>
		internal static string ToolTipFormat;

		public const int DEBUG_NONE = 0;

		public const int DEBUG_ERROR = 1;

		public const int DEBUG_WARNING = 2;

		public const int DEBUG_DEBUG = 3;

		internal static bool AppletMode;

		internal static global::java.util.Set ReflectiveNames;

		/// <summary>
		/// Shared threshold for the print, println and printException methods and the
		/// three-argument tsAssert; it starts at 0, so only messages at level 0 pass.
		/// </summary>
		private static int debugLevel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void print(double d, int debugLevel)
		{
			if (debugLevel <= TSSystem.debugLevel)
			{
				global::java.lang.System.err.print(d);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void print(long l, int debugLevel)
		{
			if (debugLevel <= TSSystem.debugLevel)
			{
				global::java.lang.System.err.print(l);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void print(object s, int debugLevel)
		{
			if (debugLevel <= TSSystem.debugLevel)
			{
				global::java.lang.System.err.print(s);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void print(string s, int debugLevel)
		{
			if (debugLevel <= TSSystem.debugLevel)
			{
				global::java.lang.System.err.println(s);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void print(bool b, int debugLevel)
		{
			if (debugLevel <= TSSystem.debugLevel)
			{
				global::java.lang.System.err.print(b);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void println(double d, int debugLevel)
		{
			if (debugLevel <= TSSystem.debugLevel)
			{
				global::java.lang.System.err.println(d);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void println(int debugLevel)
		{
			if (debugLevel <= TSSystem.debugLevel)
			{
				global::java.lang.System.err.println();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void println(bool b, int debugLevel)
		{
			if (debugLevel <= TSSystem.debugLevel)
			{
				global::java.lang.System.err.println(b);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSSystem() : base()
		{
		}

		public static void setDebugLevel(int level)
		{
			TSSystem.debugLevel = level;
		}

		public static int getDebugLevel()
		{
			return TSSystem.debugLevel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void println()
		{
			TSSystem.println(1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void println(double d)
		{
			TSSystem.println(d, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void println(bool b)
		{
			TSSystem.println(b, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void print(object s)
		{
			TSSystem.print(s, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void print(double d)
		{
			TSSystem.print(d, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void print(bool b)
		{
			TSSystem.print(b, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void print(long l)
		{
			TSSystem.print(l, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void tsAssert(bool b)
		{
			if (!b)
			{
				throw new global::java.lang.RuntimeException("assertion failed");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void tsAssert(bool b, string s)
		{
			if (!b)
			{
				throw new global::java.lang.RuntimeException(s);
			}
		}

		/// <summary>
		/// Unlike the two-argument form, a false condition throws only when debugLevel is enabled,
		/// so the check has no effect at lower settings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void tsAssert(bool b, string s, int debugLevel)
		{
			if (!b && TSSystem.isDebugLevelOn(debugLevel))
			{
				throw new global::java.lang.RuntimeException(s);
			}
		}

		/// <summary>
		/// A failed check ends the process through fail rather than throwing, so callers cannot
		/// catch it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void check(bool b)
		{
			if (!b)
			{
				TSSystem.fail("Checkpoint failed");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void check(bool b, string s)
		{
			if (!b)
			{
				TSSystem.fail(s);
			}
		}

		/// <summary>
		/// Compares the third character of the java.version property with '5'; isJVM16 uses '6' the
		/// same way.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isJVM15orAbove()
		{
			return global::java.lang.System.getProperty("java.version")[2] >= '5';
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isJVM16()
		{
			return global::java.lang.System.getProperty("java.version")[2] >= '6';
		}

		[Obsolete]
		public static string getToolTipFormat()
		{
			return TSSystem.ToolTipFormat;
		}

		[Obsolete]
		public static void setToolTipFormat(string s)
		{
			TSSystem.ToolTipFormat = s;
		}

		/// <summary>
		/// Reads several system properties; if reading any of them throws, the method reports
		/// applet mode, and otherwise it returns the flag set by setApplet.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isApplet()
		{
			try
			{
				global::java.lang.System.getProperty("java.class.path");
				global::java.lang.System.getProperty("java.home");
				global::java.lang.System.getProperty("user.dir");
				global::java.lang.System.getProperty("user.home");
				global::java.lang.System.getProperty("user.name");
			}
			catch (Exception)
			{
				return true;
			}
			return TSSystem.AppletMode;
		}

		public static void setApplet(bool b)
		{
			TSSystem.AppletMode = b;
		}

		/// <summary>
		/// With no security manager installed, access is assumed; otherwise a SecurityException
		/// from the read check on all files gives false. The three methods below follow the same
		/// pattern for write, clipboard and print-job checks.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool hasFileReadAccess()
		{
			try
			{
				global::java.lang.SecurityManager securityManager = global::java.lang.System.getSecurityManager();
				if (securityManager != null)
				{
					securityManager.checkRead("<<ALL FILES>>");
				}
			}
			catch (global::java.lang.SecurityException)
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool hasFileWriteAccess()
		{
			try
			{
				global::java.lang.SecurityManager securityManager = global::java.lang.System.getSecurityManager();
				if (securityManager != null)
				{
					securityManager.checkWrite("<<ALL FILES>>");
				}
			}
			catch (global::java.lang.SecurityException)
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool hasClipboardAccess()
		{
			try
			{
				global::java.lang.SecurityManager securityManager = global::java.lang.System.getSecurityManager();
				if (securityManager != null)
				{
					securityManager.checkSystemClipboardAccess();
				}
			}
			catch (global::java.lang.SecurityException)
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool hasPrinterAccess()
		{
			try
			{
				global::java.lang.SecurityManager securityManager = global::java.lang.System.getSecurityManager();
				if (securityManager != null)
				{
					securityManager.checkPrintJobAccess();
				}
			}
			catch (global::java.lang.SecurityException)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns null for null, empty or blank input and for text that java.net.URL rejects as
		/// malformed. Input that starts with a listed protocol and a colon, or that contains "://"
		/// anywhere, is passed as it is. Anything else gets DefaultUrlProtocol prepended before
		/// parsing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.net.URL getValidatedURL(string check)
		{
			global::java.net.URL result = null;
			bool hasProtocol = false;
			if (check != null && global::java.lang.String.instancehelper_trim(check).Length != 0)
			{
				// Stops at the first matching prefix; the result only decides whether the default
				// protocol is added.
				for (int i = 0; i < TSSystem.VALID_PROTOCOLS.Length; i++)
				{
					if (check.StartsWith(TSSystem.VALID_PROTOCOLS[i] + ":", StringComparison.Ordinal))
					{
						hasProtocol = true;
						break;
					}
				}
				string str;
				if (!hasProtocol && check.IndexOf("://", StringComparison.Ordinal) == -1)
				{
					str = TSSystem.getDefaultURLProtocol() + check;
				}
				else
				{
					str = check;
				}
				try
				{
					result = new global::java.net.URL(str);
				}
				catch (global::java.net.MalformedURLException)
				{
				}
			}
			return result;
		}

		public static void setDefaultURLProtocol(string protocol)
		{
			TSSystem.DefaultUrlProtocol = protocol;
		}

		/// <summary>
		/// Registers the NamedValue's string form; a null argument is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void useReflection(TSSystem.NamedValue permission)
		{
			if (permission != null)
			{
				TSSystem.ReflectiveNames.add(permission.toString());
			}
		}

		/// <summary>
		/// With runSynchronously false, the runner starts on a new thread named TSGarbageCollection
		/// and the call returns at once; otherwise it runs on the calling thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void runGarbageCollection(bool runSynchronously)
		{
			GarbageCollectionRunner runner = new GarbageCollectionRunner();
			if (!runSynchronously)
			{
				new global::java.lang.Thread((global::java.lang.Runnable)runner, "TSGarbageCollection").start();
				return;
			}
			((global::java.lang.Runnable)runner).run();
		}

		/// <summary>
		/// Runs once before the class is first used; ReflectiveNames is wrapped with
		/// Collections.synchronizedSet so that concurrent useReflection calls go through one
		/// synchronized set.
		/// </summary>
		static TSSystem()
		{
			TSSystem.eol = global::java.lang.System.getProperty("line.separator");
			TSSystem.VALID_PROTOCOLS = new string[]
			{
				"http",
				"https",
				"ftp",
				"chrome",
				"gopher",
				"about",
				"file"
			};
			TSSystem.DefaultUrlProtocol = "http://";
			TSSystem.TOOLTIP_PLACEHOLDER = "%TOOLTIP%";
			TSSystem.ToolTipFormat = new global::java.lang.StringBuilder().append("<html>").append(TSSystem.TOOLTIP_PLACEHOLDER).append("</html>").toString();
			TSSystem.debugLevel = 0;
			TSSystem.AppletMode = false;
			TSSystem.ReflectiveNames = global::java.util.Collections.synchronizedSet(new global::com.soldetro.common.ObjectHashSet());
		}

		/// <summary>
		/// Serializable wrapper around one string; its string form, which useReflection records, is
		/// the wrapped value. toString requires Value to be non-null because it calls ToString on
		/// it.
		/// </summary>
		[Serializable]
		public class NamedValue : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
		{
			private const long SerialVersionUid = 1L;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string toString()
			{
				return this.GetValue().ToString();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public NamedValue(string _permission)
			{
				this.Value = _permission;
			}

			public virtual string GetValue()
			{
				return this.Value;
			}

			protected internal string Value;

			/// <summary>
			/// The protected no-argument constructor gives an empty value; the serialization
			/// constructor below restores fields through the ikvm serialization helper instead.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal NamedValue() : this("")
			{
			}

			[global::System.Security.SecurityCritical]
			[global::IKVM.Attributes.HideFromJava]
			protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext value)
			{
				global::ikvm.@internal.Serialization.writeObject(this, info);
			}

			/// <summary>
			/// Explicit ISerializable entry point that forwards to the overridable GetObjectData,
			/// so subclasses can change serialization by overriding it.
			/// </summary>
			void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1)
			{
				this.GetObjectData(p0, p1);
			}

			[global::IKVM.Attributes.HideFromJava]
			protected NamedValue(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext value)
			{
				global::ikvm.@internal.Serialization.readObject(this, info);
			}
		}
	}
}
