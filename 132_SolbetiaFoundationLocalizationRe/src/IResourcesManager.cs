using System;
using System.Globalization;

namespace Solbetia.Foundation.Localization.Contracts
{
    /// <summary>
    /// The localization service that ResxResourcesManager implements and the WPF markup
    /// extensions (176) read through ResourceManagerExtension.ResourceManager.
    /// </summary>
    public interface IResourcesManager
    {
        /// <summary>
        /// Culture the lookups use; the extensions bind to it so text follows a language change.
        /// </summary>
        CultureInfo CurrentCulture { get; }

        /// <summary>
        /// Looks the key up in the named assembly first, then in every other one; never null.
        /// </summary>
        String GetLocalizedString(String key, String assemblyNameWhereResourcesLocated, CultureInfo culture, String prefix, String postfix, params Object[] arguments);
    }
}
