using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using static Microsoft.VisualBasic.Compatibility.VB6.Support;

namespace CustomReport
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Opens the wizard on its first step, for a new report: the log started, the filter lists filled and the
        /// other steps' panels moved out of sight.
        /// </summary>
        private void frmMain_Load(object eventSender, EventArgs eventArgs)
        {
            m_AfterInit = false;
            InitMembersRelations();
            mdlGeneral.ErrLog = new NdLog();
            string logPath = Path.GetTempPath().TrimEnd('/', '\\') + mdlConstants.C_LOG_FILE;
            string header = mdlConstants.C_APP_NAME;
            mdlGeneral.ErrLog.CreateLog(ref logPath, ref header);
            cmbFilterBOM.Items.AddRange(new object[] { "All", "Yes", "No" });
            cmbFilterWO.Items.AddRange(new object[] { "All", "Yes", "No" });
            for (short i = STEP_1; i < NUM_STEPS; i++)
                PicWiz[i].Left = (int)Math.Round(TwipsToPixelsX(-10000d));
            optNewReport.Checked = true;
            short step = STEP_0, direction = DIR_NONE;
            SetStep(ref step, ref direction);
            m_AfterInit = true;
        }

        /// <summary>The wizard's title names the step shown; help opens on that step's topic.</summary>
        private void SetCaption(ref short nStep)
        {
            Text = mdlConstants.C_APP_NAME + " - Step " + (nStep + 1) + " of " + NUM_STEPS;
            HelpContxt = (short)(HELP_BASE + nStep);
        }

        /// <summary>
        /// Lets the user pick an Excel template (one that may not be there yet, for a new template): the dialog
        /// opens in InitDir, or in the folder of InitName, on InitName. The file chosen, or "" when cancelled.
        /// </summary>
        private string OpenExcelFileBrowser(ref string Title, ref string InitName, ref string InitDir)
        {
            dlgBrowseTemplateOpen.Title = Title;
            dlgBrowseTemplateOpen.Filter = "Excel templates (*.xltx;*.xltm;*.xlt)|*.xltx;*.xltm;*.xlt|All files (*.*)|*.*";
            dlgBrowseTemplateOpen.CheckFileExists = false;
            dlgBrowseTemplateOpen.InitialDirectory = string.IsNullOrEmpty(InitDir) ? Path.GetDirectoryName(InitName ?? "") : InitDir;
            dlgBrowseTemplateOpen.FileName = Path.GetFileName(InitName ?? "");
            return dlgBrowseTemplateOpen.ShowDialog(this) == DialogResult.OK ? dlgBrowseTemplateOpen.FileName : "";
        }

        /// <summary>Writes the template as it stands and opens it in Excel, for its styles, logo and the like.</summary>
        private void cmdEditTemplate_Click(object eventSender, EventArgs eventArgs)
        {
            if (!mdlGeneral.OnFinish())
                return;
            try
            {
                Process.Start(new ProcessStartInfo(mdlGeneral.m_OutputTemplatePath) { UseShellExecute = true });
            }
            catch (Win32Exception)
            {
                Interaction.MsgBox("The template was saved as " + mdlGeneral.m_OutputTemplatePath + "; Excel could not be started to edit it.", MsgBoxStyle.Information, mdlConstants.C_APP_NAME);
            }
        }
    }
}
