using ElterixAPI;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

namespace DxAPI
{
    public partial class Shape : PersistentObject
    {
        public unsafe Shape(GObj* pSource) : base((NXIBase*)pSource) { }
        //
        // Summary:
        //     Initializes a new instance of the Shape class using object properties from a
        //     default generic shape.
        public Shape() { }

        //
        // Summary:
        //     Gets or sets the position of the shape.
        //
        // Value:
        //     A System.Drawing.Rectangle representing the bounding rectangle of the shape.
        public Rectangle Position
        {
            // Only a setter exists; the integer rectangle is widened to float and stored through
            // PositionF.
            set
            {
                RectangleF rcf = (RectangleF)value;
                this.PositionF = rcf;
            }
        }
        //
        // Summary:
        //     Returns the center point of bounds.
        //
        // Parameters:
        //   bAddLabels:
        //     A value that indicates whether the label text associated with this object is
        //     included when calculating bounds.
        //
        // Returns:
        //     A System.Drawing.PointF representing the center point of the bounds.
        public PointF GetBoundsCenter([MarshalAs(UnmanagedType.U1)] bool bAddLabels)
        {
            // Computes the midpoint of the bounds in double precision, then narrows back to float.
            // Example: Left 10, Right 30, Top 4, Bottom 20 gives (20, 12).
            RectangleF rcf = GetBounds(bAddLabels);
            double yTop = (double)rcf.Bottom;
            double h = (yTop - (double)rcf.Top) * 0.5;
            double xTop = (double)rcf.Right;
            double w = (xTop - (double)rcf.Left) * 0.5;
            PointF pt = new PointF((float)((double)rcf.Left + w), (float)((double)rcf.Top + h));
            return pt;

        }
        //
        // Summary:
        //     Gets or sets the style of the shape.
        //
        // Value:
        //     A DxAPILinkConnType representing the style of
        //     the shape.
        public virtual DxAPILinkConnType LinkStyle
        {
            // The base shape reports no link connection, and assigning a style is silently
            // ignored; only overrides change this.
            get { return DxAPILinkConnType.NoConnection; }
            set { }
        }
        //
        // Summary:
        //     Adds a graphical object to this shape, based on the given symbol path, with
        //     the given ID and slot number, and using default dimensions.
        //
        // Parameters:
        //   strSymbolPath:
        //     The database path string of the symbol to use for the device, e.g. sym\visio\cisco\net\cscosof.sdf.
        //
        //   strNameID:
        //     idThe guid of an attribute that contains the label text, e.g. bc4526b3a8354b319cd897131ed86619
        //
        //   nSlotNum:
        //     idThe slot number, or -1 if no position information is available.
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool AddGraphicText(string strSymbolPath, string strNameID, int nSlotNum)
        {
            // The base implementation adds nothing and reports failure; subclasses such as
            // DeviceShape override these overloads.
            return false;
        }
        //
        // Summary:
        //     Adds a graphical object to this shape, based on the given symbol path, with
        //     the given ID and slot number, and size.
        //
        // Parameters:
        //   strSymbolPath:
        //     The database path string of the symbol to use for the device, e.g. sym\visio\cisco\net\cscosof.sdf.
        //
        //   strNameID:
        //     idThe guid of an attribute that contains the label text, e.g. bc4526b3a8354b319cd897131ed86619
        //
        //   sz:
        //     The dimensions of the graphic.
        //
        //   nSlotNum:
        //     The slot number, or -1 if no position information is available.
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool AddGraphicText(string strSymbolPath, string strNameID, Size sz, int nSlotNum)
        {
            return false;
        }
        //
        // Summary:
        //     Adds a graphical object to this shape, based on the given symbol path, with
        //     the given ID and size.
        //
        // Parameters:
        //   strSymbolPath:
        //     The database path string of the symbol to use for the device, e.g. sym\visio\cisco\net\cscosof.sdf.
        //
        //   strNameID:
        //     idThe guid of an attribute that contains the label text, e.g. bc4526b3a8354b319cd897131ed86619
        //
        //   sz:
        //     The dimensions of the graphic.
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool AddGraphicText(string strSymbolPath, string strNameID, Size sz)
        {
            return false;
        }
        //
        // Summary:
        //     Adds a graphical object to this shape, based on the given symbol path, with
        //     the given ID and using default dimensions.
        //
        // Parameters:
        //   strSymbolPath:
        //     The database path string of the symbol to use for the device, e.g. sym\visio\cisco\net\cscosof.sdf.
        //
        //   strNameID:
        //     idThe guid of an attribute that contains the label text, e.g. bc4526b3a8354b319cd897131ed86619
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool AddGraphicText(string strSymbolPath, string strNameID)
        {
            return false;
        }
        //
        // Summary:
        //     Adds a graphical object to this shape, based on the given symbol path, using
        //     default label and dimensions.
        //
        // Parameters:
        //   strSymbolPath:
        //     The database path string of the symbol to use for the device, e.g. sym\visio\cisco\net\cscosof.sdf.
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool AddGraphicText(string strSymbolPath)
        {
            return false;
        }
        //
        // Summary:
        //     Adds a symbol from a file with the given dimensions to this shape.
        //
        // Parameters:
        //   path:
        //     The path of the symbol to set.
        //
        //   sz:
        //     The dimensions of the symbol.
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SetSymbol(string path, Size sz)
        {
            // The base implementation never sets a symbol and always returns false.
            return false;
        }
        //
        // Summary:
        //     Adds a symbol from a file with default dimensions to this shape.
        //
        // Parameters:
        //   path:
        //     The path of the symbol to set.
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SetSymbol(string path)
        {
            return false;
        }
        //
        // Summary:
        //     Sets the position of the Shape object within a drawing area or within a slot;
        //     optionally fits the symbol into the slot.
        //
        // Parameters:
        //   nSlotIndex:
        //     The index number of the slot to set the position for.
        //
        //   bFitToSlot:
        //     A value that idicates whether to fit the symbol into the slot, if one exists.
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SetPosition(int nSlotIndex, [MarshalAs(UnmanagedType.U1)] bool bFitToSlot)
        {
            // The base implementation ignores the slot and always returns false unless overridden.
            return false;
        }
        //
        // Summary:
        //     Sets the connection points on the bounding edge of the Shape object.
        //
        // Parameters:
        //   bInternalBounds:
        //     A value that indicates whether to use the internal bounds as the bounding edge
        //     for the Shape object. Set to true to use internal bounds or false to use bounds
        //     other than internal.
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SetConnectionPtsOnBounds([MarshalAs(UnmanagedType.U1)] bool bInternalBounds)
        {
            // The base implementation always returns false unless overridden.
            return false;
        }
        //
        // Summary:
        //     Gets the object creator.
        //
        // Returns:
        //     An object that implements the ElterixAPI.IObjectCreator
        //     interface.
        public static IObjectCreator GetObjectCreator()
        {
            return new IShapeCreator();
        }
        /// <summary>
        /// Flag values, one bit each, so they can be combined; ProtectedAll (0x3FF) is the OR of
        /// every flag from 0x1 to 0x200.
        /// </summary>
        public enum DxAPIProtection
        {
            ProtectedNone = 0,
            ProtectedText = 1,
            ProtectedXPosition = 2,
            ProtectedYPosition = 4,
            ProtectedWidth = 8,
            ProtectedHeight = 0x10,
            ProtectedAspectRatio = 0x20,
            ProtectedRotation = 0x40,
            ProtectedDeletion = 0x80,
            ProtectedSelection = 0x100,
            ProtectedMoveFromDrawing = 0x200,
            ProtectedAll = 0x3FF,
        }
        //
        // Summary:
        //     Saves the layout center attribute.
        public void SaveLayoutCoordinates()
        {
            // Stores the current layout coordinates so IsLayoutChangedSinceLastSave has a value to
            // compare against later.
            SetAttributeValue("General", "LayoutCenter", this.LayouCoordinates);
        }
        //
        // Summary:
        //     Indicates whether the layout has been changed since the layout center attribute
        //     was last saved.
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsLayoutChangedSinceLastSave()
        {
            string str = "";
            // Returns false when no saved value exists, so a shape that has never been saved
            // counts as unchanged.
            if (this.GetAttributeValue("LayoutCenter", ref str))
            {
                return str != this.LayouCoordinates;
            }
            return false;
        }
        //
        // Summary:
        //     Represents a callback method for updating a device.
        //
        // Parameters:
        //   Dev:
        //     The device to update.
        //
        // Returns:
        //     true if the device is updated successfully; otherwise, false.
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool UpdateDeviceMethod(NreAPI.Device dev);

        /// <summary>
        /// Casts the originator's source object to the generic native shape type; the caller must
        /// not use the result as a more specific type.
        /// </summary>
        internal unsafe GObj* GetSource(NXIOriginator* originator)
        {
            return ((GObj*)GetSourceObject(originator));
        }
        protected virtual unsafe GObj* GetGenericSource(NXIOriginator* originator)
        {
            return ((GObj*)GetSourceObject(originator));
        }

    }
}
