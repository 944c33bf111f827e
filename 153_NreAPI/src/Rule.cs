/*
 * Base class for rules that run on a native rule-runtime object. The native pointer is held in
 * m_pActObject and set through SetNXIBase. GetClrRuleRuntime returns that pointer only when the
 * native object is of the rule-runtime class. The status, failure-code and list operations below
 * go through that check and do nothing, or return a default, when it fails. The AppendTo* methods
 * resolve managed devices to native handles and record add, remove and replace requests on the
 * runtime's failed-statement extension, with shorter overloads defaulting quantity to 1 and
 * bQtyReadOnly to false.
 */
using System;
using System.Collections.Generic;

using ElterixAPI;

namespace NreAPI
{
    public unsafe partial class Rule : ElterixObject
    {
        /// <summary>
        /// Starts as zero, so until SetNXIBase is called every runtime lookup yields IntPtr.Zero
        /// and the native calls are skipped.
        /// </summary>
        protected IntPtr m_pActObject = new IntPtr(0);

        /// <summary>
        /// Returns UNKNOWN_FAILURE_ACTION_CODE when the runtime is unavailable. The native code is
        /// converted by numeric value, so the two enums must keep matching numbers.
        /// </summary>
        internal NreApiFailureActionCode GetFailureActionCode()
        {
            IntPtr hClrRuleRuntime = GetClrRuleRuntime();
            if (hClrRuleRuntime != IntPtr.Zero)
            {
                ElterixFailureActionCode code_res = ClrRuleRuntime.ElterixRuleGetFailureActionCode(hClrRuleRuntime);
                // KeepAlive keeps this rule reachable until the native call has returned.
                System.GC.KeepAlive(this);
                return (NreApiFailureActionCode)(code_res);
            }
            System.GC.KeepAlive(this);
            return NreApiFailureActionCode.UNKNOWN_FAILURE_ACTION_CODE;
        }

        public Rule() { }
        internal Rule(IntPtr pSorceObj) : base(pSorceObj) { }

        internal void SetFailed(Boolean bFailed)
        {
            Int32 value = bFailed ? 0 : 1;

            IntPtr hClrRuleRuntime = GetClrRuleRuntime();
            if (hClrRuleRuntime != IntPtr.Zero)
            {
                ClrRuleRuntime.ElterixRuleSetFailedStatus(hClrRuleRuntime, value);
            }
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// The code is cast into the native enum by numeric value, and nothing is sent when the
        /// runtime is unavailable.
        /// </summary>
        internal void SetFailureActionCode(NreApiFailureActionCode code)
        {
            IntPtr hClrRuleRuntime = GetClrRuleRuntime();
            if (hClrRuleRuntime != IntPtr.Zero)
            {
                ElterixFailureActionCode elterixCode = (ElterixFailureActionCode)code;
                ClrRuleRuntime.ElterixRuleSetFailureActionCode(hClrRuleRuntime, elterixCode);
            }
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Checks the native object's class before handing it out, so the rule-runtime calls in
        /// this class only receive an object of that class. A zero pointer or a failed kind check
        /// returns IntPtr.Zero.
        /// </summary>
        internal IntPtr GetClrRuleRuntime()
        {
            IntPtr pbase = (IntPtr)GetActualObject();
            if (pbase == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }
            if(0 == ElterixApi.ElterixBaseIsKindOf(pbase, ElterixApi.ElterixClrRuleRuntimeClass()))
            {
                System.GC.KeepAlive(this);
                return IntPtr.Zero;
            }
            System.GC.KeepAlive(this);
            return (IntPtr)GetActualObject();
        }

        /// <summary>
        /// Returns zero when there is no rule runtime. The native getter can also return zero,
        /// which the AppendTo* methods treat as nothing to record.
        /// </summary>
        internal IntPtr GetNreFailedStatementExt()
        {
            IntPtr hClrRuleRuntime = GetClrRuleRuntime();
            if (hClrRuleRuntime == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }
            IntPtr pNREFSE = ClrRuleRuntime.ElterixRuleGetNreFailedStatementExt(hClrRuleRuntime);
            System.GC.KeepAlive(this);
            return pNREFSE;
        }
    

    /// <summary>
    /// Derived rules that do not override this get a result of 0.
    /// </summary>
    public virtual int Evaluate()
        {
            return 0;
        }

        public override unsafe void* GetActualObject()
        {
            return (void*)m_pActObject;
        }

        /// <summary>
        /// Replaces the stored native pointer, and every later runtime lookup uses the new object.
        /// </summary>
        public override unsafe void SetNXIBase(void* pSorceObj)
        {
            m_pActObject = (IntPtr)pSorceObj;
        }

        /// <summary>
        /// Accepts every option list unless overridden.
        /// </summary>
        public virtual Boolean CheckOptions(List<Option> options)
        {
            return true;
        }

        public virtual Boolean IsVreRule()
        {
            return false;
        }

        /// <summary>
        /// Looks up the child library device by name. If the current device, its native handle, the
        /// named library device or the failed-statement extension is missing, the request is
        /// dropped silently.
        /// </summary>
        public void AppendToAddList(Device CurDevice, String ChildLibDevice, int quantity, Boolean bQtyReadOnly)
        {
            if (CurDevice == null)
            {
                return;
            }
            IntPtr hDeviceCurrent = (IntPtr)CurDevice.GetNreDevice();
            if (hDeviceCurrent == IntPtr.Zero)
            {
                return;
            }
            IntPtr pDeviceChildLib = (IntPtr)Device.GetLibraryDeviceByName(ChildLibDevice);
            if (pDeviceChildLib == IntPtr.Zero)
            {
                return;
            }

            IntPtr hNREFSE = GetNreFailedStatementExt();
            if (hNREFSE != IntPtr.Zero)
            {
                NreFailedStatementExt.AddToAddList(hNREFSE, hDeviceCurrent, pDeviceChildLib, quantity, bQtyReadOnly);
            }
            System.GC.KeepAlive(this);
        }

        public void AppendToAddList(Device CurDevice, int productID, IEnumerable<int> itemPath, int quantity)
        {
            AppendToAddList(CurDevice, productID, itemPath, quantity, false);
        }

        public void AppendToAddList(Device CurDevice, String ChildLibDevice, int quantity)
        {
            AppendToAddList(CurDevice, ChildLibDevice, quantity, false);
        }

        /// <summary>
        /// Works like the name-based overload, but the library device comes from ChildLibDevice's
        /// library base and bQtyReadOnly is always false.
        /// </summary>
        public void AppendToAddList(Device CurDevice, Device ChildLibDevice, int quantity)
        {
            if (CurDevice == null || ChildLibDevice == null)
            {
                return;
            }

            IntPtr hDeviceCurrent = (IntPtr)CurDevice.GetNreDevice();
            if (hDeviceCurrent == IntPtr.Zero)
            {
                return;
            }

            IntPtr pDeviceLib = (IntPtr)ChildLibDevice.GetNreLibraryDeviceBase();
            if (pDeviceLib == IntPtr.Zero)
            {
                return;
            }

            IntPtr hNREFSE = GetNreFailedStatementExt();
            if (hNREFSE != IntPtr.Zero)
            {
                NreFailedStatementExt.AddToAddList(hNREFSE, hDeviceCurrent, pDeviceLib, quantity, false);
            }
            System.GC.KeepAlive(this);
        }

        public void AppendToAddList(Device CurDevice, String ChildLibDevice)
        {
            AppendToAddList(CurDevice, ChildLibDevice, 1);
        }

        public void AppendToAddList(Device CurDevice, Device ChildLibDevice)
        {
            AppendToAddList(CurDevice, ChildLibDevice, 1);
        }

        /// <summary>
        /// Records a removal of the given quantity for the device. A null device, a zero handle or
        /// a missing extension drops the request.
        /// </summary>
        public void AppendToRemoveList(Device RemoveDevice, int quantity, Boolean bQtyReadOnly)
        {
            if (RemoveDevice == null)
            {
                return;
            }

            IntPtr hDevice = (IntPtr)RemoveDevice.GetNreDevice();
            if (hDevice == IntPtr.Zero)
            {
                return;
            }

            IntPtr hNREFSE = GetNreFailedStatementExt();
            if (hNREFSE != IntPtr.Zero)
            {
                NreFailedStatementExt.AddToRemoveList(hNREFSE, hDevice, quantity, bQtyReadOnly);

            }
            System.GC.KeepAlive(this);
        }

        public void AppendToRemoveList(Device RemoveDevice, int quantity)
        {
            AppendToRemoveList(RemoveDevice, quantity, false);
        }

        public void AppendToRemoveList(Device RemoveDevice)
        {
            AppendToRemoveList(RemoveDevice, 1);
        }

        /// <summary>
        /// Resolves the device to remove, the current device and the named library replacement; if
        /// any is missing the request is dropped. The three handles are passed to the native list
        /// in that order.
        /// </summary>
        public void AppendToReplaceList(Device RemoveDevice, Device CurDevice, String ChildLibDevice, int quantity, Boolean bQtyReadOnly)
        {
            if (CurDevice == null || RemoveDevice == null)
            {
                return;
            }

            IntPtr hRemove = (IntPtr)RemoveDevice.GetNreDevice();
            if (hRemove == IntPtr.Zero)
            {
                return;
            }

            IntPtr hCurrent = (IntPtr)CurDevice.GetNreDevice();
            if (hCurrent == IntPtr.Zero)
            {
                return;
            }

            IntPtr pDeviceChildLib = (IntPtr)Device.GetLibraryDeviceByName(ChildLibDevice);
            if (pDeviceChildLib == IntPtr.Zero)
            {
                return;
            }

            IntPtr hNREFSE = GetNreFailedStatementExt();
            if (hNREFSE != IntPtr.Zero)
            {
                NreFailedStatementExt.AddToReplaceList(hNREFSE, hRemove, hCurrent, pDeviceChildLib, quantity, bQtyReadOnly);
            }

            System.GC.KeepAlive(this);
        }

        public void AppendToReplaceList(Device RemoveDevice, Device CurDevice, String ChildLibDevice, int quantity)
        {
            AppendToReplaceList(RemoveDevice, CurDevice, ChildLibDevice, quantity, false);
        }

        /// <summary>
        /// Device-based variant that records the quantity with bQtyReadOnly false.
        /// </summary>
        public void AppendToReplaceList(Device RemoveDevice, Device CurDevice, Device ChildLibDevice, int quantity)
        {
            if (CurDevice == null || ChildLibDevice == null || RemoveDevice == null)
            {
                return;
            }

            IntPtr hRemove = (IntPtr)RemoveDevice.GetNreDevice();
            if (hRemove == IntPtr.Zero)
            {
                return;
            }

            IntPtr hCurrent = (IntPtr)CurDevice.GetNreDevice();
            if (hCurrent == IntPtr.Zero)
            {
                return;
            }

            IntPtr pDeviceChildLib = (IntPtr)ChildLibDevice.GetNreLibraryDeviceBase();
            if (pDeviceChildLib == IntPtr.Zero)
            {
                return;
            }

            IntPtr hNREFSE = GetNreFailedStatementExt();
            if (hNREFSE != IntPtr.Zero)
            {
                NreFailedStatementExt.AddToReplaceList(hNREFSE, hRemove, hCurrent, pDeviceChildLib, quantity, false);
            }

            System.GC.KeepAlive(this);
        }

        public void AppendToReplaceList(Device RemoveDevice, Device CurDevice, String ChildLibDevice)
        {
            AppendToReplaceList(RemoveDevice, CurDevice, ChildLibDevice, 1);
        }

        public void AppendToReplaceList(Device RemoveDevice, Device CurDevice, Device ChildLibDevice)
        {
            AppendToReplaceList(RemoveDevice, CurDevice, ChildLibDevice, 1);
        }
    }
}
