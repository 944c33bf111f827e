/*
 * Serves assembly load requests that normal probing could not satisfy, using assemblies embedded
 * as manifest resources of this assembly. Attach subscribes ResolveAssembly to the current
 * AppDomain's AssemblyResolve event. Each request first reuses an already-loaded assembly with the
 * same name and culture. Otherwise it looks up a resource name in assemblyNames, inflates the
 * resource with Deflate when the name ends in .zip, and loads the bytes, with symbols from
 * symbolNames when present. Requests that found no resource are remembered in nullCache, so later
 * requests for them return null at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace Costura
{
    internal static class AssemblyLoader
    {
        /// <summary>
        /// Keys are the full display names passed to ResolveAssembly that found no embedded
        /// resource. The bool value is never read; only the presence of a key matters.
        /// </summary>
        private static readonly Dictionary<string, bool> nullCache = new Dictionary<string, bool>();

        /// <summary>
        /// Maps a lowercase simple name to a manifest resource name. Satellite assemblies are keyed
        /// with their culture name and a dot in front.
        /// </summary>
        private static readonly Dictionary<string, string> assemblyNames = new Dictionary<string, string>();
        /// <summary>
        /// Same keying as assemblyNames but for symbol data. Nothing is added to it here, so every
        /// load goes through the overload without symbols.
        /// </summary>
        private static readonly Dictionary<string, string> symbolNames = new Dictionary<string, string>();

        static AssemblyLoader()
        {
            // Registers the one embedded assembly: a request for log4net is served from a
            // Deflate-compressed resource.
            assemblyNames.Add("log4net", "costura.log4net.dll.zip");
        }

        /// <summary>
        /// Turns a null culture into an empty string, so ReadExistingAssembly can compare a neutral
        /// request with a loaded neutral assembly without null checks.
        /// </summary>
        private static string CultureToString(CultureInfo culture)
        {
            if (culture == null)
            {
                return "";
            }

            return culture.Name;
        }

        /// <summary>
        /// Matches on simple name and culture name only, both case-insensitive, so a loaded
        /// assembly of any version or public key token satisfies the request.
        /// </summary>
        private static Assembly ReadExistingAssembly(AssemblyName name)
        {
            var currentDomain = AppDomain.CurrentDomain;
            var assemblies = currentDomain.GetAssemblies();

            foreach (var assembly in assemblies)
            {
                var assemblyName = assembly.GetName();
                if (string.Equals(assemblyName.Name, name.Name, StringComparison.InvariantCultureIgnoreCase) && string.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }

            return null;
        }

        private static void CopyTo(Stream source, Stream destination)
        {
            var buffer = new byte[81920];
            int read;

            // Copies fixed-size chunks until Read returns 0, which marks the end of the source.
            while ((read = source.Read(buffer, 0, buffer.Length)) != 0)
            {
                destination.Write(buffer, 0, read);
            }
        }

        private static Stream LoadStream(string fullname)
        {
            var currentAssembly = Assembly.GetExecutingAssembly();

            // The .zip suffix marks a resource that is read as a raw Deflate stream. It is
            // inflated fully into memory so the caller gets a stream with a known Length.
            if (fullname.EndsWith(".zip"))
            {
                using (var stream = currentAssembly.GetManifestResourceStream(fullname))
                using (var compressStream = new DeflateStream(stream, CompressionMode.Decompress))
                {
                    var assemblyData = new MemoryStream();

                    CopyTo(compressStream, assemblyData);

                    // Rewinds the copy; without this, ReadStream would start reading at the end
                    // and get no data.
                    assemblyData.Position = 0;

                    return assemblyData;
                }
            }

            return currentAssembly.GetManifestResourceStream(fullname);
        }

        private static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName;
            // Returns null when the key has no mapped resource, which the caller treats as "not
            // embedded".
            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }

            return null;
        }

        private static byte[] ReadStream(Stream stream)
        {
            // Sizes the buffer from stream.Length, so the stream must report its length.
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        private static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            // Builds the lookup key. For example, "Log4Net, Culture=neutral" gives "log4net"
            // because the neutral culture name is empty, while culture fr-FR gives
            // "fr-FR.log4net".
            var assemblyName = requestedAssemblyName.Name.ToLowerInvariant();

            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                assemblyName = string.Format("{0}.{1}", requestedAssemblyName.CultureInfo.Name, assemblyName);
            }

            byte[] assemblyData;
            using (var stream = LoadStream(assemblyNames, assemblyName))
            {
                if (stream == null)
                {
                    return null;
                }

                assemblyData = ReadStream(stream);
            }

            // Symbols are optional; when a symbol resource exists, the assembly is loaded together
            // with it.
            using (var stream = LoadStream(symbolNames, assemblyName))
            {
                if (stream != null)
                {
                    var symbolData = ReadStream(stream);
                    return Assembly.Load(assemblyData, symbolData);
                }
            }

            return Assembly.Load(assemblyData);
        }

        public static Assembly ResolveAssembly(string assemblyName)
        {
            // Order of checks: first the negative cache, then already-loaded assemblies, then
            // embedded resources, and last the runtime's own loader.
            if (nullCache.ContainsKey(assemblyName))
            {
                return null;
            }

            var name = new AssemblyName(assemblyName);

            var existing = ReadExistingAssembly(name);
            if (existing != null)
            {
                return existing;
            }

            var assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, name);

            if (assembly == null)
            {
                // The name is cached before the fallback load. If Assembly.Load raises
                // AssemblyResolve again for the same name, that re-entrant call returns null at
                // once instead of recursing, and later requests return null too.
                nullCache.Add(assemblyName, true);

                // Only a request whose flags equal Retargetable is handed on to the runtime's own
                // loader.
                if (name.Flags == AssemblyNameFlags.Retargetable)
                {
                    assembly = Assembly.Load(name);
                }
            }

            return assembly;
        }

        public static void Attach()
        {
            var currentDomain = AppDomain.CurrentDomain;

            // The handler is only consulted after normal probing fails, so this must run before
            // any code touches a type from an embedded assembly.
            currentDomain.AssemblyResolve += (sender, e) => ResolveAssembly(e.Name);
        }
    }
}
