using System;

namespace BeldeTia
{
    /// <summary>
    /// The application's log, told about sign-in and service outcomes.
    /// </summary>
    public interface IAppLogger
    {
        void Info(string message);
        void Error(string message);
    }

    /// <summary>
    /// The application's cache of service responses, handed in with the request parameters.
    /// </summary>
    public interface ICommuicatorCache
    {
        /// <summary>Prefix of the cache's log entries; may be null.</summary>
        string LogPrefix { get; }

        /// <summary>Starts a new key generation, so entries stored before are no longer found.</summary>
        void ChangePrefix();

        /// <summary>The cached value for key, else valueResolver's result, which is then stored.</summary>
        T GetValue<K, T>(K key, Func<K, string> keyConverter, Func<K, T> valueResolver) where T : class;
    }

    public enum InfoSourceEnum
    {
        UNKNOWN = 0,
        MajorLineUserSelection
    }

    /// <summary>
    /// Severity of a configuration message. The services' severities are read under several
    /// names; each alias stands for the same severity.
    /// </summary>
    public enum MessageType
    {
        ERROR = 0,
        INFO,
        WARNING,
        NONE = ERROR,
        MISSED = ERROR,
        Critical = ERROR,
        Error = ERROR,
        INFOR = INFO,
        Informational = INFO,
        Warning = WARNING,
    }

    /// <summary>
    /// What a configuration message is about.
    /// </summary>
    public enum MessageCause
    {
        None = 0,
        SERVICE,
        SERVICE_CONFIG_ERROR,
        FIELD_VALIDATION_ERROR,
        NONORDERABLE,
        ServiceConfigError = SERVICE_CONFIG_ERROR,
        SoftwareService = SERVICE_CONFIG_ERROR,
        NonOrderable = NONORDERABLE,
        SERVICECONFIGERROR = SERVICE_CONFIG_ERROR,
        DEFAULT = None,
        USER,
    }

    /// <summary>
    /// Which request OAGIRequestHelper.GenerateRequest builds from the items.
    /// </summary>
    public enum RequestType
    {
        CONGIG_SET = 0,
        VALIDATE,
        FIND_SERVICE_SKU
    }

    /// <summary>
    /// Kind of a configuration line item; the first seven are the kinds the CCW configuration
    /// service reports (OAGI1.ProductType), parsed from its replies by name.
    /// </summary>
    public enum ProductType
    {
        BUNDLE,
        ATO,
        SPARE,
        SERVICE,
        SUBSCRIPTION,
        UserPicked,
        Included,
        Product,
        UsageServiceRootItem,
        UsageServiceChild,
        Unknown,
        Cable,
        COSServicebuy,
        Software,
        Services,
        PartNumber,
        StackComponent,
        MSG,
        SWSubscriptionProduct,
        XaaSSystemComponent,
        Root,
        NonPickable,
        Pickable,
        SingleVersion,
        MultiVersion,
        GTCSS,
        // The mediator's (020) kinds: software features and upgrades, system-selected lines and
        // single products of an imported configuration file, the kinds of a prepared upload line,
        // and services as the apply-services tree names them (the same kind as SERVICE).
        SW_FEATURE,
        SW_UPGRADE,
        SYSTEM,
        SINGLEPRODUCT,
        NormalLine,
        IncludedLine,
        SpareLine,
        SoftwareLine,
        ServiceLine,
        ChildLine,
        PidxxxLL,
        Service = SERVICE
    }
}
