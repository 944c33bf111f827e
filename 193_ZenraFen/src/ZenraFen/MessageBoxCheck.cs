/*
 * Yes/No dialog with a "Do not show again" check box; the constructor sets the message and the
 * caption. Each button stores the check box state in ShowAgain and its answer in Result before
 * closing, so callers read those properties after the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenraFen
{
  public class MessageBoxCheck : Form
  {
    #region Fields

    private Button buttonNo;
    private Button buttonYes;
    private CheckBox checkBoxShowAgain;
    private Label labelText;
    private Panel panel1;
    private System.ComponentModel.IContainer components = null;

    #endregion Fields

    #region Constructors

    public MessageBoxCheck(string text, string caption)
    {
      InitializeComponent();
      labelText.Text = text;
      this.Text = caption;

    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// True when the "Do not show again" box was checked at the button click; stays false if the
    /// form is closed another way.
    /// </summary>
    public bool ShowAgain { get; set; }

    public DialogResult Result { get; set; }

    #endregion Properties

    #region Methods

    private void buttonYes_Click(object sender, EventArgs e)
    {
      ShowAgain = checkBoxShowAgain.Checked;
      Result = DialogResult.Yes;
      this.Close();
    }

    private void buttonNo_Click(object sender, EventArgs e)
    {
      ShowAgain = checkBoxShowAgain.Checked;
      Result = DialogResult.No;
      this.Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.buttonNo = new Button();
      this.buttonYes = new Button();
      this.checkBoxShowAgain = new CheckBox();
      this.labelText = new Label();
      this.panel1 = new Panel();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonNo
      // 
      this.buttonNo.Location = new Point(730, 26);
      this.buttonNo.Margin = new Padding(6, 6, 6, 6);
      this.buttonNo.Name = "buttonNo";
      this.buttonNo.Size = new Size(150, 44);
      this.buttonNo.TabIndex = 0;
      this.buttonNo.Text = "No";
      this.buttonNo.UseVisualStyleBackColor = true;
      this.buttonNo.Click += new EventHandler(this.buttonNo_Click);
      // 
      // buttonYes
      // 
      this.buttonYes.Location = new Point(568, 26);
      this.buttonYes.Margin = new Padding(6, 6, 6, 6);
      this.buttonYes.Name = "buttonYes";
      this.buttonYes.Size = new Size(150, 44);
      this.buttonYes.TabIndex = 1;
      this.buttonYes.Text = "Yes";
      this.buttonYes.UseVisualStyleBackColor = true;
      this.buttonYes.Click += new EventHandler(this.buttonYes_Click);
      // 
      // checkBoxShowAgain
      // 
      this.checkBoxShowAgain.AutoSize = true;
      this.checkBoxShowAgain.Location = new Point(6, 26);
      this.checkBoxShowAgain.Margin = new Padding(6, 6, 6, 6);
      this.checkBoxShowAgain.Name = "checkBoxShowAgain";
      this.checkBoxShowAgain.Size = new Size(222, 29);
      this.checkBoxShowAgain.TabIndex = 2;
      this.checkBoxShowAgain.Text = "Do not show again";
      this.checkBoxShowAgain.UseVisualStyleBackColor = true;
      // 
      // labelText
      // 
      this.labelText.AutoSize = true;
      this.labelText.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.labelText.Location = new Point(9, 21);
      this.labelText.Margin = new Padding(6, 0, 6, 0);
      this.labelText.Name = "labelText";
      this.labelText.Size = new Size(79, 29);
      this.labelText.TabIndex = 3;
      this.labelText.Text = "label1";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.buttonNo);
      this.panel1.Controls.Add(this.checkBoxShowAgain);
      this.panel1.Controls.Add(this.buttonYes);
      this.panel1.Dock = DockStyle.Bottom;
      this.panel1.Location = new Point(0, 90);
      this.panel1.Margin = new Padding(6, 6, 6, 6);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(908, 88);
      this.panel1.TabIndex = 4;
      // 
      // MessageBoxCheck
      // 
      this.AutoScaleDimensions = new SizeF(192F, 192F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.AutoSize = true;
      this.ClientSize = new Size(908, 178);
      this.Controls.Add(this.labelText);
      this.Controls.Add(this.panel1);
      this.Margin = new Padding(6, 6, 6, 6);
      this.MaximizeBox = false;
      this.MaximumSize = new Size(934, 249);
      this.MinimizeBox = false;
      this.MinimumSize = new Size(934, 249);
      this.Name = "MessageBoxCheck";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion Methods
  }
}
