/*
 * Holds the data of a sync pass. Each DxSyncObj pairs a managed Shape built from a native object
 * with the NRE device reader for a device index. DxSyncExtSiteParam groups those objects with
 * lookup maps and a root node. The fields are internal, so only this assembly fills them, and
 * outside code reads them through the getters.
 */
using System.Collections.Generic;
using Solbetia.Utils.OnlineDataHelper;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace DxAPI
{
    #region new code

    public class DxSyncObj
    {
        //General item data
        internal Shape m_Shape;
        internal NreAPI.DeviceReader m_Reader;
        internal bool m_bIsNewObject;
        internal DxSyncExtSiteParam m_container;
        //general container attributes
        public Shape ObjShape { get { return m_Shape; } }
        public NreAPI.DeviceReader ObjDeviceReader { get { return m_Reader; } }
        public bool IsNewObject { [return: MarshalAs(UnmanagedType.U1)] get { return m_bIsNewObject; } }

        internal DxSyncObj()
        {
            m_Shape = null;
            m_Reader = null;
            m_bIsNewObject = false;
            m_container = null;
        }
        /// <summary>
        /// Returns null when no shape can be created from the native object or no reader exists for
        /// the index, so callers get either a complete object or none; m_container is left null
        /// here.
        /// </summary>
        internal static unsafe DxSyncObj Generate(NXIBase* pObj, int deviceIndex, [MarshalAs(UnmanagedType.U1)]bool bIsNewObject)
        {
            DxSyncObj retVal;
            Shape shape = (Shape)(new IShapeCreator()).Create(pObj);
            if (shape == null)
                return null;
            NreAPI.DeviceReader NreRDdevice = NreAPI.DeviceReader.GetDeviceReader(deviceIndex);
            if (NreRDdevice == null)
                return null;
            retVal = new DxSyncObj();
            retVal.m_Shape = shape;
            retVal.m_Reader = NreRDdevice;
            retVal.m_bIsNewObject = bIsNewObject;
            return retVal;
        }
    }
    public class DxSyncExtSiteParam
    {
        internal LinkedList<DxSyncObj> m_ObjList;
        internal Dictionary<string, int> m_GToNreMap;
        internal Dictionary<int, bool> m_IsNewMap;
        internal DxSyncObj m_RootNode;

        public LinkedList<DxSyncObj> DxSyncObjList { get { return m_ObjList; } }
        public DxSyncObj RootNode { get { return m_RootNode; } }

        /// <summary>
        /// The collections start null and must be created before use; m_RootNode is also left null.
        /// </summary>
        internal DxSyncExtSiteParam()
        {
            m_ObjList = null;
            m_GToNreMap = null;
            m_IsNewMap = null;
        }
    }
    #endregion
}
