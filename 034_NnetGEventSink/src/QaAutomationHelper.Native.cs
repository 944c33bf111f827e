using System;
using System.Runtime.InteropServices;
using static Module1;

namespace NnetGEventSink
{
    public partial class QaAutomationHelper
    {
        //find a control of the main window by its identifier; with a second identifier (not empty),
        //the control so named inside the first one
        // @return the control's window handle, or zero when there is no main window or no such control
        public unsafe IntPtr FindControl(string strID, string strID2)
        {
            GMainHostWnd* pMain = CGMainHostWnd_Instance_Ex();
            if (pMain == null || strID == null)
            {
                return IntPtr.Zero;
            }
            fixed (char* pID = strID, pID2 = strID2)
            {
                return new IntPtr(GMainHostWnd_FindControl(pMain, pID, pID2));
            }
        }

        public unsafe IntPtr GetAddQuantityEdit()
        {
            GMainHostWnd* pMain = CGMainHostWnd_Instance_Ex();
            return pMain == null ? IntPtr.Zero : new IntPtr(GMainHostWnd_GetAddQuantityEdit(pMain));
        }

        public unsafe IntPtr GetNavigationCombo()
        {
            GMainHostWnd* pMain = CGMainHostWnd_Instance_Ex();
            return pMain == null ? IntPtr.Zero : new IntPtr(GMainHostWnd_GetNavigationCombo(pMain));
        }

        public unsafe IntPtr GetNavigationTree()
        {
            GMainHostWnd* pMain = CGMainHostWnd_Instance_Ex();
            return pMain == null ? IntPtr.Zero : new IntPtr(GMainHostWnd_GetNavigationTree(pMain));
        }

        //the action list of the dynamic table field strID; zero for other fields
        public unsafe IntPtr GetActionList(string strID)
        {
            GField* pField = FindField(strID);
            return pField == null ? IntPtr.Zero : new IntPtr(GField_GetActionList(pField));
        }

        //the tree of the enhanced table field strID; zero for other fields
        public unsafe IntPtr GetEnhancedFieldTree(string strID)
        {
            GField* pField = FindField(strID);
            return pField == null ? IntPtr.Zero : new IntPtr(GField_GetEnhancedTree(pField));
        }

        //the bottom table of the enhanced table field strID; zero for other fields
        public unsafe IntPtr GetEnhancedFieldBottomTable(string strID)
        {
            GField* pField = FindField(strID);
            return pField == null ? IntPtr.Zero : new IntPtr(GField_GetBottomTable(pField));
        }

        //the field strID of the active form, or null
        public unsafe AdvisorField FindAdvisorField(string strID)
        {
            return AdvisorField.Create(FindField(strID));
        }

        //the tabs of the active form's advisor, each with its table fields; null without a form or tabs
        public unsafe IDxAdvisorNodes AdvisorTabs
        {
            get
            {
                GForm* pForm = ActiveForm();
                int nTabs = pForm == null ? 0 : CForm_GetTabCount(pForm);
                if (nTabs == 0)
                {
                    return null;
                }
                int nSelected = CForm_GetSelectedTab(pForm);
                DxAdvisorNodes pNodes = new DxAdvisorNodes();
                for (int i = 0; i < nTabs; i++)
                {
                    DxAdvisorNode pNode = new DxAdvisorNode(new string(CForm_GetTabName(pForm, i)), i == nSelected);
                    DxAdvisorGrids pGrids = new DxAdvisorGrids();
                    int nFields = CForm_GetTabFieldCount(pForm, i);
                    for (int j = 0; j < nFields; j++)
                    {
                        IDxAdvisorGrid pGrid = AdvisorField.Create(CForm_GetTabField(pForm, i, j)) as IDxAdvisorGrid;
                        if (pGrid != null)
                        {
                            pGrids.Add(pGrid);
                        }
                    }
                    pNode.Grids = pGrids;
                    pNodes.Add(pNode);
                    if (i == nSelected)
                    {
                        pNodes.Selected = pNode;
                    }
                }
                return pNodes;
            }
        }

        //select the advisor tab of that name (case ignored)
        // @return tells if the tab was found and selected
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SelectAdvisorTab(string strName)
        {
            GForm* pForm = ActiveForm();
            int nTabs = pForm == null ? 0 : CForm_GetTabCount(pForm);
            for (int i = 0; i < nTabs; i++)
            {
                if (string.Equals(new string(CForm_GetTabName(pForm, i)), strName, StringComparison.OrdinalIgnoreCase))
                {
                    return CForm_SelectTab(pForm, i) != 0;
                }
            }
            return false;
        }

        private unsafe GForm* ActiveForm()
        {
            GMainHostWnd* pMain = CGMainHostWnd_Instance_Ex();
            return pMain == null ? null : GMainHostWnd_GetActiveForm(pMain);
        }

        private unsafe GField* FindField(string strID)
        {
            GForm* pForm = ActiveForm();
            if (pForm == null || strID == null)
            {
                return null;
            }
            fixed (char* pID = strID)
            {
                return CForm_FindField(pForm, pID);
            }
        }
    }
}
