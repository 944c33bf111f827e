using ElterixAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DxAPI
{
    /// <summary>
    /// The Project class represents a single project.
    /// </summary>
    public partial class Project
    {
        /// <summary>
        /// Delegate for method mapping once all devices of the same type are collected
        /// </summary>
        /// <typeparam name="Response">Result to be returned</typeparam>
        /// <param name="collection">Collection to accept</param>
        /// <returns>Result to be returned</returns>
        public delegate Response DeviceListMethod1<Response>(IEnumerable<NreAPI.Device> collection);
        /// <summary>
        /// Delegate Signature for InvokeDeviceListMethod
        /// </summary>
        public delegate Response DeviceListMethod2<Request, Response>(IEnumerable<NreAPI.Device> collection, Request request);

        private int m_ProjectID;

        internal Project(int projID)
        {
            m_ProjectID = projID;
        }

        /// <summary>
        /// Function to access the ProjectId of Project as an int
        /// </summary>
        /// <returns>Project Id</returns>
        public int GetProjectID()
        {
            return m_ProjectID;
        }

        //
        // Summary:
        //     Gets the active drawing.
        public unsafe static Drawing ActiveDrawing
        {
            get
            {
                GDrawing* drawing;
                CMainFrame* mainWnd = (CMainFrame*)Module1.AfxGetMainWnd();
                if (null == mainWnd)
                {
                    return null;
                }
                // Returns null when there is no main window or no active drawing, so callers must
                // check for null.
                drawing = Module1.CMainFrame_GetActiveDrawing(mainWnd);
                if (null != drawing)
                {

                    return new Drawing((NXIBase*)drawing);
                }
                return null;
            }
        }
        /// <summary>
        /// To get the list of headers needed by the XRefExport feature.
        /// </summary>
        /// <returns>List of XrefExport Header values</returns>
        public string[] GetTableHeaders()
        {
            // The order of these headers is the column order the cross-reference export expects.
            String[] headerNames = new String[7];
            headerNames[0] = "Name";
            headerNames[1] = "Device Name";
            headerNames[2] = "Vendor Name";
            headerNames[3] = "Catalog Num";
            headerNames[4] = "Verified Status";
            headerNames[5] = "SysDesc";
            headerNames[6] = "Software Installed";
            return headerNames;
        }

        //---------------------------------------------------------------------------
        /*!
            \fn			Dictionary<string, DrawingAttr>  Project::GetDrawingAttrs()
            \brief 		Gets all the drawing attributes for the project. These attributes are applied
                        to any new drawing that is created.
            \return		Dictionary of drawing attribute tuples of <attribute name, Attribute Type>.
        */
        //---------------------------------------------------------------------------
        public unsafe Dictionary<string, DrawingAttr> GetDrawingAttrs()
        {
            // Returns null rather than an empty dictionary when the native project cannot be
            // resolved.
            GProject* sourceObject = Module1.GetProjectDocument((NXIBase*)this.GetNXIProject());
            if (null == sourceObject)
            {
                return null;
            }
            IntPtr projectPtr = new IntPtr((void*)sourceObject);
            return GetDrawingAttrs(projectPtr);
        }
        /// <summary>
        /// A method used to update the drawing attributes for the current project. Any existing 
        /// attributes that were previously defined but are not in the passed dictionary will be 
        /// removed. Any new attributes that were not previously defined will be added. Attributes 
        /// that have already been defined will be replaced with the same name. This causes an update
        /// of the attribute type and default value.
        /// </summary>
        /// <param name="pDict">Dictionary of attribute names and DrawingAttr values to populate</param>
        /// <returns>true if the dictionary is populated successfully, otherwise false</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SynchDrawingAttrs(Dictionary<string, DrawingAttr> pDict)
        {
            GProject* sourceObject;
            IntPtr projectPtr;
            sourceObject = Module1.GetProjectDocument((NXIBase*)this.GetNXIProject());
            if (null == sourceObject)
            {
                return false;
            }
            // Existing attributes missing from pDict are removed, so passing an empty dictionary
            // clears every drawing attribute.
            projectPtr = new IntPtr(sourceObject);
            return SynchDrawingAttrs(projectPtr, pDict);
        }
        //---------------------------------------------------------------------------
        /*!
            \fn			void Project::InvalidateProjectLabels()
            \brief 		Invalidates all the project labels.
            \return		
        */
        //---------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InvalidateProjectLabels()
        {
            NXIProject* xIProject;
            xIProject = this.GetNXIProject();
            if (xIProject == null)
            {
                return false;
            }
            Module1.NXIProject_InvalidateProjectLabels(xIProject);
            return true;
        }
        //---------------------------------------------------------------------------
        /*!
            \fn			void Project::InvalidateDrawingLabels()
            \brief 		Invalidates the drawing labels of a project.
            \return		
        */
        //---------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InvalidateDrawingLabels()
        {
            NXIProject* xIProject;
            xIProject = this.GetNXIProject();
            if (xIProject == null)
            {
                return false;
            }
            Module1.NXIProject_InvalidateDrawingLabels(xIProject);
            return true;
        }
        //---------------------------------------------------------------------------
        /*!
            \fn			Drawing Project::CreateDrawing()
            \brief 		Creates a drawing in the project.
            \return		a Drawing object that represents the newly created drawing or null.
        */
        //---------------------------------------------------------------------------
        public unsafe Drawing CreateDrawing()
        {
            NXIDrawing* xIDrawing;
            NXIProject* sourceObject;
            sourceObject = this.GetNXIProject();
            if (sourceObject == null)
            {
                return null;
            }
            xIDrawing = Module1.NXIProject_CreateDrawing(sourceObject);
            if (xIDrawing == null)
            {
                return null;
            }
            return new Drawing((NXIBase*)xIDrawing);
        }
        /// <summary>
        /// Method to synchronize new data into the daSafe Devices optimized
        /// for safe pointers.
        /// Synchronize property changes in the item with the specified objectIds.
        /// </summary>
        /// <param name="devices">List of objects with new data. Must include 
        /// objects with on-disk objectIds that are going to be modified/added/deleted</param>
        /// <param name="nreDeviceGenerator">A delegate method that accepts the object
        /// in the argument and returns the nre ObjectId for the Device object.</param>
        /// <param name="clientIdsToRemove">An enumerable of Uids.  The items represented by
        /// these Uids will be removed from the appropriate drawing.  Only one 
        /// device with the specified Uid will be removed from the drawing where the device
        /// is placed (the Uids that are not part of the current drawing are ignored, 
        /// presumably because the corresponding Nre Devices are deleted automatically)
        /// Provide a null enumerable when nothing is to be removed.</param>
        public void SyncBySafePtr<T>(List<T> devices, Func<T, int> nreDeviceGenerator, IEnumerable<string> clientIdsToRemove)
        {
            // Passes null for the final argument of the four-parameter overload.
            this.SyncBySafePtr<T>(devices, nreDeviceGenerator, clientIdsToRemove, null);
        }
        /// <summary>
        /// Invoke a delegate method for a collection of sorted devices. Ownership of the collection 
        /// is retained by this method. If the delegate extracts any items from the collection (i.e. 
        /// via enumerator or conversion to a hash set or other blind collection) the method must 
        /// call commit() on the the extracted items. Otherwise they will be rolled back by the caller
        /// </summary>
        /// <typeparam name="Response">The type of the return value.</typeparam>
        /// <param name="type">An int representing the type of the collection (a generic 1's based id)</param>
        /// <param name="method">delegate to invoke over the list</param>
        /// <returns>The value returned by the invoked method</returns>
        public Response InvokeDeviceListMethod<Request, Response>(int type, DeviceListMethod2<Request, Response> method, Request request)
        {
            // Adapts the two-argument delegate to the one-argument form by capturing the request
            // in a helper object.
            DeviceDummyMethodColler<Request, Response> dummyColler = new DeviceDummyMethodColler<Request, Response>();
            dummyColler.method = method;
            dummyColler.request = request;

            return InvokeDeviceListMethod<Response>(type, dummyColler.Call);
        }

        /// <summary>
        /// Check if the infrastructure for CCW (Visio Network Designer) is complete. 
        /// </summary>
        public unsafe void CheckCCWInfra([MarshalAs(UnmanagedType.U1)] bool isCOREOnly)
        {
            NXIProject* p = GetNXIProject();
            // Does nothing when the native project cannot be resolved.
            if (p != null)
                Module1.NXIProject_CheckCCWInfra(p, isCOREOnly);
        }
    }
}
