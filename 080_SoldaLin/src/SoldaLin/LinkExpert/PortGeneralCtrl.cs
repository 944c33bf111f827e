/*
 * A WinForms control that shows and edits the general settings of one port, or of several ports at
 * once, held by the model: description, switched-interface flag, aggregation and aggregation
 * group, plus read-only device, card and interface text. Init fills the group combo from the first
 * port's aggregation helper, then shows either the single port or a merged view of all ports, and
 * then LoadCtrl sets which controls are enabled based on the config mode. UpdatePort later writes
 * the edited values back into a port. The shared _lockFire flag mutes AggregatedChanged and the
 * checkbox handlers while code sets control values, so only user edits are reported outward.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NreAPI;

namespace SoldaLin.LinkExpert
{
    /// <summary>
    /// Page for a port's general settings, built on the shared port-page base and driven by its
    /// IPortModel.
    /// </summary>
    public class PortGeneralCtrl : BasePortPageCtrl
    {
        #region Variables

        private System.ComponentModel.IContainer components;
        private Label labelName;
        private TextBox textBoxName;
        private CheckBox checkBoxAggregation;
        private CheckBox checkBoxSwitchedInterface;
        private GroupBox groupBoxAggregation;
        private Label labelAggrGroup;
        private ComboBox comboBoxAggregGroup;
        private Label labelDevice;
        private TextBox textBoxDevice;
        private Label labelCard;
        private TextBox textBoxCard;
        private Label labelInterface;
        private TextBox textBoxInterface;
        private Label labelConnector;
        private Label labelGender;
        private ComboBox comboBoxConnector;
        private ComboBox comboBoxGender;

        /// <summary>
        /// Raised with the new switched flag; unlike AggregatedChanged it is also raised while
        /// _lockFire is set.
        /// </summary>
        public event SwitchedInterfaceChangedEventHandler SwitchinterfaceChanged;
        /// <summary>
        /// Raised with the aggregate port built from the selected group, which is null when
        /// aggregation is not checked.
        /// </summary>
        public event AggregatedChangedEventHandler AggregatedChanged;

        #endregion

        #region C'tor / D'tor

        public PortGeneralCtrl( IPortModel model )
            : base( model )
        {
            InitializeComponent();
        }

        #endregion

        #region BasePortGeneralCtrl Overriden Methods

        public override bool Init()
        {
            // Keeps the checkbox handlers and AggregatedChanged quiet while the controls are
            // filled from the model; Init returns true whatever internalInit reports.
            _lockFire = true;
            internalInit();
            _lockFire = false;
            return true;
        }

        /// <summary>
        /// init the ctrl by the model
        /// </summary>
        /// <returns>true if successfull</returns>
        private bool internalInit()
        {
            if ( Model == null )
                return false;

            // The combo has to be filled first, because Show and ShowMultiplePortConfig select the
            // port's group by searching its items.
            FillAggrCombo();

            if ( Model.SinglePort != null )
            {
                // A false result here, for example for a switched port, skips LoadCtrl entirely.
                if ( !Show( Model.SinglePort ) )
                    return false;
            }
            else if ( !ShowMultiplePortConfig() )
                return false;

            if ( !LoadCtrl() )
                return false;


            return true;
        }

        private bool FillAggrCombo()
        {
            // Group names come only from the first port's aggregation helper, even when several
            // ports are shown.
            if ( Model == null || Model.PortsList == null || Model.PortsList.Count == 0 || Model.PortsList[ 0 ] == null || Model.PortsList[ 0 ].AggregationHelper == null )
                return false;

            comboBoxAggregGroup.Items.Clear();
            Dictionary<string, AggrGroup> dict = Model.PortsList[ 0 ].AggregationHelper.GroupDict;

            if ( dict != null )
                foreach ( KeyValuePair<string, AggrGroup> pair in dict )
                {
                
                    // Every group is listed when the model is aggregated; otherwise port mode
                    // lists Visible groups and LinkAggrConfig mode lists VisibleInLinks groups.
                    // Only the name is added, so the items are strings.
                    if ( pair.Value != null &&
                        ( Model.Aggregated || ( Model.PortMode && pair.Value.Visible ) ||
                          ( Model.ConfigMode == ELinkXpertMode.LinkAggrConfig && pair.Value.VisibleInLinks ) ) )
                              comboBoxAggregGroup.Items.Add( pair.Value.Name );
                }
            return true;
        }

        /// <summary>
        /// Each counter records how many ports match the first port's value for one field; a field
        /// is filled in only when every port matches.
        /// </summary>
        public override bool ShowMultiplePortConfig()
        {
            if ( Model == null || Model.PortsList == null || Model.PortsList.Count == 0 || Model.PortsList[ 0 ] == null || Model.PortsList[ 0 ].General == null )
                return false;

            int aggrCounter = 0;
            int switchedCounter = 0;
            int nameCounter = 0;
            int aggrGroupCounter = 0;
            int dutyPorts = 0;
            int deviceCounter = 0;
            int cardCounter = 0;
            int interfaceCounter = 0;

            string name = Model.PortsList[ 0 ].General.Description;
            string aggrgroup = Model.PortsList[ 0 ].General.AggrGroup;
            string device = Model.PortsList[ 0 ].General.DeviceName;
            string card = Model.PortsList[ 0 ].General.CardName;
            string inter = Model.PortsList[ 0 ].General.Interface;
            string ports = "";

            foreach ( PortConfig port in Model.PortsList )
            {
                // Any duty port in the set disables the switched checkbox below.
                if ( port.IsDuty )
                    ++dutyPorts;

                if ( port.General.Switched )
                    switchedCounter++;
                if ( port.General.Aggregated )
                {
                    aggrCounter++;
                    // Counts only aggregated ports whose group equals the first port's group; with
                    // 3 ports all aggregated but only 2 sharing that group, the count is 2, so the
                    // combo stays disabled.
                    if ( aggrgroup == port.General.AggrGroup )
                        aggrGroupCounter++;
                }
                if ( port.General.Description == name )
                    nameCounter++;

                if ( port.General.DeviceName == device )
                    deviceCounter++;
                if ( port.General.CardName == card )
                    cardCounter++;
                if ( port.General.Interface == inter )
                {
                    // Collects a " slot/port" entry per port, e.g. slots/ports 1/2 and 1/3 give "
                    // 1/2 1/3", shown as the interface name followed by " # 1/2 1/3".
                    ports +=  " " + port.General.Slot + "/" + port.General.Port;
                    interfaceCounter++;
                }
            }
            checkBoxSwitchedInterface.Enabled = dutyPorts == 0;
            // With a mix of switched and unswitched ports the check state is left as it was, which
            // is Indeterminate on first load.
            if ( switchedCounter == Model.PortsList.Count )
                checkBoxSwitchedInterface.CheckState = CheckState.Checked;
            else if ( switchedCounter == 0 )
                checkBoxSwitchedInterface.CheckState = CheckState.Unchecked;


            // All-switched or mixed sets report a switched change and return false, leaving the
            // aggregation and text fields unfilled.
            if ( checkBoxSwitchedInterface.CheckState != CheckState.Unchecked )
            {
                FireSwitchedInterfaceChanged( true );
                return false;
            }

            if ( aggrCounter == Model.PortsList.Count )
                checkBoxAggregation.CheckState = CheckState.Checked;
            else if ( aggrCounter == 0 )
                checkBoxAggregation.CheckState = CheckState.Unchecked;

            labelAggrGroup.Enabled = checkBoxAggregation.CheckState == CheckState.Checked;
            // The assignment stores the enabled state and tests it at once; the group is
            // preselected only when every port is aggregated in the same group.
            if ( comboBoxAggregGroup.Enabled = ( checkBoxAggregation.CheckState == CheckState.Checked && aggrGroupCounter == Model.PortsList.Count ) )
            {
                int index = comboBoxAggregGroup.FindString( aggrgroup );
                if ( -1 != index )
                    comboBoxAggregGroup.SelectedIndex = index;
            }

            // When descriptions differ the name box is disabled and keeps its previous text, so
            // UpdatePort will not overwrite each port's own description.
            if ( textBoxName.Enabled = ( nameCounter == Model.PortsList.Count ) )
                textBoxName.Text = name;
            
            if (deviceCounter == Model.PortsList.Count)
                textBoxDevice.Text = device;

            if ( cardCounter == Model.PortsList.Count )
                textBoxCard.Text = card;
            if ( interfaceCounter == Model.PortsList.Count )
                textBoxInterface.Text = inter + " #" + ports;

            return true;
        }

        public override bool Show( PortConfig portConfig )
        {
            if ( portConfig == null || portConfig.General == null || Model == null )
                return false;

            // A duty port cannot have its switched flag changed.
            checkBoxSwitchedInterface.Enabled = !portConfig.IsDuty;
            checkBoxSwitchedInterface.CheckState = portConfig.General.Switched ? CheckState.Checked : CheckState.Unchecked;

            // A switched port reports the change and returns false, so the aggregation and text
            // fields are not filled.
            if ( portConfig.General.Switched )
            {
                FireSwitchedInterfaceChanged( true );
                return false;
            }

            // Aggregation is shown checked either when the port is aggregated or when the model is
            // in either aggregation config mode.
            checkBoxAggregation.CheckState = portConfig.General.Aggregated || Model.ConfigMode == ELinkXpertMode.PortAggrConfig || Model.ConfigMode == ELinkXpertMode.LinkAggrConfig ? CheckState.Checked : CheckState.Unchecked;
            if ( comboBoxAggregGroup.Enabled = ( checkBoxAggregation.CheckState == CheckState.Checked ) )
            {
                // FindString matches the first item whose text starts with the given string; when
                // nothing matches, the current selection is kept.
                int index = comboBoxAggregGroup.FindString( portConfig.General.AggrGroup );
                if ( -1 != index )
                    comboBoxAggregGroup.SelectedIndex = index;
            }
            textBoxName.Text = portConfig.General.Description;
            textBoxDevice.Text = portConfig.General.DeviceName;
            textBoxCard.Text = portConfig.General.CardName;
            textBoxInterface.Text = portConfig.General.InterfaceName;

            return true;
        }

        /// <summary>
        /// Toggles the description and aggregation controls together; the device, card and
        /// interface fields are not touched.
        /// </summary>
        public void SwitchEnabled( bool enabled )
        {
            labelName.Enabled = enabled;
            textBoxName.Enabled = enabled;
            checkBoxAggregation.Enabled = enabled;
            groupBoxAggregation.Enabled = enabled;
            labelAggrGroup.Enabled = enabled;
            comboBoxAggregGroup.Enabled = enabled;
        }

        /// <summary>
        /// This page has no grid, so there is nothing to update.
        /// </summary>
        public override bool UpdateGrid( System.Data.DataTable table = null )
        {
            return true;
        }

        public override bool LoadCtrl()
        {

            if ( Model == null )
                return false;


            // Aggregation is forced on only when at least one group is available.
            if ( 0 < comboBoxAggregGroup.Items.Count )
            {
                if ( Model.ConfigMode == ELinkXpertMode.PortAggrConfig || Model.ConfigMode == ELinkXpertMode.LinkAggrConfig || Model.Aggregated )
                {
                    checkBoxSwitchedInterface.CheckState = CheckState.Unchecked;
                    checkBoxSwitchedInterface.Enabled = false;
                    checkBoxAggregation.CheckState = CheckState.Checked;
                    comboBoxAggregGroup.Enabled = true;
                    // Keeps an existing selection; otherwise picks the model's aggregate port
                    // group, or the first group when there is no aggregate port.
                    if ( 0 < comboBoxAggregGroup.Items.Count && -1 == comboBoxAggregGroup.SelectedIndex )
                    {
                        if ( Model.AggregPort != null )
                        {
                            int i = comboBoxAggregGroup.FindString( Model.AggregPort.AggregateGroup );
                            if ( i != -1 )
                                comboBoxAggregGroup.SelectedIndex = i;
                        }
                        else
                            comboBoxAggregGroup.SelectedIndex = 0;
                    }

                    textBoxName.Enabled = true;
                }

            }
            // The checkbox is editable only while it is unchecked and groups exist, so once
            // checked it cannot be cleared from here.
            checkBoxAggregation.Enabled = 0 != comboBoxAggregGroup.Items.Count && checkBoxAggregation.CheckState == CheckState.Unchecked;
            // Link modes lock every field except the description; the model also receives an
            // aggregate port built from the selected group if it has none yet.
            if ( Model.ConfigMode == ELinkXpertMode.LinkConfig || Model.ConfigMode == ELinkXpertMode.LinkVLANConfig )
            {
                checkBoxSwitchedInterface.Enabled = false;
                groupBoxAggregation.Enabled = false;
                labelAggrGroup.Enabled = false;
                comboBoxAggregGroup.Enabled = false;
                labelDevice.Enabled = false;
                textBoxDevice.Enabled = false;
                labelCard.Enabled = false;
                textBoxCard.Enabled = false;
                labelInterface.Enabled = false;
                textBoxInterface.Enabled = false;
                labelConnector.Enabled = false;
                labelGender.Enabled = false;
                comboBoxConnector.Enabled = false;
                comboBoxGender.Enabled = false;
                if ( Model.AggregPort == null )
                    Model.AggregPort = AggregPort;
            }

            // Whatever the branches above set, the switched checkbox ends up disabled on every
            // path that reaches here.
            checkBoxSwitchedInterface.Enabled = false;

            return true;
        }

        public override bool UpdatePort( PortConfig port )
        {
            if ( port == null )
                return false;

            // Checked writes Switched true, while Indeterminate writes false; in both cases the
            // method returns false without writing the description or group.
            if ( checkBoxSwitchedInterface.CheckState != CheckState.Unchecked )
            {
                port.General.Switched = checkBoxSwitchedInterface.CheckState == CheckState.Checked;
                return false;
            }

            // Only enabled fields are written, so values that were hidden because they differed
            // between ports stay per-port.
            if ( textBoxName.Enabled )
                port.General.Description = textBoxName.Text;

            if ( checkBoxSwitchedInterface.Enabled )
                port.General.Switched = checkBoxSwitchedInterface.CheckState == CheckState.Checked;

            // The port is assigned to the group named by the selected item's text.
            if ( comboBoxAggregGroup.Enabled && 0 <= comboBoxAggregGroup.SelectedIndex )
                port.SetAggregate( comboBoxAggregGroup.Items[ comboBoxAggregGroup.SelectedIndex ].ToString() );

            return true;
        }
        #endregion

        #region Events

        private void checkBoxAggregation_CheckedChanged( object sender, EventArgs e )
        {
            if ( _lockFire || Model == null || Model.PresentedPort == null || Model.PresentedPort.General == null )
                return;

            bool aggregated = checkBoxAggregation.Checked;

            // Declining unchecks the box, which re-enters this handler with aggregated false and
            // runs the clearing path before this call returns.
            if ( aggregated && DialogResult.Yes != MessageBox.Show( "Selecting \"Aggregate Port\" will cause all related ports to be reset.\nAre you sure you want to continue with this action?", "Aggregate Ports", MessageBoxButtons.YesNo ) )
            {
                checkBoxAggregation.Checked = false;
                return;
            }


            if ( 0 < comboBoxAggregGroup.Items.Count )
            {
                comboBoxAggregGroup.Enabled = aggregated;
                labelAggrGroup.Enabled = aggregated;

                if ( aggregated )
                {
                    int index = -1;
                    // The index is assigned inside the condition; the first group is used when the
                    // presented port has no group or its group is not listed.
                    if ( string.IsNullOrEmpty( Model.PresentedPort.General.AggrGroup ) || 0 > ( index = comboBoxAggregGroup.FindString( Model.PresentedPort.General.AggrGroup ) ) )
                        comboBoxAggregGroup.SelectedIndex = 0;
                    else
                        comboBoxAggregGroup.SelectedIndex = index;
                }
                else
                    comboBoxAggregGroup.SelectedIndex = -1;
            }

            FireEnableApply( true );
            // The event carries the freshly built AggregPort, not the flag.
            FireAggregatedChanged( aggregated );
        }

        private void checkBoxSwitchedInterface_CheckedChanged( object sender, EventArgs e )
        {
            if ( _lockFire )
                return;

            // Indeterminate counts as not switched.
            bool switched = checkBoxSwitchedInterface.CheckState == CheckState.Checked;

            FireSwitchedInterfaceChanged( switched );
            FireEnableApply( true );
        }

        private void comboBoxAggregGroup_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Runs for code-driven selection changes too; AggregatedChanged is muted by _lockFire
            // inside FireAggregatedChanged, and the enable-apply call is made regardless.
            FireAggregatedChanged( true );
            FireEnableApply( true );
        }

        private void textBoxName_TextChanged( object sender, EventArgs e )
        {
            FireEnableApply( true );
        }


        /// <summary>
        /// Switched interface changed event
        /// </summary>
        /// <param name="switched"></param>
        private void FireSwitchedInterfaceChanged( bool switched )
        {
            // No _lockFire check here, so Show and ShowMultiplePortConfig can report switched
            // ports during Init.
            if ( SwitchinterfaceChanged != null )
                SwitchinterfaceChanged( this, switched );
        }

        /// <summary>
        /// Aggregated changed event
        /// </summary>
        /// <param name="aggregated"></param>
        private void FireAggregatedChanged( bool aggregated )
        {
            // The flag argument is ignored; listeners receive the aggregate port built from the
            // current group.
            if ( !_lockFire && AggregatedChanged != null )
                AggregatedChanged( this, AggregPort );
        }

        #region Public Properties

        /// <summary>
        /// The getter returns a fresh list copied from the combo's item text. The setter replaces
        /// the items, treating null as an empty list, and reruns LoadCtrl.
        /// </summary>
        public List<string> AggrgationGroups
        {
            get
            {
                List<string> res = new List<string>();
                foreach ( var item in comboBoxAggregGroup.Items )
                {
                    res.Add( item.ToString() );
                }
                return res;
            }
            set
            {
                comboBoxAggregGroup.Items.Clear();
                if ( value != null )
                    foreach ( string str in value )
                    {
                        comboBoxAggregGroup.Items.Add( str );
                    }
                LoadCtrl();
            }
        }

        public string AggrgationGroup
        {
            // Null unless aggregation is fully checked; otherwise the combo text, which is empty
            // when nothing is selected.
            get { return checkBoxAggregation.CheckState != CheckState.Checked ? null : comboBoxAggregGroup.Text; }
            set
            {
                // Ignored unless aggregation is checked and the value prefix-matches an item. The
                // new selection and the model's aggregate port are set with events muted, and then
                // base initialisation reruns.
                if ( checkBoxAggregation.CheckState == CheckState.Checked )
                {
                    int index = comboBoxAggregGroup.FindString( value );

                    if ( -1 != index )
                    {
                        _lockFire = true;
                        comboBoxAggregGroup.SelectedIndex = index;
                        Model.AggregPort = AggregPort;
                        base.Init();
                        _lockFire = false;
                    }
                }
            }
        }

        public override PortConfig AggregPort
        {
            get
            {
                // Each read builds a new port config through the model for the current group name.
                if ( Model == null || string.IsNullOrEmpty( AggrgationGroup ) )
                    return null;
                return Model.CreateAggrPort( AggrgationGroup );
            }
            set
            {
                // Stores the port in the model, then reruns base initialisation with events muted.
                Model.AggregPort = value;
                _lockFire = true;
                base.Init();
                _lockFire = false;
            }
        }
        #endregion
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // Disposes designer-held components only on an explicit dispose, then lets the base
            // release the rest.
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.checkBoxAggregation = new System.Windows.Forms.CheckBox();
            this.checkBoxSwitchedInterface = new System.Windows.Forms.CheckBox();
            this.groupBoxAggregation = new System.Windows.Forms.GroupBox();
            this.labelAggrGroup = new System.Windows.Forms.Label();
            this.comboBoxAggregGroup = new System.Windows.Forms.ComboBox();
            this.labelDevice = new System.Windows.Forms.Label();
            this.textBoxDevice = new System.Windows.Forms.TextBox();
            this.labelCard = new System.Windows.Forms.Label();
            this.textBoxCard = new System.Windows.Forms.TextBox();
            this.labelInterface = new System.Windows.Forms.Label();
            this.textBoxInterface = new System.Windows.Forms.TextBox();
            this.labelConnector = new System.Windows.Forms.Label();
            this.labelGender = new System.Windows.Forms.Label();
            this.comboBoxConnector = new System.Windows.Forms.ComboBox();
            this.comboBoxGender = new System.Windows.Forms.ComboBox();
            this.groupBoxAggregation.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point( 6, 90 );
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size( 63, 13 );
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Description:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point( 72, 85 );
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size( 214, 20 );
            this.textBoxName.TabIndex = 1;
            this.textBoxName.TextChanged += new System.EventHandler( this.textBoxName_TextChanged );
            // 
            // checkBoxAggregation
            // 
            this.checkBoxAggregation.AutoSize = true;
            this.checkBoxAggregation.Checked = true;
            this.checkBoxAggregation.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.checkBoxAggregation.Location = new System.Drawing.Point( 11, 20 );
            this.checkBoxAggregation.Name = "checkBoxAggregation";
            this.checkBoxAggregation.Size = new System.Drawing.Size( 83, 17 );
            this.checkBoxAggregation.TabIndex = 2;
            this.checkBoxAggregation.Text = "Aggregation";
            this.checkBoxAggregation.UseVisualStyleBackColor = true;
            this.checkBoxAggregation.CheckedChanged += new System.EventHandler( this.checkBoxAggregation_CheckedChanged );
            // 
            // checkBoxSwitchedInterface
            // 
            this.checkBoxSwitchedInterface.AutoSize = true;
            this.checkBoxSwitchedInterface.Checked = true;
            this.checkBoxSwitchedInterface.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.checkBoxSwitchedInterface.Location = new System.Drawing.Point( 6, 250 );
            this.checkBoxSwitchedInterface.Name = "checkBoxSwitchedInterface";
            this.checkBoxSwitchedInterface.Size = new System.Drawing.Size( 115, 17 );
            this.checkBoxSwitchedInterface.TabIndex = 4;
            this.checkBoxSwitchedInterface.Text = "Switched Interface";
            this.checkBoxSwitchedInterface.UseVisualStyleBackColor = true;
            this.checkBoxSwitchedInterface.CheckedChanged += new System.EventHandler( this.checkBoxSwitchedInterface_CheckedChanged );
            // 
            // groupBoxAggregation
            // 
            this.groupBoxAggregation.Controls.Add( this.checkBoxAggregation );
            this.groupBoxAggregation.Controls.Add( this.labelAggrGroup );
            this.groupBoxAggregation.Controls.Add( this.comboBoxAggregGroup );
            this.groupBoxAggregation.Location = new System.Drawing.Point( 5, 164 );
            this.groupBoxAggregation.Name = "groupBoxAggregation";
            this.groupBoxAggregation.Size = new System.Drawing.Size( 281, 79 );
            this.groupBoxAggregation.TabIndex = 7;
            this.groupBoxAggregation.TabStop = false;
            // 
            // labelAggrGroup
            // 
            this.labelAggrGroup.AutoSize = true;
            this.labelAggrGroup.Location = new System.Drawing.Point( 11, 49 );
            this.labelAggrGroup.Name = "labelAggrGroup";
            this.labelAggrGroup.Size = new System.Drawing.Size( 39, 13 );
            this.labelAggrGroup.TabIndex = 6;
            this.labelAggrGroup.Text = "Group:";
            // 
            // comboBoxAggregGroup
            // 
            this.comboBoxAggregGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAggregGroup.FormattingEnabled = true;
            this.comboBoxAggregGroup.Location = new System.Drawing.Point( 56, 43 );
            this.comboBoxAggregGroup.Name = "comboBoxAggregGroup";
            this.comboBoxAggregGroup.Size = new System.Drawing.Size( 217, 21 );
            this.comboBoxAggregGroup.TabIndex = 5;
            this.comboBoxAggregGroup.SelectedIndexChanged += new System.EventHandler( this.comboBoxAggregGroup_SelectedIndexChanged );
            // 
            // labelDevice
            // 
            this.labelDevice.AutoSize = true;
            this.labelDevice.Location = new System.Drawing.Point( 6, 14 );
            this.labelDevice.Name = "labelDevice";
            this.labelDevice.Size = new System.Drawing.Size( 44, 13 );
            this.labelDevice.TabIndex = 8;
            this.labelDevice.Text = "Device:";
            // 
            // textBoxDevice
            // 
            this.textBoxDevice.Location = new System.Drawing.Point( 72, 6 );
            this.textBoxDevice.Name = "textBoxDevice";
            this.textBoxDevice.ReadOnly = true;
            this.textBoxDevice.Size = new System.Drawing.Size( 214, 20 );
            this.textBoxDevice.TabIndex = 9;
            // 
            // labelCard
            // 
            this.labelCard.AutoSize = true;
            this.labelCard.Location = new System.Drawing.Point( 6, 40 );
            this.labelCard.Name = "labelCard";
            this.labelCard.Size = new System.Drawing.Size( 32, 13 );
            this.labelCard.TabIndex = 8;
            this.labelCard.Text = "Card:";
            // 
            // textBoxCard
            // 
            this.textBoxCard.Location = new System.Drawing.Point( 72, 32 );
            this.textBoxCard.Name = "textBoxCard";
            this.textBoxCard.ReadOnly = true;
            this.textBoxCard.Size = new System.Drawing.Size( 214, 20 );
            this.textBoxCard.TabIndex = 9;
            // 
            // labelInterface
            // 
            this.labelInterface.AutoSize = true;
            this.labelInterface.Location = new System.Drawing.Point( 6, 66 );
            this.labelInterface.Name = "labelInterface";
            this.labelInterface.Size = new System.Drawing.Size( 52, 13 );
            this.labelInterface.TabIndex = 8;
            this.labelInterface.Text = "Interface:";
            // 
            // textBoxInterface
            // 
            this.textBoxInterface.Location = new System.Drawing.Point( 72, 58 );
            this.textBoxInterface.Name = "textBoxInterface";
            this.textBoxInterface.ReadOnly = true;
            this.textBoxInterface.Size = new System.Drawing.Size( 214, 20 );
            this.textBoxInterface.TabIndex = 9;
            // 
            // labelConnector
            // 
            this.labelConnector.AutoSize = true;
            this.labelConnector.Enabled = false;
            this.labelConnector.Location = new System.Drawing.Point( 6, 115 );
            this.labelConnector.Name = "labelConnector";
            this.labelConnector.Size = new System.Drawing.Size( 59, 13 );
            this.labelConnector.TabIndex = 10;
            this.labelConnector.Text = "Connector:";
            // 
            // labelGender
            // 
            this.labelGender.AutoSize = true;
            this.labelGender.Enabled = false;
            this.labelGender.Location = new System.Drawing.Point( 6, 141 );
            this.labelGender.Name = "labelGender";
            this.labelGender.Size = new System.Drawing.Size( 45, 13 );
            this.labelGender.TabIndex = 11;
            this.labelGender.Text = "Gender:";
            // 
            // comboBoxConnector
            // 
            this.comboBoxConnector.Enabled = false;
            this.comboBoxConnector.FormattingEnabled = true;
            this.comboBoxConnector.Location = new System.Drawing.Point( 71, 111 );
            this.comboBoxConnector.Name = "comboBoxConnector";
            this.comboBoxConnector.Size = new System.Drawing.Size( 215, 21 );
            this.comboBoxConnector.TabIndex = 12;
            // 
            // comboBoxGender
            // 
            this.comboBoxGender.Enabled = false;
            this.comboBoxGender.FormattingEnabled = true;
            this.comboBoxGender.Location = new System.Drawing.Point( 71, 138 );
            this.comboBoxGender.Name = "comboBoxGender";
            this.comboBoxGender.Size = new System.Drawing.Size( 215, 21 );
            this.comboBoxGender.TabIndex = 12;
            // 
            // PortGeneralCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.comboBoxGender );
            this.Controls.Add( this.comboBoxConnector );
            this.Controls.Add( this.labelGender );
            this.Controls.Add( this.labelConnector );
            this.Controls.Add( this.textBoxInterface );
            this.Controls.Add( this.labelInterface );
            this.Controls.Add( this.textBoxCard );
            this.Controls.Add( this.labelCard );
            this.Controls.Add( this.textBoxDevice );
            this.Controls.Add( this.labelDevice );
            this.Controls.Add( this.groupBoxAggregation );
            this.Controls.Add( this.checkBoxSwitchedInterface );
            this.Controls.Add( this.textBoxName );
            this.Controls.Add( this.labelName );
            this.Name = "PortGeneralCtrl";
            this.Size = new System.Drawing.Size( 292, 279 );
            this.groupBoxAggregation.ResumeLayout( false );
            this.groupBoxAggregation.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion


    }
}
