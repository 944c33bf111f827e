/*
 * Wraps a java.util.ResourceBundle with its base name and turns lookup failures into stderr
 * diagnostics and null results. Both getBundle factories always return a wrapper, holding a null
 * bundle if loading failed. getSystemLicensingBundle caches one wrapper for the licensing messages
 * bundle in a static field. The accessors call the matching ResourceBundle method, log the bundle
 * name and key on a Java exception and return null, while getStringSafely gives a readable
 * fallback when the lookup yields null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using Object = java.lang.Object;
using StringBuilder = java.lang.StringBuilder;
using JavaException = java.lang.Exception;

namespace com.soldetro.licensing.util
{
    [SourceFile((string) null)]
    public class TSLicensingResourceBundleWrapper : Object
    {
        /// <summary>
        /// Null when a getBundle factory caught a loading failure.
        /// </summary>
        internal ResourceBundle Bundle;
        internal string BundleName;
        /// <summary>
        /// Filled on the first getSystemLicensingBundle call and kept afterwards, even when its
        /// bundle failed to load, so loading is not retried.
        /// </summary>
        internal static TSLicensingResourceBundleWrapper SystemBundle = null;
        [SpecialName]
        private static ikvm.@internal.CallerID callerId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getSystemLicensingStringSafely(string str)
        {
            // For a non-null key the result is the bundle text or, if that is null, the key with
            // underscores turned into spaces.
            return getSystemLicensingBundle().getStringSafely(str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TSLicensingResourceBundleWrapper(ResourceBundle bundle, string bundleName)
        {
            Bundle = bundle;
            BundleName = bundleName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal static TSLicensingResourceBundleWrapper getBundle(string str, Locale l)
        {
            ResourceBundle bundle = null;
            try
            {
                bundle = ResourceBundle.getBundle(str, l, GetCallerId());
            }
            catch (System.Exception exception)
            {
                // Unlike the other methods, this overload logs every exception, mapped or not, and
                // never rethrows; the wrapper is still returned with a null bundle.
                var error = ByteCodeHelper.MapException<System.Exception>(exception, ByteCodeHelper.MapFlags.None);
                java.lang.System.err.println("ResourceBundle.getBundle() failed:");
                java.lang.System.err.println(new StringBuilder().append("\texception = '").append(Object.instancehelper_getClass(error).getName()).append("',").toString());
                java.lang.System.err.println(new StringBuilder().append("\tbaseName = '").append(str).append("',").toString());
                java.lang.System.err.println(new StringBuilder().append("\tlocale = '").append(l).append("'.").toString());
            }
            return new TSLicensingResourceBundleWrapper(bundle, str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual string getString(string str)
        {
            string text = null;
            var num = 0;
            // A trailing colon is stripped for the lookup and added back to the result: key
            // "Name:" reads "Name" and, if that text is "User", returns "User:".
            if (str.EndsWith(":", System.StringComparison.Ordinal))
            {
                str = str.Substring(0, str.Length - 1);
                num = 1;
            }
            try
            {
                text = Bundle.getString(str);
                if (num != 0)
                {
                    text = new StringBuilder().append(text).append(":").toString();
                }
            }
            catch (System.Exception exception)
            {
                // Only exceptions that map to java.lang.Exception are logged and swallowed,
                // leaving text null; any other exception is rethrown unchanged.
                var error = ByteCodeHelper.MapException<JavaException>(exception, ByteCodeHelper.MapFlags.None);
                if (error == null)
                {
                    throw;
                }
                // The logged key is the one actually looked up, without its trailing colon.
                java.lang.System.err.println("ResourceBundle.getString() failed:");
                java.lang.System.err.println(new StringBuilder().append("\texception = '").append(Object.instancehelper_getClass(error).getName()).append("',").toString());
                java.lang.System.err.println(new StringBuilder().append("\tbundle name = '").append(BundleName).append("',").toString());
                java.lang.System.err.println(new StringBuilder().append("\tkey = '").append(str).append("'.").toString());
            }
            return text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual string getStringSafely(string str)
        {
            var text = getString(str);
            // The fallback uses the key as given, colon included: "License_expired:" becomes
            // "License expired:".
            if (text == null && str != null)
            {
                text = str.Replace('_', ' ');
            }
            return text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal static TSLicensingResourceBundleWrapper getSystemLicensingBundle()
        {
            // The name is TSLicensingLocalization.getBundlePath() followed by a fixed base name,
            // loaded for TSLicensingLocalization.getLocale(); a later locale change does not
            // reload the cached wrapper.
            if (SystemBundle == null)
            {
                SystemBundle = getBundle(new StringBuilder().append(TSLicensingLocalization.getBundlePath()).append("LicensingMessagesBundle").toString(), TSLicensingLocalization.getLocale());
            }
            return SystemBundle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal static TSLicensingResourceBundleWrapper getBundle(string str)
        {
            ResourceBundle bundle = null;
            try
            {
                // Default-locale overload: non-Java exceptions propagate, and the log has no
                // locale line.
                bundle = ResourceBundle.getBundle(str, GetCallerId());
            }
            catch (System.Exception exception)
            {
                var error = ByteCodeHelper.MapException<JavaException>(exception, ByteCodeHelper.MapFlags.None);
                if (error == null)
                {
                    throw;
                }
                java.lang.System.err.println("ResourceBundle.getBundle() failed:");
                java.lang.System.err.println(new StringBuilder().append("\texception = '").append(Object.instancehelper_getClass(error).getName()).append("',").toString());
                java.lang.System.err.println(new StringBuilder().append("\tbaseName = '").append(str).append("'.").toString());
            }
            return new TSLicensingResourceBundleWrapper(bundle, str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual Enumeration getKeys()
        {
            Enumeration keys = null;
            try
            {
                // Returns null, not an empty enumeration, when the bundle call throws a Java
                // exception.
                keys = Bundle.getKeys();
            }
            catch (System.Exception exception)
            {
                var error = ByteCodeHelper.MapException<JavaException>(exception, ByteCodeHelper.MapFlags.None);
                if (error == null)
                {
                    throw;
                }
                java.lang.System.err.println("ResourceBundle.getKeys() failed:");
                java.lang.System.err.println(new StringBuilder().append("\texception = '").append(Object.instancehelper_getClass(error).getName()).append("',").toString());
                java.lang.System.err.println(new StringBuilder().append("\tbundle name = '").append(BundleName).append("'.").toString());
            }
            return keys;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual object getObject(string str)
        {
            // Same catch, log and null pattern as getString, without the trailing-colon handling.
            object value = null;
            try
            {
                value = Bundle.getObject(str);
            }
            catch (System.Exception exception)
            {
                var error = ByteCodeHelper.MapException<JavaException>(exception, ByteCodeHelper.MapFlags.None);
                if (error == null)
                {
                    throw;
                }
                java.lang.System.err.println("ResourceBundle.getObject() failed:");
                java.lang.System.err.println(new StringBuilder().append("\texception = '").append(Object.instancehelper_getClass(error).getName()).append("',").toString());
                java.lang.System.err.println(new StringBuilder().append("\tbundle name = '").append(BundleName).append("',").toString());
                java.lang.System.err.println(new StringBuilder().append("\tkey = '").append(str).append("'.").toString());
            }
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual string[] getStringArray(string str)
        {
            // Also follows getString's pattern without colon handling; a failed lookup returns
            // null rather than an empty array.
            string[] values = null;
            try
            {
                values = Bundle.getStringArray(str);
            }
            catch (System.Exception exception)
            {
                var error = ByteCodeHelper.MapException<JavaException>(exception, ByteCodeHelper.MapFlags.None);
                if (error == null)
                {
                    throw;
                }
                java.lang.System.err.println("ResourceBundle.getStringArray()failed:");
                java.lang.System.err.println(new StringBuilder().append("\texception = '").append(Object.instancehelper_getClass(error).getName()).append("',").toString());
                java.lang.System.err.println(new StringBuilder().append("\tbundle name = '").append(BundleName).append("',").toString());
                java.lang.System.err.println(new StringBuilder().append("\tkey = '").append(str).append("'.").toString());
            }
            return values;
        }

        [SpecialName]
        private static ikvm.@internal.CallerID GetCallerId()
        {
            // Created on the first call and reused for every getBundle call after that.
            if (callerId == null)
                callerId = new CallerIdImpl();
            return callerId;
        }

        /// <summary>
        /// Empty CallerID subclass nested in this class; its single cached instance is the caller
        /// identity passed to ResourceBundle.getBundle.
        /// </summary>
        private sealed class CallerIdImpl : ikvm.@internal.CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
