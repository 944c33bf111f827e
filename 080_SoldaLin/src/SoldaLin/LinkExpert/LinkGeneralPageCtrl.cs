/*
 * Fills a link's general settings page from an ILinkModel and writes user edits back into its
 * links. Init chooses single-link or multiple-link setup, initializes the source and destination
 * port controls, narrows their aggregation groups to the ones both sides share, then loads the
 * physical media control. Change notices from the child controls and the name box are forwarded as
 * one EnableApply event, and an aggregation choice made on one side is copied to the other.
 * UpdateCtr later pushes the page's values into every link of the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using NreAPI;

namespace SoldaLin.LinkExpert
{
    public partial class LinkGeneralPageCtrl : UserControl
    {
        private ILinkModel _model;
        public event EnableApplyEventHandler EnableApply;
        public LinkGeneralPageCtrl(ILinkModel model)
        {
            // The model must be stored before InitializeComponent, because the designer code reads
            // _model.SrcModel and _model.DestModel to build the two port controls; swapping these
            // lines would give them null models.
            _model = model;
            InitializeComponent();
            RegisterEvents();
        }

        private void RegisterEvents()
        {
            generalPortSrcCtrl.EnableApply += new EnableApplyEventHandler(Ctrl_EnableApply);
            generalPortDestCtrl.EnableApply += new EnableApplyEventHandler(Ctrl_EnableApply);
            generalPortSrcCtrl.AggregatedChanged += new AggregatedChangedEventHandler(CtrlSrc_AggregatedChanged);
            generalPortDestCtrl.AggregatedChanged += new AggregatedChangedEventHandler(CtrlDest_AggregatedChanged);
            linkPhysicalMediaCtrl.EnableApply += new EnableApplyEventHandler(Ctrl_EnableApply);
            textBoxLinkName.TextChanged +=new EventHandler(textBoxLinkName_TextChanged);
        }

        public bool Init()
        {

            if (_model == null)
                return false;

            // A non-null Single means the page edits one link; otherwise it edits the whole
            // LinkList at once.
            if (_model.Single != null)
            {

                if (!InitSingleLinkConfig())
                    return false;
            }

            else if (!InitMultipleLinkConfig())
                return false;

            // Any failing step makes Init return false at once, so later steps such as loading
            // physical media are not reached.
            if (!generalPortSrcCtrl.Init())
                return false;

            if (!generalPortDestCtrl.Init())
                return false;

            AggrGroupsSynchronizer();

            return InitPhysicalMedia();
        }

        /// <summary>
        /// Keeps only the aggregation groups found on both sides, in source order. For example,
        /// source {A,B,C} and destination {B,C,D} leave both controls with {B,C}. Both controls are
        /// given the same list instance. A null source list returns false and leaves both lists
        /// unchanged.
        /// </summary>
        private bool AggrGroupsSynchronizer()
        {
            List<String> lstSrcAggr = generalPortSrcCtrl.AggrgationGroups;
            if (lstSrcAggr == null)
                return false;

            List<String> lstSync = new List<string>();
            foreach (String item in lstSrcAggr)
            {

                if (null != generalPortDestCtrl.AggrgationGroups.Find(delegate(String aggr) { return aggr == item.ToString(); }))
                    lstSync.Add(item.ToString());
            }

            generalPortSrcCtrl.AggrgationGroups = lstSync;
            generalPortDestCtrl.AggrgationGroups = lstSync;

            return true;
        }

        private bool InitVLANGrid()
        {
            // Returns true without loading the grid when either side has no single port or no
            // VLANs are known, so Init goes on in those cases.
            if ((_model == null) || (_model.Single == null) || (_model.DestModel == null) || (_model.SrcModel == null))
               return false;

            if ((_model.DestModel.SinglePort == null) || (_model.SrcModel.SinglePort == null))
                return true;

            DataTable dt = new DataTable();
            // The wrapper column holds the Vlan object itself; the other three are display text,
            // and all four are read-only.
            dt.Columns.Add(Resource.IDS_WRAPPER, System.Type.GetType("System.Object"));
            dt.Columns.Add(Resource.IDS_VLAN_ID, System.Type.GetType("System.String"));
            dt.Columns.Add(Resource.IDS_VLAN_SERVICE_NAME, System.Type.GetType("System.String"));
            dt.Columns.Add(Resource.IDS_VLAN_LABLE, System.Type.GetType("System.String"));
            
            dt.Columns[Resource.IDS_WRAPPER].ReadOnly = true;
            dt.Columns[Resource.IDS_VLAN_ID].ReadOnly = true;
            dt.Columns[Resource.IDS_VLAN_LABLE].ReadOnly  = true;
            dt.Columns[Resource.IDS_VLAN_SERVICE_NAME].ReadOnly = true;
            

            List<PortConfig> Ports = new List<PortConfig>();
            Ports.Add(_model.SrcModel.SinglePort);
            Ports.Add(_model.DestModel.SinglePort);
            Dictionary<String, Vlan> vlanDict = _model?.VlanManager?.VlansDict;

            if ((vlanDict == null) || (vlanDict.Count == 0))
                return true;

            Dictionary<string, Vlan> ports_union_Dict = new Dictionary<string, Vlan>();
            // A VLAN is kept only if every port's own VLAN dictionary has its key. The inner loop
            // stops at the first port that lacks it, so iFind reaches Ports.Count (2) only when
            // both ports carry it. For example, known {10,20,30}, source {10,20} and destination
            // {20,30} give only 20.
            foreach (KeyValuePair<String, Vlan> item in vlanDict)
            {
                int iFind = 0;


                foreach (PortConfig port in Ports)
                {
                    Vlan vlan = null;
                    if ((port.Vlans == null) ||
                        (port.Vlans.GetVlansDict(_model.VlanManager) == null)
                        || (false == port.Vlans.GetVlansDict(_model.VlanManager).TryGetValue(item.Key, out vlan)))
                        break;
                    else
                        iFind++;

                }

                if (iFind == Ports.Count)
                {
                    ports_union_Dict.Add(item.Key, item.Value);
                }
            }

            foreach (KeyValuePair<string, Vlan> item in ports_union_Dict)
            {

                if (item.Value != null)
                {
                    DataRow dr = dt.NewRow();
                    dr[Resource.IDS_WRAPPER] = item.Value;
                    dr[Resource.IDS_VLAN_ID] = item.Value.Id;
                    dr[Resource.IDS_VLAN_LABLE] = item.Value.Lable;
                    // The service name column is filled from Lable, the same value as the label
                    // column.
                    dr[Resource.IDS_VLAN_SERVICE_NAME] = item.Value.Lable;
                    dt.Rows.Add(dr);
                }
            }

            vlanGridCtrl.LoadGrid(dt);

            return true;
        }

        /// <summary>
        /// Collects each link's PhysicalMedia in list order and lets the media control decide
        /// whether they can be shown.
        /// </summary>
        private bool InitPhysicalMedia()
        {
            if (_model == null || _model.LinkList == null)
                return false;

            List<LinkPhysicalMedia> mediaList = new List<LinkPhysicalMedia>();
            foreach (LinkHelper link in _model.LinkList)
                mediaList.Add(link.PhysicalMedia);

            return linkPhysicalMediaCtrl.Init(mediaList);
        }

        private bool InitSingleLinkConfig()
        {
            if ((_model == null) || (_model.Single == null))
                return false;

            textBoxLinkName.Text = _model.Single.Description;
            return InitVLANGrid();
        }

        /// <summary>
        /// The name box is enabled only when every link's description equals the first one. For
        /// example, descriptions "A","A","B" give a count of 2 against 3 links, so the box is
        /// disabled and its text left as it was. The VLAN grid is always disabled in this mode.
        /// </summary>
        private bool InitMultipleLinkConfig()
        {
            if (_model == null || _model.LinkList == null)
                return false;

            String description = _model.LinkList[0].Description;
            int sameDescriptionCount = 0;
            foreach (LinkHelper link in _model.LinkList)
            {
                if (description == link.Description)
                    ++sameDescriptionCount;
            }

            //If need to update General page in multiple mode (more then one),
            // the link's description should be the same
            textBoxLinkName.Enabled = (sameDescriptionCount == _model.LinkList.Count);
            if (textBoxLinkName.Enabled)
                textBoxLinkName.Text = description;

            vlanGridCtrl.Enabled = false;
            return true;
        }

        public bool UpdateCtr()
        {
            if (_model == null || _model.LinkList == null)
                return false;

            // Every link is updated; UpdateItem leaves the descriptions alone when the name box is
            // disabled.
            foreach (LinkHelper link in _model.LinkList)
                UpdateItem(link);

            return true;
        }

        /// <summary>
        /// The port and media controls are updated on each call, so UpdateCtr runs them once per
        /// link.
        /// </summary>
        public bool UpdateItem(LinkHelper link)
        {
            if (textBoxLinkName.Enabled)
                link.Description = textBoxLinkName.Text;

            generalPortSrcCtrl.UpdateCtr();
            generalPortDestCtrl.UpdateCtr();
            linkPhysicalMediaCtrl.UpdateCtr();

            return true;

        }

        public event SwitchedInterfaceChangedEventHandler SwitchinterfaceChanged;
        public event AggregatedChangedEventHandler AggregatedChanged; 

        #region handlers

       /// <summary>
       /// Selecting an aggregation group on the source side sets the same group on the destination
       /// side so the two ends stay matched.
       /// </summary>
       private void CtrlSrc_AggregatedChanged(object sender, PortConfig aggrPort)
       {
            generalPortDestCtrl.AggrgationGroup = generalPortSrcCtrl.AggrgationGroup;
       }

        private void CtrlDest_AggregatedChanged(object sender, PortConfig aggrPort)
       {
           generalPortSrcCtrl.AggrgationGroup = generalPortDestCtrl.AggrgationGroup;
       }

        private void Ctrl_EnableApply(object sender, bool enable)
        {
            FireEnableApply(enable);
        }

        /// <summary>
        /// Any edit to the name, even back to its first value, enables Apply.
        /// </summary>
        private void textBoxLinkName_TextChanged(object sender, EventArgs e)
        {
            FireEnableApply(true);
        }

        #endregion

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void FireEnableApply(bool enable)
        {
            if (EnableApply != null)
                EnableApply(this, enable);
        }
 

        private void FireSwitchedInterfaceChanged(bool switched)
        {
            if (SwitchinterfaceChanged != null)
                SwitchinterfaceChanged(this, switched);
        }

        /// <summary>
        /// Raises AggregatedChanged with this page as the sender.
        /// </summary>
        private void FireAggregatedChanged(PortConfig aggrPort)
        {
            if (AggregatedChanged != null)
                AggregatedChanged(this, aggrPort);
        }
    }
}
