using ElterixAPI;
using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using static Module1;

namespace NnetGEventSink
{
    /// <summary>
    /// The members a grid field of the form (AlveRel's grid and field editors) calls on its event
    /// sink: the user's edits, the field's enter, exit and on-show events, the refresh hint after a
    /// change, and the form's commands on the grid's rows (delete, clone, properties, CLR menu
    /// commands). Like the rest of the sink, each answers false, nothing or does nothing when there
    /// is no form.
    /// </summary>
    public partial class NnetEventSink
    {
        private static unsafe int[] Indexes(IEnumerable devices)
        {
            return devices.Cast<object>().Select(d => d is IDevice ? ((IDevice)d).Index : Convert.ToInt32(d)).ToArray();
        }

        private static unsafe ElterixDevice* Native(IDevice device)
        {
            return device == null ? null : device.GetElterixDevice();
        }

        /// <summary>Shows the wait cursor over the form until EndWaitCursor.</summary>
        public unsafe void BeginWaitCursor()
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                CGFormWnd_BeginWaitCursor(ptr);
            }
            GC.KeepAlive(this);
        }

        /// <summary>The sink's field got the focus; with fromGrid the grid, not an editor of it.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool EventFieldEnter([MarshalAs(UnmanagedType.U1)] bool fromGrid)
        {
            GForm* ptr = m_pForm;
            if (ptr == null)
            {
                return false;
            }
            bool result = CGFormWnd_OnFieldEnter(ptr, m_pField, fromGrid ? 1 : 0) != 0;
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The user changed the cell of the field device with that index: the form checks the value
        /// and writes it. The value the cell keeps (the new one, or the old one when refused) is kept
        /// as the last field value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool OnCellChanged(int column, int row, int deviceIndex, string value)
        {
            GForm* ptr = m_pForm;
            if (ptr == null)
            {
                return false;
            }
            string kept;
            bool result = CGFormWnd_OnCellChanged(ptr, m_pField, column, row, deviceIndex, value, out kept) != 0;
            m_strLastValue = kept;
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>The user left the cell: the field's exit event runs.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool OnFieldExit(int column, int row, int deviceIndex, string value)
        {
            GForm* ptr = m_pForm;
            if (ptr == null)
            {
                return false;
            }
            bool result = CGFormWnd_OnFieldExit(ptr, m_pField, column, row, deviceIndex, value) != 0;
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>Checks a value for a field device; with update it is written, with notify the form refreshes after it.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ValidateData(IDevice field, string value, [MarshalAs(UnmanagedType.U1)] bool update, [MarshalAs(UnmanagedType.U1)] bool notify)
        {
            GForm* ptr = m_pForm;
            if (ptr == null || field == null)
            {
                return false;
            }
            bool result = CGFormWnd_ValidateData(ptr, Native(field), value, update ? 1 : 0, notify ? 1 : 0) != 0;
            GC.KeepAlive(field);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>The on-show event of the rows of the devices with these indexes (an ArrayList of ints).</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FireOnShowEvent(ArrayList deviceIndexes)
        {
            GForm* ptr = m_pForm;
            if (ptr == null || deviceIndexes == null)
            {
                return false;
            }
            bool result = CGFormWnd_OnShow(ptr, Indexes(deviceIndexes)) != 0;
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>The on-show event of one row, before a value is pasted into it.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool FireOnShowEvent2(ArrayList args)
        {
            return FireOnShowEvent(args);
        }

        /// <summary>What the grid must refresh after the last change the form made.</summary>
        public unsafe RefreshHint GetRefreshHintType()
        {
            GForm* ptr = m_pForm;
            if (ptr == null)
            {
                return RefreshHint.UNKNOWN;
            }
            RefreshHint result = (RefreshHint)CContainerFormView_GetRefreshHintType(ptr);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>The form shows the item of a field the grid changed again (its trees and toolbar).</summary>
        public unsafe void UpdateItem(IDevice field)
        {
            GForm* ptr = m_pForm;
            if (ptr != null && field != null)
            {
                CGFormWnd_UpdateItem(ptr, Native(field));
            }
            GC.KeepAlive(this);
        }

        /// <summary>The grid's active row now shows this device.</summary>
        public unsafe void ActiveRowChanged(IDevice device)
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                CGFormWnd_ActiveRowChanged(ptr, Native(device));
            }
            GC.KeepAlive(this);
        }

        /// <summary>Deletes the devices of the rows the user removed (an ArrayList of IDevice); false when the form refuses.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DeleteRows(ArrayList devices)
        {
            GForm* ptr = m_pForm;
            if (ptr == null || devices == null)
            {
                return false;
            }
            bool result = CGFormWnd_DeleteRows(ptr, Indexes(devices)) != 0;
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>Clones the device of the grid's active row.</summary>
        public unsafe void Clone()
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                CGFormWnd_Clone(ptr);
            }
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsCloneEnabled()
        {
            return Flag(0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsCloneHidden()
        {
            return Flag(1);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsConfigureEnabled()
        {
            return Flag(2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsRemoveEnabled()
        {
            return Flag(3);
        }

        /// <summary>True when the grid shows its rows flat, without the tree's indents and expand signs.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsDisableHierarchyView()
        {
            return Flag(4);
        }

        private unsafe bool Flag(int which)
        {
            GForm* ptr = m_pForm;
            if (ptr == null)
            {
                return false;
            }
            bool result = CGFormWnd_GetFieldFlag(ptr, m_pField, which) != 0;
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>Opens the properties of a device.</summary>
        public unsafe void OnProperties(IDevice device)
        {
            GForm* ptr = m_pForm;
            if (ptr != null && device != null)
            {
                CGFormWnd_OnProperties(ptr, Native(device));
            }
            GC.KeepAlive(this);
        }

        /// <summary>Runs a CLR menu command of a row's device.</summary>
        public unsafe void OnCallClrMethod(IDevice device, ClrMethodInfo method)
        {
            GForm* ptr = m_pForm;
            if (ptr != null && device != null && method != null)
            {
                CGFormWnd_CallClrMethod(ptr, Native(device), method.ModulePath, method.ClassName, method.MethodName);
            }
            GC.KeepAlive(this);
        }

        /// <summary>The value of one of the field's editors (combo, date, note, multi-select) changed.</summary>
        public unsafe void OnSelChanged()
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                CGFormWnd_OnSelChanged(ptr, m_pField);
            }
            GC.KeepAlive(this);
        }

        /// <summary>Refreshes the whole form.</summary>
        public unsafe void Refresh()
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                CContainerFormView_Refresh(ptr);
            }
            GC.KeepAlive(this);
        }

        /// <summary>The form updates its state (toolbar, menus) after the grid changed.</summary>
        public unsafe void UpdateState()
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                CGFormWnd_RefreshUIToolBar(ptr);
            }
            GC.KeepAlive(this);
        }

        /// <summary>Where (in screen coordinates) a static grid ends after painting, for the fields below it.</summary>
        public unsafe void SetFieldPositionAfterPaint(int x, int y)
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                CGFormWnd_SetFieldPosition(ptr, m_pField, x, y);
            }
            GC.KeepAlive(this);
        }

        /// <summary>The user drags the grid's selection out (the host's drag and drop), from a point of the window with that handle.</summary>
        public unsafe void DoDragAndDrop(int x, int y, int hWnd)
        {
            GForm* ptr = m_pForm;
            if (ptr != null)
            {
                CGFormWnd_DoDragAndDrop(ptr, x, y, hWnd);
            }
            GC.KeepAlive(this);
        }
    }
}
