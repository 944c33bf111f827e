/*
 * Shows a fixed-size dialog that asks the user to save the current Visio document before
 * conversion. Save asks the document shared through mVExport to save itself, and Cancel ends the
 * whole application. The Cancel and Save property setters attach the click handlers when
 * InitializeComponent assigns the buttons, so no other wiring step is needed. After saving, the
 * form closes itself only if the document reports that it is saved. Any other outcome shows a
 * message and ends the application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace VExportNIF
{
	[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	class Form3 : Form
	{
		
		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// Disposing is true only on an explicit Dispose call; the container then disposes
			// ToolTip1 along with any other component it owns.
			if (Disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form3));
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Cancel = new System.Windows.Forms.Button();
            this.Save = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Cancel
            // 
            this.Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.Cancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Cancel.Location = new System.Drawing.Point(200, 72);
            this.Cancel.Name = "Cancel";
            this.Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Cancel.Size = new System.Drawing.Size(89, 25);
            this.Cancel.TabIndex = 2;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = false;
            // 
            // Save
            // 
            this.Save.BackColor = System.Drawing.SystemColors.Control;
            this.Save.Cursor = System.Windows.Forms.Cursors.Default;
            this.Save.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Save.Location = new System.Drawing.Point(96, 72);
            this.Save.Name = "Save";
            this.Save.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Save.Size = new System.Drawing.Size(89, 25);
            this.Save.TabIndex = 1;
            this.Save.Text = "&Save";
            this.Save.UseVisualStyleBackColor = false;
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Location = new System.Drawing.Point(16, 24);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(345, 25);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "In order to convert your doucument to NIF, you must first save it. Do you wish to" +
    " save your document now?";
            // 
            // Form3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(384, 114);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Save);
            this.Controls.Add(this.Label1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(203, 244);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form3";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Save Current Document";
            this.ResumeLayout(false);

		}
		/// <summary>
		/// Each control sits in a private field behind a virtual property whose setter is
		/// Synchronized, so assignment locks on the form instance.
		/// </summary>
		private System.Windows.Forms.Button _Cancel;
		
		public virtual System.Windows.Forms.Button Cancel
		{
			get
			{
				return _Cancel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// The handler is detached from the old button before the new one is stored, so
				// replacing a button never leaves two subscriptions firing Cancel_Click.
				EventHandler eventHandler = Cancel_Click;
				if (_Cancel != null)
				{
					_Cancel.Click -= eventHandler;
				}
				_Cancel = value;
				if (_Cancel != null)
				{
					_Cancel.Click += eventHandler;
				}
			}
		}
		private System.Windows.Forms.Button _Save;
		
		public virtual System.Windows.Forms.Button Save
		{
			get
			{
				return _Save;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = Save_Click;
				if (_Save != null)
				{
					_Save.Click -= eventHandler;
				}
				_Save = value;
				if (_Save != null)
				{
					_Save.Click += eventHandler;
				}
			}
		}
		private System.Windows.Forms.Label _Label1;
		
		public virtual System.Windows.Forms.Label Label1
		{
			get
			{
				return _Label1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label1 = value;
			}
		}
		public Form3()
		{
			InitializeComponent();
		}
		private void Cancel_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Ends the application outright rather than just closing this dialog, so declining to
			// save abandons the conversion.
			Microsoft.VisualBasic.CompilerServices.ProjectData.EndApp();
		}
		private void Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int lAttempt = 0;
            Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            bool whileTestResult1, whileTestResult2;
            try
            {
                {
                    // The Visio application's alert response is set to 1 only for the duration of
                    // the Save call.
                    mVExport.appVisio.AlertResponse = 1;
                    if (mVExport.VisioDoc != null)
                        mVExport.VisioDoc.Save();
                    // The stored alertRsp is restored before Saved is checked, so the setting is
                    // put back whether or not the save succeeded.
                    mVExport.appVisio.AlertResponse = mVExport.alertRsp;
                    if (mVExport.VisioDoc.Saved)
                    {
                        Close();
                    }
                    else
                    {
                        // lAttempt is still 0 here, so this branch runs every time the document is
                        // left unsaved.
                        whileTestResult1 = (lAttempt < 1000);
                        if (whileTestResult1)
                        {
                            lAttempt = 1000;
                            mVExport.appVisio.AlertResponse = mVExport.alertRsp;
                            Microsoft.VisualBasic.Interaction.MsgBox("Save the document as a Visio file, and then try again.", MsgBoxStyle.OkOnly, "Convert to NIF");
                            Microsoft.VisualBasic.CompilerServices.ProjectData.EndApp();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception from the save or the Saved check lands here. It is recorded in the
                // VB Err state, then the same message is shown and the application ends.
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(exc);
                whileTestResult2 = (lAttempt < 1000);
                if (whileTestResult2)
                {
                    lAttempt = 1000;
                    mVExport.appVisio.AlertResponse = mVExport.alertRsp;
                    Microsoft.VisualBasic.Interaction.MsgBox("Save the document as a Visio file, and then try again.", MsgBoxStyle.OkOnly, "Convert to NIF");
                    Microsoft.VisualBasic.CompilerServices.ProjectData.EndApp();
                }
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }
		}
	}
}
