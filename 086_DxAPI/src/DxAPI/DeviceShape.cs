using ElterixAPI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

namespace DxAPI
{
    /// <summary>
    /// This class is the managed equivalent of the unmanaged GInst. This class
    /// represents a symbol that can be added to an CDrawingView. You can create a symbol
    /// using an existing symbol or from network device data. Whenever you create a symbol
    /// using the constructor and passing in NreAPI.IObject, the symbol is associated 
    /// with the network device. Furthermore, the symbol can be attached to an existing database
    /// object by passing in an attribute that is of type network device.
    /// </summary>
    public partial class DeviceShape : RectShape
    {
        /// <summary>
        /// Signature of a calback method for <see cref="DeviceShape.CollectShapesOBCInfo"/>
        /// </summary>
        public delegate Response DeviceMethod1<Response>(NreAPI.Device dev);

        /// <summary>
        /// Signature of a generic callback method for <see cref="DeviceShape.CollectShapesOBCInfo(List&lt;DeviceShape&gt;, List&lt;string&gt;, ref Dictionary&lt;DeviceShape, DeviceShapeOBCInfo&gt;)"></see>
        /// </summary>
        public delegate Response DeviceMethod2<Request, Response>(NreAPI.Device dev, Request request);
        public unsafe DeviceShape(GInst* pSource) : base((GRect*)pSource) { }


        [return: MarshalAs(UnmanagedType.U1)]
        public override bool AddGraphicText(string strSymbolPath, string strNameID, int nSlotNum)
        {
            // Overloads without an explicit size use a 96 x 96 default, and overloads without a
            // slot pass -1 (no position information). The last argument is true for every overload
            // except the one taking both size and slot.
            Size size = new Size(96, 96);
            return this.InternalAddGraphicText(strSymbolPath, strNameID, size, nSlotNum, true);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool AddGraphicText(string strSymbolPath, string strNameID, Size sz, int nSlotNum)
        {
            return this.InternalAddGraphicText(strSymbolPath, strNameID, sz, nSlotNum, false);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool AddGraphicText(string strSymbolPath, string strNameID, Size sz)
        {
            return this.InternalAddGraphicText(strSymbolPath, strNameID, sz, -1, true);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool AddGraphicText(string strSymbolPath, string strNameID)
        {
            Size size = new Size(96, 96);
            return this.InternalAddGraphicText(strSymbolPath, strNameID, size, -1, true);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool AddGraphicText(string strSymbolPath)
        {
            Size size = new Size(96, 96);
            // No label attribute is given, so an empty ID is passed.
            return this.InternalAddGraphicText(strSymbolPath, "", size, -1, true);
        }
        /// <summary>
        /// Callect device info for a DeviceSHape and its resp. device.
        /// </summary>
        /// <param name="attrList">The attributes to include in the call results.</param>
        /// <param name="results">Will receive the collected device information for the DeviceShape. The
        /// Key of each dictionary entry is the attribute name of the AttributeType.
        /// This argument must be null before the call.</param>
        /// <returns>True if at least one device was found for the DeviceShape.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CollectDeviceInfo(List<string> attrList, ref Dictionary<string, string> results)
        {
            unsafe
            {
                // The state returned by SetCalculationState is restored by RestoreCalculationState afterwards; an exception between
                // the two calls skips that restore.
                int savedState = Module1.SetCalculationState(0, 1, 0);
                NreAPI.Device device = this.GetDevice();
                if (null != device)
                {
                    // A new dictionary is assigned only when a device exists; otherwise results
                    // keeps its incoming value. The method returns true in both cases.
                    results = new Dictionary<string, string>();
                    Module1.FillDeviceInfo(device, attrList, ref results);
                }
                Module1.RestoreCalculationState(0, savedState);
                // Keeps this wrapper alive until the native calls finish, so its native object
                // cannot be finalized mid-call.
                GC.KeepAlive(this);
            }
            return true;
        }
        /// <summary>
        /// Recursive method to walk the physical children
        /// </summary>
        /// <param name="attrList">The attributes to include in the call results.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        protected static bool CollectDeviceChildrenInfoInternal(NreAPI.Device device, List<string> attrList, int level, string parentId, ref List<Dictionary<string, string>> results)
        {
            Dictionary<string, string> attrs = null;
            if (null != device)
            {
                foreach (NreAPI.Device child in device.GetPhysicalSons(true))
                {
                    // Each child gets a fresh GUID as its deviceId. Its own children receive that
                    // GUID as parentId and level + 1, which links the flattened rows into a tree.
                    attrs = new Dictionary<string, string>();
                    attrs["level"] = level.ToString();
                    attrs["parentId"] = parentId;
                    string deviceId = Guid.NewGuid().ToString();
                    attrs["deviceId"] = deviceId;
                    Module1.FillDeviceInfo(child, attrList, ref attrs);
                    results.Add(attrs);
                    // Depth-first: a child's descendants are appended immediately after the
                    // child's own row.
                    CollectDeviceChildrenInfoInternal(child, attrList, level + 1, deviceId, ref results);
                }
                // Returns true even when the device has no children; false means only that the
                // device was null.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Callect device info for a DeviceSHape and its resp. child devices.
        /// </summary>
        /// <param name="attrList">The attributes to include in the call results.</param>
        /// <param name="results">Will receive the collected child device information for the DeviceShape. 
        /// There will be one list entry for each child device found (incl grand children). The attributes 
        /// include the normal attributes returned by <see cref="CollectDeviceInfo(List&lt;string&gt;, ref Dictionary&lt;string, string&gt;)"/>
        /// and also some special attributes "level", "parentId" and "deviceId".
        /// Each of these special attributes will have a value that indicates where the entry stands in the overall picture:
        /// (A) level - indicates how deep the node resides in the tree. Root node is at level 0, 
        /// 1st level children are 1, so on.
        /// (B)	parentId - String that represents the parent node
        /// (C)	deviceId - String that represents the current node.
        /// One shortcommings of this data structure is that it does not have slot information.
        /// This method must be called with an empty (but non-null) results. 
        /// </param>

        /// <returns>True if child devices were found for the DeviceShape and the collection was populated. Otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CollectDeviceChildrenInfo(List<string> attrList, ref List<Dictionary<string, string>> results)
        {
            unsafe
            {
                int savedState = Module1.SetCalculationState(0, 1, 0);
                // Top-level children start at level 1 with an empty parentId. results must already
                // be non-null because rows are added straight to it, and the method always returns
                // true.
                CollectDeviceChildrenInfoInternal(this.GetDevice(), attrList, 1, "", ref results);
                Module1.RestoreCalculationState(0, savedState);
                GC.KeepAlive(this);
            }
            return true;
        }

        //-------------------------------------------------------------------------
        //
        /*!
            \fn         public static bool
                        DeviceShape::CollectShapesOBCInfo(List<DeviceShape> shapes, List<string> attrList,
                                                                ref Dictionary<DeviceShape, DeviceShapeOBCInfo> results) 			
            \brief      The static method collects information about the shapes' devices' physical tree.

                The method walks through the physical sons of the shapes' devices and collects  all the attributes specified in the passed 
                list. The results are placed in a dictionary. 

            \param      shapes The shapes to collect information about.
            \param      attrList phyisical tree who's information we want to know.
            \param      results Collected information. 
            \return     True.
        */
        //-------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool CollectShapesOBCInfo(List<DeviceShape> shapes, List<string> attrList, ref Dictionary<DeviceShape, DeviceShapeOBCInfo> results)
        {
            int savedState = Module1.SetCalculationState(0, 1, 0);
            DeviceShapeOBCInfo oneShapeOBCInfo;
            Dictionary<DeviceShape, NreAPI.Device> shapeDeviceDict = new Dictionary<DeviceShape, NreAPI.Device>();
            List<NreAPI.Device> devList = new List<NreAPI.Device>();            
            
            // Shapes without a device are skipped and get no entry in results.
            foreach(var i in shapes) 
            { 
                NreAPI.Device dev = i.GetDevice();
                if (dev != null)
                {
                    devList.Add(dev);
                    shapeDeviceDict[i]=dev;

                }
            }
            // Prices are fetched once for the whole device list before any attributes are read,
            // presumably so the filled attributes can include them.
            PopulateOnlineCiscoPrices(devList);            
            foreach (var i in shapeDeviceDict.Keys)
            {
                oneShapeOBCInfo = new DeviceShapeOBCInfo();
                oneShapeOBCInfo.ShapeAttributes = new Dictionary<string, string>();
                oneShapeOBCInfo.ChildrenAttributes = new List<Dictionary<string, string>>();

                Module1.FillDeviceInfo(shapeDeviceDict[i], attrList, ref oneShapeOBCInfo.ShapeAttributes);
                CollectDeviceChildrenInfoInternal(shapeDeviceDict[i], attrList, 1, "", ref oneShapeOBCInfo.ChildrenAttributes);
                // The indexer overwrites any existing entry for the same shape; results must be
                // non-null on entry.
                results[i] = oneShapeOBCInfo;
            }
            Module1.RestoreCalculationState(0, savedState);
            return true;
        }
        protected unsafe GInst* GetSource(NXIOriginator* originator)
        {
            return ((GInst*)GetSourceObject(originator));
        }

    }
    /// <summary>
    /// This class represents the Device data on the AttributeGenerationServer for 
    /// Device. Children will be populated for devices that are containers.
    /// </summary>
    public class DeviceShapeData
    {
        private string _sku;
        private int _quantity;
        private int _id;
        private int _parentId;
        private List<DeviceShapeData> _children;

        /// <summary>
        /// Constructor for <see cref="DeviceShapeData"/>
        /// </summary>
        public DeviceShapeData(string sku)
        {
            this.Sku = sku;
            this.Quantity = 1;
            this.Children = new List<DeviceShapeData>();
        }
        /// <summary>
        /// SKU for <see cref="DeviceShapeData"/>
        /// </summary>
        public string Sku
        {
            get { return this._sku; }
            set { this._sku = value; }
        }
        /// <summary>
        /// Quantity for <see cref="DeviceShapeData"/>
        /// </summary>
        public int Quantity
        {
            get { return this._quantity; }
            set { this._quantity = value; }
        }
        /// <summary>
        /// Id for <see cref="DeviceShapeData"/>
        /// </summary>
        public int Id
        {
            get { return this._id; }
            set { this._id = value; }
        }
        /// <summary>
        /// ParentId for <see cref="DeviceShapeData"/>
        /// </summary>
        public int ParentId
        {
            get { return this._parentId; }
            set { this._parentId = value; }
        }
        /// <summary>
        /// Children for <see cref="DeviceShapeData"/>
        /// </summary>
        public List<DeviceShapeData> Children
        {
            get { return this._children; }
            set { this._children = value; }
        }
    }
    /// <summary>
    /// This class represents the Device Information on the AttributeGenerationServer for 
    /// Device. 
    /// </summary>
    public class DeviceShapeInfo
    {
        public string Price;
        public string CatalogNum;
        public int Quantity;
        public bool IsPriceIncluded;
        public string vendorName;
    }
    ///<summary>
    /// A class used to return multiple collections of device data for a shape from <see cref="DeviceShape.CollectShapesOBCInfo"/>.
    ///</summary> 
    public class DeviceShapeOBCInfo
    {
        public Dictionary<string, string> ShapeAttributes;
        public List<Dictionary<string, string>> ChildrenAttributes;
    }

    public class DeviceShapeDelegateInvoker<Request, Response>
    {
        //
        // Summary:
        //     Represents a callback method for updating a device.
        //
        // Parameters:
        //   Dev:
        //     The Device to operate on
        //   request:
        //     The request data for the delegate
        // Returns:
        //     The response returned by the operation, of the type specified by the implementation.
        public delegate Response DeviceMethod(NreAPI.Device dev, Request request);


    }


}
