using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using Solbetia.Foundation.Localization.Contracts;

namespace Solbetia.Foundation.Localization.ResxImplementation
{
    /// <summary>
    /// Resolves keys against every ResourceManager found in the non-framework assemblies that were
    /// loaded when it was built. The assembly given by the caller is searched first, then all
    /// others. If nothing is found, a visible "# key #" marker is returned instead of null.
    /// </summary>
    public class ResxResourcesManager : DependencyObject, IResourcesManager
    {
        /// <summary>
        /// The default is CultureInfo.CurrentCulture as read once, when the property is registered.
        /// Every instance shares that value until CurrentCulture is set.
        /// </summary>
        public static readonly DependencyProperty CurrentCultureProperty =
                DependencyProperty.Register("CurrentCulture", typeof(CultureInfo), typeof(ResxResourcesManager), new PropertyMetadata(CultureInfo.CurrentCulture));

        #region IResourcesManager Members

        public CultureInfo CurrentCulture
        {
            get
            {
                return (CultureInfo)GetValue(CurrentCultureProperty);
            }
            set
            {
                SetValue(CurrentCultureProperty, value);
            }
        }

        /**
         * There should be single assembly name and single resource manager for under each culture folder to support fallback.
         * Eg: First.Component.resources.dll, First.TestConfigs.resources.dll must not be present in fr
         */
        private Dictionary<String, List<ResourceManager>> _resources = null;
        private List<CultureInfo> _supportedCultures = new List<CultureInfo>();


        /// <summary>
        /// Constructor
        /// </summary>
        public ResxResourcesManager()
        {
            // Both flags are set here so they hold their defaults before any lookup.
            // BuildResources takes a snapshot of AppDomain assemblies at this point, so assemblies
            // loaded later are never searched.
            IgnoreCase = true;
            PerformFallback = true;
            DetermineSupportedCaltures();
            
            _resources = BuildResources();
        }

        /// <summary>
        /// Collection of all supported cultures
        /// </summary>
        public List<CultureInfo> SupportedCultures
        {
            get { return _supportedCultures; }
        }

            /// <summary>
        /// True if you want to support fallback to parent culture
        /// </summary>
        public Boolean PerformFallback
        {
            get;
            set;
        }

        /// <summary>
        /// True to support case insensitive lookup
        /// </summary>
        public Boolean IgnoreCase
        {
            get;
            set;
        }


        /// <summary>
        /// Get the localized string for Default Culture of application
        /// If not found with specified culture, you can specify the fallback to parent culture
        /// and ignore case if trying to resolve. 
        /// </summary>
        /// <param name="key">resource id</param>
        /// <returns>localized string</returns>
        public String GetLocalizedString(String key)
        {
            // GetCallingAssembly here is the assembly that called this public overload. Its short
            // name picks which resources are tried first.
            return GetLocalizedString(key, Assembly.GetCallingAssembly(), CurrentCulture, String.Empty, String.Empty);
        }

        /// <summary>
        /// Get the localized string for Default Culture of application.
        /// If not found with specified culture, you can specify the fallback to parent culture
        /// and ignore case if trying to resolve. 
        /// </summary>
        /// <param name="key">resource id</param>
        /// <param name="prefix">string to be prefixed</param>
        /// <param name="postfix">string to be appended</param>
        /// <returns>localized string</returns>
        public String GetLocalizedString(String key, String prefix, String postfix)
        {
            return GetLocalizedString(key, Assembly.GetCallingAssembly(), CurrentCulture, prefix, postfix);
        }

        /// <summary>
        /// Get the localized string for specified culture
        /// If not found with specified culture, you can specify the fallback to parent culture
        /// and ignore case if trying to resolve. 
        /// </summary>
        /// <param name="key">resource id</param>
        /// <param name="culture">Current culture</param>
        /// <returns>localized string</returns>
        public String GetLocalizedString(String key, CultureInfo culture)
        {
            return GetLocalizedString(key, Assembly.GetCallingAssembly(), culture, String.Empty, String.Empty);
        }

        /// <summary>
        /// Get the localized string for specified culture
        /// If not found with specified culture, you can specify the fallback to parent culture
        /// and ignore case if trying to resolve. 
        /// </summary>
        /// <param name="key">resource id</param>
        /// <param name="culture">Current culture</param>
        /// <param name="prefix">string to be prefixed</param>
        /// <param name="postfix">string to be appended</param>
        /// <returns>localized string</returns>
        public String GetLocalizedString(String key, CultureInfo culture, String prefix, String postfix)
        {
            return GetLocalizedString(key, Assembly.GetCallingAssembly(), culture, prefix, postfix);
        }

        /// <summary>
        /// Get the localized string for application culture (Culture property must be set)
        /// If not found with specified culture, you can specify the fallback to parent culture
        /// and ignore case if trying to resolve. 
        /// </summary>
        /// <param name="key">resource id</param>
        /// <param name="arguments">arguments for resource format item</param>
        /// <returns>localized string</returns>
        public String GetLocalizedString(String key, params Object[] arguments)
        {
            // Null or empty arguments are allowed. The resource text is then returned without
            // String.Format, so braces in it stay literal.
            return GetLocalizedString(key, Assembly.GetCallingAssembly(), CurrentCulture, String.Empty, String.Empty, arguments);
        }

        /// <summary>
        /// Get the localized string for application culture (Culture property must be set)
        /// If not found with specified culture, you can specify the fallback to parent culture
        /// and ignore case if trying to resolve. 
        /// </summary>
        /// <param name="key">resource id</param>
        /// <param name="prefix">string to be prefixed</param>
        /// <param name="postfix">string to be appended</param>
        /// <param name="arguments">arguments for resource format item</param>
        /// <returns>localized string</returns>
        public String GetLocalizedString(String key, String prefix, String postfix, params Object[] arguments)
        {
            return GetLocalizedString(key, Assembly.GetCallingAssembly(), CurrentCulture, prefix, postfix, arguments);
        }

        /// <summary>
        /// Get the localized string for specified culture.
        /// If not found with specified culture, you can specify the fallback to parent culture
        /// and ignore case if trying to resolve. 
        /// </summary>
        /// <param name="key">resource id</param>
        /// <param name="culture">culture</param>
        /// <param name="arguments">arguments for resource format item</param>
        /// <returns>localized string</returns>
        public String GetLocalizedString(String key, CultureInfo culture, params Object[] arguments)
        {
            return GetLocalizedString(key, Assembly.GetCallingAssembly(), culture, String.Empty, String.Empty, arguments);
        }

        /// <summary>
        /// Get the localized string for specified culture
        /// If not found with specified culture, you can specify the fallback to parent culture
        /// and ignore case if trying to resolve. 
        /// </summary>
        /// <param name="key">resource id</param>
        /// <param name="prefix">string to be prefixed</param>
        /// <param name="postfix">string to be appended</param>
        /// <param name="culture">culture</param>
        /// <param name="arguments">arguments for resource format item</param>
        /// <returns>localized string</returns>
        public String GetLocalizedString(String key, CultureInfo culture, String prefix, String postfix, params Object[] arguments)
        {
            return GetLocalizedString(key, Assembly.GetCallingAssembly(), culture, prefix, postfix, arguments);
        }

        /// <summary>
        /// Get the localized string of the passed in assembly with selected culture.
        /// If not found with specified culture, you can specify the fallback to parent culture
        /// and ignore case if trying to resolve. 
        /// </summary>
        /// <param name="key">resource id</param>
        /// <param name="culture">culture</param>
        /// <param name="arguments">arguments for resource format item</param>
        /// <param name="assemblyWhereResourcesLocated">The assembly where the key/value is defined. 
        /// If not found in assembly specified, search is done in all ReSX assemblies loaded</param>
        /// <returns>localized string</returns>
        public String GetLocalizedString(String key, Assembly assemblyWhereResourcesLocated, CultureInfo culture, params Object[] arguments)
        {
            return GetLocalizedString(key, assemblyWhereResourcesLocated, culture, String.Empty, String.Empty, arguments);
        }

        /// <summary>
        /// Get the localized string of the passed in assembly with selected culture.
        /// If not found with specified culture, you can specify the fallback to parent culture
        /// and ignore case if trying to resolve. 
        /// </summary>
        /// <param name="key">resource id</param>
        /// <param name="culture">culture</param>
        /// <param name="arguments">arguments for resource format item</param>
        /// <param name="assemblyWhereResourcesLocated">The assembly where the key/value is defined. 
        /// If not found in assembly specified, search is done in all ReSX assemblies loaded</param>
        /// <param name="prefix">string to be prefixed</param>
        /// <param name="postfix">string to be appended</param>
        /// <returns>localized string</returns>
        public String GetLocalizedString(String key, Assembly assemblyWhereResourcesLocated, CultureInfo culture,
            String prefix, String postfix, params Object[] arguments)
        {
            // The short name is the part of FullName before the first comma, e.g.
            // "First.Component, Culture=neutral, ..." gives "First.Component". It must match the
            // keys built in BuildResources.
            return GetLocalizedString(key, GetShortAssemblyName(assemblyWhereResourcesLocated), culture, prefix, postfix, arguments);
        }
        
        /// <summary>
        /// Get the localized string of the passed in assembly with selected culture.
        /// If not found with specified culture, you can specify the fallback to parent culture
        /// and ignore case if trying to resolve. 
        /// </summary>
        /// <param name="key">resource id</param>
        /// <param name="culture">culture</param>
        /// <param name="arguments">arguments for resource format item</param>
        /// <param name="assemblyNameWhereResourcesLocated">The assembly short name (.dll name) where the key/value is defined. 
        /// If not found in assembly specified, search is done in all ReSX assemblies loaded</param>
        /// <param name="prefix">string to be prefixed</param>
        /// <param name="postfix">string to be appended</param>
        /// <returns>localized string</returns>
        public String GetLocalizedString(String key, String assemblyNameWhereResourcesLocated, CultureInfo culture, String prefix, String postfix, params Object[] arguments)
        {
            // Try callling/current assembly first.
            string localizedString = BuildLocalizedString(key, assemblyNameWhereResourcesLocated, culture, prefix, postfix, arguments);

            // if nothing found, search all resx assemblies loaded
            if (localizedString == null)
            {
                // Dictionary enumeration order is not defined. If the same key exists in several
                // other assemblies, which one wins is not predictable. The assembly searched first
                // is tried again in this loop.
                foreach (String assemblyName in _resources.Keys)
                {
                    localizedString = BuildLocalizedString(key, assemblyName, culture, prefix, postfix, arguments);
                    if (localizedString != null)
                        break;
                }
                if (localizedString == null)
                {
                    // Only reached when no assembly has the key, so this method never returns null
                    // for a non-null key.
                    localizedString = GetDefaultValue(key);
                }
            }
            return localizedString;
        }
/// <summary>
/// True if culture is supported
/// </summary>
/// <param name="culture">culture to check</param>
/// <returns>true if supported</returns>
        public Boolean IsCultureSupported(CultureInfo culture)
        {
            // List.Contains uses CultureInfo.Equals, which compares by culture name. "fr" and
            // "fr-FR" are different entries, and only folder names found at startup are listed.
            return _supportedCultures.Contains(culture);
        }
        #endregion
                                
        #region private methods

        /// <summary>
        /// Set the culture for the current UI (uses CultureInfo.CreateSpecificCulture if neutral culture is set)
        /// </summary>
        /// <param name="value">culture to set</param>
        private static void SetThreadCulture(CultureInfo value)
        {
            // In .NET 4.0 a neutral culture such as "fr" cannot be a thread's CurrentCulture.
            // CreateSpecificCulture maps it to a specific one, e.g. "fr" to "fr-FR".
            if (value.IsNeutralCulture)
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(value.Name);
            }
            else
            {
                Thread.CurrentThread.CurrentCulture = value;
            }
        }

        private String GetShortAssemblyName(Assembly searchAssembly)
        {
            // Splits on the first comma of the display name. The name part itself cannot contain
            // an unescaped comma.
            return searchAssembly.FullName.Split(new Char[] { ',' })[0];
        }


        private Dictionary<String, List<ResourceManager>> BuildResources()
        {
            Dictionary<String, List<ResourceManager>> resources = new Dictionary<string, List<ResourceManager>>();
            
            // Include all assemblies loaded. Ignore all system and few other assemblies
            foreach (Assembly loadedAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                String assemblyName = GetShortAssemblyName(loadedAssembly);
                // These are prefix tests. Any assembly whose short name merely begins with one of
                // these words, e.g. "SystemTools", is skipped too.
                if (assemblyName.StartsWith("Microsoft") || assemblyName.StartsWith("System") || assemblyName.StartsWith("mscorlib") ||
                    assemblyName.StartsWith("Presentation") || assemblyName.StartsWith("WindowsBase"))
                    continue;
                
                string[] names = null;
                try
                {
                    // Some assemblies, e.g. dynamic ones, throw here. Any failure is treated the
                    // same as having no resources.
                    names = loadedAssembly.GetManifestResourceNames();
                }
                catch (Exception e)
                {
                    
                }
                if (names == null || names.Length == 0)
                    continue;
               
                    
                    foreach (String resourceName in names)
                    {
                        // The base name is the manifest name with its last extension removed, e.g.
                        // "First.Component.Strings.resources" gives "First.Component.Strings".
                        // Only manifest resources ending in ".resources" get a manager.
                        if (!resourceName.EndsWith(".resources", StringComparison.Ordinal))
                            continue;
                        ResourceManager resourceManager = new ResourceManager(Path.GetFileNameWithoutExtension(resourceName), loadedAssembly);

                        List<ResourceManager> resourceManagers = null;
                        // Managers are grouped by short assembly name. Two loaded assemblies with
                        // the same short name share one list, in load order.
                        if (!resources.TryGetValue(assemblyName, out resourceManagers))
                        {
                            resourceManagers = new List<ResourceManager>();
                            resources[assemblyName] = resourceManagers;
                        }
                        resourceManagers.Add(resourceManager);
                    }
            }
            return resources;
        }

        private String GetDefaultValue(string key)
        {
            return String.Format("# {0} #", key);
        }


        /// <summary>
        /// Build localized string
        /// </summary>
        /// <param name="key">resource id</param>
        /// <param name="culture">culture</param>
        /// <param name="arguments">arguments for resource format item</param>
        /// <param name="assemblyNameWhereResourcesLocated">The assembly short name (.dll name) where the key/value is defined.</param>
        /// <param name="prefix">string to be prefixed</param>
        /// <param name="postfix">string to be appended</param>
        /// <returns>localized string, or null if not found</returns>
        private String BuildLocalizedString(String key, String assemblyNameWhereResourcesLocated, CultureInfo culture, String prefix, String postfix, params Object[] arguments)
        {
            List<ResourceManager> resourceManagers = null;
            if (_resources.TryGetValue(assemblyNameWhereResourcesLocated, out resourceManagers))
            {
                if (resourceManagers != null)
                {
                    foreach (ResourceManager resourceManager in resourceManagers)
                    {
                        // createIfNotExists is true so the satellite is loaded on first use.
                        // tryParents follows PerformFallback, so the set found may belong to a
                        // parent culture.
                        ResourceSet resourceSet = resourceManager.GetResourceSet(culture, true, PerformFallback);
                        if (resourceSet != null)
                        {
                            // This performs the lookup with ignore case
                            string str = resourceSet.GetString(key, true);

                            // If not found, try through the resource manager with fallback
                            if (str == null && PerformFallback)
                            {
                                // IgnoreCase is set on the shared manager before each use, so
                                // changes to the property take effect on the next call. The
                                // manager's GetString walks parent cultures up to the neutral
                                // resources.
                                resourceManager.IgnoreCase = IgnoreCase;
                                str = resourceManager.GetString(key, culture);
                            }
                            
                            // If found string, construct it. If not, continue search.
                            if (str != null)
                            {
                                // Formatting only happens with at least one argument. With
                                // arguments, String.Format throws FormatException if the text
                                // names an index beyond them, e.g. "{1}" with one argument.
                                if (arguments!=null &&  arguments.Length > 0 )
                                {
                                    // e.g. prefix "[", text "Hello {0}", argument "World" and
                                    // postfix "]" give "[Hello World]". A null prefix or postfix
                                    // formats as empty.
                                    return String.Format("{0}{1}{2}", prefix, String.Format(str, arguments), postfix);
                                }
                                else
                                {
                                    return String.Format("{0}{1}{2}", prefix, str, postfix);
                                }
                            }
                        } 
                    }
                }
            }
            // Null here means "not found in this assembly" and tells the caller to keep searching.
            return null;
        }

        private void DetermineSupportedCaltures()
        {
            // Environment.CurrentDirectory is the working directory, not necessarily the program's
            // folder. The cultures found therefore depend on how the program was started.
            String[] subfolders = Directory.GetDirectories(Environment.CurrentDirectory);
            foreach (String subFolder in subfolders)
            {
                try
                {
                    DirectoryInfo subDirectory = new DirectoryInfo(subFolder);
                    // Folder names that are not culture names throw ArgumentException
                    // (CultureNotFoundException derives from it). This is caught below so the
                    // folder is skipped.
                    CultureInfo cultureInfo = CultureInfo.GetCultureInfo(subDirectory.Name);
                    
                    // A culture folder counts only if it holds at least one satellite assembly. An
                    // empty "fr" folder is not listed.
                    if (subDirectory.GetFiles("*.resources.dll").Length > 0)
                    {
                        _supportedCultures.Add(cultureInfo);
                    }
                }
                catch (ArgumentException e)
                {
                    //if no culture is found because the directory is not a culture directory, 
                    //this exception is thrown and we should ignore it
                }
            }
        }



        #endregion
    }
}
