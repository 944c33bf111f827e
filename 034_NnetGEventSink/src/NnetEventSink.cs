/*
 * Gives managed callers a thin bridge to one native form: the constructor stores raw form and
 * field pointers, and each method forwards to a native function imported from Module1, passing the
 * form pointer. Methods that use the form check it for null first and then return false or null,
 * or do nothing, without calling native code. After a native call most methods run
 * GC.KeepAlive(this), so the sink stays reachable until the call has returned.
 */
using ElterixAPI;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static Module1;

namespace NnetGEventSink
{
    public partial class NnetEventSink
    {
        public delegate void Method();

        /// <summary>
        /// Same shape as Method but returns bool, marshalled as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool Method1();

        /// <summary>
        /// Members take the values 0 to 7 in declaration order, so ALL is 0 and UNKNOWN is 7;
        /// reordering them changes any number stored or exchanged for a hint.
        /// </summary>
        public enum RefreshHint
        {
            ALL,
            NO_REFRESH,
            THIS_ROW,
            THIS_ROW_AND_SONS,
            THIS_ROW_AND_PARENTS,
            EXTERNAL,
            THIS_DEVICE,
            UNKNOWN
        };

        protected unsafe GForm* m_pForm;
        protected unsafe NnetField* m_pField;
        protected string m_strLastValue;
        /// <summary>
        /// The pointers are cast without checks; null for the form is accepted, and each form-based
        /// method then falls back to its default result.
        /// </summary>
        public unsafe NnetEventSink(void* pForm, void* pField)
        {
            m_pForm = (GForm*)pForm;
            m_pField = (NnetField*)pField;
        }

        /// <summary>
        /// Returns the stored string as it is, which is null while nothing has assigned it.
        /// </summary>
        public string GetLastFieldValue()
        {
            return m_strLastValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Remove()
        {
            GForm* ptr = m_pForm;
            if (ptr == null)
            {
                return false;
            }
            int result;
            // Any nonzero native answer counts as true; for example, 2 sets result to 1, so the
            // method returns true.
            if (CForm_IsRemove(ptr) != 0)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            bool remove = (byte)result != 0;
            // Keeps this sink alive until the native call has returned, so the garbage collector
            // cannot treat it as dead earlier.
            GC.KeepAlive(this);
            return remove;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsFormEnabled()
        {
            GForm* ptr = m_pForm;
            if (ptr == null)
            {
                return false;
            }
            int result;
            if (CForm_IsEnabled(ptr) != 0)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            bool enabled = (byte)result != 0;
            GC.KeepAlive(this);
            return enabled;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsUpdateUI()
        {
            GForm* ptr = m_pForm;
            if (ptr == null)
            {
                return false;
            }
            int result;
            if (CForm_IsUpdateUI(ptr) != 0)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            bool updateUI = (byte)result != 0;
            GC.KeepAlive(this);
            return updateUI;
        }
        public unsafe void RefreshToolbar()
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                CGFormWnd_RefreshUIToolBar(ptr);
            }
            GC.KeepAlive(this);
        }
        public unsafe void DropDownOpen([MarshalAs(UnmanagedType.U1)] bool isOpen)
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                // The second argument is passed as null and the flag as 1 or 0.
                CGFormWnd_OnDropDownOpen(ptr, null, (int)(isOpen ? 1 : 0));
            }
            GC.KeepAlive(this);
        }
        public unsafe void DisableProgress([MarshalAs(UnmanagedType.U1)] bool disable)
        {
            // Uses the main host window instance instead of the form, so it works even when the
            // form pointer is null; nothing happens when no instance exists.
            GMainHostWnd* ptr = CGMainHostWnd_Instance_Ex();
            if (ptr != null)
            {
                GMainHostWnd_DisableProgress(ptr, disable ? 1 : 0);
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Pairs with EndUpdate; each checks the form on its own, so with a null form neither one
        /// reaches native code.
        /// </summary>
        public unsafe void BeginUpdate()
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                CContainerFormView_BeginUpdate(ptr);
            }
            GC.KeepAlive(this);
        }
        public unsafe void EndUpdate()
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                CContainerFormView_EndUpdate(ptr);
            }
            GC.KeepAlive(this);
        }
        public unsafe void Repaint()
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                CContainerFormView_Repaint(ptr);
            }
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsInDialogMode()
        {
            // True whenever a main host window instance exists; the form pointer is not consulted.
            if (CGMainHostWnd_Instance_Ex() == null)
            {
                GC.KeepAlive(this);
                return false;
            }
            GC.KeepAlive(this);
            return true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool StartChangeLogging()
        {
            GForm* ptr = m_pForm;
            if (ptr == null)
            {
                return false;
            }
            // True only reports that a form pointer was present, as in StopChangeLogging; no
            // result of the native call is read.
            CContainerFormView_StartChangeLogging(ptr);
            GC.KeepAlive(this);
            return true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool StopChangeLogging()
        {
            GForm* ptr = m_pForm;
            if (ptr == null)
            {
                return false;
            }
            CContainerFormView_StopChangeLogging(ptr);
            GC.KeepAlive(this);
            return true;
        }
        public unsafe void RefreshTrees()
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                CContainerFormView_RefreshTrees(ptr);
            }
            GC.KeepAlive(this);
        }
        public unsafe IDevice GetRefreshHint()
        {
            GForm* ptr = m_pForm;
            if (ptr == null)
            {
                return null;
            }
            // A null form and a missing hint device both give null; otherwise each call wraps the
            // device in a fresh IDevice.
            ElterixDevice* devicePtr = CContainerFormView_GetRefreshHintDevice(ptr);
            if (devicePtr == null)
            {
                GC.KeepAlive(this);
                return null;
            }
            GC.KeepAlive(this);
            return new IDevice(devicePtr);

        }
        public void EndWaitCursor()
        {
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsInDDX()
        {
            // With a null form the method skips the native check and returns false.
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                int result;
                if (CContainerFormView_DDX_Called(ptr) != 0)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
                bool inDDX = (byte)result != 0;
                GC.KeepAlive(this);
                return inDDX;
            }
            GC.KeepAlive(this);
            return false;
        }
        protected unsafe CWnd* GetContainerView()
        {
            GForm* ptr = m_pForm;
            if (ptr == null)
            {
                return null;
            }
            // Reads the 32-bit value stored 32 bytes into the native form object, passes it to
            // GetParent and returns the CWnd found for that parent; the offset must match the
            // native form's layout.
            CWnd* result = CWnd_FromHandlePermanent(GetParent(*(int*)((byte*)ptr + 32)));
            GC.KeepAlive(this);
            return result;
        }
    }
}
