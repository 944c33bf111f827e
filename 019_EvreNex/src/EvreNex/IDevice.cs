/*
 * Wraps a native device object and the error-prevention data attached to it. IDevice reads device
 * state through the pointer from GetActualObject and returns false, null or 0 when that pointer is
 * null. It calls GC.KeepAlive after each native call. Optional values live in a context from
 * GetEvreNexContent: they are read as a DataTable and written from a DataTable or from XML.
 * ErrorPreventionData reads and writes two fields of a native structure through paired native
 * getters and setters.
 */
namespace ElterixAPI
{
    using System;
    using System.Data;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Lets code that holds only an IObjectCreator produce IDevice wrappers from raw pointers.
    /// GetObjectCreator returns a new creator on each call.
    /// </summary>
    internal class IDeviceCreator: IObjectCreator
    {

        public override unsafe object Create(void* pSorceObj)
        {
            return new IDevice(pSorceObj);
        }
    }

    public partial class IDevice: ElterixObject, IEquatable<IDevice>
    {

        public unsafe IDevice(void* pSorceObj): base(pSorceObj)
        {
        }

        public virtual IObjectCreator GetObjectCreator()
        {
            return new IDeviceCreator();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Equals(IDevice device)
        {
            // A null argument gives false. Otherwise two devices are equal when both ID and Index
            // match; reference identity and the native pointer are not compared.
            return device != null && ID == device.ID && Index == device.Index;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsNoSort()
        {
            ElterixDevice* actualObject;
            actualObject = (ElterixDevice*)GetActualObject();
            bool result;
            if (actualObject == null)
            {
                result = false;
            }
            else
            {
                long nosort;
                // The native call returns a long, and any non-zero value counts as true.
                nosort = Module1.ELTERIXDevice_IsNoSort(actualObject);
                bool nosortBool;
                nosortBool = nosort != 0;
                GC.KeepAlive(this);
                result = nosortBool;
            }
            return result;
        }

        public unsafe IDevice Row
        {
            get
            {
                ElterixDevice* actualObject;
                actualObject = (ElterixDevice*)GetActualObject();
                IDevice result;
                if (actualObject == null)
                {
                    result = null;
                }
                else
                {
                    ElterixDevice* pRow;
                    // A null extension gives null. A non-null one gets a new IDevice on every
                    // read, so two reads return distinct objects that are equal only through
                    // Equals.
                    pRow = Module1.ELTERIXDevice_GetDeviceExtension(actualObject, 11);
                    if (pRow == null)
                    {
                        GC.KeepAlive(this);
                        result = null;
                    }
                    else
                    {
                        GC.KeepAlive(this);
                        result = new IDevice(pRow);
                    }
                }
                return result;
            }
        }

        public int NumberOfPhysicalAndLogicalSons
        {
            get
            {
                // Each read asks GetPhysicalAndLogicalSons for a fresh result and returns its
                // GetCount. HasPhysicalAndLogicalSons repeats the same work rather than sharing
                // it.
                return GetPhysicalAndLogicalSons().GetCount();
            }
        }

        public bool HasPhysicalAndLogicalSons
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // True when the count is 1 or more.
                return GetPhysicalAndLogicalSons().GetCount() > 0;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsDropAllowed()
        {
            ElterixDevice* actualObject;
            actualObject = (ElterixDevice*)GetActualObject();
            bool result;
            if (actualObject == null)
            {
                result = false;
            }
            else if (Module1.DeviceAllowsDrop(actualObject) != 0)
            {
                GC.KeepAlive(this);
                result = true;
            }
            else
            {
                GC.KeepAlive(this);
                result = false;
            }
            return result;
        }

        public unsafe ElterixDevice* GetElterixDevice()
        {
            return (ElterixDevice*)GetActualObject();
        }

        public virtual unsafe DataTable OptionalValuesTable
        {
            get
            {
                EvreNexContextImpl* elterixContext;
                // The getter passes 0 to GetEvreNexContent, while both write paths pass 1. A null
                // context yields a null table.
                elterixContext = GetEvreNexContent(0);
                DataTable result;
                if (elterixContext == null)
                {
                    result = null;
                }
                else
                {
                    DataTable optionaValueTable;
                    optionaValueTable = Module1.GetOptionalValues(&elterixContext->OptionalValues);
                    result = optionaValueTable;
                }
                return result;
            }
            set
            {
                // Forwards to SetOptionalValuesTable, so when no context is available the
                // assignment silently does nothing.
                SetOptionalValuesTable(value);
            }
        }

        public unsafe int FloatColumnPresicion
        {
            get
            {
                ElterixDevice* actualObject;
                actualObject = (ElterixDevice*)GetActualObject();
                int result;
                if (actualObject == null)
                {
                    result = 0;
                }
                else
                {
                    long floatcolprecision;
                    // The native long is cast to int for the result; a null device gives 0.
                    floatcolprecision = Module1.ELTERIXDevice_FloatColumnPresicion(actualObject);
                    GC.KeepAlive(this);
                    result = (int)floatcolprecision;
                }
                return result;
            }
        }

        protected unsafe void SetOptionalValuesTable(DataTable table)
        {
            EvreNexContextImpl* elterixContext;
            elterixContext = GetEvreNexContent(1);
            if (elterixContext != null)
            {
                Module1.SetOptionalValuesTable(&elterixContext->OptionalValues, table);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Looks the device up by index, parses xml into a new DataTable with ReadXml and stores it
        /// in that device's context. Nothing happens when no device is found or xml is null. A
        /// ReadXml exception propagates before any native state is touched.
        /// </summary>
        internal static unsafe void SetOptionalValuesTableFromXML(int deviceIndex, string xml)
        {
            IDevice device;
            device = GetIDevice(deviceIndex);
            if (device != null && xml != null)
            {
                DataTable optionalValuesTable;
                optionalValuesTable = new DataTable();
                StringReader readerXML;
                readerXML = new StringReader(xml);
                optionalValuesTable.ReadXml(readerXML);
                EvreNexContextImpl* elterixContext;
                elterixContext = device.GetEvreNexContent(1);
                if (elterixContext != null)
                {
                    Module1.SetOptionalValuesTable(&elterixContext->OptionalValues, optionalValuesTable);
                    // KeepAlive targets device rather than this, because the method is static and
                    // the context belongs to the looked-up device.
                    GC.KeepAlive(device);
                }
            }
        }
    }

    /// <summary>
    /// Stores the given pointer as is. DestroyObject is empty, so disposing frees nothing native.
    /// </summary>
    public class ErrorPreventionData: IDisposable
    {
        protected unsafe ElterixErrorPreventionData* m_pSourceObject;

        public unsafe ErrorPreventionData(void* pSorceObj): base()
        {
            m_pSourceObject = (ElterixErrorPreventionData*)pSorceObj;
        }

        private void DestroyObject()
        {
        }

        public unsafe bool IsValid
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result;
                result = Module1.ELTERIXErrorPreventionData_GetIsValid(m_pSourceObject);
                GC.KeepAlive(this);
                return result;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.ELTERIXErrorPreventionData_PutIsValid(m_pSourceObject, value);
                GC.KeepAlive(this);
            }
        }

        public unsafe int MaximumQuantityAllowed
        {
            get
            {
                int result;
                result = Module1.ELTERIXErrorPreventionData_GetMaximumQuantityAllowed(m_pSourceObject);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.ELTERIXErrorPreventionData_PutMaximumQuantityAllowed(m_pSourceObject, value);
                GC.KeepAlive(this);
            }
        }

        protected unsafe ElterixErrorPreventionData* GetElterixErrorPreventionData()
        {
            return m_pSourceObject;
        }

        /// <summary>
        /// Only the disposing path does anything, and it calls the empty DestroyObject.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyObject();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
