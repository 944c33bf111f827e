/*
 * Lets the user edit hierarchical layout settings: level direction, level alignment, and
 * horizontal and vertical node spacing. InitFromConfig copies a
 * LayoutManagerConfig.HierarchicalSettings into two int fields and the controls. ApplyToConfig
 * writes the fields and scroll bar values back into the same kind of object. The radio-button
 * handlers keep the fields in step with the buttons and link each vertical alignment button to its
 * horizontal partner. Which alignment panel is enabled depends on the chosen direction. A negative
 * spacing value stands for proportional node-size spacing, and an info icon shows next to that
 * scroll bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SynoFen
{
    public partial class HierarchicalSettingsControl : UserControl
    {
        /// <summary>
        /// Direction codes kept in m_levelDirection and written to settings.levelDirection;
        /// UpdateDirectionButtons maps each code to one of the four direction buttons.
        /// </summary>
        private const int DirectionLeftToRight = 0;
        private const int DirectionBottomToTop = 1;
        private const int DirectionRightToLeft = 2;
        private const int DirectionTopToBottom = 3;

        /// <summary>
        /// Alignment codes: Top and Left share code 1 and Bottom and Right share code 2, so one
        /// value describes the choice in both alignment panels.
        /// </summary>
        private const int AlignCenter = 0;
        private const int AlignTopLeft = 1;
        private const int AlignBottomRight = 2;

        /// <summary>
        /// Current selections, set from the config in InitFromConfig and then by the CheckedChanged
        /// handlers as the user clicks.
        /// </summary>
        private int m_levelDirection;
        private int m_levelAlignment;

        public HierarchicalSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets both fields before checking any button, so handlers raised by setting Checked see
        /// the loaded direction. Direction buttons are updated before alignment buttons because
        /// UpdateAlignmentButtons ends by enabling panels based on levelDirection.
        /// </summary>
        public void InitFromConfig(LayoutManagerConfig.HierarchicalSettings settings)
        {
            levelDirection = settings.levelDirection;
            levelAlignment = settings.levelAlignment;
            UpdateDirectionButtons();
            UpdateAlignmentButtons();

            hScrollBarNodesConstHorzSpacing.InitEx((int)settings.nodesConstHorizontalSpacing, (int)settings.nodesConstHorizontalSpacingMax,
                settings.nodeSizeProportionalX, settings.nodeSizeProportionalMinX);
            hScrollBarNodesConstVertSpacing.InitEx((int)settings.nodesConstVerticalSpacing, (int)settings.nodesConstVerticalSpacingMax,
                settings.nodeSizeProportionalY, settings.nodeSizeProportionalMinY);
            // Runs after InitEx so each info icon matches the loaded scroll bar value, not the
            // designer default.
            UpdateInfoPictureControlHorz();
            UpdateInfoPictureControlVert();
        }

        /// <summary>
        /// Reads the fields and the scroll bars' current state; nothing else in this control holds
        /// the values.
        /// </summary>
        public void ApplyToConfig(LayoutManagerConfig.HierarchicalSettings settings)
        {
            settings.levelDirection = levelDirection;
            settings.levelAlignment = levelAlignment;

            // A value of zero or more is a fixed spacing with a proportional factor of 1. A
            // negative value becomes a factor of (100 + value) / 100 with fixed spacing 0. For
            // example, -25 gives 0.75.
            if (hScrollBarNodesConstHorzSpacing.Value >= 0)
            {
                settings.nodesConstHorizontalSpacing = hScrollBarNodesConstHorzSpacing.Value;
                settings.nodeSizeProportionalX = 1;
            }
            else
            {
                settings.nodesConstHorizontalSpacing = 0;
                settings.nodeSizeProportionalX = (100 + hScrollBarNodesConstHorzSpacing.Value) / 100d;
            }
            settings.nodesConstHorizontalSpacingMax = hScrollBarNodesConstHorzSpacing.GetMaximumValue();
            // With the designer Minimum of -75, this stores (100 - 75) / 100 = 0.25 as the
            // smallest proportional factor.
            settings.nodeSizeProportionalMinX = (100 + hScrollBarNodesConstHorzSpacing.Minimum) / 100d;

            // Same mapping as the horizontal block, applied to the vertical scroll bar.
            if (hScrollBarNodesConstVertSpacing.Value >= 0)
            {
                settings.nodesConstVerticalSpacing = hScrollBarNodesConstVertSpacing.Value;
                settings.nodeSizeProportionalY = 1;
            }
            else
            {
                settings.nodesConstVerticalSpacing = 0;
                settings.nodeSizeProportionalY = (100 + hScrollBarNodesConstVertSpacing.Value) / 100d;
            }
            settings.nodesConstVerticalSpacingMax = hScrollBarNodesConstVertSpacing.GetMaximumValue();
            settings.nodeSizeProportionalMinY = (100 + hScrollBarNodesConstVertSpacing.Minimum) / 100d;
        }

        protected int levelDirection
        {
            set { m_levelDirection = value; }
            get { return m_levelDirection; }
        }

        protected int levelAlignment
        {
            set { m_levelAlignment = value; }
            get { return m_levelAlignment; }
        }

        /// <summary>
        /// Any code other than 3, 1 or 0 falls through to Right-to-Left, so an out-of-range stored
        /// value still checks exactly one button.
        /// </summary>
        private void UpdateDirectionButtons()
        {
            if (levelDirection == DirectionTopToBottom)
            {
                radioButtonDirectionTopToBottom.Checked = true;
            }
            else if (levelDirection == DirectionBottomToTop)
            {
                radioButtonDirectionBottomToTop.Checked = true;
            }
            else if (levelDirection == DirectionLeftToRight)
            {
                radioButtonDirectionLeftToRight.Checked = true;
            }
            else
            {
                radioButtonDirectionRightToLeft.Checked = true;
            }
        }

        /// <summary>
        /// Checks one button in each alignment panel, because the two panels are separate radio
        /// groups. Any code other than 2 or 1 selects the two Center buttons.
        /// </summary>
        private void UpdateAlignmentButtons()
        {
            if (levelAlignment == AlignBottomRight)
            {
                radioButtonAlignBottom.Checked = true;
                radioButtonAlignRight.Checked = true;
            }
            else if (levelAlignment == AlignTopLeft)
            {
                radioButtonAlignTop.Checked = true;
                radioButtonAlignLeft.Checked = true;
            }
            else
            {
                radioButtonAlignVerticalCenter.Checked = true;
                radioButtonAlignHorizontalCenter.Checked = true;
            }
            EnableAlignmentButtons();
        }

        /// <summary>
        /// Top-to-bottom and bottom-to-top directions enable only the vertical-panel buttons (Top,
        /// vertical Center, Bottom). Left-to-right and right-to-left enable only the
        /// horizontal-panel buttons (Left, horizontal Center, Right).
        /// </summary>
        private void EnableAlignmentButtons()
        {
            if (levelDirection == DirectionTopToBottom || levelDirection == DirectionBottomToTop)
            {
                panelAlignHorizontal.Enabled = false;
                panelAlignVertical.Enabled = true;
            }
            else
            {
                panelAlignHorizontal.Enabled = true;
                panelAlignVertical.Enabled = false;
            }
        }


        /// <summary>
        /// CheckedChanged fires both for the button being checked and for the one being unchecked.
        /// Only the checked button writes levelDirection, but both refresh their flat style.
        /// </summary>
        private void radioButtonDirectionTopToBottom_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDirectionTopToBottom.Checked) levelDirection = DirectionTopToBottom;
            UpdateButtonFlatStyle(radioButtonDirectionTopToBottom);
            EnableAlignmentButtons();
        }

        private void radioButtonDirectionBottomToTop_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDirectionBottomToTop.Checked) levelDirection = DirectionBottomToTop;
            UpdateButtonFlatStyle((RadioButton)sender);
            UpdateAlignmentButtons();
        }

        private void radioButtonDirectionRightToLeft_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDirectionRightToLeft.Checked) levelDirection = DirectionRightToLeft;
            UpdateButtonFlatStyle((RadioButton)sender);
            EnableAlignmentButtons();
        }

        private void radioButtonDirectionLeftToRight_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDirectionLeftToRight.Checked) levelDirection = DirectionLeftToRight;
            UpdateButtonFlatStyle((RadioButton)sender);
            EnableAlignmentButtons();
        }

        /// <summary>
        /// Each alignment handler checks the partner button in the other panel. Checking Bottom
        /// also checks Right, whose handler finds Bottom already checked and stops, so the linking
        /// does not loop.
        /// </summary>
        private void radioButtonAlignBottom_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtonFlatStyle((RadioButton)sender);
            if (radioButtonAlignBottom.Checked)
            {
                levelAlignment = AlignBottomRight;
                // The guard skips setting Checked when the partner already matches, which ends the
                // handler chain after one hop.
                if (!radioButtonAlignRight.Checked) radioButtonAlignRight.Checked = true;
            }
        }

        private void radioButtonAlignVerticalCenter_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtonFlatStyle((RadioButton)sender);
            if (radioButtonAlignVerticalCenter.Checked)
            {
                levelAlignment = AlignCenter;
                if (!radioButtonAlignHorizontalCenter.Checked) radioButtonAlignHorizontalCenter.Checked = true;
            }
        }

        private void radioButtonAlignTop_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtonFlatStyle((RadioButton)sender);
            if (radioButtonAlignTop.Checked)
            {
                levelAlignment = AlignTopLeft;
                if (!radioButtonAlignLeft.Checked) radioButtonAlignLeft.Checked = true;
            }
        }

        /// <summary>
        /// Left maps to the same code as Top, so selecting in either panel yields the same stored
        /// alignment.
        /// </summary>
        private void radioButtonAlignLeft_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtonFlatStyle((RadioButton)sender);
            if (radioButtonAlignLeft.Checked)
            {
                levelAlignment = AlignTopLeft;
                if (!radioButtonAlignTop.Checked) radioButtonAlignTop.Checked = true;
            }
        }

        private void radioButtonAlignHorizontalCenter_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtonFlatStyle((RadioButton)sender);
            if (radioButtonAlignHorizontalCenter.Checked)
            {
                levelAlignment = AlignCenter;
                if (!radioButtonAlignVerticalCenter.Checked) radioButtonAlignVerticalCenter.Checked = true;
            }
        }

        private void radioButtonAlignRight_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtonFlatStyle((RadioButton)sender);
            if (radioButtonAlignRight.Checked)
            {
                levelAlignment = AlignBottomRight;
                if (!radioButtonAlignBottom.Checked) radioButtonAlignBottom.Checked = true;
            }
        }

        /// <summary>
        /// A checked button is drawn flat with a coloured border to mark the selection. An
        /// unchecked button returns to the standard look.
        /// </summary>
        private void UpdateButtonFlatStyle(RadioButton btn)
        {
            if (btn.Checked)
            {
                btn.FlatStyle = FlatStyle.Flat;
                UpdateButtonBorderColor(btn);
            }
            else
                btn.FlatStyle = FlatStyle.Standard;
        }

        /// <summary>
        /// The border is MediumSeaGreen while enabled and SeaGreen while disabled. This still marks
        /// the selection in a disabled alignment panel.
        /// </summary>
        private static void UpdateButtonBorderColor(RadioButton btn)
        {
            if (btn.Enabled)
                btn.FlatAppearance.BorderColor = Color.MediumSeaGreen;
            else
                btn.FlatAppearance.BorderColor = Color.SeaGreen;
        }

        /// <summary>
        /// The EnabledChanged handlers refresh the border colour when a button's enabled state
        /// changes.
        /// </summary>
        private void radioButtonAlignHorizontalCenter_EnabledChanged(object sender, EventArgs e)
        {
            UpdateButtonBorderColor((RadioButton)sender);
        }

        private void radioButtonAlignRight_EnabledChanged(object sender, EventArgs e)
        {
            UpdateButtonBorderColor((RadioButton)sender);
        }

        private void radioButtonAlignLeft_EnabledChanged(object sender, EventArgs e)
        {
            UpdateButtonBorderColor((RadioButton)sender);
        }

        private void radioButtonAlignTop_EnabledChanged(object sender, EventArgs e)
        {
            UpdateButtonBorderColor((RadioButton)sender);
        }

        private void radioButtonAlignVerticalCenter_EnabledChanged(object sender, EventArgs e)
        {
            UpdateButtonBorderColor((RadioButton)sender);
        }

        private void radioButtonAlignBottom_EnabledChanged(object sender, EventArgs e)
        {
            UpdateButtonBorderColor((RadioButton)sender);
        }

        private void hScrollBarNodesConstHorzSpacing_ValueChanged(object sender, EventArgs e)
        {
            UpdateInfoPictureControlHorz();
        }

        /// <summary>
        /// The info icon is shown only while the value is negative, that is, while spacing is
        /// proportional rather than fixed.
        /// </summary>
        private void UpdateInfoPictureControlHorz()
        {
            if (hScrollBarNodesConstHorzSpacing.Value < 0)
                infoPictureControlHorz.Visible = true;
            else
                infoPictureControlHorz.Visible = false;
        }

        private void hScrollBarNodesConstVertSpacing_ValueChanged(object sender, EventArgs e)
        {
            UpdateInfoPictureControlVert();
        }

        private void UpdateInfoPictureControlVert()
        {
            if (hScrollBarNodesConstVertSpacing.Value < 0)
                infoPictureControlVert.Visible = true;
            else
                infoPictureControlVert.Visible = false;
        }

        /// <summary>
        /// Tool tips are attached on Load; the ToolTip is a local object and is not added to the
        /// components container.
        /// </summary>
        private void HierarchicalSettingsControl_Load(object sender, EventArgs e)
        {
            //Set tool tip for controls
            ToolTip t = new ToolTip();
            t.SetToolTip(radioButtonAlignLeft, "Align Left");
            t.SetToolTip(radioButtonAlignTop, "Align Top");
            t.SetToolTip(radioButtonAlignRight, "Align Right");
            t.SetToolTip(radioButtonAlignBottom, "Align Bottom");
            t.SetToolTip(radioButtonAlignHorizontalCenter, "Center");
            t.SetToolTip(radioButtonAlignVerticalCenter, "Center");
            t.SetToolTip(radioButtonDirectionTopToBottom, "Top-to-Bottom");
            t.SetToolTip(radioButtonDirectionBottomToTop, "Bottom-to-Top");
            t.SetToolTip(radioButtonDirectionLeftToRight, "Left-to-Right");
            t.SetToolTip(radioButtonDirectionRightToLeft, "Right-to-Left");
        }
    }
}
