/*
 * CommunicatorHelper gets short overloads that call fuller overloads, passing null as an extra
 * argument and the default config-set request parameters from ParamsExplorer, so callers need not
 * build those values themselves. NreApiDevListHelper only keeps the device list given to its
 * constructor, for use by subclasses.
 */
using System;
using System.Collections.Generic;

internal class NreApiDevListHelper
{
    protected List<global::NreAPI.Device> m_pList;
        public NreApiDevListHelper(List<global::NreAPI.Device> list)
        {
            m_pList = list;
        }
}

namespace BribeTia
{
    using BeldeTia;
    using BeldeTia.Contract;
    using BeldeTia.Services;
    using Solbetia.CiscoCORE.Translator.Implementation;
    using System.Runtime.InteropServices;

    public partial class CommunicatorHelper
    {
        /// <summary>
        /// Callback that takes a raw native pointer, so it can only be created and invoked in an
        /// unsafe context.
        /// </summary>
        public unsafe delegate void HandleDevicePtr(void* ptr);

        /// <summary>
        /// The bool result is marshalled as a single byte for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ParseToNreDevices(HandleDevicePtr method, GetConfigSetServiceResponse response, IEnumerable<IEnumerable<ConfigItem>> itemsToImport, List<string> unloadDevices)
        {
            return ParseToNreDevices(method, response, itemsToImport, unloadDevices, null, ParamsExplorer.GetDefaultConfigSetRequestParam());
        }

        /// <summary>
        /// The pointer arguments pass through unchanged to SyncProjectLogicBodyEx; because newItems
        /// and itemsToMove are ref, that overload may assign new dictionaries that the caller then
        /// sees.
        /// </summary>
        public static unsafe void SyncProjectLogicBody(GetConfigSetServiceResponse response, Dictionary<CCWLocation, IEnumerable<IEnumerable<ConfigItem>>> itemsToImport, int orderInfoType, ref Dictionary<CCWLocation, IEnumerable<IEnumerable<ConfigItem>>> newItems,
            ref Dictionary<CCWLocation, List<int>> itemsToMove, void* pidToNreDevice, Action progress, void* pRoots, void* pCurrentProj)
        {
            SyncProjectLogicBodyEx(response, itemsToImport, orderInfoType, ref newItems, ref itemsToMove, pidToNreDevice, progress, pRoots, pCurrentProj, null, ParamsExplorer.GetDefaultConfigSetRequestParam());
        }
    }
}
