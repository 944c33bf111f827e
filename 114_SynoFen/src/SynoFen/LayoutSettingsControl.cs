/*
 * Edits link routing, link spreading and layout quality separately for each of four layout types,
 * while showing only one shared set of radio buttons and one checkbox. The combo box index becomes
 * layoutType, which picks the visible options panel and decides which per-type property the shared
 * controls read from and write to. InitFromConfig copies a LayoutManagerConfig into the options
 * panels and per-type properties and then refreshes the shared controls; ApplyToConfig copies
 * everything back. Each switch compares layoutType with the LayoutManagerConfig layout type
 * constants, so the combo box index is used directly as one of those constants.
 */
using System;
using System.Windows.Forms;

namespace SynoFen
{
    public partial class LayoutSettingsControl : UserControl
    {
        public LayoutSettingsControl()
        {
            InitializeComponent();

            groupBoxOptions.Visible = true;
            groupBoxOptions.Enabled = true;

            // All four panels start docked to fill; SetActivePanel, reached through the selection
            // change below, undocks and hides every panel but the chosen one.
            symmetricSettings.Dock = DockStyle.Fill;
            circularSettings.Dock = DockStyle.Fill;
            hierarchicalSettings.Dock = DockStyle.Fill;
            orthogonalSettings.Dock = DockStyle.Fill;
            // Moving SelectedIndex from its initial -1 to 0 raises SelectedIndexChanged, which
            // already sets layoutType, shows the first panel and loads the shared controls from
            // the property defaults; property initializers have run before this body, so those
            // defaults are in place.
            this.layoutType = comboBoxLayoutStyle.SelectedIndex = 0;
        }

        // Applies given layout configuration to the dialog.
        public void InitFromConfig(LayoutManagerConfig settings)
        {
            // The options panels are loaded first, then the per-type link and quality values, and
            // each Update call shows the values of the current layoutType; for example, with
            // hierarchical selected and polylines in routeLinksHierarchical, Polyline ends up
            // checked and enabled.
            symmetricSettings.InitFromConfig(settings.symmetricSettings);
            circularSettings.InitFromConfig(settings.circularSettings);
            hierarchicalSettings.InitFromConfig(settings.hierarchicalSettings);
            orthogonalSettings.InitFromConfig(settings.orthogonalSettings);

            InitLinkSettings(settings.linkSettings);
            UpdateLinkSettings();

            InitQualitySettings(settings);
            UpdateQualitySettings();
        }

        // Applies internal variable to given layout configuration.<br>
        public void ApplyToConfig(LayoutManagerConfig settings)
        {
            symmetricSettings.ApplyToConfig(settings.symmetricSettings);
            circularSettings.ApplyToConfig(settings.circularSettings);
            hierarchicalSettings.ApplyToConfig(settings.hierarchicalSettings);
            orthogonalSettings.ApplyToConfig(settings.orthogonalSettings);

            this.ApplyLinkSettingsToConfig(settings.linkSettings);
            this.ApplyQualitySettingsToConfig(settings);
        }

        /// <summary>
        /// layoutType is set first because SetActivePanel and both Update methods switch on it, and
        /// checking radio buttons during the updates fires their handlers, which write back into
        /// the slot of the current layoutType.
        /// </summary>
        private void comboBoxLayoutStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.layoutType = comboBoxLayoutStyle.SelectedIndex;
            SetActivePanel();
            UpdateLinkSettings();
            UpdateQualitySettings();
        }


        // Activates panel for corresponding layout type.
        private void SetActivePanel()
        {
            // Every panel is hidden and undocked first, so at most one remains visible; a
            // layoutType matching no case leaves all four hidden.
            symmetricSettings.Visible = false;
            symmetricSettings.Dock = DockStyle.None;
            circularSettings.Visible = false;
            circularSettings.Dock = DockStyle.None;
            hierarchicalSettings.Visible = false;
            hierarchicalSettings.Dock = DockStyle.None;
            orthogonalSettings.Visible = false;
            orthogonalSettings.Dock = DockStyle.None;
            switch (this.layoutType)
            {
                case LayoutManagerConfig.LAYOUT_TYPE_SYMMETRIC:
                    symmetricSettings.Visible = true;
                    symmetricSettings.Dock = DockStyle.Fill;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_CIRCULAR:
                    circularSettings.Visible = true;
                    circularSettings.Dock = DockStyle.Fill;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_HIERARCHICAL:
                    hierarchicalSettings.Visible = true;
                    hierarchicalSettings.Dock = DockStyle.Fill;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_ORTHOGONAL:
                    orthogonalSettings.Visible = true;
                    orthogonalSettings.Dock = DockStyle.Fill;
                    break;
            }
        }

        /// <summary>
        /// Stores value only in the spread-links property of the current layoutType; the other
        /// types keep their own values.
        /// </summary>
        private void SetSpreadLinks(bool value)
        {
            switch (this.layoutType)
            {
                case LayoutManagerConfig.LAYOUT_TYPE_SYMMETRIC:
                    this.spreadLinksSymmetric = value;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_CIRCULAR:
                    this.spreadLinksCircular = value;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_HIERARCHICAL:
                    this.spreadLinksHierarchical = value;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_ORTHOGONAL:
                    this.spreadLinksOrthogonal = value;
                    break;
            }
        }

        /// <summary>
        /// Pushes the current type's stored flag into the shared checkbox; the assignment raises
        /// CheckedChanged only when the state changes, and the handler then writes the same value
        /// back.
        /// </summary>
        private void UpdateSpreadLinks()
        {
            switch (this.layoutType)
            {
                case LayoutManagerConfig.LAYOUT_TYPE_SYMMETRIC:
                    checkBoxSpreadLinks.Checked = this.spreadLinksSymmetric;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_CIRCULAR:
                    checkBoxSpreadLinks.Checked = this.spreadLinksCircular;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_HIERARCHICAL:
                    checkBoxSpreadLinks.Checked = this.spreadLinksHierarchical;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_ORTHOGONAL:
                    checkBoxSpreadLinks.Checked = this.spreadLinksOrthogonal;
                    break;
            }
        }

        /// <summary>
        /// Same per-type dispatch as SetSpreadLinks, for one of the LayoutManagerConfig routing
        /// constants.
        /// </summary>
        private void SetRouteLinks(int value)
        {
            switch (this.layoutType)
            {
                case LayoutManagerConfig.LAYOUT_TYPE_SYMMETRIC:
                    this.routeLinksSymmetric = value;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_CIRCULAR:
                    this.routeLinksCircular = value;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_HIERARCHICAL:
                    this.routeLinksHierarchical = value;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_ORTHOGONAL:
                    this.routeLinksOrthogonal = value;
                    break;
            }
        }

        /// <summary>
        /// Polyline routing is offered only for the hierarchical type; for example, switching from
        /// hierarchical to circular shows the circular routing choice and greys out the Polyline
        /// button.
        /// </summary>
        private void UpdateRouteLinks()
        {
            switch (this.layoutType)
            {
                case LayoutManagerConfig.LAYOUT_TYPE_SYMMETRIC:
                    this.UpdateRouteLinks(this.routeLinksSymmetric);
                    radioButtonPolylineRouting.Enabled = false;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_CIRCULAR:
                    this.UpdateRouteLinks(this.routeLinksCircular);
                    radioButtonPolylineRouting.Enabled = false;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_HIERARCHICAL:
                    this.UpdateRouteLinks(this.routeLinksHierarchical);
                    radioButtonPolylineRouting.Enabled = true;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_ORTHOGONAL:
                    this.UpdateRouteLinks(this.routeLinksOrthogonal);
                    radioButtonPolylineRouting.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Checks the radio button matching value, which unchecks the others in the Links group
        /// box; a value matching none of the four constants leaves the current check unchanged.
        /// </summary>
        private void UpdateRouteLinks(int value)
        {
            switch (value)
            {
                case LayoutManagerConfig.routeLinksNo:
                    radioButtonNoRouting.Checked = true;
                    break;
                case LayoutManagerConfig.routeLinksStraightLines:
                    radioButtonStraightLinesRouting.Checked = true;
                    break;
                case LayoutManagerConfig.routeLinksPolylines:
                    radioButtonPolylineRouting.Checked = true;
                    break;
                case LayoutManagerConfig.routeLinksOrthogonal:
                    radioButtonOrthogonalRouting.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Refreshes the whole Links group for the current layoutType, so callers must set
        /// layoutType before calling it.
        /// </summary>
        private void UpdateLinkSettings()
        {
            this.UpdateRouteLinks();
            this.UpdateSpreadLinks();
        }

        /// <summary>
        /// Copies all eight per-type link values from settings without touching the controls;
        /// UpdateLinkSettings must follow to show them, as InitFromConfig does.
        /// </summary>
        public void InitLinkSettings(LayoutManagerConfig.LinkSettings settings)
        {
            this.spreadLinksSymmetric = settings.spreadLinksSymmetric;
            this.spreadLinksCircular = settings.spreadLinksCircular;
            this.spreadLinksHierarchical = settings.spreadLinksHierarchical;
            this.spreadLinksOrthogonal = settings.spreadLinksOrthogonal;
            this.routeLinksSymmetric = settings.routeLinksSymmetric;
            this.routeLinksCircular = settings.routeLinksCircular;
            this.routeLinksHierarchical = settings.routeLinksHierarchical;
            this.routeLinksOrthogonal = settings.routeLinksOrthogonal;
        }

        /// <summary>
        /// Writes the stored per-type values rather than reading the controls; the handlers keep
        /// the stored value of the current type in step with what is shown.
        /// </summary>
        public void ApplyLinkSettingsToConfig(LayoutManagerConfig.LinkSettings settings)
        {
            settings.spreadLinksSymmetric = this.spreadLinksSymmetric;
            settings.spreadLinksCircular = this.spreadLinksCircular;
            settings.spreadLinksHierarchical = this.spreadLinksHierarchical;
            settings.spreadLinksOrthogonal = this.spreadLinksOrthogonal;
            settings.routeLinksSymmetric = this.routeLinksSymmetric;
            settings.routeLinksCircular = this.routeLinksCircular;
            settings.routeLinksHierarchical = this.routeLinksHierarchical;
            settings.routeLinksOrthogonal = this.routeLinksOrthogonal;
        }

        /// <summary>
        /// Records the new checkbox state for the current layoutType only, so each layout type
        /// keeps its own spread setting.
        /// </summary>
        private void checkBoxSpreadLinks_CheckedChanged(object sender, EventArgs e)
        {
            switch (this.layoutType)
            {
                case LayoutManagerConfig.LAYOUT_TYPE_SYMMETRIC:
                    this.spreadLinksSymmetric = checkBoxSpreadLinks.Checked;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_CIRCULAR:
                    this.spreadLinksCircular = checkBoxSpreadLinks.Checked;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_HIERARCHICAL:
                    this.spreadLinksHierarchical = checkBoxSpreadLinks.Checked;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_ORTHOGONAL:
                    this.spreadLinksOrthogonal = checkBoxSpreadLinks.Checked;
                    break;
            }
        }

        /// <summary>
        /// Each routing handler runs on every Checked change of its button, including programmatic
        /// checks from UpdateRouteLinks, and stores its constant for the current layoutType.
        /// </summary>
        private void radioButtonNoRouting_CheckedChanged(object sender, EventArgs e)
        {
            SetRouteLinks(LayoutManagerConfig.routeLinksNo);
        }

        private void radioButtonStraightLinesRouting_CheckedChanged(object sender, EventArgs e)
        {
            SetRouteLinks(LayoutManagerConfig.routeLinksStraightLines);
        }

        private void radioButtonOrthogonalRouting_CheckedChanged(object sender, EventArgs e)
        {
            SetRouteLinks(LayoutManagerConfig.routeLinksOrthogonal);
        }

        private void radioButtonPolylineRouting_CheckedChanged(object sender, EventArgs e)
        {
            SetRouteLinks(LayoutManagerConfig.routeLinksPolylines);
        }

        /// <summary>
        /// Stores a quality constant for the current layoutType; the Draft, Medium and Proof
        /// handlers are its callers.
        /// </summary>
        protected void SetQualitySettings(int quality)
        {
            switch (this.layoutType)
            {
                case LayoutManagerConfig.LAYOUT_TYPE_SYMMETRIC:
                    this.layoutQualitySymmetric = quality;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_CIRCULAR:
                    this.layoutQualityCircular = quality;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_HIERARCHICAL:
                    this.layoutQualityHierarchical = quality;
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_ORTHOGONAL:
                    this.layoutQualityOrthogonal = quality; break;

            }
        }


        /// <summary>
        /// Shows the stored quality of the current layoutType in the Quality group box.
        /// </summary>
        public void UpdateQualitySettings()
        {
            switch (this.layoutType)
            {
                case LayoutManagerConfig.LAYOUT_TYPE_SYMMETRIC:
                    UpdateQualitySettings(this.layoutQualitySymmetric);
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_CIRCULAR:
                    UpdateQualitySettings(this.layoutQualityCircular);
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_HIERARCHICAL:
                    UpdateQualitySettings(this.layoutQualityHierarchical);
                    break;
                case LayoutManagerConfig.LAYOUT_TYPE_ORTHOGONAL:
                    UpdateQualitySettings(this.layoutQualityOrthogonal);
                    break;
            }
        }

        /// <summary>
        /// A quality value matching none of the three constants leaves the radio buttons as they
        /// are.
        /// </summary>
        public void UpdateQualitySettings(int quality)
        {
            switch (quality)
            {
                case LayoutManagerConfig.LAYOUT_QUALITY_DRAFT:
                    radioButtonDraft.Checked = true;
                    break;
                case LayoutManagerConfig.LAYOUT_QUALITY_MEDIUM:
                    radioButtonMedium.Checked = true;
                    break;
                case LayoutManagerConfig.LAYOUT_QUALITY_PROOF:
                    radioButtonProof.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Quality is read from each layout type's own settings object, unlike the link options,
        /// which all come from linkSettings.
        /// </summary>
        public void InitQualitySettings(LayoutManagerConfig settings)
        {
            this.layoutQualitySymmetric = settings.symmetricSettings.layoutQuality;
            this.layoutQualityCircular = settings.circularSettings.layoutQuality;
            this.layoutQualityHierarchical = settings.hierarchicalSettings.layoutQuality;
            this.layoutQualityOrthogonal = settings.orthogonalSettings.layoutQuality;
        }

        /// <summary>
        /// ApplyToConfig calls this after the options panels' own ApplyToConfig, so the quality
        /// held here is the last value written to each layoutQuality.
        /// </summary>
        public void ApplyQualitySettingsToConfig(LayoutManagerConfig settings)
        {
            settings.symmetricSettings.layoutQuality = this.layoutQualitySymmetric;
            settings.circularSettings.layoutQuality = this.layoutQualityCircular;
            settings.hierarchicalSettings.layoutQuality = this.layoutQualityHierarchical;
            settings.orthogonalSettings.layoutQuality = this.layoutQualityOrthogonal;
        }

        /// <summary>
        /// Every layout type starts at medium quality until InitQualitySettings or a radio button
        /// changes it.
        /// </summary>
        public int layoutQualitySymmetric { get; set; } = LayoutManagerConfig.LAYOUT_QUALITY_MEDIUM;
        public int layoutQualityCircular { get; set; } = LayoutManagerConfig.LAYOUT_QUALITY_MEDIUM;
        public int layoutQualityHierarchical { get; set; } = LayoutManagerConfig.LAYOUT_QUALITY_MEDIUM;
        public int layoutQualityOrthogonal { get; set; } = LayoutManagerConfig.LAYOUT_QUALITY_MEDIUM;

        private void radioButtonDraft_CheckedChanged(object sender, EventArgs e)
        {
            SetQualitySettings(LayoutManagerConfig.LAYOUT_QUALITY_DRAFT);
        }

        private void radioButtonMedium_CheckedChanged(object sender, EventArgs e)
        {
            SetQualitySettings(LayoutManagerConfig.LAYOUT_QUALITY_MEDIUM);
        }

        private void radioButtonProof_CheckedChanged(object sender, EventArgs e)
        {
            SetQualitySettings(LayoutManagerConfig.LAYOUT_QUALITY_PROOF);
        }

        /// <summary>
        /// Plain property: setting it from outside neither changes the combo box nor refreshes the
        /// panels or shared controls, yet it does redirect where the shared controls' handlers
        /// store values.
        /// </summary>
        public int layoutType
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults: straight lines for symmetric and circular, polylines for hierarchical,
        /// orthogonal routing for orthogonal.
        /// </summary>
        protected int routeLinksSymmetric { get; set; } = LayoutManagerConfig.routeLinksStraightLines;
        protected int routeLinksCircular { get; set; } = LayoutManagerConfig.routeLinksStraightLines;
        protected int routeLinksHierarchical { get; set; } = LayoutManagerConfig.routeLinksPolylines;
        protected int routeLinksOrthogonal { get; set; } = LayoutManagerConfig.routeLinksOrthogonal;

        /// <summary>
        /// Link spreading starts switched on for every layout type.
        /// </summary>
        protected bool spreadLinksSymmetric { get; set; } = true;
        protected bool spreadLinksCircular { get; set; } = true;
        protected bool spreadLinksHierarchical { get; set; } = true;
        protected bool spreadLinksOrthogonal { get; set; } = true;
    }
}
