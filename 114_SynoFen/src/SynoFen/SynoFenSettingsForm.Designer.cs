namespace SynoFen
{
	partial class SynoFenSettingsForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.Label labelMax;
			System.Windows.Forms.Label labelMin;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SynoFenSettingsForm ) );
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageGeneral = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.checkBoxLayoutProtectedObjects = new System.Windows.Forms.CheckBox();
			this.checkBoxLayoutHiddenObjects = new System.Windows.Forms.CheckBox();
			this.checkBoxDetectDisconnectedNodes = new System.Windows.Forms.CheckBox();
			this.checkBoxDisconnectedNodes = new System.Windows.Forms.CheckBox();
			this.checkBoxLayoutShapes = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.hScrollBarComponentsSpacing = new HScrollBarEx();
			this.checkBoxDetectComponents = new System.Windows.Forms.CheckBox();
			this.labelComponentsSpacing = new System.Windows.Forms.Label();
			this.tabPagePage = new System.Windows.Forms.TabPage();
			this.pageSettings = new PageSettingsControl();
			this.tabPageLayoutStyle = new System.Windows.Forms.TabPage();
			this.layoutSettings = new LayoutSettingsControl();
			this.tabPageLabeling = new System.Windows.Forms.TabPage();
			this.labelsSettings = new LabelsSettingsControl();
			this.tabPageDebug = new System.Windows.Forms.TabPage();
			this.checkBoxIncrementalLayout = new System.Windows.Forms.CheckBox();
			this.checkBoxGenerateTSLogFiles = new System.Windows.Forms.CheckBox();
			this.checkBoxGenerateOutputSvg = new System.Windows.Forms.CheckBox();
			this.checkBoxGenerateInputSvg = new System.Windows.Forms.CheckBox();
			this.checkBoxGenerateOutputTsl = new System.Windows.Forms.CheckBox();
			this.checkBoxGenerateInputTsl = new System.Windows.Forms.CheckBox();
			this.buttonRun = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonResetDefaults = new System.Windows.Forms.Button();
			labelMax = new System.Windows.Forms.Label();
			labelMin = new System.Windows.Forms.Label();
			this.tabControl.SuspendLayout();
			this.tabPageGeneral.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPagePage.SuspendLayout();
			this.tabPageLayoutStyle.SuspendLayout();
			this.tabPageLabeling.SuspendLayout();
			this.tabPageDebug.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelMax
			// 
			labelMax.Font = new System.Drawing.Font( "Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			labelMax.Location = new System.Drawing.Point( 214, 39 );
			labelMax.Name = "labelMax";
			labelMax.Size = new System.Drawing.Size( 31, 18 );
			labelMax.TabIndex = 2;
			labelMax.Text = "Max";
			// 
			// labelMin
			// 
			labelMin.Font = new System.Drawing.Font( "Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			labelMin.Location = new System.Drawing.Point( 85, 39 );
			labelMin.Name = "labelMin";
			labelMin.Size = new System.Drawing.Size( 26, 18 );
			labelMin.TabIndex = 1;
			labelMin.Text = "Min";
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add( this.tabPageGeneral );
			this.tabControl.Controls.Add( this.tabPagePage );
			this.tabControl.Controls.Add( this.tabPageLayoutStyle );
			this.tabControl.Controls.Add( this.tabPageLabeling );
			this.tabControl.Controls.Add( this.tabPageDebug );
			this.tabControl.Location = new System.Drawing.Point( 5, 2 );
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size( 333, 345 );
			this.tabControl.TabIndex = 4;
			// 
			// tabPageGeneral
			// 
			this.tabPageGeneral.Controls.Add( this.groupBox3 );
			this.tabPageGeneral.Controls.Add( this.groupBox2 );
			this.tabPageGeneral.Location = new System.Drawing.Point( 4, 22 );
			this.tabPageGeneral.Name = "tabPageGeneral";
			this.tabPageGeneral.Padding = new System.Windows.Forms.Padding( 3 );
			this.tabPageGeneral.Size = new System.Drawing.Size( 325, 319 );
			this.tabPageGeneral.TabIndex = 3;
			this.tabPageGeneral.Text = "General";
			this.tabPageGeneral.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.groupBox3.Controls.Add( this.checkBoxLayoutProtectedObjects );
			this.groupBox3.Controls.Add( this.checkBoxLayoutHiddenObjects );
			this.groupBox3.Controls.Add( this.checkBoxDetectDisconnectedNodes );
			this.groupBox3.Controls.Add( this.checkBoxDisconnectedNodes );
			this.groupBox3.Controls.Add( this.checkBoxLayoutShapes );
			this.groupBox3.Location = new System.Drawing.Point( 3, 95 );
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size( 319, 143 );
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Apply layout to";
			// 
			// checkBoxLayoutProtectedObjects
			// 
			this.checkBoxLayoutProtectedObjects.AutoSize = true;
			this.checkBoxLayoutProtectedObjects.Location = new System.Drawing.Point( 6, 118 );
			this.checkBoxLayoutProtectedObjects.Name = "checkBoxLayoutProtectedObjects";
			this.checkBoxLayoutProtectedObjects.Size = new System.Drawing.Size( 109, 17 );
			this.checkBoxLayoutProtectedObjects.TabIndex = 4;
			this.checkBoxLayoutProtectedObjects.Text = "Protected objects";
			this.checkBoxLayoutProtectedObjects.UseVisualStyleBackColor = true;
			// 
			// checkBoxLayoutHiddenObjects
			// 
			this.checkBoxLayoutHiddenObjects.AutoSize = true;
			this.checkBoxLayoutHiddenObjects.Location = new System.Drawing.Point( 6, 94 );
			this.checkBoxLayoutHiddenObjects.Name = "checkBoxLayoutHiddenObjects";
			this.checkBoxLayoutHiddenObjects.Size = new System.Drawing.Size( 97, 17 );
			this.checkBoxLayoutHiddenObjects.TabIndex = 3;
			this.checkBoxLayoutHiddenObjects.Text = "Hidden objects";
			this.checkBoxLayoutHiddenObjects.UseVisualStyleBackColor = true;
			// 
			// checkBoxDetectDisconnectedNodes
			// 
			this.checkBoxDetectDisconnectedNodes.AutoSize = true;
			this.checkBoxDetectDisconnectedNodes.Location = new System.Drawing.Point( 25, 69 );
			this.checkBoxDetectDisconnectedNodes.Name = "checkBoxDetectDisconnectedNodes";
			this.checkBoxDetectDisconnectedNodes.Size = new System.Drawing.Size( 104, 17 );
			this.checkBoxDetectDisconnectedNodes.TabIndex = 2;
			this.checkBoxDetectDisconnectedNodes.Text = "Arrange in group";
			this.checkBoxDetectDisconnectedNodes.UseVisualStyleBackColor = true;
			// 
			// checkBoxDisconnectedNodes
			// 
			this.checkBoxDisconnectedNodes.AutoSize = true;
			this.checkBoxDisconnectedNodes.Location = new System.Drawing.Point( 6, 46 );
			this.checkBoxDisconnectedNodes.Name = "checkBoxDisconnectedNodes";
			this.checkBoxDisconnectedNodes.Size = new System.Drawing.Size( 129, 17 );
			this.checkBoxDisconnectedNodes.TabIndex = 1;
			this.checkBoxDisconnectedNodes.Text = "Disconnected objects";
			this.checkBoxDisconnectedNodes.UseVisualStyleBackColor = true;
			this.checkBoxDisconnectedNodes.CheckedChanged += new System.EventHandler( this.checkBoxDisconnectedNodes_CheckedChanged );
			// 
			// checkBoxLayoutShapes
			// 
			this.checkBoxLayoutShapes.AutoSize = true;
			this.checkBoxLayoutShapes.Location = new System.Drawing.Point( 6, 23 );
			this.checkBoxLayoutShapes.Name = "checkBoxLayoutShapes";
			this.checkBoxLayoutShapes.Size = new System.Drawing.Size( 129, 17 );
			this.checkBoxLayoutShapes.TabIndex = 0;
			this.checkBoxLayoutShapes.Text = "Non-devices (shapes)";
			this.checkBoxLayoutShapes.UseVisualStyleBackColor = true;
			this.checkBoxLayoutShapes.CheckedChanged += new System.EventHandler( this.checkBoxLayoutShapes_CheckedChanged );
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.groupBox2.Controls.Add( this.hScrollBarComponentsSpacing );
			this.groupBox2.Controls.Add( this.checkBoxDetectComponents );
			this.groupBox2.Controls.Add( this.labelComponentsSpacing );
			this.groupBox2.Controls.Add( labelMax );
			this.groupBox2.Controls.Add( labelMin );
			this.groupBox2.Location = new System.Drawing.Point( 3, 3 );
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size( 319, 86 );
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Spacing";
			// 
			// hScrollBarComponentsSpacing
			// 
			this.hScrollBarComponentsSpacing.LargeChange = 20;
			this.hScrollBarComponentsSpacing.Location = new System.Drawing.Point( 88, 57 );
			this.hScrollBarComponentsSpacing.Maximum = 400;
			this.hScrollBarComponentsSpacing.Name = "hScrollBarComponentsSpacing";
			this.hScrollBarComponentsSpacing.Size = new System.Drawing.Size( 151, 16 );
			this.hScrollBarComponentsSpacing.TabIndex = 4;
			// 
			// checkBoxDetectComponents
			// 
			this.checkBoxDetectComponents.AutoSize = true;
			this.checkBoxDetectComponents.Location = new System.Drawing.Point( 6, 19 );
			this.checkBoxDetectComponents.Name = "checkBoxDetectComponents";
			this.checkBoxDetectComponents.Size = new System.Drawing.Size( 178, 17 );
			this.checkBoxDetectComponents.TabIndex = 0;
			this.checkBoxDetectComponents.Text = "Arrange connected components";
			this.checkBoxDetectComponents.UseVisualStyleBackColor = true;
			this.checkBoxDetectComponents.CheckedChanged += new System.EventHandler( this.checkBoxDetectComponents_CheckedChanged );
			// 
			// labelComponentsSpacing
			// 
			this.labelComponentsSpacing.Location = new System.Drawing.Point( 35, 57 );
			this.labelComponentsSpacing.Margin = new System.Windows.Forms.Padding( 0 );
			this.labelComponentsSpacing.Name = "labelComponentsSpacing";
			this.labelComponentsSpacing.Size = new System.Drawing.Size( 53, 13 );
			this.labelComponentsSpacing.TabIndex = 3;
			this.labelComponentsSpacing.Text = "Spacing: ";
			// 
			// tabPagePage
			// 
			this.tabPagePage.Controls.Add( this.pageSettings );
			this.tabPagePage.Location = new System.Drawing.Point( 4, 22 );
			this.tabPagePage.Name = "tabPagePage";
			this.tabPagePage.Padding = new System.Windows.Forms.Padding( 3 );
			this.tabPagePage.Size = new System.Drawing.Size( 325, 319 );
			this.tabPagePage.TabIndex = 4;
			this.tabPagePage.Text = "Page";
			this.tabPagePage.UseVisualStyleBackColor = true;
			// 
			// pageSettings
			// 
			this.pageSettings.AutoSize = true;
			this.pageSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.pageSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pageSettings.Location = new System.Drawing.Point( 3, 3 );
			this.pageSettings.Name = "pageSettings";
			this.pageSettings.Size = new System.Drawing.Size( 319, 313 );
			this.pageSettings.TabIndex = 0;
			// 
			// tabPageLayoutStyle
			// 
			this.tabPageLayoutStyle.Controls.Add( this.layoutSettings );
			this.tabPageLayoutStyle.Location = new System.Drawing.Point( 4, 22 );
			this.tabPageLayoutStyle.Name = "tabPageLayoutStyle";
			this.tabPageLayoutStyle.Padding = new System.Windows.Forms.Padding( 3 );
			this.tabPageLayoutStyle.Size = new System.Drawing.Size( 325, 319 );
			this.tabPageLayoutStyle.TabIndex = 5;
			this.tabPageLayoutStyle.Text = "Style";
			this.tabPageLayoutStyle.UseVisualStyleBackColor = true;
			// 
			// layoutSettings
			// 
			this.layoutSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutSettings.layoutQualityCircular = 1;
			this.layoutSettings.layoutQualityHierarchical = 1;
			this.layoutSettings.layoutQualityOrthogonal = 1;
			this.layoutSettings.layoutQualitySymmetric = 1;
			this.layoutSettings.layoutType = 0;
			this.layoutSettings.Location = new System.Drawing.Point( 3, 3 );
			this.layoutSettings.Name = "layoutSettings";
			this.layoutSettings.Size = new System.Drawing.Size( 319, 313 );
			this.layoutSettings.TabIndex = 0;
			// 
			// tabPageLabeling
			// 
			this.tabPageLabeling.Controls.Add( this.labelsSettings );
			this.tabPageLabeling.Location = new System.Drawing.Point( 4, 22 );
			this.tabPageLabeling.Name = "tabPageLabeling";
			this.tabPageLabeling.Padding = new System.Windows.Forms.Padding( 3 );
			this.tabPageLabeling.Size = new System.Drawing.Size( 325, 319 );
			this.tabPageLabeling.TabIndex = 7;
			this.tabPageLabeling.Text = "Labels";
			this.tabPageLabeling.UseVisualStyleBackColor = true;
			// 
			// labelsSettings
			// 
			this.labelsSettings.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelsSettings.Location = new System.Drawing.Point( 3, 3 );
			this.labelsSettings.Name = "labelsSettings";
			this.labelsSettings.Size = new System.Drawing.Size( 319, 319 );
			this.labelsSettings.TabIndex = 0;
			// 
			// tabPageDebug
			// 
			this.tabPageDebug.Controls.Add( this.checkBoxIncrementalLayout );
			this.tabPageDebug.Controls.Add( this.checkBoxGenerateTSLogFiles );
			this.tabPageDebug.Controls.Add( this.checkBoxGenerateOutputSvg );
			this.tabPageDebug.Controls.Add( this.checkBoxGenerateInputSvg );
			this.tabPageDebug.Controls.Add( this.checkBoxGenerateOutputTsl );
			this.tabPageDebug.Controls.Add( this.checkBoxGenerateInputTsl );
			this.tabPageDebug.Location = new System.Drawing.Point( 4, 22 );
			this.tabPageDebug.Name = "tabPageDebug";
			this.tabPageDebug.Padding = new System.Windows.Forms.Padding( 3 );
			this.tabPageDebug.Size = new System.Drawing.Size( 325, 319 );
			this.tabPageDebug.TabIndex = 6;
			this.tabPageDebug.Text = "Debug";
			this.tabPageDebug.UseVisualStyleBackColor = true;
			// 
			// checkBoxIncrementalLayout
			// 
			this.checkBoxIncrementalLayout.AutoSize = true;
			this.checkBoxIncrementalLayout.Location = new System.Drawing.Point( 16, 263 );
			this.checkBoxIncrementalLayout.Name = "checkBoxIncrementalLayout";
			this.checkBoxIncrementalLayout.Size = new System.Drawing.Size( 116, 17 );
			this.checkBoxIncrementalLayout.TabIndex = 5;
			this.checkBoxIncrementalLayout.Text = "Incremental Layout";
			this.checkBoxIncrementalLayout.UseVisualStyleBackColor = true;
			// 
			// checkBoxGenerateTSLogFiles
			// 
			this.checkBoxGenerateTSLogFiles.AutoSize = true;
			this.checkBoxGenerateTSLogFiles.Location = new System.Drawing.Point( 16, 151 );
			this.checkBoxGenerateTSLogFiles.Name = "checkBoxGenerateTSLogFiles";
			this.checkBoxGenerateTSLogFiles.Size = new System.Drawing.Size( 174, 17 );
			this.checkBoxGenerateTSLogFiles.TabIndex = 4;
			this.checkBoxGenerateTSLogFiles.Text = "Generate SoldeTro Log files";
			this.checkBoxGenerateTSLogFiles.UseVisualStyleBackColor = true;
			// 
			// checkBoxGenerateOutputSvg
			// 
			this.checkBoxGenerateOutputSvg.AutoSize = true;
			this.checkBoxGenerateOutputSvg.Location = new System.Drawing.Point( 16, 46 );
			this.checkBoxGenerateOutputSvg.Name = "checkBoxGenerateOutputSvg";
			this.checkBoxGenerateOutputSvg.Size = new System.Drawing.Size( 125, 17 );
			this.checkBoxGenerateOutputSvg.TabIndex = 3;
			this.checkBoxGenerateOutputSvg.Text = "Generate Output.svg";
			this.checkBoxGenerateOutputSvg.UseVisualStyleBackColor = true;
			// 
			// checkBoxGenerateInputSvg
			// 
			this.checkBoxGenerateInputSvg.AutoSize = true;
			this.checkBoxGenerateInputSvg.Location = new System.Drawing.Point( 16, 23 );
			this.checkBoxGenerateInputSvg.Name = "checkBoxGenerateInputSvg";
			this.checkBoxGenerateInputSvg.Size = new System.Drawing.Size( 117, 17 );
			this.checkBoxGenerateInputSvg.TabIndex = 2;
			this.checkBoxGenerateInputSvg.Text = "Generate Input.svg";
			this.checkBoxGenerateInputSvg.UseVisualStyleBackColor = true;
			// 
			// checkBoxGenerateOutputTsl
			// 
			this.checkBoxGenerateOutputTsl.AutoSize = true;
			this.checkBoxGenerateOutputTsl.Location = new System.Drawing.Point( 16, 110 );
			this.checkBoxGenerateOutputTsl.Name = "checkBoxGenerateOutputTsl";
			this.checkBoxGenerateOutputTsl.Size = new System.Drawing.Size( 118, 17 );
			this.checkBoxGenerateOutputTsl.TabIndex = 1;
			this.checkBoxGenerateOutputTsl.Text = "Generate Output.tsl";
			this.checkBoxGenerateOutputTsl.UseVisualStyleBackColor = true;
			// 
			// checkBoxGenerateInputTsl
			// 
			this.checkBoxGenerateInputTsl.AutoSize = true;
			this.checkBoxGenerateInputTsl.Location = new System.Drawing.Point( 16, 87 );
			this.checkBoxGenerateInputTsl.Name = "checkBoxGenerateInputTsl";
			this.checkBoxGenerateInputTsl.Size = new System.Drawing.Size( 110, 17 );
			this.checkBoxGenerateInputTsl.TabIndex = 0;
			this.checkBoxGenerateInputTsl.Text = "Generate Input.tsl";
			this.checkBoxGenerateInputTsl.UseVisualStyleBackColor = true;
			// 
			// buttonRun
			// 
			this.buttonRun.Image = ( (System.Drawing.Image)( resources.GetObject( "buttonRun.Image" ) ) );
			this.buttonRun.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonRun.Location = new System.Drawing.Point( 277, 353 );
			this.buttonRun.Name = "buttonRun";
			this.buttonRun.Size = new System.Drawing.Size( 61, 23 );
			this.buttonRun.TabIndex = 0;
			this.buttonRun.Text = "Run";
			this.buttonRun.UseVisualStyleBackColor = true;
			this.buttonRun.Click += new System.EventHandler( this.buttonRun_Click );
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point( 210, 353 );
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size( 61, 23 );
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point( 143, 353 );
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size( 61, 23 );
			this.buttonSave.TabIndex = 2;
			this.buttonSave.Text = "Save";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler( this.buttonSave_Click );
			// 
			// buttonResetDefaults
			// 
			this.buttonResetDefaults.Location = new System.Drawing.Point( 5, 353 );
			this.buttonResetDefaults.Name = "buttonResetDefaults";
			this.buttonResetDefaults.Size = new System.Drawing.Size( 95, 23 );
			this.buttonResetDefaults.TabIndex = 1;
			this.buttonResetDefaults.Text = "Reset to Default";
			this.buttonResetDefaults.UseVisualStyleBackColor = true;
			this.buttonResetDefaults.Click += new System.EventHandler( this.buttonResetDefaults_Click );
			// 
			// SynoFenSettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size( 341, 386 );
			this.Controls.Add( this.buttonResetDefaults );
			this.Controls.Add( this.buttonRun );
			this.Controls.Add( this.buttonCancel );
			this.Controls.Add( this.buttonSave );
			this.Controls.Add( this.tabControl );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SynoFenSettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Advanced Layout Settings";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler( this.SynoFenSettingsForm_HelpButtonClicked );
			this.Activated += new System.EventHandler( this.SynoFenSettingsForm_Activated );
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.SynoFenSettingsForm_FormClosed );
			this.Load += new System.EventHandler( this.SynoFenSettingsForm_Load );
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler( this.SynoFenSettingsForm_HelpRequested );
			this.tabControl.ResumeLayout( false );
			this.tabPageGeneral.ResumeLayout( false );
			this.groupBox3.ResumeLayout( false );
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout( false );
			this.groupBox2.PerformLayout();
			this.tabPagePage.ResumeLayout( false );
			this.tabPagePage.PerformLayout();
			this.tabPageLayoutStyle.ResumeLayout( false );
			this.tabPageLabeling.ResumeLayout( false );
			this.tabPageDebug.ResumeLayout( false );
			this.tabPageDebug.PerformLayout();
			this.ResumeLayout( false );
		}

		#endregion

		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.Button buttonRun;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonResetDefaults;
		private System.Windows.Forms.TabPage tabPageGeneral;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox checkBoxLayoutHiddenObjects;
		private System.Windows.Forms.CheckBox checkBoxDetectDisconnectedNodes;
		private System.Windows.Forms.CheckBox checkBoxDisconnectedNodes;
		private System.Windows.Forms.CheckBox checkBoxLayoutShapes;
		private System.Windows.Forms.Label labelComponentsSpacing;
		private System.Windows.Forms.CheckBox checkBoxDetectComponents;
		private System.Windows.Forms.TabPage tabPagePage;
		private System.Windows.Forms.GroupBox groupBox2;
		private HScrollBarEx hScrollBarComponentsSpacing;
		private System.Windows.Forms.TabPage tabPageLayoutStyle;
		private LayoutSettingsControl layoutSettings;
		private System.Windows.Forms.CheckBox checkBoxLayoutProtectedObjects;
		private System.Windows.Forms.TabPage tabPageDebug;
		private System.Windows.Forms.CheckBox checkBoxGenerateInputTsl;
		private System.Windows.Forms.CheckBox checkBoxGenerateOutputTsl;
		private System.Windows.Forms.CheckBox checkBoxGenerateOutputSvg;
		private System.Windows.Forms.CheckBox checkBoxGenerateInputSvg;
		private System.Windows.Forms.CheckBox checkBoxGenerateTSLogFiles;
		private System.Windows.Forms.CheckBox checkBoxIncrementalLayout;
		private System.Windows.Forms.TabPage tabPageLabeling;
		private LabelsSettingsControl labelsSettings;
		private PageSettingsControl pageSettings;
	}
}
