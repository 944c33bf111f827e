/*
 * A link-style page for a format dialog, with a link-type combo with icons, a connection-protocol
 * list, a live preview, a reset button and a set-as-default checkbox. Every method reads or writes
 * the GStyle of the shared FormatShapeForm.Init instance and returns early when there is no form,
 * and most handlers also return early when the form has no shape. InitControls loads the controls
 * from that style. The handlers write user choices back, enable the form's Apply button and
 * repaint the preview, which draws fso.Shape using the current style. Reset writes the style to
 * the form's shapes, or to the document style, inside one application action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZenviNo;

namespace SoldaLin
{
	/// <summary>
	/// Summary description for LinkControl.
	/// </summary>
	public class LinkControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.PictureBox pictureBoxPreview;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox checkBoxIsProfessionalLink;
		private ZenviNo.ImagedCombo comboBoxLinkType;
        private System.Windows.Forms.ComboBox comboBoxConnProtocol;
		private System.Windows.Forms.Button buttonResetToDefault;
        private System.Windows.Forms.CheckBox checkBoxSetAsDefault;

		public LinkControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			InitLinkTypesCombo();
		}

        /// <summary>
        /// Combo indexes 0 to 8 follow the image list order and are cast straight to
        /// DxAPILinkConnType when a type is picked, while InitControls casts LinkConnType back to
        /// an index. Adding or reordering entries here therefore changes which type each index maps
        /// to.
        /// </summary>
        private void InitLinkTypesCombo()
        {
            ImageList imageList = new ImageList();        
            imageList.Images.Add(SoldaLin.Resource.TYPE_HTV);
            comboBoxLinkType.Items.Add(new ComboBoxExItem("Horizontal to Vertical", 0));
            imageList.Images.Add(SoldaLin.Resource.TYPE_VTH);
            comboBoxLinkType.Items.Add(new ComboBoxExItem("Vertical to Horizontal", 1));
            imageList.Images.Add(SoldaLin.Resource.TYPE_HTH);
            comboBoxLinkType.Items.Add(new ComboBoxExItem("Horizontal to Horizontal", 2));
            imageList.Images.Add(SoldaLin.Resource.TYPE_VTV);
            comboBoxLinkType.Items.Add(new ComboBoxExItem("Vertical to Vertical", 3));
            imageList.Images.Add(SoldaLin.Resource.TYPE_AIR);
            comboBoxLinkType.Items.Add(new ComboBoxExItem("Airline", 4));
            imageList.Images.Add(SoldaLin.Resource.TYPE_LIGHTNING);
            comboBoxLinkType.Items.Add(new ComboBoxExItem("Lightning", 5));
            imageList.Images.Add(SoldaLin.Resource.TYPE_CURVE);
            comboBoxLinkType.Items.Add(new ComboBoxExItem("Curve", 6));
            imageList.Images.Add(SoldaLin.Resource.TYPE_SINE);
            comboBoxLinkType.Items.Add(new ComboBoxExItem("Sine", 7));
            imageList.Images.Add(SoldaLin.Resource.TYPE_SMART);
            comboBoxLinkType.Items.Add(new ComboBoxExItem("Smart Connector", 8));

            comboBoxLinkType.ImageList = imageList;
        }
        
        /// <summary>
        /// Requires FormatShapeForm.Init to be set. A fuzzy link type leaves the combo unselected.
        /// Setting SelectedIndex can raise SelectedIndexChanged, which enables Apply and rebuilds
        /// the preview link shape.
        /// </summary>
        public void InitControls()
        {
            FormatShapeForm fso = FormatShapeForm.Init;
            if (fso == null)
                return;

            // link connector type
            if (fso.GStyle.IsFuzzyProp(DxAPI.GraphicStyle.DxAPIStyleProp.Style_LinkConnType) == false)
                comboBoxLinkType.SelectedIndex = (int)fso.GStyle.LinkConnType;

            checkBoxIsProfessionalLink.Checked = fso.GStyle.LinkIsProfessional;

            // The protocol list is cleared and refilled on every call, which drops any earlier
            // selection.
            string[] connItems = fso.GStyle.ConnectionTypeItems;
            comboBoxConnProtocol.Items.Clear();
            comboBoxConnProtocol.Items.AddRange(connItems);
            string protocol;
            // The protocol can't be changed for professional links.
            comboBoxConnProtocol.Enabled = !fso.GStyle.LinkIsProfessional;
            protocol = fso.GStyle.SelectedProtocol;

            // link protocol
            if (fso.GStyle.IsFuzzyProp(DxAPI.GraphicStyle.DxAPIStyleProp.Style_LinkProtocol) == false)
            {
                // An empty protocol leaves no selection. Otherwise the protocol is appended to the
                // items and selected, which raises SelectedIndexChanged and writes it back to
                // LinkProtocol.
                if (protocol.Equals(String.Empty))
                    comboBoxConnProtocol.SelectedIndex = -1;
                else
                {
                    comboBoxConnProtocol.Items.Add(protocol);
                    comboBoxConnProtocol.SelectedItem = protocol;
                }
            }
            else // disable 'Set As Default' when LinkProtocol property is mixed
            {
                checkBoxSetAsDefault.Enabled = false;
                buttonResetToDefault.Enabled = false;
            }
            pictureBoxPreview.Refresh();
        }

        /// <summary>
        /// Scales the preview's client size by the viewport-to-window extent ratio. Example: a
        /// width of 104 with viewport 200 and window 100 gives 104 * 200 / 100 = 208.
        /// </summary>
        public Rectangle GetCustPreviewRect()
        {
            Rectangle pictBoxRect = pictureBoxPreview.ClientRectangle;

            Size viewportExtents = DxAPI.Drawing.GetViewportExt();
            Size windowExtents = DxAPI.Drawing.GetWindowExt();
            
            pictBoxRect.Width = (int)((float)pictBoxRect.Width * (float)viewportExtents.Width / windowExtents.Width);
            pictBoxRect.Height = (int)((float)pictBoxRect.Height * (float)viewportExtents.Height / windowExtents.Height);

            return pictBoxRect;            
        }

        private void pictureBoxPreview_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            FormatShapeForm fso = FormatShapeForm.Init;
            if (fso == null || fso.Shape == null)
                return;

            // The shadow style and the whole GStyle are pushed onto the preview shape before every
            // draw, so the preview reflects the latest edits.
            fso.GStyle.GShadowStyle = fso.GShadowStyle;
            fso.Shape.GStyle = fso.GStyle;

            Rectangle shapeRect = pictureBoxPreview.ClientRectangle;
            // With the designer's 104x104 box, the shape is drawn in a 74x74 rectangle at (15,
            // 15).
            shapeRect.Inflate(-15,-15); // define clientrectangle with some offset margin        
            fso.Shape.Draw(e.Graphics, shapeRect);
        }

        private void comboBoxLinkStyle_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            FormatShapeForm fso = FormatShapeForm.Init;
            if (fso == null || fso.Shape == null)
                return;

            fso.ApplyButtonEnabled = true;
            // The cast depends on the index order set in InitLinkTypesCombo. CreateLinkShape then
            // rebuilds the preview shape for the new type.
            fso.GStyle.LinkConnType = (DxAPI.DxAPILinkConnType)comboBoxLinkType.SelectedIndex;
            fso.CreateLinkShape(fso.GStyle.LinkConnType);
            pictureBoxPreview.Refresh();
        }

        /// <summary>
        /// Resets the links of the application selection and writes the style to each of
        /// fso.Shapes, or to the document style when that is null, inside one "DxAPIGraphicStyle"
        /// action. It then reloads the form's line properties and this page's controls from the
        /// reset style.
        /// </summary>
        private void buttonResetToDefault_Click(object sender, System.EventArgs e)
        {
            FormatShapeForm fso = FormatShapeForm.Init;   
            if (fso == null || fso.Shape == null)
                return;

            fso.ApplyButtonEnabled = true;

            DxAPI.Application appObj = DxAPI.Application.ActiveApplication;

            if (appObj == null)
                return;

            // reset links of the selection
            ElterixAPI.Collection gSelection = appObj.Selection;
            if (gSelection != null)
                fso.GStyle.ResetLinks(gSelection);

            // without shapes set the document style, otherwise apply to the shapes
            appObj.BeginAction("DxAPIGraphicStyle");
            if (fso.Shapes == null)
                DxAPI.GraphicStyle.SetDocStyle(fso.GStyle);
            else
                foreach (DxAPI.Shape sp in fso.Shapes)
                    sp.GStyle = fso.GStyle;
            appObj.EndAction("DxAPIGraphicStyle");

            checkBoxSetAsDefault.Checked = false;
            fso.InitLineProperties();
            InitControls();
            pictureBoxPreview.Refresh();
        }

        private void comboBoxConnProtocol_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            FormatShapeForm fso = FormatShapeForm.Init;
            if (fso == null || fso.Shape == null)
                return;

            string selectedProtocol = String.Empty;
            // When nothing is selected, for example after InitControls clears the list,
            // LinkProtocol is left unchanged.
            if (comboBoxConnProtocol.SelectedItem == null)
                return;
            selectedProtocol = comboBoxConnProtocol.SelectedItem.ToString();
            fso.ApplyButtonEnabled = true;
            fso.GStyle.LinkProtocol = selectedProtocol;
            // Refreshing the whole control also repaints the preview.
            this.Refresh();
        }

        public bool SetAsDefault
        {
            get
            {
                // A checked but disabled box reads false. InitControls disables it when the
                // protocol is mixed.
                return (checkBoxSetAsDefault.Checked && checkBoxSetAsDefault.Enabled);
            }
            set
            {
                checkBoxSetAsDefault.Checked = value;
            }
        }
        
        /// <summary>
        /// The protocol combo must have a selected item, since ToString is called on it unchecked.
        /// The checkbox is cleared after the default is stored.
        /// </summary>
        public void SetAsProtocolDefault()
        {
            FormatShapeForm fso = FormatShapeForm.Init;
            if (fso == null || fso.Shape == null)
                return;

            string selectedProtocol = String.Empty;
            selectedProtocol = comboBoxConnProtocol.SelectedItem.ToString();
            fso.GStyle.SetAsLinkDefault(selectedProtocol);
            checkBoxSetAsDefault.Checked = false;
        }

        /// <summary>
        /// Only enables Apply; the default itself is stored through SetAsProtocolDefault.
        /// </summary>
        private void checkBoxSetAsDefault_CheckedChanged(object sender, System.EventArgs e)
        {
            FormatShapeForm fso = FormatShapeForm.Init;
            if (fso == null || fso.Shape == null)
                return;

            fso.ApplyButtonEnabled = true;
        }      

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxIsProfessionalLink = new System.Windows.Forms.CheckBox();
            this.comboBoxConnProtocol = new System.Windows.Forms.ComboBox();
            this.buttonResetToDefault = new System.Windows.Forms.Button();
            this.checkBoxSetAsDefault = new System.Windows.Forms.CheckBox();
            this.comboBoxLinkType = new ZenviNo.ImagedCombo();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBoxPreview);
            this.groupBox1.Location = new System.Drawing.Point(350, 110);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(110, 123);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Preview";
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.BackColor = System.Drawing.Color.White;
            this.pictureBoxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxPreview.InitialImage = null;
            this.pictureBoxPreview.Location = new System.Drawing.Point(3, 16);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(104, 104);
            this.pictureBoxPreview.TabIndex = 7;
            this.pictureBoxPreview.TabStop = false;
            this.pictureBoxPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPreview_Paint);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Connection:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "LinkType:";
            // 
            // checkBoxIsProfessionalLink
            // 
            this.checkBoxIsProfessionalLink.AutoSize = true;
            this.checkBoxIsProfessionalLink.Enabled = false;
            this.checkBoxIsProfessionalLink.Location = new System.Drawing.Point(6, 96);
            this.checkBoxIsProfessionalLink.Name = "checkBoxIsProfessionalLink";
            this.checkBoxIsProfessionalLink.Size = new System.Drawing.Size(106, 17);
            this.checkBoxIsProfessionalLink.TabIndex = 18;
            this.checkBoxIsProfessionalLink.TabStop = false;
            this.checkBoxIsProfessionalLink.Text = "Professional Link";
            this.checkBoxIsProfessionalLink.UseVisualStyleBackColor = true;
            // 
            // comboBoxConnProtocol
            // 
            this.comboBoxConnProtocol.DropDownHeight = 200;
            this.comboBoxConnProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConnProtocol.FormattingEnabled = true;
            this.comboBoxConnProtocol.IntegralHeight = false;
            this.comboBoxConnProtocol.Location = new System.Drawing.Point(76, 53);
            this.comboBoxConnProtocol.Name = "comboBoxConnProtocol";
            this.comboBoxConnProtocol.Size = new System.Drawing.Size(150, 21);
            this.comboBoxConnProtocol.TabIndex = 1;
            this.comboBoxConnProtocol.SelectedIndexChanged += new System.EventHandler(this.comboBoxConnProtocol_SelectedIndexChanged);
            // 
            // buttonResetToDefault
            // 
            this.buttonResetToDefault.Location = new System.Drawing.Point(6, 176);
            this.buttonResetToDefault.Name = "buttonResetToDefault";
            this.buttonResetToDefault.Size = new System.Drawing.Size(106, 23);
            this.buttonResetToDefault.TabIndex = 3;
            this.buttonResetToDefault.Text = "Reset To Default";
            this.buttonResetToDefault.UseVisualStyleBackColor = true;
            this.buttonResetToDefault.Click += new System.EventHandler(this.buttonResetToDefault_Click);
            // 
            // checkBoxSetAsDefault
            // 
            this.checkBoxSetAsDefault.AutoSize = true;
            this.checkBoxSetAsDefault.Location = new System.Drawing.Point(6, 136);
            this.checkBoxSetAsDefault.Name = "checkBoxSetAsDefault";
            this.checkBoxSetAsDefault.Size = new System.Drawing.Size(94, 17);
            this.checkBoxSetAsDefault.TabIndex = 2;
            this.checkBoxSetAsDefault.Text = "Set As Default";
            this.checkBoxSetAsDefault.UseVisualStyleBackColor = true;
            this.checkBoxSetAsDefault.CheckedChanged += new System.EventHandler(this.checkBoxSetAsDefault_CheckedChanged);
            // 
            // comboBoxLinkType
            // 
            this.comboBoxLinkType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxLinkType.DropDownHeight = 150;
            this.comboBoxLinkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLinkType.FormattingEnabled = true;
            this.comboBoxLinkType.ImageList = null;
            this.comboBoxLinkType.IntegralHeight = false;
            this.comboBoxLinkType.Location = new System.Drawing.Point(76, 13);
            this.comboBoxLinkType.MaxDropDownItems = 6;
            this.comboBoxLinkType.Name = "comboBoxLinkType";
            this.comboBoxLinkType.Size = new System.Drawing.Size(150, 21);
            this.comboBoxLinkType.TabIndex = 0;
            this.comboBoxLinkType.SelectedIndexChanged += new System.EventHandler(this.comboBoxLinkStyle_SelectedIndexChanged);
            // 
            // LinkControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxSetAsDefault);
            this.Controls.Add(this.buttonResetToDefault);
            this.Controls.Add(this.comboBoxConnProtocol);
            this.Controls.Add(this.comboBoxLinkType);
            this.Controls.Add(this.checkBoxIsProfessionalLink);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Name = "LinkControl";
            this.Size = new System.Drawing.Size(472, 258);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
