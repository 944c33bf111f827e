/*
 * Wraps two separate Excel application instances, one for template workbooks and one for master
 * workbooks, created together in the constructor and shut down together by Terminate. Callers open
 * a workbook in one instance by path and pick a worksheet by index; OpenTemplateSheet and
 * OpenMasterSheet chain OpenTemplate or OpenMaster with OpenSheet. Each open method catches its
 * own errors and returns null instead of throwing. In this class the instances are quit only in
 * Terminate.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CustomReport
{
    [ProgId("NcExcel_NET.NcExcel")]
    public class NcExcel
    {
        private Excel.Application m_TempApp;
        private Excel.Application m_MasterApp;

        private void Class_Initialize_Renamed()
        {
            // Both instances come from the same CLSID through Activator.CreateInstance, so each is
            // its own application object with its own workbook collection.
            m_TempApp = (Excel.Application)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            m_MasterApp = (Excel.Application)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
        }

        public NcExcel()
        {
            Class_Initialize_Renamed();
        }

        public void Terminate()
        {
            Class_Terminate_Renamed();
        }

        private void Class_Terminate_Renamed()
        {
            // Terminate nulls both fields at the end, so a second call returns here without
            // touching Excel.
            if ( m_TempApp == null )
                return;
            // Alerts are switched off first so that Close and Quit don't stop on a prompt.
            m_TempApp.DisplayAlerts = false;
            Excel.Workbook twb = m_TempApp.ActiveWorkbook;
            if ( twb != null )
            {
                // Only the active workbook of each instance is closed here; Quit then ends the
                // instance itself.
                twb.Close(Missing.Value, Missing.Value, Missing.Value);
                mdlGeneral.NAR(twb);
            }

            twb = null;
            m_TempApp.Quit();
            mdlGeneral.NAR(m_TempApp);
            m_TempApp = null;
            m_MasterApp.DisplayAlerts = false;
            Excel.Workbook mwb = MasterApp.ActiveWorkbook;
            if ( mwb != null )
            {
                mwb.Close(Missing.Value, Missing.Value, Missing.Value);
                mdlGeneral.NAR(mwb);
            }

            m_MasterApp.Quit();
            mdlGeneral.NAR(m_MasterApp);
            m_MasterApp = null;
        }

        public Excel.Application TempApp
        {
            get
            {
                return m_TempApp;
            }
        }

        public Excel.Application MasterApp
        {
            get
            {
                return m_MasterApp;
            }
        }

        /// <summary>
        /// Returns null when the workbook can't be opened or the sheet index fails. The workbook
        /// stays open in the template instance after its reference is passed to mdlGeneral.NAR.
        /// </summary>
        public Excel.Worksheet OpenTemplateSheet(string path, short ind)
        {
            Excel.Worksheet result = null;
            Excel.Workbook wb = OpenTemplate(ref path);
            if ( wb == null )
            {
                return result;
            }
            else
            {
                result = OpenSheet(ref wb, ind);
                mdlGeneral.NAR(wb);
                wb = null;
            }

            return result;
        }

        public Excel.Worksheet OpenMasterSheet(string path, short ind)
        {
            Excel.Worksheet result = null;
            Excel.Workbook wb = OpenMaster(ref path);
            if ( wb == null )
            {
                return result;
            }
            else
            {
                result = OpenSheet(ref wb, ind);
                mdlGeneral.NAR(wb);
                wb = null;
            }

            return result;
        }

        /// <summary>
        /// ind indexes the Excel Sheets collection, which is 1-based, so 1 selects the first sheet.
        /// Any exception from the lookup or the cast to Worksheet yields null.
        /// </summary>
        public Excel.Worksheet OpenSheet(ref Excel.Workbook wb, short ind)
        {
            Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            try
            {
                Excel.Sheets sheets = wb.Sheets;
                Excel.Worksheet sheet = (Excel.Worksheet)sheets[ind];
                mdlGeneral.NAR(sheets);
                return sheet;
            }
            catch ( Exception exc )
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(exc);
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return null;
            }
        }

        /// <summary>
        /// Workbooks.Add with a file path creates a new workbook based on that file rather than
        /// opening the file itself, so the file on disk is not edited. The path is taken by ref but
        /// never changed.
        /// </summary>
        public Excel.Workbook OpenTemplate(ref string Path)
        {
            Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            try
            {
                Excel.Workbooks workbooks = m_TempApp.Workbooks;
                Excel.Workbook workbook = workbooks.Add(Path);
                mdlGeneral.NAR(workbooks);
                return workbook;
            }
            catch ( Exception exc )
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(exc);
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return null;
            }
        }

        /// <summary>
        /// Same steps as OpenTemplate but in the master instance, so master and template workbooks
        /// never share one Excel application.
        /// </summary>
        public Excel.Workbook OpenMaster(ref string Path)
        {
            Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            try
            {
                Excel.Workbooks workbooks = m_MasterApp.Workbooks;
                Excel.Workbook workbook = workbooks.Add(Path);
                mdlGeneral.NAR(workbooks);
                return workbook;
            }
            catch ( Exception exc )
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(exc);
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return null;
            }
        }
    }
}
