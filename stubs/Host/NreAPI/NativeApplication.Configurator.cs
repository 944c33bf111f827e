// Stands in for the native engine's application settings behind NreAPI's ApplicationUtils that the
// configurator parts (078, 081) read: the CCW options of the host's settings dialog (auto-attach
// services on validation, error levels shown, EOL items avoided, spares in the configuration window,
// CCW pricing storage, BOM numbers under BOM numbers on a sync) and the services database. Each holds
// the host's default until a caller sets it. Compiled into 153.
internal static class NativeConfiguratorSettings
{
    internal static bool AutoAttachServicesChecked;

    /// <summary>Errors and warnings shown (the host's default; 1 shows errors only).</summary>
    internal static int CCWErrorLevel = 2;

    internal static bool ServiceFilesSupported;

    /// <summary>The services database's provider factory and connection string; none by default.</summary>
    internal static string ServicesDbFactory, ServicesDbConnectionString;

    internal static bool AvoidEOL;

    internal static bool DisableSparesInCCWConfigWindow;

    internal static bool DisableCCWPricingStorage;

    internal static bool BomNoUnderBomNoForCCWSync;
}
