/*
 * Progress window for a NIF import: on load it shows the path from mVImport.NIFPath and sets both
 * percentage boxes to "0%". The Abort button and the Escape key both go through Command1_Click.
 * That handler asks for confirmation unless mUtils.gSilent is set. On Yes it closes the NIF file,
 * resets AlertResponse, closes the form and ends the application. FormClosing cancels any close
 * whose reason is UserClosing.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VImportNIF.My;
using ImportNIF;
namespace VImportNIF
{
    partial class fProgBar
    {
        /// <summary>
        /// The form events are attached before InitializeComponent; the Abort button's Click is
        /// attached by the Command1 property setter when InitializeComponent assigns that property.
        /// </summary>
        public fProgBar()
        {
            Activated += fProgBar_Activated;
            Load += fProgBar_Load;
            KeyPress += fProgBar_KeyPress;
            FormClosing += fProgBar_FormClosing;
            InitializeComponent();
        }

        public System.Windows.Forms.ToolTip ToolTip1;
        private void Command1_Click(object eventSender, EventArgs eventArgs)
        {
            object Answer;
            // In silent mode no prompt is shown and the quit counts as confirmed.
            if (mUtils.gSilent)
            {
                Answer = MsgBoxResult.Yes;
            }
            else
            {
                var argmsg = "Are you sure you want to quit the process?";
                MsgBoxStyle argStyle = Constants.vbQuestion | Constants.vbYesNo;
                string argTitle = "Quit NIF Import";
                Answer = mUtils.ShowMessage(ref argmsg, ref argStyle, ref argTitle);
            }

            // Answer is an object, so the check uses Visual Basic late-bound equality; any answer
            // but Yes returns with nothing changed.
            if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(Answer, MsgBoxResult.Yes, false)))
            {
                mVImport.CloseNifFile();
                mVImport.appObj.AlertResponse = 0;
                Close();
                ProjectData.EndApp();
            }
        }

        private void fProgBar_Activated(object eventSender, EventArgs eventArgs)
        {
            Activate();
        }

        private void fProgBar_Load(object eventSender, EventArgs eventArgs)
        {
            Text1.Text = mVImport.NIFPath;
            Text2.Text = Conversions.ToString(0) + "%";
            Text3.Text = Conversions.ToString(0) + "%";
        }
        private void fProgBar_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            // The code is kept as an int so character codes above 32767 are held without a cast.
            int KeyAscii = Strings.Asc(eventArgs.KeyChar);
            // KeyPreview lets the form see Escape before its controls do, and Escape takes the
            // same confirmation path as the Abort button.
            if (KeyAscii == (int)Keys.Escape)
                Command1_Click(Command1, new EventArgs());
            eventArgs.KeyChar = Strings.Chr(KeyAscii);
            // A code of 0 marks the key as handled so no control receives it; other keys pass on
            // unchanged.
            if (KeyAscii == 0)
                eventArgs.Handled = true;
        }

        private void fProgBar_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
        {
            int Cancel = eventArgs.Cancel ? 1 : 0;
            System.Windows.Forms.CloseReason UnloadMode = eventArgs.CloseReason;
            // Example: the user closes the window from the title bar, so the reason is
            // UserClosing, Cancel becomes -1, and eventArgs.Cancel ends up true; any other reason
            // keeps the incoming Cancel value.
            if (UnloadMode == System.Windows.Forms.CloseReason.UserClosing)
                Cancel = -1;
            eventArgs.Cancel = Cancel != 0;
        }
    }
}
