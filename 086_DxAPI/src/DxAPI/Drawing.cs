using ElterixAPI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace DxAPI
{
    public partial class Drawing : PersistentObject
    {
        public unsafe Drawing(NXIBase* pSource) : base(pSource) { }
        private void OnFinalize()
        {
        }
        private void OnDispose()
        {
        }

        //
        // Summary:
        //     Gets the object creator.
        //
        // Returns:
        //     An object that implements the ElterixAPI.IObjectCreator interface.
        public virtual IObjectCreator GetObjectCreator()
        {
            return new IDrawingCreator();
        }
        
        public IEnumerable<Shape> GetShapesEnumerator(Layer layer)
        {
            return this.GetShapeList(layer);
        }
        public unsafe Layer ActiveLayer
        {
            get
            {
                // Defaults to layer value 1 when the drawing has no graphic view.
                int layerValue = 1;
                GView* drawingView = this.GetGView();
                if (null != drawingView)
                {
                    layerValue = (int)Module1.GView_GetActiveLayer(drawingView);
                }
                GC.KeepAlive(this);
                return ((Layer)layerValue);
            }
        }
        //---------------------------------------------------------------------------
        /*!
            \fn			bool Drawing::MoveDrawing(Drawing newParent)
            \brief 		Moves a drawing to another parent folder
            \return		Value indicating whether the MoveDrawing moved successfully or not. 
        */
        //---------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MoveDrawing(Drawing newParent)
        {
            // A null return from NXIDrawing_Move is treated as a failed move. newParent must be non-null,
            // because it is dereferenced here.
            NXIDrawing* sourceObject = Module1.NXIDrawing_Move(0, this.GetNXIDrawing(), (NXIBaseObject*)newParent.GetNXIDrawing(), 0, 0);
            GC.KeepAlive(this);
            int moved;
            if (sourceObject == null)
            {
                moved = 0;
            }
            else
            {
                moved = 1;
            }
            return 0 != ((sbyte)moved);
        }
        //
        // Summary:
        //     Gets the fully-qualified name of the drawing, for example System\LAN-1\Port-1.
        public string FullName
        {
            get
            {
                Drawing drawing;
                string fullName = this.GetName();
                drawing = this.ParentDrawing;
                if (drawing != null)
                {
                    do
                    {
                        // Prepends each ancestor's name separated by a backslash. Example: Port-1
                        // under LAN-1 under System gives System\LAN-1\Port-1.
                        fullName = (((drawing.GetName() + "\\") + fullName));
                        drawing = drawing.ParentDrawing;
                    }
                    while (drawing != null);
                }
                return fullName;
            }
        }
        //
        // Summary:
        //     Gets the viewport extent.
        //
        // Returns:
        //     A System.Drawing.Size object representing the viewport extent.
        public static Size GetViewportExt()
        {
            Size res;
            int extent = Module1.GetViewportExt();
            // The viewport is reported as a square, using the same extent for width and height.
            res = new Size(extent, extent);
            return res;
        }
        //
        // Summary:
        //     Gets the window extent.
        //
        // Returns:
        //     A System.Drawing.Size object representing the window extent.
        public static Size GetWindowExt()
        {
            Size res;
            int extent = Module1.GetWindowExt();
            res = new Size(extent, extent);
            return res;
        }
        //
        // Summary:
        //     Gets a value indicating whether the drawing has graphic view.
        //
        // Returns:
        //     true if the drawing has graphic view; otherwise, false.
        public unsafe bool HasGraphicView
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                int hasView;
                if (this.GetGView() == null)
                {
                    hasView = 0;
                }
                else
                {
                    hasView = 1;
                }
                return 0 != ((sbyte)hasView);
            }
        }
        //
        // Summary:
        //     Force the dwg to zoom to its page.
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ZoomGraphicViewToPage()
        {
            GView* sourceObject;
            sourceObject = this.GetGView();
            if (sourceObject == null)
            {
                return false;
            }
            Module1.GView_ZoomToPage(sourceObject);
            GC.KeepAlive(this);
            return true;
        }

        //---------------------------------------------------------------------------
        /*!
            \fn			Drawing::UnloadVisibilityFilters()
            \brief 		Unloads visibility filters for the database prior to invalidating the view
        */
        //---------------------------------------------------------------------------
        public unsafe void UnloadVisibilityFilters()
        {
            // Reads a global filter pointer as a 32-bit value, so this code assumes a 32-bit
            // process.
            uint filterAddress = (uint)(*(int*)Module1.cgi);
            if (0u != filterAddress)
            {
                GFilterSettings* filterSettings = (GFilterSettings*)filterAddress;
                Module1.GFilterSettings_Cleanup(filterSettings);
                // The filter is cleaned up and freed, then the global is cleared to zero, so a
                // second call finds nothing to free.
                Module1.delete(filterSettings, 16u);
                *(int*)Module1.cgi = 0;
            }
            GC.KeepAlive(this);
        }

        //
        // Summary:
        //     Add the Layout Constraint.
        //
        // Parameters:
        //   subType:
        //     Constraint sub type  with all the Layout Constraint entries in the enumeration
        //     DxAPILayoutConstraintType.
        //
        //   shape:
        //     Shape on which the Layout Constraint should be added
        //
        // Returns:
        //     a Constraint.
        public Constraint AddLayoutConstraint(DxAPILayoutConstraintType subType, Shape shape)
        {
            List<Shape> targetObjects = new List<Shape>();
            // Wraps the single shape in a list and delegates to the overload that takes many
            // shapes.
            targetObjects.Add(shape);
            return AddLayoutConstraint(subType, targetObjects);
        }
        //
        // Summary:
        //     Invalidates the drawing.
        //
        // Returns:
        //     true - if InValidate is Successful
        //     false - if Drawing not valid
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Invalidate()
        {
            GView* sourceObject;
            sourceObject = this.GetGView();
            if (sourceObject == null)
            {
                return false;
            }
            Module1.GView_Invalidate(sourceObject, 1, 1);
            GC.KeepAlive(this);
            return true;
        }
        //
        // Summary:
        //     Gets a value indicating the id of the drawing.
        public int DrawingID
        {
            get { return (this.DBID); }
        }
        /// <summary>
        /// A method used to create only the drawing's preview image (*.jpeg) without any validations.
        /// The drawing being used is droped from its current position and placed in a dlg for dummy
        /// validations.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool CreateDrawingJpegWithoutValidation(string imgFullPath, string drawingID)
        {
            return CreateDrawingJpegWithView(imgFullPath, drawingID, null);
        }
        //
        // Summary:
        //     Activates the specified Drawing.
        //
        // Parameters:
        //   dr:
        //     A Drawing object representing the Drawing instance.
        public unsafe void ActivateSelectedDrawing(Drawing dr)
        {
            if (dr != null)
            {
                NXIDrawing* sourceObject;
                sourceObject = dr.GetNXIDrawing();
                if (sourceObject != null)
                {
                    CMainFrame* cMainFrame = (CMainFrame*)Module1.AfxGetMainWnd();
                    if (cMainFrame != null)
                    {
                        Module1.CMainFrame_ActivateDrawing(cMainFrame, sourceObject);
                    }
                    GC.KeepAlive(this);
                }
            }
        }
        internal unsafe NXIDrawing* GetNXIDrawing()
        {
            if (this.m_pSource == null)
            {
                return null;
            }
            // Returns null unless the source object's runtime class passes the NXIDrawing_GetThisClass type test.
            if (0 == Module1.CObject_IsKindOf((CObject*)this.m_pSource, Module1.NXIDrawing_GetThisClass()))
            {
                GC.KeepAlive(this);
                return null;
            }
            GC.KeepAlive(this);
            return (NXIDrawing*)((void*)this.m_pSource);
        }

        protected unsafe GDrawing* GetSource(NXIOriginator* originator)
        {
            return ((GDrawing*)GetSourceObject(originator));
        }
        protected unsafe GObjList* GetDrawingObjects(Layer layer, NXIOriginator* originator)
        {
            GListId listId;
            GDrawing* sourceDrawing = (GDrawing*)(GetSourceObject(originator));
            if (null == sourceDrawing)
            {
                return null;
            }
            // Foreground maps to list 1, background to list 0 and virtual to list 2. Any other
            // known layer falls back to 1, while an unknown layer returns null.
            listId = (GListId)(1);
            if (layer == Layer.DXAPI_LAYER_UNKNOWN)
            {
                return null;
            }
            if (layer == Layer.DXAPI_LAYER_FOREGROUND)
            {
                listId = (GListId)(1);
            }
            else if (layer == Layer.DXAPI_LAYER_BACKGROUND)
            {
                listId = (GListId)(0);
            }
            else
            {
                GListId otherListId;
                if (layer == Layer.DXAPI_LAYER_VIRTUAL)
                {
                    otherListId = (GListId)(2);
                }
                else
                {
                    otherListId = listId;
                }
                listId = otherListId;
            }
            GObjList* objList = Module1.GObjContainer_GetList((GObjContainer*)sourceDrawing, listId);
            GC.KeepAlive(this);
            return objList;
        }
        protected override unsafe void PostDeleteFromProject(NXISafePtr* sptr)
        {
            Module1.dwp(1);
            Module1.dre(2, null, null);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Marked so that corrupted-state exceptions from native code can reach the finally blocks.
        /// base.Dispose runs even if the OnDispose or OnFinalize hook throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try {
                    this.OnDispose();
                }
                finally 
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try {
                    this.OnFinalize();
                }
                finally 
                {
                    base.Dispose(false);
                }
            }
        }
    }

    /// <summary>
    /// Represents a Drawing Attribute value
    /// </summary>
    public class DrawingAttr : IDisposable
    {
        protected string m_name;
        protected string m_groupName;
        protected string m_defaultValue;
        protected DxAPIAttrAccessRights m_accessRights;
        protected DxAPIAttrType m_type;

        /// <summary>
        /// Constructor
        /// </summary>
        public DrawingAttr()
        {
        }

        private void OnDispose()
        {

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Init(string attrName, string attrGroupName, DxAPIAttrType attrType, string sDefVal, DxAPIAttrAccessRights accessRights)
        {
            m_name = attrName;
            m_groupName = attrGroupName;
            m_type = attrType;
            m_defaultValue = sDefVal;
            m_accessRights = accessRights;

            if (attrType == DxAPIAttrType.Int)
            {
                int nTemp;
                // Int attributes whose default is empty or does not parse as an int get "0". An
                // sDefVal of null would throw at .Length.
                if (0 == sDefVal.Length || !int.TryParse(m_defaultValue, out nTemp))
                {
                    m_defaultValue = "0";
                }
            }
            else if (attrType == DxAPIAttrType.YesNo)
            {
                // YesNo defaults must be exactly "Yes" or "No", compared case-sensitively;
                // anything else becomes "No".
                if ((0 == sDefVal.Length) ||
                    (!m_defaultValue.Equals("Yes") && !m_defaultValue.Equals("No")))
                {
                    m_defaultValue = "No";
                }
            }
            // Always returns true; invalid defaults are replaced rather than rejected.
            return true;
        }

        /// <summary>
        /// Whether a value suits an attribute of the type: a whole number for Int, Yes or No for
        /// YesNo, any text for Text; otherwise errMsg says why.
        /// </summary>
        public static bool IsLegalValue(string attrName, DxAPIAttrType attrType, string attrVal, ref string errMsg)
        {
            int nTemp;
            if (attrType == DxAPIAttrType.Int && !int.TryParse(attrVal, out nTemp))
            {
                errMsg = "The value of attribute '" + attrName + "' must be a whole number.";
                return false;
            }
            if (attrType == DxAPIAttrType.YesNo && attrVal != "Yes" && attrVal != "No")
            {
                errMsg = "The value of attribute '" + attrName + "' must be Yes or No.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// A read only property that returns the Attribute Name
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// A read only property that returns the Attribute Group Name
        /// </summary>
        public string GroupName
        {
            get { return m_groupName; }
        }

        /// <summary>
        /// A read/write property that returns the Attribute Default Value
        /// </summary>
        public string DefaultValue
        {
            get { return m_defaultValue; }
            set { m_defaultValue = value; }
        }

        /// <summary>
        /// A read/write property that returns the Attribute Access Rights value.  The value indicates whether the attribute
        /// value is editable, hidden, or read permission only.
        /// </summary>
        public DxAPIAttrAccessRights AccessRights
        {
            get { return m_accessRights; }
            set { m_accessRights = value; }
        }

        /// <summary>
        /// A read only property that returns the Attribute Type value such as String, Int, Double, YesNo, File, etc.
        /// </summary>
        public DxAPIAttrType Type
        {
            get { return m_type; }
        }
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.OnDispose();
            }
        }
        // Summary:
        //     Releases all resources used by this DrawingAttr object.
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
