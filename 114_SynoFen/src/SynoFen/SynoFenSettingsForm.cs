/*
 * A settings dialog that edits a LayoutManagerConfig through its tabs and runs layouts on the
 * active drawing. Initialize copies the shared Instance into a private working copy and loads the
 * controls from it. ApplySettingsToConfig writes the controls back into that working copy and then
 * copies the whole copy into a target. Save targets Instance, while Run and GetConfigSettings
 * target a fresh config, so Instance changes only on Save. Initialize must run before any apply
 * path, because those paths dereference the working copy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SynoFen
{
	public partial class SynoFenSettingsForm : Form
	{
		/// <summary>
		/// Working copy that the controls are written into. Values no control writes keep whatever
		/// was last copied in by InitFromConfig.
		/// </summary>
		private LayoutManagerConfig m_layoutManagerConfig;

		#region Constructor(s)

		public SynoFenSettingsForm()
		{
			InitializeComponent();
		}

		#endregion Constructor(s)

		#region Private Methods

		/// <summary>
		/// The Debug tab is removed when the form first loads. The debug init and apply methods
		/// check for the tab and return early once it is gone.
		/// </summary>
		private void SynoFenSettingsForm_Load(object sender, EventArgs e)
		{
			tabControl.TabPages.Remove( tabPageDebug );
		}

		#endregion Private Methods

		#region Public Methods

		public void Initialize()
		{
			LayoutManagerConfig config = LayoutManagerConfig.Instance;
			// Must be assigned before InitFromConfig, whose first step calls Copy on this field.
			layoutManagerConfig = new LayoutManagerConfig();
			InitFromConfig( config );
		}

		#endregion Public Methods

		#region Internal Methods

		/// <summary>
		/// Builds a fresh config from the current control state, leaving Instance untouched.
		/// </summary>
		internal LayoutManagerConfig GetConfigSettings()
		{
			// get settings from GUI
			LayoutManagerConfig config = new LayoutManagerConfig();
			ApplySettingsToConfig( config );
			return config;
		}


		#endregion Internal Methods

		#region Private Methods

		/// <summary>
		/// The working copy takes all of config first, so fields with no control still carry
		/// config's values into a later apply. Reset to Default relies on this to replace those
		/// fields with factory values as well.
		/// </summary>
		private void InitFromConfig( LayoutManagerConfig config )
		{
			layoutManagerConfig.Copy( config );
			layoutSettings.InitFromConfig( config );
			pageSettings.InitFromConfig( config.pageSettings );
			InitGeneralSettingsFromConfig( config.generalSettings );
			InitObjectFiltersSettingsFromConfig( config.objectFilters );
			InitDebugSettingsFromConfig( config.debugSettings );
			labelsSettings.InitFromConfig( config );
		}

		/// <summary>
		/// Every control writes into the working copy rather than into config. The final Copy then
		/// overwrites config with the full working copy, so the target's earlier values are not
		/// merged.
		/// </summary>
		private void ApplySettingsToConfig( LayoutManagerConfig config )
		{
			layoutSettings.ApplyToConfig( layoutManagerConfig );
			pageSettings.ApplyToConfig( layoutManagerConfig.pageSettings );
			ApplyGeneralSettingsToConfig( layoutManagerConfig.generalSettings );
			ApplyObjectFiltersToConfig( layoutManagerConfig.objectFilters );
			ApplyDebugSettingsToConfig( layoutManagerConfig.debugSettings );
			labelsSettings.ApplyToConfig( layoutManagerConfig );
			config.Copy( layoutManagerConfig );
		}

		/// <summary>
		/// Applies the controls to the shared Instance, as Save does, but leaves the form open.
		/// </summary>
		private void SaveSettingsToXML()
		{
			LayoutManagerConfig config = LayoutManagerConfig.Instance;
			ApplySettingsToConfig( config );
		}

		private void InitGeneralSettingsFromConfig( LayoutManagerConfig.GeneralSettings settings )
		{
			checkBoxDetectComponents.Checked = settings.detectComponents;
			// The config values are cast to int for the scroll bar. Spacing controls are enabled
			// only while component detection is checked.
			hScrollBarComponentsSpacing.Init( (int)settings.componentConstantSpacing, (int)settings.componentConstantSpacingMax );
			labelComponentsSpacing.Enabled =
			  hScrollBarComponentsSpacing.Enabled = settings.detectComponents;

			checkBoxDetectDisconnectedNodes.Checked = settings.detectDisconnectedNodes;
			// This check box sits on the Debug tab but is handled here, so the Debug tab guard
			// does not skip it.
			checkBoxIncrementalLayout.Checked = settings.isIncrementalLayout;
		}

		private void ApplyGeneralSettingsToConfig( LayoutManagerConfig.GeneralSettings settings )
		{
			settings.detectComponents = checkBoxDetectComponents.Checked;
			settings.componentConstantSpacing = hScrollBarComponentsSpacing.Value;
			settings.componentConstantSpacingMax = hScrollBarComponentsSpacing.GetMaximumValue();

			settings.detectDisconnectedNodes = checkBoxDetectDisconnectedNodes.Checked;
			settings.isIncrementalLayout = checkBoxIncrementalLayout.Checked;
		}

		private void InitObjectFiltersSettingsFromConfig( LayoutManagerConfig.ObjectFilters settings )
		{
			// The check box means "lay out shapes", so it is the inverse of filterShapes. Checked
			// gives filterShapes = false.
			checkBoxLayoutShapes.Checked = !settings.filterShapes;
			checkBoxDisconnectedNodes.Checked = settings.layoutDisconnectedNodes;
			// Setting Checked above raises CheckedChanged when the value changes, which applies
			// the two-box rule. This line then sets the enabled state from the
			// disconnected-objects box alone.
			checkBoxDetectDisconnectedNodes.Enabled = checkBoxDisconnectedNodes.Checked;
			checkBoxLayoutHiddenObjects.Checked = settings.layoutHiddenObjects;
			checkBoxLayoutProtectedObjects.Checked = settings.layoutProtectedObjects;
		}

		private void ApplyObjectFiltersToConfig( LayoutManagerConfig.ObjectFilters settings )
		{
			settings.filterShapes = !checkBoxLayoutShapes.Checked;
			settings.layoutDisconnectedNodes = checkBoxDisconnectedNodes.Checked;
			settings.layoutHiddenObjects = checkBoxLayoutHiddenObjects.Checked;
			settings.layoutProtectedObjects = checkBoxLayoutProtectedObjects.Checked;
		}

		/// <summary>
		/// Builds a new menu on each call. The four layout items pass indices 0 to 3 to Run as the
		/// layoutType, and Labeling follows a separator.
		/// </summary>
		public ContextMenuStrip CreateContextMenu()
		{
            ContextMenuStrip newInstance = new ContextMenuStrip();
            newInstance.Items.Add( "&Symmetric", Resource.symmetric, new EventHandler( OnSymmetric ) );
            newInstance.Items.Add( "&Circular", Resource.circular, new EventHandler( OnCircular ) );
            newInstance.Items.Add( "&Hierarchical", Resource.hierarchical, new EventHandler( OnHierarchical ) );
            newInstance.Items.Add( "&Orthogonal", Resource.orthogonal, new EventHandler( OnOrthogonal ) );
            newInstance.Items.Add( new ToolStripSeparator() );
			newInstance.Items.Add( "&Labeling", Resource.label, new EventHandler( OnLabeling ) );

            return newInstance;
		}

        /// <summary>
        /// Each menu handler sends a usage event only when tracking is enabled, then runs its
        /// layout.
        /// </summary>
        private void OnSymmetric( object sender, EventArgs e )
		{
            if (JalreTix.Analytics.UsageTracker.Instance.IsUsageTrackerEnabled())
            {
                JalreTix.Analytics.UsageTracker.Instance.TrackEventValue("Graphics", "Run layout", "Symmetric layout");
            }
			Run( 0 );
		}

		private void OnCircular( object sender, EventArgs e )
		{
            if (JalreTix.Analytics.UsageTracker.Instance.IsUsageTrackerEnabled())
            {
                JalreTix.Analytics.UsageTracker.Instance.TrackEventValue("Graphics", "Run layout", "Circular layout");
            }
			Run( 1 );
		}

		private void OnHierarchical( object sender, EventArgs e )
		{
            if (JalreTix.Analytics.UsageTracker.Instance.IsUsageTrackerEnabled())
            {
                JalreTix.Analytics.UsageTracker.Instance.TrackEventValue("Graphics", "Run layout", "Hierarchical layout");
            }
			Run( 2 );
		}

		private void OnOrthogonal( object sender, EventArgs e )
		{
            if (JalreTix.Analytics.UsageTracker.Instance.IsUsageTrackerEnabled())
            {
                JalreTix.Analytics.UsageTracker.Instance.TrackEventValue("Graphics", "Run layout", "Orthogonal layout");
            }
			Run( 3 );
		}

		private void OnLabeling(object sender, EventArgs e)
		{
            if (JalreTix.Analytics.UsageTracker.Instance.IsUsageTrackerEnabled())
            {
                JalreTix.Analytics.UsageTracker.Instance.TrackEventValue("Graphics", "Run layout", "Labeling layout");
            }
			// Starts from a fresh config with only the label settings applied and Labeling as the
			// active service. Settings on the other tabs are not read.
			LayoutManagerConfig config = new LayoutManagerConfig();
			labelsSettings.ApplyToConfig(config);
			config.activeServices = Service.Labeling;
			Run(config);
		}

		private void buttonRun_Click( object sender, EventArgs e )
		{
			var contextMenu = this.CreateContextMenu();
            // Drops the menu down just below the Run button's bottom edge.
            contextMenu.Show( buttonRun, 0, buttonRun.Height );
		}

		private void Run( int layoutType )
		{
			// A fresh target keeps Instance unchanged. The chosen layoutType then overrides
			// whatever the Style tab wrote.
			LayoutManagerConfig config = new LayoutManagerConfig();
			ApplySettingsToConfig( config );
			config.layoutType = layoutType;
			Run( config );
		}

		private static void Run( LayoutManagerConfig config )
		{
			DxAPI.Application application = DxAPI.Application.ActiveApplication;
			// The layout is run between BeginAction and EndAction with the same "SynoFen" name.
			application.BeginAction( "SynoFen" );
			LayoutManager layoutManager = new LayoutManager();
			layoutManager.ProcessActiveDrawing( config, true );
			application.InvalidateNavigator();      // reset the page view in the navigator window
			application.EndAction( "SynoFen" );
		}

		private void buttonCancel_Click( object sender, EventArgs e )
		{
			Close();
		}

		private void buttonSave_Click( object sender, EventArgs e )
		{
			// Only Save writes the edited settings into the shared Instance before closing.
			LayoutManagerConfig config = LayoutManagerConfig.Instance;
			ApplySettingsToConfig( config );
			Close();
		}

		private void checkBoxDisconnectedNodes_CheckedChanged( object sender, EventArgs e )
		{
			UpdateCheckBoxDetectDisconnectedNodes();
		}

		private void checkBoxLayoutShapes_CheckedChanged( object sender, EventArgs e )
		{
			UpdateCheckBoxDetectDisconnectedNodes();
		}

		/// <summary>
		/// "Arrange in group" can be edited only when both disconnected objects and shapes are
		/// included.
		/// </summary>
		private void UpdateCheckBoxDetectDisconnectedNodes()
		{
			checkBoxDetectDisconnectedNodes.Enabled = checkBoxDisconnectedNodes.Checked &&
			  checkBoxLayoutShapes.Checked;
		}

		private void buttonResetDefaults_Click( object sender, EventArgs e )
		{
			// Factory defaults replace both the controls and the working copy. Nothing reaches
			// Instance until Save.
			LayoutManagerConfig config = new LayoutManagerConfig();
			config.LoadFactoryDefaults();
			InitFromConfig( config );
		}

		private void numericUpDown_FocusLeave( object sender, System.EventArgs e )
		{
			// Reading Value commits any pending typed text, and writing it back makes the display
			// match the committed number.
			if (sender is NumericUpDown)
			{
				// Process any text, in progress, for entry into this control.
				((NumericUpDown)sender).Text = ((NumericUpDown)sender).Value.ToString();
			}
		}

		private void checkBoxDetectComponents_CheckedChanged(object sender, EventArgs e)
		{
			labelComponentsSpacing.Enabled =
			  hScrollBarComponentsSpacing.Enabled = checkBoxDetectComponents.Checked;
		}

		/// <summary>
		/// The title-bar help button and F1 both open the same help topic.
		/// </summary>
		private void SynoFenSettingsForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			RunHelp();
		}

		private void SynoFenSettingsForm_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			RunHelp();
		}

		private void RunHelp()
		{
			DaldeTix.HelpManager.RunHelp("Advanced Layout Settings");
		}

		#endregion Private Methods

		#region Properties

		protected LayoutManagerConfig layoutManagerConfig 
		{ 
			get { return m_layoutManagerConfig; }
			set { m_layoutManagerConfig = value; }
		}

		#endregion Properties

		private void InitDebugSettingsFromConfig(LayoutManagerConfig.DebugSettings settings)
		{
			// Returns without touching the check boxes once Load has removed the tab. If
			// Initialize runs before the form is first shown, the tab is still present and the
			// boxes are filled.
			if ( tabControl.TabPages.IndexOf( tabPageDebug ) ==  -1 )
				return;
			
			checkBoxGenerateInputSvg.Checked = settings.generateInputSvg;
			checkBoxGenerateOutputSvg.Checked = settings.generateOutputSvg;
			checkBoxGenerateInputTsl.Checked = settings.generateInputTsl;
			checkBoxGenerateOutputTsl.Checked = settings.generateOutputTsl;
			checkBoxGenerateTSLogFiles.Checked = settings.generateTSLogFiles;
		}

		private void ApplyDebugSettingsToConfig(LayoutManagerConfig.DebugSettings settings)
		{
			// With the tab removed, debugSettings keeps the values copied into the working copy by
			// InitFromConfig.
			if ( tabControl.TabPages.IndexOf( tabPageDebug ) ==  -1 )
				return;

			settings.generateInputSvg = checkBoxGenerateInputSvg.Checked;
			settings.generateOutputSvg = checkBoxGenerateOutputSvg.Checked;
			settings.generateInputTsl = checkBoxGenerateInputTsl.Checked;
			settings.generateOutputTsl = checkBoxGenerateOutputTsl.Checked;
			settings.generateTSLogFiles = checkBoxGenerateTSLogFiles.Checked;
		}		

		private void SynoFenSettingsForm_Activated( object sender, System.EventArgs e )
		{
			// Rechecked each time the form is activated, so Run is disabled whenever no drawing is
			// active.
			DxAPI.Drawing activeDrawing = DxAPI.Application.ActiveApplication.ActiveDrawing;
			buttonRun.Enabled = (activeDrawing != null);
		}

		private void SynoFenSettingsForm_FormClosed( object sender, System.Windows.Forms.FormClosedEventArgs e )
		{
			//  When form is closed the invoker reference to this dialog - advancedForm, needs to be released.
			SynoFenInvoker.advancedForm = null;
		}
	}
}
