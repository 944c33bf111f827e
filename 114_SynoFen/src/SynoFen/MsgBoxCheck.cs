using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SynoFen
{
	/// <summary>
	/// Message box with a "don't show again" check box. Once checked, the answer is kept under
	/// HKCU\regPath as regKey and later calls return defaultResult without asking.
	/// </summary>
	internal class MsgBoxCheck
	{
		public DialogResult Show(string regPath, string regKey, DialogResult defaultResult, string checkText,
			string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath))
			{
				if (key != null && key.GetValue(regKey) is int kept && kept != 0)
					return defaultResult;
			}

			using (Form form = new Form())
			{
				form.Text = caption;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterScreen;
				form.MinimizeBox = form.MaximizeBox = false;
				// As in a message box, a Yes/No question has no close box: one of the buttons answers it.
				form.ControlBox = buttons != MessageBoxButtons.YesNo;
				form.ClientSize = new Size(380, 150);
				PictureBox picture = new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32),
					Image = (icon == MessageBoxIcon.Warning ? SystemIcons.Warning : SystemIcons.Information).ToBitmap() };
				Label label = new Label { Location = new Point(56, 12), Size = new Size(312, 72), Text = message };
				CheckBox check = new CheckBox { Location = new Point(56, 88), AutoSize = true, Text = checkText };
				form.Controls.AddRange(new Control[] { picture, label, check });
				DialogResult[] results = buttons == MessageBoxButtons.YesNo ? new[] { DialogResult.Yes, DialogResult.No }
					: buttons == MessageBoxButtons.OKCancel ? new[] { DialogResult.OK, DialogResult.Cancel } : new[] { DialogResult.OK };
				for (int i = 0; i < results.Length; i++)
				{
					Button button = new Button { Text = results[i].ToString(), DialogResult = results[i],
						Location = new Point(form.ClientSize.Width - 90 * (results.Length - i), 115), Size = new Size(80, 24) };
					form.Controls.Add(button);
					if (results[i] == defaultResult)
						form.AcceptButton = button;
				}
				DialogResult result = form.ShowDialog();
				if (check.Checked)
				{
					using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath))
						key.SetValue(regKey, 1, RegistryValueKind.DWord);
				}
				return result;
			}
		}
	}
}
