using System;
using System.Drawing;
using System.Windows.Forms;
using DxAPI;

namespace SoldaLin
{
	/// <summary>
	/// The dialog that adds a drawing attribute: its name, its group (one of the groups listed or a
	/// new one), its type and its value (the default value, or this drawing's value in drawing scope).
	/// </summary>
	public class AddDrawingAttrForm : Form
	{
		private readonly TextBox textBoxName = new TextBox { Name = "textBoxName" };
		private readonly ComboBox comboBoxGroup = new ComboBox { Name = "comboBoxGroup" };
		private readonly ComboBox comboBoxType = new ComboBox { Name = "comboBoxType", DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly TextBox textBoxValue = new TextBox { Name = "textBoxValue" };
		private readonly Label labelValue = new Label { Text = "Default value:", AutoSize = true };
		private readonly Button buttonOK = new Button { Name = "buttonOK", Text = "OK" };
		private readonly Button buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };

		public AddDrawingAttrForm()
		{
			Text = "Add Drawing Attribute";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(330, 160);
			AddRow(0, new Label { Text = "Name:", AutoSize = true }, textBoxName);
			AddRow(1, new Label { Text = "Group:", AutoSize = true }, comboBoxGroup);
			AddRow(2, new Label { Text = "Type:", AutoSize = true }, comboBoxType);
			AddRow(3, labelValue, textBoxValue);
			comboBoxType.Items.AddRange(new object[] { DxAPIAttrType.Text, DxAPIAttrType.Int, DxAPIAttrType.YesNo });
			comboBoxType.SelectedIndex = 0;
			buttonOK.Location = new Point(164, 128);
			buttonCancel.Location = new Point(246, 128);
			buttonOK.Click += buttonOK_Click;
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
		}

		private void AddRow(int row, Label label, Control field)
		{
			label.Location = new Point(10, 13 + row * 28);
			field.Location = new Point(100, 10 + row * 28);
			field.Width = 220;
			Controls.Add(label);
			Controls.Add(field);
		}

		/// <summary>Lists the groups (the selected one first chosen) and names the value field by the scope.</summary>
		public void Initialize(ComboBox.ObjectCollection groups, object selectedGroup, bool isDrawingScope)
		{
			comboBoxGroup.Items.Clear();
			foreach (object group in groups)
			{
				comboBoxGroup.Items.Add(group);
			}
			comboBoxGroup.Text = selectedGroup == null ? "" : selectedGroup.ToString();
			labelValue.Text = isDrawingScope ? "Value:" : "Default value:";
		}

		public string AttrName
		{
			get { return textBoxName.Text.Trim(); }
		}

		public string AttrGroupName
		{
			get { return comboBoxGroup.Text.Trim(); }
		}

		public DxAPIAttrType AttrType
		{
			get { return (DxAPIAttrType)comboBoxType.SelectedItem; }
		}

		public string AttrVal
		{
			get { return textBoxValue.Text; }
		}

		/// <summary>An attribute needs a name and a group; a value given must suit the type.</summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			string errMsg = "";
			if (AttrName.Length == 0 || AttrGroupName.Length == 0)
			{
				errMsg = "Enter the attribute's name and group.";
			}
			else if (AttrVal.Length > 0)
			{
				DrawingAttr.IsLegalValue(AttrName, AttrType, AttrVal, ref errMsg);
			}
			if (errMsg.Length > 0)
			{
				MessageBox.Show(this, errMsg, Resource.IDS_SOLBETIA_DESIGN_XPERT, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
