/*
 * Declares the status and type enumerations for the mediator. Every member except those of
 * VerifyEstimateTypeStatus has an explicit integer value, so each number stays the same even if
 * members are reordered or new ones are inserted.
 */
using BeldeTia;
using BeldeTia.Helpers;
using Solbetia.CiscoCORE.Translator.Contracts;
using NreAPI;
using System.ServiceModel;
using System.ServiceModel.Channels;
using BeldeTia.Services;
using CCWMediator.CCWCORETranslatorProxy;
using System.Dynamic;
using Solbetia.CCWCrossContractTranslator;
using ElterixAPI;
using BeldeTia.Contract;

namespace CCWMediator
{
    public enum ApplyServicesItemStatus
    {
        NON_VALID = 0,
        VALID = 1,
        VCS_FAILED = 2
    }

    public enum ApplyServicesItemActionStatus
    {
        INIT = 0,
        FAILED = 1,
        SCCEED_BUT_FAILED_IN_SYNC = 2,
        SUCCEED_BUT_DIFFERENT = 3,
        SUCCEED_NOT_SUPPORTED = 4,
        SUCCEED = 5,
        CANCELED = 6
    }

    public enum UpdateConfigCoreItemDataCallTypeEnum
    {
        NO_CALL = 0,
        INTERNAL = 1,
        EXTERNAL = 2
    }

    public enum CCWUploadSystemType
    {
        CONFIG_SET_TYPE = 0,
        ESTIMATE_TYPE = 1,
        QUOTE_TYPE = 2
    }

    public enum UploadEntityState
    {
        NONE = 0,
        CCW = 1,
        CCO = 2,
        SKIP = 3,
        PARTIAL = 4
    }

    public enum COREStatus
    {
        FAILED = 0,
        PARTIAL = 1,
        SUCCESS = 2
    }

    public enum ElterixSupportLocationsType
    {
        LOCATION_NOT_SUPPORTED = 0,
        LOCATION_SUPPORTED_ATTR_ONLY = 1,
        LOCATION_SUPPORTED_WITH_DEFAULT = 2
    }

    /// <summary>
    /// Valid is 0, and the next two members implicitly take 1 and 2. VerifyUploadInfo.Status
    /// chooses among them from the state of UncoveredSKUs.
    /// </summary>
    public enum VerifyEstimateTypeStatus
    {
        Valid = 0,
        HasNonMatched,
        ErrorInGetEstimate
    }
}
