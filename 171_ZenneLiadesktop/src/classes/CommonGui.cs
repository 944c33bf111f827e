/*
 * Puts WinForms and process calls behind ICommonGui, so the synchronizer and the login action can
 * set the cursor, show message boxes, open a URL and show a custom question dialog through one
 * interface. Each member passes its arguments straight on to MessageBox, Cursor.Current,
 * Process.Start or the dialog form.
 */
using ZenneLia.desktop.interfaces;
using QuaraVo.ui;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace ZenneLia.desktop.classes
{
   [ExcludeFromCodeCoverage]
    public class CommonGui:ICommonGui
    {
        /// <summary>
        /// This property can only be written. Assigning it sets the static Cursor.Current.
        /// </summary>
        public Cursor Cursor
        {
            set
            {
                Cursor.Current = value;
            }
        }

        public void ShowMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            MessageBox.Show(owner,text,caption,buttons,icon);
        }

        public void OpenUrlInBrowser(string url)
        {
            Process.Start(url);
        }

        public DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogResult dialogResult = MessageBox.Show(text,caption,buttons,icon);
            return dialogResult;
        }

        public DialogResult ShowCustomQuestionMessageBoxWithoutCloseButton(Form owner, string message, string caption, CustomQuestionMessageBoxWithoutCloseButton.Mode mode = CustomQuestionMessageBoxWithoutCloseButton.Mode.Yes_No, string yesText = "Yes", string noText = "No", string cancelText = "Cancel")
        {
            // ShowDialog is called without an owner, so the owner reaches the form only through
            // its constructor. The call blocks until a button is chosen and then returns that
            // button's result.
            CustomQuestionMessageBoxWithoutCloseButton form = new CustomQuestionMessageBoxWithoutCloseButton(owner, caption, message, mode, yesText, noText, cancelText, true);
            DialogResult res = form.ShowDialog();
            return res;
        }

    }
}
