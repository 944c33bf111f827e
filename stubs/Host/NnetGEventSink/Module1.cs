// Stands in for the native half of the NnetGEventSink mixed assembly (034): the C++ functions its
// event sink, advisor fields and QA helper call (decompiled as Module1), working on the host's windows
// (Host.HostMainWindow, Host.HostForm, Host.HostField). Compiled into 034.
using System;
using System.Collections.Generic;
using Host;

internal static unsafe partial class Module1
{
    /// <summary>The host's CGMainHostWnd; a pointer to it names the Host.HostMainWindow.</summary>
    internal struct GMainHostWnd
    {
    }

    // ---- memory and strings

    internal static void* @new(uint size)
    {
        return NativeHeap.Alloc(size);
    }

    internal static void delete(void* p, uint size)
    {
        NativeHeap.Free(p);
    }

    private static char* Str(string s)
    {
        return NativeHeap.Chars(NativeHeap.NewString(s));
    }

    // ---- windows

    internal static GMainHostWnd* CGMainHostWnd_Instance_Ex()
    {
        HostMainWindow main = HostMainWindow.Instance;
        return main == null ? null : (GMainHostWnd*)main.Pointer();
    }

    internal static CWnd* AfxGetMainWnd()
    {
        return (CWnd*)CGMainHostWnd_Instance_Ex();
    }

    internal static CWnd* CWnd_FromHandlePermanent(int hWnd)
    {
        HostWindow w = HostWindow.FromHandle(hWnd);
        return w == null ? null : (CWnd*)w.Pointer();
    }

    internal static int GetParent(int hWnd)
    {
        HostWindow w = HostWindow.FromHandle(hWnd);
        return w == null || w.Parent == null ? 0 : w.Parent.Handle;
    }

    /// <summary>PostMessage to a window: only the main window has a message queue here; 1 when queued.</summary>
    internal static int PostMessageW(int hWnd, uint message, MenuCommandPath* wParam, int lParam)
    {
        // Only a handle that names the main window gets the message; for any other window, even an
        // existing one, this stub returns 0. Win32 PostMessage, by contrast, posts to the queue of
        // whichever thread created the window.
        HostMainWindow main = HostWindow.FromHandle(hWnd) as HostMainWindow;
        // lParam is dropped here: only the message and wParam are handed on. Win32 delivers lParam
        // with the message.
        return main != null && main.Post(message, (IntPtr)wParam) ? 1 : 0;
    }

    internal static MenuCommandPath* MenuCommandPath_Construct(MenuCommandPath* p, string path)
    {
        p->Path = NativeHeap.NewString(path);
        return p;
    }

    private static int Hwnd(HostWindow w)
    {
        return w == null ? 0 : w.Handle;
    }

    private static HostMainWindow Main(GMainHostWnd* p)
    {
        return NativeHeap.Get<HostMainWindow>(p);
    }

    internal static void GMainHostWnd_DisableProgress(GMainHostWnd* p, int disable)
    {
        HostMainWindow main = Main(p);
        if (main != null) main.ProgressDisabled = disable != 0;
    }

    /// <summary>A control of the main window by id; with a second id (not empty), the control so named inside it.</summary>
    internal static int GMainHostWnd_FindControl(GMainHostWnd* p, char* id, char* id2)
    {
        HostMainWindow main = Main(p);
        HostWindow found = main == null ? null : main.Find(new string(id));
        if (found != null && id2 != null && *id2 != '\0') found = found.Find(new string(id2));
        return Hwnd(found);
    }

    internal static int GMainHostWnd_GetAddQuantityEdit(GMainHostWnd* p)
    {
        return Main(p) == null ? 0 : Hwnd(Main(p).AddQuantityEdit);
    }

    internal static int GMainHostWnd_GetNavigationCombo(GMainHostWnd* p)
    {
        return Main(p) == null ? 0 : Hwnd(Main(p).NavigationCombo);
    }

    internal static int GMainHostWnd_GetNavigationTree(GMainHostWnd* p)
    {
        return Main(p) == null ? 0 : Hwnd(Main(p).NavigationTree);
    }

    /// <summary>The form open in the main window, or null.</summary>
    internal static GForm* GMainHostWnd_GetActiveForm(GMainHostWnd* p)
    {
        HostMainWindow main = Main(p);
        return main == null || main.Form == null ? null : (GForm*)main.Form.Pointer();
    }

    // ---- the form and its view

    private static HostForm Form(GForm* p)
    {
        return NativeHeap.Get<HostForm>(p);
    }

    internal static int CForm_IsRemove(GForm* p)
    {
        HostForm f = Form(p);
        return f != null && f.Removable ? 1 : 0;
    }

    internal static int CForm_IsEnabled(GForm* p)
    {
        HostForm f = Form(p);
        return f != null && f.Enabled ? 1 : 0;
    }

    internal static int CForm_IsUpdateUI(GForm* p)
    {
        HostForm f = Form(p);
        return f != null && f.UpdateUI ? 1 : 0;
    }

    internal static void CGFormWnd_RefreshUIToolBar(GForm* p)
    {
        HostForm f = Form(p);
        if (f != null) f.ToolbarRefreshes++;
    }

    internal static void CGFormWnd_OnDropDownOpen(GForm* p, void* control, int open)
    {
        HostForm f = Form(p);
        if (f != null) f.DropDownOpen = open != 0;
    }

    internal static void CContainerFormView_BeginUpdate(GForm* p)
    {
        HostForm f = Form(p);
        if (f != null) f.UpdateDepth++;
    }

    /// <summary>Ends an update; the view repaints when the outermost one ends.</summary>
    internal static void CContainerFormView_EndUpdate(GForm* p)
    {
        HostForm f = Form(p);
        if (f == null || f.UpdateDepth == 0) return;
        if (--f.UpdateDepth == 0) f.Repaints++;
    }

    /// <summary>Repaints the view, unless an update is running (it repaints at its end).</summary>
    internal static void CContainerFormView_Repaint(GForm* p)
    {
        HostForm f = Form(p);
        if (f != null && f.UpdateDepth == 0) f.Repaints++;
    }

    internal static void CContainerFormView_StartChangeLogging(GForm* p)
    {
        HostForm f = Form(p);
        if (f != null) f.ChangeLogging = true;
    }

    internal static void CContainerFormView_StopChangeLogging(GForm* p)
    {
        HostForm f = Form(p);
        if (f != null) f.ChangeLogging = false;
    }

    internal static void CContainerFormView_RefreshTrees(GForm* p)
    {
        HostForm f = Form(p);
        if (f != null) f.TreeRefreshes++;
    }

    internal static ElterixDevice* CContainerFormView_GetRefreshHintDevice(GForm* p)
    {
        HostForm f = Form(p);
        return f == null || f.RefreshHint == null ? null : (ElterixDevice*)NativeHeap.Ptr(f.RefreshHint);
    }

    internal static int CContainerFormView_DDX_Called(GForm* p)
    {
        HostForm f = Form(p);
        return f != null && f.InDDX ? 1 : 0;
    }

    // ---- advisor tabs and fields

    internal static int CForm_GetTabCount(GForm* p)
    {
        HostForm f = Form(p);
        return f == null ? 0 : f.Tabs.Count;
    }

    internal static char* CForm_GetTabName(GForm* p, int tab)
    {
        return Str(Form(p).Tabs[tab].Name);
    }

    /// <summary>The index of the selected tab, or -1.</summary>
    internal static int CForm_GetSelectedTab(GForm* p)
    {
        HostForm f = Form(p);
        return f == null ? -1 : f.Tabs.IndexOf(f.SelectedTab);
    }

    internal static int CForm_SelectTab(GForm* p, int tab)
    {
        HostForm f = Form(p);
        return f != null && tab >= 0 && tab < f.Tabs.Count && f.SelectTab(f.Tabs[tab].Name) ? 1 : 0;
    }

    internal static int CForm_GetTabFieldCount(GForm* p, int tab)
    {
        return Form(p).Tabs[tab].Fields.Count;
    }

    internal static GField* CForm_GetTabField(GForm* p, int tab, int index)
    {
        return (GField*)Form(p).Tabs[tab].Fields[index].Pointer();
    }

    internal static GField* CForm_FindField(GForm* p, char* id)
    {
        HostForm f = Form(p);
        HostField field = f == null ? null : f.Find(new string(id)) as HostField;
        return field == null ? null : (GField*)field.Pointer();
    }

    private static HostField Field(GField* p)
    {
        return NativeHeap.Get<HostField>(p);
    }

    internal static char* GField_GetName(GField* p)
    {
        return Str(Field(p).Name);
    }

    internal static int GField_GetType(GField* p)
    {
        return Field(p).Kind;
    }

    internal static int GField_GetRowCount(GField* p)
    {
        return Field(p).Rows.Count;
    }

    internal static int GField_GetCellText(GField* p, int column, int row, char** text)
    {
        string cell = HostField.Cell(Field(p).Rows, column, row);
        if (cell == null) return 0;
        *text = Str(cell);
        return 1;
    }

    internal static int GField_SetCellText(GField* p, int column, int row, char* text)
    {
        return Field(p).SetCell(column, row, new string(text)) ? 1 : 0;
    }

    /// <summary>How many values the cell's drop-down offers, or -1 when the cell has none.</summary>
    internal static int GField_GetDropDownCount(GField* p, int column, int row)
    {
        List<string> values;
        HostField f = Field(p);
        return HostField.Cell(f.Rows, column, row) != null && f.DropDowns.TryGetValue(column, out values) ? values.Count : -1;
    }

    internal static char* GField_GetDropDownItem(GField* p, int column, int row, int index)
    {
        return Str(Field(p).DropDowns[column][index]);
    }

    internal static int GField_SelectDropDownValue(GField* p, int column, int row, char* value)
    {
        HostField f = Field(p);
        return f.DropDowns.ContainsKey(column) && f.SetCell(column, row, new string(value)) ? 1 : 0;
    }

    internal static int GField_GetActionList(GField* p)
    {
        return Hwnd(Field(p).ActionList);
    }

    internal static int GField_GetEnhancedTree(GField* p)
    {
        return Hwnd(Field(p).EnhancedTree);
    }

    internal static int GField_GetBottomTable(GField* p)
    {
        return Hwnd(Field(p).BottomTable);
    }

    internal static int GField_GetActionRowCount(GField* p)
    {
        return Field(p).ActionRows.Count;
    }

    internal static int GField_GetActionCellText(GField* p, int column, int row, char** text)
    {
        string cell = HostField.Cell(Field(p).ActionRows, column, row);
        if (cell == null) return 0;
        *text = Str(cell);
        return 1;
    }

    internal static int GField_SelectActionCell(GField* p, int column, int row)
    {
        HostField f = Field(p);
        if (HostField.Cell(f.ActionRows, column, row) == null) return 0;
        f.SelectedActionCell[0] = column;
        f.SelectedActionCell[1] = row;
        return 1;
    }
}
