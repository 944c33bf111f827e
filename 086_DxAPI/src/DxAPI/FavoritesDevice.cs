using System.Linq;
using System.Runtime.InteropServices;

namespace DxAPI
{
    /// <summary>
    /// Instance of the favorite device from the database.
    /// </summary>
    public class FavoritesDevice
    {
        private string _deviceName;
        private string _drawingName;
        private string _catalogNum;
        private string _description;
        private string _projectPath;
        private int    _projectId;
        private int    _quantity;
        private int    _instanceId;
        /// <summary>
        /// Holds the database ID of the shape, separate from the instance ID.
        /// </summary>
        private int    _gObjId;
        private int    _drawingId;
        private int    _parentDrawingId;
        private int    _vendorId;
        private bool   _isService;
        private Shape _shape;


        /// <summary>
        /// Constructor.
        /// </summary>
        public FavoritesDevice()
        {
        }

        //
        // Summary:
        //     Removes the element from the favorite collection by contacting the database favorite methods.
        /// <summary>
        /// Deletes an existing favorite device in the database.
        /// </summary>
        public void RemoveFromFavorites()
        {
            // Removal goes through the active application; this object's own fields are left
            // unchanged.
            DxAPI.Application.ActiveApplication.RemoveFromFavorites(this);
        }

        /// <summary>
        /// Get or set the device name.
        /// </summary>
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }

        /// <summary>
        /// Get or set the drawing name.
        /// </summary>
        public string DrawingName
        {
            get { return _drawingName; }
            set { _drawingName = value; }
        }

        /// <summary>
        /// Get or set the catalog number of the device.
        /// </summary>
        public string CatalogNum
        {
            get { return _catalogNum; }
            set { _catalogNum = value; }
        }

        /// <summary>
        /// Get or set the description of the device.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Get or set the path of the project file containing the favorite device.
        /// </summary>
        public string ProjectPath
        {
            get { return _projectPath; }
            set { _projectPath = value; }
        }

        /// <summary>
        /// Get or set the project identifier.
        /// </summary>
        public int ProjectId
        {
            get { return _projectId; }
            set { _projectId = value; }
        }

        /// <summary>
        /// Get or set the quantity of favorite device appeared in the drawing.
        /// </summary>
        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        /// <summary>
        /// Get or set the instance id of the device shape.
        /// </summary>
        public int InstanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }

        /// <summary>
        /// Get or set the database Id of the shape.
        /// </summary>
        public int GObjId
        {
            get { return _gObjId; }
            set { _gObjId = value; }
        }

        /// <summary>
        /// Get or set the database Id of the drawing containing the shape.
        /// </summary>
        public int DrawingId
        {
            get { return _drawingId; }
            set { _drawingId = value; }
        }

        /// <summary>
        /// Get or set the database Id of the drawing containing the parent shape.
        /// </summary>
        public int ParentDrawingId
        {
            get { return _parentDrawingId; }
            set { _parentDrawingId = value; }
        }

        /// <summary>
        /// Get or set the vendor Id.
        /// </summary>
        public int VendorId
        {
            get { return _vendorId; }
            set { _vendorId = value; }
        }

        /// <summary>
        /// Determine if the favorite device is a service.
        /// </summary>
        public bool IsService
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return _isService; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { _isService = value; }
        }

        /// <summary>
        /// Get the device shape associated with the favorite device.
        /// </summary>
        public Shape DeviceShape
        {
            get { return _shape; }
            set { _shape = value; }
        }
    }
}
