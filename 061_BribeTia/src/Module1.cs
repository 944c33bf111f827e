/*
 * Maps a config-set service response to an order type, and merges a root config item's install
 * location into a device's ".CCWLocationSet" variable.
 */
using System.Collections.Generic;
using NreAPI;
using Solbetia.CCWCrossContractTranslator;
using BeldeTia;
using CCWMediator;
using BeldeTia.Contract;
using BeldeTia.Services;
using Solbetia.CiscoCORE.Translator.Implementation;

internal static partial class Module1
{

    internal static NreOrderInfoHelper.NreOrderInfoType GetOrderTypeFromGetConfigSetServiceResponse(GetConfigSetServiceResponse response)
    {
        // A null response gives NONE. IsQuote wins over IsEstimate: with both true the result is
        // QUOTE, and with neither it is ORDER.
        if (null == response)
            return NreOrderInfoHelper.NreOrderInfoType.NONE;
        if (response.IsQuote)
            return NreOrderInfoHelper.NreOrderInfoType.QUOTE;
        return response.IsEstimate ? NreOrderInfoHelper.NreOrderInfoType.ESTIMATE : NreOrderInfoHelper.NreOrderInfoType.ORDER;
    }

    unsafe internal static void UpdateLocation(ElterixDevice* pDev, IEnumerable<ConfigItem> curList)
    {
        ConfigItem item = BeldeTia.Contract.Extensions.GetRootItem(curList);
        Variable locationVar = Device.GetVariableByPtr(pDev, true);
        // The variable is changed only when it, the root item and the item's InstallLocation all
        // exist; the old set may be null if none was stored yet.
        if ((null != locationVar) && (null != item) && null != item.InstallLocation)
        {
            CCWLocationSet oldSet = (CCWLocationSet)locationVar[".CCWLocationSet"];
            locationVar[".CCWLocationSet"] = BeldeTia.Contract.Extensions.MergeLocationSet(oldSet, item.InstallLocation);
        }
    }
}
