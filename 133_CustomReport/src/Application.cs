using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.InteropServices;

namespace CustomReport
{
    [ProgId("Application_NET.Application")]
    public partial class Application
    {
        public static frmMain frmMain;
        public static bool fileFormatHasChanged;

        /// <summary>
        /// Will invoke the wizard window from .NET and all necessary initializations.
        /// Make sure to check for "SUCCESS" to assure that the returned values are valid.
        /// </summary>
        /// <returns>true if success</returns>
        public static bool InvokeWizard(ref bool ReturnMenu, ref string Name, ref string FilePath)
        {
            Application app = new Application();
            bool success = app.ShowWizard();
            // Forces a collection once the wizard has closed, before its results are read.
            GC.Collect();
            if (success)
            {
                app.GetMenu(ref ReturnMenu, ref Name);
                FilePath = app.GetFilePath();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Gets the custom menu according to the prefernces that were set in the Wizards "Report Menu" window
        /// </summary>
        public void GetMenu(ref bool ReturnMenu, ref string Name)
        {
            ProjectData.ClearProjectError();
            try
            {
                if (mdlGeneral.m_Succeed)
                {
                    ReturnMenu = mdlGeneral.m_bCraeteMenu;
                    // IIf evaluates both branches, so the menu name is read even when no menu is
                    // wanted; only the flag decides which value is returned.
                    Name = Conversions.ToString(Interaction.IIf(ReturnMenu, mdlGeneral.m_MenuName, ""));
                }
                else
                {
                    ReturnMenu = false;
                    Name = "";
                }
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                ReturnMenu = false;
                Name = "";
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Returns the file path to the output Excel template
        /// </summary>
        public string GetFilePath()
        {
            ProjectData.ClearProjectError();
            try
            {
                string tempFilePath = mdlGeneral.m_OutputTemplatePath;
                // Runs whenever the static flag is set, even if the wizard did not succeed.
                if (fileFormatHasChanged.Equals(true))
                {
                    // Converts the template to the newer format, updating the shared output path
                    // in place; the old-format file is then deleted using the path captured before
                    // the call.
                    ZenraFen.AsposeWrapper.ConvertXltToXltx(ref mdlGeneral.m_OutputTemplatePath);
                    ZenraFen.AsposeWrapper.DeleteFile(tempFilePath);

                }
                // Callers get an empty path unless the wizard succeeded.
                return Conversions.ToString(Interaction.IIf(mdlGeneral.m_Succeed, mdlGeneral.m_OutputTemplatePath, ""));
            }
            catch (Exception exc)
            {
                // Any failure yields an empty path instead of an exception to the COM caller.
                ProjectData.SetProjectError(exc);
                ProjectData.ClearProjectError();
                return "";
            }
        }

        private void Class_Initialize_Renamed()
        {
            // Each new instance resets the shared success flag, so a result from an earlier wizard
            // run is never reported.
            mdlGeneral.m_Succeed = false;
        }

        public Application()
        {
            Class_Initialize_Renamed();
        }
    }
}
