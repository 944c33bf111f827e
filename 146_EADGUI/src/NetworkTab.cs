/*
 * Provides a settings tab where the user sets the discovery scope: seed routers with hop counts,
 * include subnets, device ranges and advanced ranges, and exclude subnets and ranges. These
 * settings are stored as local configuration parameters. Each include and exclude entry is held in
 * two places: as a row in its ListView and as a ListItem subclass in m_IncHashTbl or m_ExcHashTbl,
 * keyed by the row text. Adds and deletes therefore have to update both. Included device ranges
 * are also backed by XmlNode elements in m_XMLIncDevicesDoc, which is saved as one document and
 * can be replaced through IncludeAddressDialog. Seeds live in mSeedDataBindList, which is
 * data-bound to seedRouterlist; LoadConfiguration and SaveConfiguration move all of this to and
 * from comma-separated strings, XML and a discovery-type bit mask.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;

using EADAPI;
using IPAddressControlLib;

namespace EADGUI
{
   public partial class NetworkTab : ADTabPageControl
   {
      /// <summary>
      /// Bit flags that GetDiscoveryType ORs together and LoadConfiguration tests with a bitwise
      /// AND. For example, seed plus subnet discovery gives 0x02 | 0x04 = 6.
      /// </summary>
      public const int HOST_TO_IP_CONVERSION = 0x01;
      public const int SEED_DISCOVERY        = 0x02;
      public const int SUBNET_DISCOVERY      = 0x04;
      public const int DEVICE_DISCOVERY      = 0x08;

      /// <summary>
      /// Names of the local configuration parameters that LoadConfiguration reads and
      /// SaveConfiguration writes.
      /// </summary>
      public const string DISCOVERY_TYPE     = "DiscoveryType";
      public const string SEED_ROUTER        = "SeedRouter";
      public const string HOPS               = "nHops";
      public const string INC_SUNBET_LIST    = "SubnetsList";
      public const string INC_ADVANCED_RANGE_LIST = "AdvancedRangeList";
      public const string INC_DEVICE_LIST    = "ImportedDeviceList";
      public const string EXC_SUNBET_LIST    = "ExcludeSubnets";
      public const string EXC_DEVICE_LIST    = "ExcludeDevices";

      /// <summary>
      /// Tags each stored entry so loops over the hashtables can tell subnets, device ranges
      /// (eList), advanced ranges and seeds apart before casting to the matching subclass.
      /// </summary>
      public enum ListItemType
      {
         eSubnet,
         eList,
         eAdvancedRange,
         eSeed
      }

      /// <summary>
      /// Base of every entry kept in the include and exclude hashtables. The tag set in the
      /// constructor is what later casts rely on.
      /// </summary>
      private class ListItem
      {
         private ListItemType   m_IitemType;

         public ListItemType ItemType
         {
            get
            {
               return m_IitemType;
            }
            set
            {
               m_IitemType = value;
            }
         }

         public ListItem(ListItemType itemType)
         {
            m_IitemType = itemType;
         }

         /// <summary>
         /// The default returns an empty string; SeedItem does not override it, because seeds are
         /// serialized separately by SeedItemsFromListToStr.
         /// </summary>
         public virtual string GetXMLRepresentation()
         {
            return "";
         }
      }

      /// <summary>
      /// A subnet entry. Include subnets carry a mask, while exclude subnets are created with an
      /// empty mask.
      /// </summary>
      private class SubnetItem : ListItem
      {
         private string    m_strSubnet;
         private string    m_strMask;

         public string StrSubnet
         {
            get
            {
               return m_strSubnet;
            }
            set
            {
               m_strSubnet = value;
            }
         }
         
         public string StrMask
         {
            get
            {
               return m_strMask;
            }
            set
            {
               m_strMask = value;
            }
         }

         public SubnetItem(string strSubnet, string strMask) : base(ListItemType.eSubnet)
         {
            m_strSubnet = strSubnet;
            m_strMask   = strMask;
         }
         /// <summary>
         /// This is the form written to configuration and passed to IPUtils.IsOverlapSubnet. It has
         /// no spaces around the slash, unlike the ListView key that AddSubnetToListCtrl builds.
         /// </summary>
         public override string GetXMLRepresentation() 
         {  
            return GetSubnetKey(m_strSubnet, m_strMask);
         }

         static public string GetSubnetKey(string strSubnet, string strMask) 
         {
            string strKey = strSubnet;
            if ( !strMask.Equals("") )
            {
               strKey += "/" + strMask;
            }

            return strKey;
         }
      }


      /// <summary>
      /// A seed router entry, held in mSeedDataBindList rather than in either hashtable. The hop
      /// count is kept as text.
      /// </summary>
      private class SeedItem : ListItem
      {
         private string m_seed;
         private string m_hopCount;

         public string Seed
         {
            get
            {
               return m_seed;
            }
            set
            {
               m_seed = value;
            }
         }

         public string HopCount
         {
            get
            {
               return m_hopCount;
            }
            set
            {
               m_hopCount = value;
            }
         }

         public SeedItem(string seed, string hopCount) : base(ListItemType.eSeed)
         {
            m_seed = seed;
            m_hopCount = hopCount;
         }

         public string StrDisplay
         {
            get
            {
               return m_seed + ", " + m_hopCount + " hop(s)";
            }
         }
      }

      /// <summary>
      /// A pattern range typed in the advanced field. It is stored and saved exactly as the user
      /// entered it.
      /// </summary>
      private class AdvancedRangeItem : ListItem
      {
         private string m_strRange;

         public string StrRange
         {
            get
            {
               return m_strRange;
            }
            set
            {
               m_strRange = value;
            }
         }

         /// <summary>
         /// The range text doubles as the hashtable key and the ListView row text.
         /// </summary>
         public AdvancedRangeItem(string strRange) : base(ListItemType.eAdvancedRange)
         {
            m_strRange = strRange;
         }

         public override string GetXMLRepresentation() 
         {  
            return m_strRange;
         }
      }

      /// <summary>
      /// A single device or an address range. An empty StrToIP means a single device.
      /// </summary>
      private class DevicesRangeItem : ListItem
      {
         private string    m_strFromIP;
         private string    m_strToIP;
       
         public string StrFromIP
         {
            get
            {
               return m_strFromIP;
            }
            set
            {
               m_strFromIP = value;
            }
         }
         
         public string StrToIP
         {
            get
            {
               return m_strToIP;
            }
            set
            {
               m_strToIP = value;
            }
         }

         public DevicesRangeItem(string strFromIP, string strToIP) : base(ListItemType.eList)
         {
            m_strFromIP = strFromIP;
            m_strToIP   = strToIP;
         }
         /// <summary>
         /// This is the form saved for exclude device ranges, which LoadItemsToListFromStr splits
         /// back on "-".
         /// </summary>
         public override string GetXMLRepresentation() 
         {  
            return GetDevicesKey(m_strFromIP, m_strToIP);
         }

         static public string GetDevicesKey(string strFromIP, string strToIP) 
         {
            string strKey = strFromIP;
            if ( !strToIP.Equals("") )
            {
               strKey += "-" + strToIP;
            }

            return strKey;
         }
      }

      /// <summary>
      /// An included device range tied to one "node" element of m_XMLIncDevicesDoc. Because the XML
      /// document is what gets saved for included devices, the element and the table entry must be
      /// added and removed together.
      /// </summary>
      private class IncludeDevicesRangeItem : DevicesRangeItem
      {
         private XmlNode   m_XMLRangeNode;
         private string    m_strHostName; 
         private bool      m_bDiffFromDefault;

         public XmlNode XMLRangeNode
         {
            get
            {
               return m_XMLRangeNode;
            }
            set
            {
               m_XMLRangeNode = value;
            }
         }

         public string StrHostName
         {
            get
            {
               return m_strHostName;
            }
            set
            {
               m_strHostName = value;
            }
         }

         public bool BDiffFromDefault
         {
            get
            {
               return m_bDiffFromDefault;
            }
            set
            {  
               m_bDiffFromDefault = value;
            }
         }

         /// <summary>
         /// Used when loading from XML: it wraps a node that already exists in the document instead
         /// of creating one. bDiffFromDefault records whether the node differs from the engine
         /// defaults.
         /// </summary>
         public IncludeDevicesRangeItem(string strFromIP, string strToIP, string strHostName, ref XmlNode xmlRangeNode, bool bDiffFromDefault) : base(strFromIP,strToIP)
         {
            m_XMLRangeNode     = xmlRangeNode;
            m_strHostName      = strHostName;
            m_bDiffFromDefault = bDiffFromDefault;
         }

         /// <summary>
         /// Creates a fresh node carrying the from and to addresses and appends it to the
         /// document's nodeList element; when the document lacks that element, the empty skeleton
         /// is loaded into it first.
         /// </summary>
         public IncludeDevicesRangeItem(ref XmlDocument xmlDevicesDoc, string strFromIP, string strToIP) : base(strFromIP,strToIP)
         {
            // Created by the same XmlDocument instance, so the node can still be appended after
            // LoadXml below replaces the document content.
            m_XMLRangeNode =  xmlDevicesDoc.CreateNode("element","node","");

            m_XMLRangeNode.Attributes.Append( xmlDevicesDoc.CreateAttribute(FROM_IP_ADDRESS)).Value = strFromIP;
            m_XMLRangeNode.Attributes.Append( xmlDevicesDoc.CreateAttribute(TO_IP_ADDRESS)).Value = strToIP;
     
            XmlNode xNodeNodeList = XmlService.GetElementByTagName( xmlDevicesDoc, "nodeList");
            if ( xNodeNodeList == null )
            {
               // This runs when the document is still empty, for example when LoadDevicesFromXML
               // returned early with no engine.
               xmlDevicesDoc.LoadXml("<ElterixML version=\"1.0\"><header><schemaType>EADIncludeDevices</schemaType></header><body><nodeList type=\"edit\"/></body></ElterixML>");
               xNodeNodeList = XmlService.GetElementByTagName( xmlDevicesDoc, "nodeList");
            }
            xNodeNodeList.AppendChild(m_XMLRangeNode);

            // Nodes built here carry no host name and count as default, unlike nodes adopted
            // through the other constructor.
            m_strHostName     = "";
            m_bDiffFromDefault = false;
         }

         /// <summary>
         /// Removes the backing element from its parent so the next save no longer contains it. The
         /// node must still be attached when this is called.
         /// </summary>
         public void DitectNodeFromDoc()
         {
            m_XMLRangeNode.ParentNode.RemoveChild(m_XMLRangeNode);
         }
      }

      //////////////////////////////////////////////////////////////////////
      //
      //                        C O N S T
      //
      public const string FROM_IP_ADDRESS              = "IPAddress";
      /// <summary>
      /// Attribute names read from and written to the "node" elements of the include-devices XML.
      /// </summary>
      public const string TO_IP_ADDRESS                = "ToIPAddress";
      public const string HOST_NAME                    = "hostName";
      public const string TELNET_DEVICE_TYPE           = "TelnetDeviceType";
      public const string MODIFIED                     = "Modified";
      public const string PROTOCOL_ORDER               = "ProtocolOrder";
      public const string TELNET_USERNAME              = "TelnetUsername";
      public const string TELNET_PASSWORD              = "TelnetPassword";
      public const string TELNET_ENABLED_PASSWORD      = "TelnetEnabledPassword";


	   public Hashtable      m_IncHashTbl;
	   /// <summary>
	   /// Exclude entries keyed by ListView row text. Exclude subnets use the bare subnet address
	   /// as their key.
	   /// </summary>
	   public Hashtable      m_ExcHashTbl;
      /// <summary>
      /// SeedItem objects bound as the DataSource of seedRouterlist. Their order here is the
      /// display order and the saved order.
      /// </summary>
      private ArrayList     mSeedDataBindList;

      /// <summary>
      /// Holds one "node" element per included device range. SaveConfiguration writes its InnerXml
      /// whole, and the dialog or LoadConfiguration can replace the object entirely.
      /// </summary>
      private XmlDocument      m_XMLIncDevicesDoc;

      private System.Windows.Forms.CheckBox excludeCheckBox;
      private System.Windows.Forms.CheckBox includeCheckBox;
      private System.Windows.Forms.CheckBox seedCheckBox;
      private System.Windows.Forms.GroupBox excludeGroupBox;
      private System.Windows.Forms.Button excludeSubnetAddButton;
      private System.Windows.Forms.Button excludeRangeAddButton;
      private System.Windows.Forms.Label excludeSubnetLabel;
      private System.Windows.Forms.Label excludeRangeEndLabel;
      private System.Windows.Forms.Label excludeRangeStartLabel;
      private System.Windows.Forms.GroupBox includeGroupBox;
      private System.Windows.Forms.Button includeSubnetAddButton;
      private System.Windows.Forms.Button includeRangeAddButton;
      private System.Windows.Forms.Label includeSubnetLabel;
      private System.Windows.Forms.Label includeRangeEndLabel;
      private System.Windows.Forms.GroupBox seedGroupBox;
      private System.Windows.Forms.Label seedLabel;
      private System.Windows.Forms.NumericUpDown hopsNumericUpDown;
      private System.Windows.Forms.ListView includeList;
      private IPAddressControl seedIPControl;
      private System.Windows.Forms.Label includeNetmaskLabel;
      private IPAddressControl includeMaskIPControl;
      private IPAddressControl includeSubnetIPControl;
      private IPAddressControl includeRangeEndIPControl;
      private IPAddressControl includeRangeStartIPControl;
      private IPAddressControl excludeRangeStartIPControl;
      private IPAddressControl excludeSubnetIPControl;
      private IPAddressControl excludeRangeEndIPControl;
      private ImageList adressesImageList;
      private ListView excludeList;
      private System.Windows.Forms.ColumnHeader columnHeader1;
      private ColumnHeader adressColumn;
      private Label includeRangeStartLabel;
      private Label hopsLabel;
      private Button includeDeleteButton;
      private Button excludeDeleteButton;
      private ToolTip toolTipNetworkTab;
      private TextBox textBoxAdvancedIpRange;
      private Label label3;
      private Button buttonAddAdvancedIpRange;
      private Button seedRouterDeleteButton;
      private Button seedRouterAddButton;
      private ListBox seedRouterlist;
      private ImageList buttonsImageList;
      private Button seedUpButton;
      private Button seedDownButton;
      private Label label1;
      private Button seedRouterCtrlButton;
      private Button btnIncludeAddressDialog;

      /// <summary>
      /// InitializeComponent runs first so that every control field exists before the collections
      /// are created and any handler can fire.
      /// </summary>
      public NetworkTab()
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();

         m_IncHashTbl        = new Hashtable();
         m_ExcHashTbl        = new Hashtable();
         mSeedDataBindList   = new ArrayList();
         m_XMLIncDevicesDoc  = new XmlDocument();         
      }

      private void includeSubnetAddButton_Click(object sender, System.EventArgs e)
      {
         string   strSubnet = includeSubnetIPControl.Text;
         string   strMask   = includeMaskIPControl.Text;
         string   sMask     = String.Empty;

         // Returns silently when the subnet and mask do not validate. IsSubnetValid also fills
         // sMask.
         if ( !IPUtilsServices.IsSubnetValid(strSubnet, strMask, ref sMask) )
         {
            return;
         }

         // A match against the exclude list only produces a warning; the subnet is still added
         // unless the overlap test below rejects it.
         if ( IsConflictWithExcludeSubnets(strSubnet) )
         {
            MessageBox.Show(string.Format(Resources.ID_CONFLICT_WITH_EXC_SUBNET, new object[] {strSubnet, Environment.NewLine}), 
               string.Format(Resources.IDS_AD_CAPTION, new object[] {}),
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning
               );
         }

         string   errMsg     = string.Empty;
         // On overlap, IPUtils fills errMsg with the text shown to the user, and nothing is added.
         if ( IsOverlappingSubnets(sMask, strSubnet, strMask, ref errMsg) )
         {
            MessageBox.Show(errMsg, 
               string.Format(Resources.IDS_AD_CAPTION, new object[] {}),
               MessageBoxButtons.OK,
               MessageBoxIcon.Error
               );
            
            return;
         }
         
         AddSubnetToListCtrl(strSubnet, strMask, true);
      }

      /// <summary>
      /// Compares the candidate against each include subnet in its stored "subnet/mask" form and
      /// stops at the first overlap. Device ranges and advanced ranges are not compared.
      /// </summary>
      private bool IsOverlappingSubnets(string strSubnetToTest, string strSubnet, string strMask, ref string strErrMsg)
      {
         foreach ( ListItem item in m_IncHashTbl.Values )
         {
            if ( item.ItemType == ListItemType.eSubnet )
            {
               SubnetItem   subnetItem = (SubnetItem)item;
               if ( IPUtils.IsOverlapSubnet(subnetItem.GetXMLRepresentation(), strSubnet, strMask, ref strErrMsg) )
               {
                  return true;
               }
            }
         }
         return false;
      }

      /// <summary>
      /// Returns false when exclusion is switched off. Otherwise it compares the subnet address
      /// string exactly against each exclude subnet; masks are not considered.
      /// </summary>
      private bool IsConflictWithExcludeSubnets(string strSubnet)
      {
         if ( !excludeCheckBox.Checked )
            return false;

         foreach ( ListItem item in m_ExcHashTbl.Values )
         {
            if ( item.ItemType == ListItemType.eSubnet )
            {
               SubnetItem   subnetItem = (SubnetItem)item;
               if ( subnetItem.StrSubnet.Equals(strSubnet) )
               {
                  return true;
               }
            }
         }
         return false;
      }

      private void includeRangeAddButton_Click(object sender, System.EventArgs e)
      {
         string   strFromIP = includeRangeStartIPControl.Text;
         string   strToIP   = string.Empty;

         // A blank end field leaves strToIP empty, which the rest of the code treats as a single
         // device.
         if ( !includeRangeEndIPControl.Blank )
         {
            strToIP = includeRangeEndIPControl.Text;
         }

         // IsOverlapRange shows its own message before returning true, so this method just stops.
         if ( IsOverlapRange(strFromIP, strToIP, true) )
         {
            return;
         }

         // bAddToCollection is true, so a new XML node is created for this range. bModified is
         // false, so the row uses the normal device icon.
         AddDevicesToListCtrl(strFromIP, strToIP, string.Empty, true, true, false);
      }

      private void excludeSubnetAddButton_Click(object sender, System.EventArgs e)
      {
         string   strSubnet = excludeSubnetIPControl.Text;
         // Exclude subnets are keyed by the bare address, so this test matches the key
         // AddSubnetToListCtrl will use. Hashtable.Add would throw on a duplicate key.
         if ( m_ExcHashTbl.ContainsKey(strSubnet) )
         {
            MessageBox.Show(string.Format(Resources.IDS_STR_ALREADY_EXISTS, new object[] {strSubnet}), 
               string.Format(Resources.IDS_AD_CAPTION, new object[] {}),
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning
               );
            return;
         }


         // An empty mask is passed because exclude subnets are stored by address only.
         AddSubnetToListCtrl(strSubnet, string.Empty, false);
      }

      private void excludeRangeAddButton_Click(object sender, System.EventArgs e)
      {
         string strFromIP = excludeRangeStartIPControl.Text;
		   string strToIP   = string.Empty;
		   
		   if ( !excludeRangeEndIPControl.Blank )
			{
				strToIP = excludeRangeEndIPControl.Text;
			}
			
         // Passing false makes the overlap and duplicate tests run against m_ExcHashTbl.
         if ( IsOverlapRange(strFromIP, strToIP, false) )
         {
            return;
         }

         // bAddToCollection only affects the include path; exclude ranges are always added to
         // m_ExcHashTbl.
         AddDevicesToListCtrl(strFromIP, strToIP, string.Empty, false, true, false);
      }

      private void includeDeleteButton_Click(object sender, System.EventArgs e)
      {
         foreach ( ListViewItem hListItem in includeList.SelectedItems )
         {
            // The table entry, and for device ranges its XML node, is removed before the row,
            // while hListItem.Text still names the key.
            RemoveRangeFromContainer(hListItem.Text);
            includeList.Items.Remove(hListItem);
         }

         // When rows remain but none is selected, the button stays as
         // includeList_SelectedIndexChanged last left it.
         if ( includeList.Items.Count == 0 )
         {
            includeDeleteButton.Enabled = false;
         }
      }

      private void excludeDeleteButton_Click(object sender, System.EventArgs e)
      {
         foreach ( ListViewItem hListItem in excludeList.SelectedItems )
         {
            // The row text is the exclude key, so no lookup is needed. Exclude entries have no XML
            // backing.
            m_ExcHashTbl.Remove(hListItem.Text);
            excludeList.Items.Remove(hListItem);
         }

         if ( excludeList.Items.Count == 0 )
         {
            excludeDeleteButton.Enabled = false;
         }
      }

      protected override void LoadConfiguration()
      {
         // Returns without touching any control when there is no owning form or no local
         // parameters.
         if ( MainForm == null )
            return;

         if ( !MainForm.Configuration.HasLocalParameters() )
            return;

         string   strValue;
         int      nDiscoveryType;
         XmlDocument hXMLDoc;

         // Parses the stored bit mask in base 10. For example, "10" is 0x02 | 0x08, which enables
         // seed discovery here.
         nDiscoveryType = ElterixConvert.ToInt32(MainForm.Configuration.GetLocalParam(DISCOVERY_TYPE,""), 10);

         if ( (nDiscoveryType & (int)SEED_DISCOVERY) > 0 )
         {
            seedCheckBox.Checked = true;
            string seedRouter  = MainForm.Configuration.GetLocalParam(SEED_ROUTER,"");
            // An empty stored seed list falls back to the engine's seed router, when an engine
            // exists.
            if ( seedRouter == "" && EADEngine.CurrentEngine != null )
            {
               seedRouter = EADEngine.CurrentEngine.GetSeedRouter();
            }
           
            string hops        = MainForm.Configuration.GetLocalParam(HOPS,"");

            // The seed and hop lists are paired by position, so they are loaded together.
            LoadSeedItemsToListFromStr(seedRouter, hops);
         }
         else
            seedCheckBox.Checked = false;

         strValue = MainForm.Configuration.GetLocalParam(INC_SUNBET_LIST, "");
         LoadItemsToListFromStr(strValue, ListItemType.eSubnet, true);

         strValue     = MainForm.Configuration.GetLocalParam(INC_DEVICE_LIST, "");
         // An empty parameter leaves hXMLDoc null, which makes LoadDevicesFromXML set up an empty
         // skeleton instead of parsing.
         hXMLDoc      = null;
         if ( !String.IsNullOrEmpty(strValue) )
         {
            hXMLDoc = new XmlDocument();
            hXMLDoc.LoadXml(strValue);
         }

         LoadDevicesFromXML(hXMLDoc);

         strValue = MainForm.Configuration.GetLocalParam(INC_ADVANCED_RANGE_LIST, "");
         LoadItemsToListFromStr(strValue, ListItemType.eAdvancedRange, true);
         

         strValue = MainForm.Configuration.GetLocalParam(EXC_SUNBET_LIST, "");
         LoadItemsToListFromStr(strValue, ListItemType.eSubnet, false);

         strValue = MainForm.Configuration.GetLocalParam(EXC_DEVICE_LIST, "");
         LoadItemsToListFromStr(strValue, ListItemType.eList, false);

         // The checkboxes are derived from what was loaded, which in turn enables or disables the
         // group boxes through their CheckedChanged handlers.
         includeCheckBox.Checked = (includeList.Items.Count>0);

         excludeCheckBox.Checked = (excludeList.Items.Count>0);
      }

      public override void SaveConfiguration()
      {
         if ( MainForm == null )
            return;

         // GetDiscoveryType reads the checkboxes and m_IncHashTbl, so this mask reflects the tab's
         // current state, not the loaded one.
         MainForm.Configuration.SetLocalParam(DISCOVERY_TYPE, GetDiscoveryType().ToString());
         string seedRouterStr  = string.Empty;
         string hops           = string.Empty;
         SeedItemsFromListToStr(ref seedRouterStr, ref hops);
         MainForm.Configuration.SetLocalParam(SEED_ROUTER, seedRouterStr);
         MainForm.Configuration.SetLocalParam(HOPS, hops);

         // Each list is written as comma-terminated text. A section whose checkbox is off is
         // written as an empty string.
         MainForm.Configuration.SetLocalParam(INC_ADVANCED_RANGE_LIST, SaveItemsFromListToStr(ListItemType.eAdvancedRange, true));

         MainForm.Configuration.SetLocalParam(INC_SUNBET_LIST, SaveItemsFromListToStr(ListItemType.eSubnet, true));

         string strTemp = "";

         // The include-devices XML is written only when the include section is on. Otherwise an
         // empty string clears the stored value.
         if ( includeCheckBox.Checked )
         {
            strTemp = m_XMLIncDevicesDoc.InnerXml.ToString();
         }

         MainForm.Configuration.SetLocalParam(INC_DEVICE_LIST, strTemp);

         MainForm.Configuration.SetLocalParam(EXC_SUNBET_LIST, SaveItemsFromListToStr(ListItemType.eSubnet, false));

         MainForm.Configuration.SetLocalParam(EXC_DEVICE_LIST, SaveItemsFromListToStr(ListItemType.eList, false));
      }

      /// <summary>
      /// Builds the bit mask from the checkboxes and the kinds of include entries present. For
      /// example, with seed checked and includes holding one subnet and one device range, the
      /// result is 0x02 | 0x04 | 0x08 = 14.
      /// </summary>
      private int GetDiscoveryType()
      {
         int         nDiscoveryType    = 0;
         bool        bSeedDiscovery    = seedCheckBox.Checked;
         bool        bSubnetDiscovery  = false;
         bool        bDeviceDiscovery  = false;

         bool        bHostToGateIP     = false;

         if ( includeCheckBox.Checked )
         {
            EADEngine   hEngine  = EADEngine.CurrentEngine; 
            // Host-to-IP conversion is requested only when the include section is on and the
            // engine reports a host.
            bHostToGateIP = ( hEngine != null )?hEngine.IsHostExist():false;

            foreach ( ListItem item in m_IncHashTbl.Values )
            {
               if ( item.ItemType == ListItemType.eSubnet )
               {
                  bSubnetDiscovery = true;
               }
               else if ( item.ItemType == ListItemType.eList || item.ItemType == ListItemType.eAdvancedRange )
               {
                  bDeviceDiscovery = true;
               }
               
               // Once both flags are set, the remaining entries cannot change the result, so the
               // loop stops.
               if ( bSubnetDiscovery && bDeviceDiscovery )
               {
                  break;
               }
            }
         }

         if ( bHostToGateIP )
            nDiscoveryType = nDiscoveryType | HOST_TO_IP_CONVERSION;

         if ( bSeedDiscovery )
            nDiscoveryType = nDiscoveryType | SEED_DISCOVERY;

         if ( bSubnetDiscovery )
            nDiscoveryType = nDiscoveryType | SUBNET_DISCOVERY;

         if ( bDeviceDiscovery )
            nDiscoveryType = nDiscoveryType | DEVICE_DISCOVERY;

         return nDiscoveryType;
      }

      /// <summary>
      /// Adopts an include-devices document and mirrors its "node" elements into includeList and
      /// m_IncHashTbl. A null document instead resets the current document to an empty skeleton.
      /// </summary>
      private void LoadDevicesFromXML(XmlDocument xDoc)
      {
         if ( xDoc == null )
         {
            // With no engine, the existing document object is kept as is. IncludeDevicesRangeItem
            // loads the skeleton later if a device is added.
            if ( EADEngine.CurrentEngine == null )
               return;

            m_XMLIncDevicesDoc.LoadXml("<ElterixML version=\"1.0\"><header><schemaType>EADIncludeDevices</schemaType></header><body><nodeList type=\"edit\"/></body></ElterixML>");
            return;
         }

         // The passed document becomes the live one, so later edits and the next save act on it
         // directly.
         m_XMLIncDevicesDoc = xDoc;

         XmlNodeList hNodeList;

         hNodeList = m_XMLIncDevicesDoc.DocumentElement.GetElementsByTagName("node");

         string   strFromIP     = string.Empty;
         string   strToIP       = string.Empty;
         string   strHostName   = string.Empty;

         includeList.BeginUpdate();

         for ( int counter=0 ; counter < hNodeList.Count ; counter++ )
         {
            XmlNode  hXMLNode = hNodeList[counter];
            
            strFromIP  = string.Empty;
            strToIP    = string.Empty;
            strHostName  = string.Empty;

            if ( hXMLNode.Attributes[FROM_IP_ADDRESS] != null)
            {
               strFromIP = hXMLNode.Attributes[FROM_IP_ADDRESS].Value;
            }
            
            if ( hXMLNode.Attributes[TO_IP_ADDRESS] != null )
            {
               strToIP = hXMLNode.Attributes[TO_IP_ADDRESS].Value;
            }

            // The host name is used only for nodes without a from address; AddDevicesToListCtrl
            // then uses it as the row text and key.
            if ( strFromIP.Equals(string.Empty) && hXMLNode.Attributes[HOST_NAME] != null )
            {
               strHostName = hXMLNode.Attributes[HOST_NAME].Value;
            }

            // A node that differs from the engine defaults is shown with the modified icon (index
            // 1) and flagged on the item.
            bool bIsDefaultNode = EADEngine.IsDeviceNodeDefault(hXMLNode);
            
            // bAddToCollection is false so no new XML node is created. The item below wraps the
            // node that already exists.
            string hListCtrlKey = AddDevicesToListCtrl(strFromIP, strToIP, strHostName, true, false, !bIsDefaultNode);

            if ( !m_IncHashTbl.ContainsKey(hListCtrlKey) )
            { 
               IncludeDevicesRangeItem rangeDevices = new IncludeDevicesRangeItem(strFromIP, strToIP, strHostName, ref hXMLNode, !bIsDefaultNode);
               m_IncHashTbl.Add(hListCtrlKey, rangeDevices);
            }
         }

         includeList.EndUpdate();

      }

      /// <summary>
      /// Parses a comma-separated list saved by SaveItemsFromListToStr, dropping empty entries such
      /// as the one after the trailing comma. Include device ranges are not handled here because
      /// they come from XML.
      /// </summary>
      private void LoadItemsToListFromStr(string strList, ListItemType listItemType, bool bInclude)
      {
         string[] aItems  = strList.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
         string   strIP;
         string   strMask;
         char[]   delimiterChars;

         foreach(string item in aItems)
         {
            if ( bInclude )
            {
               if ( listItemType == ListItemType.eSubnet )
               {  
                  delimiterChars      = "/".ToCharArray();
                  string[] aSubItems  = item.Split(delimiterChars);
                  strIP               = aSubItems[0];
                  strMask             = aSubItems[1];
                  AddSubnetToListCtrl(strIP, strMask, bInclude);
               }
               else if ( listItemType == ListItemType.eAdvancedRange )
               {
                  AddAdvanceRangeToListCtrl(item);
               }
            }
            else
            {
               if ( listItemType == ListItemType.eList )
               {
                  // Exclude ranges are stored as "from-to" or just "from". A missing second part
                  // leaves the end empty, meaning a single device.
                  delimiterChars      = "-".ToCharArray();
                  string[] aSubItems  = item.Split(delimiterChars);
                  strIP    = aSubItems[0];
                  strMask  = string.Empty;
                  if ( aSubItems.Length > 1 )
                  {
                     strMask = aSubItems[1];
                  }
                  AddDevicesToListCtrl(strIP, strMask, string.Empty, false, true, false);
               }
               else
               {
                  if ( listItemType == ListItemType.eSubnet )
                  {  
                     AddSubnetToListCtrl(item, string.Empty, bInclude);
                  }
                  else
                  {
                     AddAdvanceRangeToListCtrl(item);
                  }
               }
            }
         }
      }

      private string SaveItemsFromListToStr(ListItemType itemType, bool bInclude)
      {
         string strListItems = string.Empty;
         if ( bInclude )
         {
            if ( includeCheckBox.Checked )
            {
               foreach ( ListItem item in m_IncHashTbl.Values )
               {
                  if ( item.ItemType == itemType )
                  {
                     strListItems += item.GetXMLRepresentation()+",";
                  }
               }
            }
         }
         else
         {
            if ( excludeCheckBox.Checked )
            {
               foreach ( ListItem item in m_ExcHashTbl.Values )
               {
                  if ( item.ItemType == itemType )
                  {
                     strListItems += item.GetXMLRepresentation()+",";
                  }
               }
            }
         }
         return strListItems;
      }

      /// <summary>
      /// Adds a row and a table entry for a subnet and returns the key used. Include rows are keyed
      /// "subnet / mask" with spaces; exclude rows are keyed by the subnet alone.
      /// </summary>
      private string AddSubnetToListCtrl(string strSubnet, string strMask, bool bInclude)
      {
         string   strListCtrlKey = strSubnet;

         if ( bInclude )
         {
            strListCtrlKey += " / " + strMask;
            // Image index 2 is the "subnet" image in adressesImageList. The new row is selected,
            // which enables the delete button through the selection handler.
            ListViewItem hItem = includeList.Items.Add(strListCtrlKey, 2);
            hItem.Selected = true;
            
            // The table entry is added only when the key is absent.
            if ( !m_IncHashTbl.ContainsKey(strListCtrlKey) )
            {  
               SubnetItem subnet = new SubnetItem(strSubnet, strMask);
               m_IncHashTbl.Add(strListCtrlKey, subnet);
            }
            includeDeleteButton.Enabled = true;
         }
         else
         {
            ListViewItem hItem = excludeList.Items.Add(strListCtrlKey, 2);
            hItem.Selected = true;
            
            SubnetItem subnet = new SubnetItem(strSubnet, string.Empty);
            // Hashtable.Add throws if the key already exists, which is why
            // excludeSubnetAddButton_Click checks for the key first.
            m_ExcHashTbl.Add(strListCtrlKey, subnet);

            excludeDeleteButton.Enabled = true;
         }

         return strListCtrlKey;
      }

      /// <summary>
      /// Adds a device row and returns its key. The key is the host name when one is given,
      /// otherwise "from - to" with spaces, or just "from" for a single device.
      /// </summary>
      private string AddDevicesToListCtrl(string strFromIP, string striToIP, string strHostName, bool bInclude, bool bAddToCollection, bool bModified)
      {
         string   strListCtrlKey = string.Empty;
         if ( !strHostName.Equals("") )
         {
            strListCtrlKey = strHostName;
         }
         else
         {
            strListCtrlKey = strFromIP;
            if ( !striToIP.Equals("") )
            {
               strListCtrlKey += " - " + striToIP;
            }
         }

         if ( bInclude )
         {
            // Image 1 ("deviceGray") marks a node that differs from the defaults; image 0 is the
            // plain device image.
            if ( bModified )
            {
               includeList.Items.Add(strListCtrlKey, 1);
            }
            else
            {
               includeList.Items.Add(strListCtrlKey, 0);
            }

            includeDeleteButton.Enabled = true;

            // When bAddToCollection is false, the caller creates the table entry itself, as
            // LoadDevicesFromXML does with an existing node.
            if ( bAddToCollection &&
                 !m_IncHashTbl.ContainsKey(strListCtrlKey) )
            {  
               // This constructor creates a new "node" element and appends it to
               // m_XMLIncDevicesDoc, so the XML and the table stay in step.
               IncludeDevicesRangeItem rangeDevices = new IncludeDevicesRangeItem(ref m_XMLIncDevicesDoc, strFromIP, striToIP);
               m_IncHashTbl.Add(strListCtrlKey, rangeDevices);
            }
         }
         else
         {
            ListViewItem hItem = excludeList.Items.Add(strListCtrlKey, 0);
            hItem.Selected = true;

            DevicesRangeItem hRange = new DevicesRangeItem(strFromIP,striToIP);
            // Exclude ranges have no XML backing. Hashtable.Add throws on a key that already
            // exists.
            m_ExcHashTbl.Add(strListCtrlKey, hRange);

            excludeDeleteButton.Enabled = true;
         }

         return strListCtrlKey;
      }

      /// <summary>
      /// Removes an include entry by row key. For device ranges it also detaches the XML node,
      /// unless removeFromXML is false because the whole document is about to be discarded.
      /// </summary>
      private void RemoveRangeFromContainer(string strKey, bool removeFromXML = true)
      {
         // The key must exist in m_IncHashTbl; the cast result is dereferenced without a null
         // check.
         ListItem hRange  = (ListItem)m_IncHashTbl[strKey];
         
         if ( hRange.ItemType == ListItemType.eList && removeFromXML )
         {
            ((IncludeDevicesRangeItem)hRange).DitectNodeFromDoc();
         }

         m_IncHashTbl.Remove(strKey);
      }

      /// <summary>
      /// Clears device-range rows (eList) from includeList and the table while leaving subnets and
      /// advanced ranges in place. Used before loading a replacement XML document.
      /// </summary>
      private void DeleteOldIncludeDevices(bool removeFromXML = true)
      {
         includeList.BeginUpdate();

         foreach ( ListViewItem hListItem in includeList.Items )
         {
            ListItem hRange  = (ListItem)m_IncHashTbl[hListItem.Text];
            if ( hRange.ItemType == ListItemType.eList )
            {
               RemoveRangeFromContainer(hListItem.Text, removeFromXML);
               includeList.Items.Remove(hListItem);
            }
         }
         includeList.EndUpdate();
      }

      private void includeCheckBox_CheckedChanged(object sender, System.EventArgs e)
      {
         // Enabling the group box enables or disables every include control at once.
         includeGroupBox.Enabled = includeCheckBox.Checked;
      }

      private void excludeCheckBox_CheckedChanged(object sender, System.EventArgs e)
      {
         excludeGroupBox.Enabled = excludeCheckBox.Checked;

         // The exclude subnet field is usable only when both the exclude and seed sections are on,
         // so this test is repeated in the seed handler.
         excludeSubnetIPControl.Enabled = excludeCheckBox.Checked && seedCheckBox.Checked;
      }

      private void seedCheckBox_CheckedChanged(object sender, System.EventArgs e)
      {
         seedGroupBox.Enabled    = seedCheckBox.Checked;
         // Seed discovery also switches the quick-scan option on the scan options tab.
         SettingsDlg.ScanOptionsTabControl.EnableQuickScan(seedCheckBox.Checked);
         excludeSubnetIPControl.Enabled = excludeCheckBox.Checked && seedCheckBox.Checked;
      }

      public bool IsSeedCheckBoxChecked()
      {
         return seedCheckBox.Checked;
      }

      /// <summary>
      /// Decides whether an add button should be enabled from the current field texts. The second
      /// IsValidIP argument is true for the mask and range-end fields and false for the required
      /// address fields.
      /// </summary>
      private bool IsIPInputValid(bool	bSubnet, bool bInclude)
      {
		   bool	bAddButtonEnabled = false;

		   if ( bSubnet )
		   {
			   if ( bInclude )
			   {
				   if ( IPUtilsServices.IsValidIP(includeSubnetIPControl.Text, false) &&
                    IPUtilsServices.IsValidIP(includeMaskIPControl.Text, true) )
				   {
					   bAddButtonEnabled = true;
				   }
			   }
			   else
			   {
				   if ( IPUtilsServices.IsValidIP(excludeSubnetIPControl.Text, false) )
				   {
					   bAddButtonEnabled = true;
				   }
			   }
		   }
		   else
		   {
			   if ( bInclude )
			   {
				   if ( IPUtilsServices.IsValidIP(includeRangeStartIPControl.Text, false) &&
                    IPUtilsServices.IsValidIP(includeRangeEndIPControl.Text, true) )
				   {
					   bAddButtonEnabled = true;
				   }
			   }
			   else
			   {
				   if ( IPUtilsServices.IsValidIP(excludeRangeStartIPControl.Text, false) &&
                    IPUtilsServices.IsValidIP(excludeRangeEndIPControl.Text, true) )
				   {
					   bAddButtonEnabled = true;
				   }
			   }
		   }

		   return bAddButtonEnabled;
      }
      /// <summary>
      /// Each of these TextChanged handlers re-runs the matching validity test, so an add button
      /// follows every keystroke in its fields.
      /// </summary>
      private void includeRangeStartIPControl_TextChanged(object sender, System.EventArgs e)
      {
         includeRangeAddButton.Enabled = IsIPInputValid(false, true);
      }

      private void includeRangeEndIPControl_TextChanged(object sender, System.EventArgs e)
      {
         includeRangeAddButton.Enabled = IsIPInputValid(false, true);
      }

      private void includeSubnetIPControl_TextChanged(object sender, System.EventArgs e)
      {
         includeSubnetAddButton.Enabled = IsIPInputValid(true, true);
      }

      private void includeMaskIPControl_TextChanged(object sender, System.EventArgs e)
      {
         includeSubnetAddButton.Enabled = IsIPInputValid(true, true);
      }

      private void excludeRangeStartIPControl_TextChanged(object sender, System.EventArgs e)
      {
         excludeRangeAddButton.Enabled = IsIPInputValid(false, false);
      }
      private void excludeRangeEndIPControl_TextChanged(object sender, System.EventArgs e)
		{
			excludeRangeAddButton.Enabled = IsIPInputValid(false, false);
		}

      private void excludeSubnetIPControl_TextChanged(object sender, System.EventArgs e)
		{
			excludeSubnetAddButton.Enabled = IsIPInputValid(true, false);
		}

      /// <summary>
      /// Blocks leaving the tab when no scope is defined. With seed off, the include section must
      /// be on and hold at least one row; with seed on, at least one seed router is required.
      /// </summary>
      public override bool IsTabDataValid(ref string strErrorMsg, ref bool bCanSwitchTab)
      {
         if ( !seedCheckBox.Checked )
         {
            if ( !includeCheckBox.Checked || (includeCheckBox.Checked && includeList.Items.Count==0) )
            {
               strErrorMsg     = string.Format(Resources.IDS_NO_SCOPE_DEFINED, new object[] { Resources.IDS_AD_CAPTION});
               bCanSwitchTab   = false;
               return false;
            }
         }
 
         if ( seedCheckBox.Checked && seedRouterlist.Items.Count==0 )
         {
            strErrorMsg     = string.Format(Resources.IDS_NO_SEED_DEFINED, new object[] {Resources.IDS_AD_CAPTION});
            bCanSwitchTab   = false;
            return false;
         }
         return true;
      }

      /// <summary>
      /// Returns true to reject a new device range after showing the reason; the caller then simply
      /// stops. Only eList entries of the chosen table are compared, and subnets and advanced
      /// ranges are ignored.
      /// </summary>
      private bool IsOverlapRange(string strFromIP, string strToIP, bool bInclude)
      {
         uint   uiFrom  = 0;
         uint   uiTo    = 0;

         IPUtilsServices.StrToIP(ref uiFrom, strFromIP);

         bool   bSingleDevice = false;
         // A single device is treated as a range from an address to itself, so the comparisons
         // below work on both cases.
         if ( strToIP.Equals(string.Empty) )
         {
            strToIP       = strFromIP;
            bSingleDevice = true;
         }

         IPUtilsServices.StrToIP(ref uiTo, strToIP);

         if ( uiFrom >= uiTo && !bSingleDevice )
         {
            MessageBox.Show(string.Format(Resources.IDS_IP_END_LARGER_THEN_IP_START, 
               new object[] {strToIP, strFromIP}),
               string.Format(Resources.IDS_AD_CAPTION, new object[] {}),
               MessageBoxButtons.OK,
               MessageBoxIcon.Error
               );
            return true;
         }

         if ( uiTo-uiFrom>1024 )
         {
            string   strRange = strFromIP+"-"+strToIP;
            DialogResult   drChoice = MessageBox.Show(string.Format(Resources.IDS_RANGE_TO_LARGE, 
                                                    new object[] {strRange, Environment.NewLine}),
                                                    string.Format(Resources.IDS_AD_CAPTION, 
                                                    new object[] {}),
                                                    MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Question
                                                    );
            if ( drChoice == DialogResult.No )
               return true;
         }


         Hashtable hRangeTable;
         if ( bInclude )
         {
            hRangeTable = m_IncHashTbl;
         }
         else
         {
            hRangeTable = m_ExcHashTbl;
         }

         // A single device is keyed by its bare address, so a direct key lookup catches an
         // existing identical device.
         if ( strFromIP == strToIP && hRangeTable.Contains(strFromIP) )
         {
            MessageBox.Show(string.Format(Resources.IDS_DEVICE_IP_EXISTS, new object[] {strFromIP}), 
               string.Format(Resources.IDS_AD_CAPTION, new object[] {}),
               MessageBoxButtons.OK,
               MessageBoxIcon.Error
               );
            return true;
         }

         foreach ( ListItem item in hRangeTable.Values )
         {
            if ( item.ItemType == ListItemType.eList )
            {
               DevicesRangeItem hDevicesRangeItem = (DevicesRangeItem) item;
               
               string   strLoopFromIP = hDevicesRangeItem.StrFromIP;
               string   strLoopToIP   = hDevicesRangeItem.StrToIP;

               // An identical stored range is reported with its "from-to" form.
               if ( strLoopFromIP.Equals(strFromIP) && strLoopToIP.Equals(strToIP) )
               {
                  MessageBox.Show(string.Format(Resources.IDS_STR_ALREADY_EXISTS, 
                     new object[] {hDevicesRangeItem.GetXMLRepresentation()}), 
                     string.Format(Resources.IDS_AD_CAPTION, new object[] {}),
                     MessageBoxButtons.OK,
                     MessageBoxIcon.Error
                     );
                  return true;
               }
               else
               {
                  if ( hRangeTable.Count == 0 )
                  {
                     return false;
                  }
                  uint nLoopToIP      = 0;
                  uint nLoopFromIP    = 0;

                  if ( strLoopToIP.Equals(string.Empty) )
                  {
                     strLoopToIP = strLoopFromIP;
                  }

                  IPUtilsServices.StrToIP(ref nLoopFromIP, strLoopFromIP);
                  IPUtilsServices.StrToIP(ref nLoopToIP, strLoopToIP);
 
                  if ( (nLoopFromIP <= uiFrom) && (uiFrom <= nLoopToIP) )
                  {
                     MessageBox.Show(string.Format(Resources.IDS_DEVICE_IP_EXISTS, 
                        new object[] {strFromIP}), 
                        string.Format(Resources.IDS_AD_CAPTION, new object[] {}),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                        );
                     return true;
                  }
                  else if ( (uiFrom <= nLoopFromIP) && (nLoopFromIP <= uiTo) )
                  {
                     MessageBox.Show(string.Format(Resources.IDS_DEVICE_IP_EXISTS, 
                        new object[] {strLoopFromIP}), 
                        string.Format(Resources.IDS_AD_CAPTION, new object[] {}),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                        );
                     return true;
                  }
            
               }
            }
         }
         return false;
      }

      /// <summary>
      /// Keeps the delete button enabled exactly while at least one include row is selected.
      /// </summary>
      private void includeList_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         if ( includeList.SelectedIndices.Count == 0 )
         {
            includeDeleteButton.Enabled = false;
            return;
         }

         includeDeleteButton.Enabled = true;
      }

      private void excludeList_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         if ( excludeList.SelectedIndices.Count == 0 )
         {
            excludeDeleteButton.Enabled = false;
            return;
         }

         excludeDeleteButton.Enabled = true;
      }

      /// <summary>
      /// Moves focus to the hops box on every layout pass of the tab.
      /// </summary>
      private void NetworkTab_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
      {
         hopsNumericUpDown.Focus();
      }

      private void buttonAddAdvancedIp_Click(object sender, EventArgs e)
      {
         string   strRange = textBoxAdvancedIpRange.Text;

         // Advanced ranges are keyed by their raw text, so only an identical string counts as a
         // duplicate.
         if ( m_IncHashTbl.Contains(strRange) )
         {
            MessageBox.Show(string.Format(Resources.IDS_DEVICE_IP_EXISTS, new object[] {strRange}), 
               string.Format(Resources.IDS_AD_CAPTION, new object[] {}),
               MessageBoxButtons.OK,
               MessageBoxIcon.Warning
               );
            return;
         }


         string   errMsg = string.Empty;
         // Validation happens here rather than while typing. The fixed message explains the
         // accepted pattern syntax.
         if ( !IPUtils.IsAdvancedRangeValid(strRange, ref errMsg) )
         {
            MessageBox.Show("Invalid IP range.\nRange format must be: A.B.C.D where A, B, C and D is represented as shown below:\n• A number from 0 to 255.\n• [X-Y] where X and Y are from 0 to 255 and X<Y.\n• * (represent range of 0 to 255).\n\nFor example: 10.[1-30].10.*", 
                             string.Format(Resources.IDS_AD_CAPTION, new object[] {}),
                             MessageBoxButtons.OK,
                            MessageBoxIcon.Error
                             );
            return;
         }

         AddAdvanceRangeToListCtrl(strRange);
      }

      /// <summary>
      /// Adds the range text as a row with image 0 and, when the key is new, as an
      /// AdvancedRangeItem. It is called both from the button and when loading configuration.
      /// </summary>
      private void AddAdvanceRangeToListCtrl(string rangeStr)
      {
         ListViewItem hItem = includeList.Items.Add(rangeStr, 0);
         hItem.Selected = true;

         if ( !m_IncHashTbl.ContainsKey(rangeStr) )
         {  
            AdvancedRangeItem range = new AdvancedRangeItem(rangeStr);
            m_IncHashTbl.Add(rangeStr, range);
         }
         includeDeleteButton.Enabled = true;
      }

      private void textBoxAdvancedIpRange_TextChanged(object sender, EventArgs e)
      {
         // The button only requires non-empty text; the pattern itself is checked on click.
         buttonAddAdvancedIpRange.Enabled = (!String.IsNullOrEmpty(textBoxAdvancedIpRange.Text));
      }

      private void seedRouterlist_SelectedIndexChanged(object sender, EventArgs e)
      {
         UpdateSeedRouterButtons();
      }

      private void seedIPControl_TextChanged(object sender, EventArgs e)
      {
         // A seed can be added only when the IP field holds a valid address.
         seedRouterAddButton.Enabled = IPUtilsServices.IsValidIP(seedIPControl.Text, false);
      }

      private void seedRouterDeleteButton_Click(object sender, EventArgs e)
      {
         // RemoveAt needs a valid index; UpdateSeedRouterButtons keeps this button disabled while
         // nothing is selected.
         int position = seedRouterlist.SelectedIndex;
         mSeedDataBindList.RemoveAt(position);
         ((CurrencyManager)BindingContext[mSeedDataBindList]).Refresh();

         // After deletion the selection moves to the previous row, or to row 0 when the first row
         // was removed.
         if ( seedRouterlist.Items.Count > 0 )
         {
            if ( position > 0 )
            {
               seedRouterlist.SelectedIndex = position -1;
            }
            else
            {
               seedRouterlist.SelectedIndex = 0;
            }
         }

         UpdateSeedRouterButtons();
      }

      /// <summary>
      /// Hops are stored as text; formatting with "0" gives a whole number such as "2", which
      /// LoadSeedItemsToListFromStr parses back with ElterixConvert.ToInt32.
      /// </summary>
      private void seedRouterAddButton_Click(object sender, EventArgs e)
      {
         if ( String.IsNullOrEmpty(seedIPControl.Text ) )
            return;

         // Seeds are compared by exact address text, so each address appears at most once,
         // whatever its hop count.
         if ( IsSeedExist(seedIPControl.Text ) )
         {
            MessageBox.Show("IP address already included in list", "Error",
               MessageBoxButtons.OK,
               MessageBoxIcon.Error);
            return;
         }
       
         SeedItem seed = new SeedItem(seedIPControl.Text, hopsNumericUpDown.Value.ToString("0"));

         int pos = mSeedDataBindList.Add(seed);
         // DisplayMember is set when the first item arrives, so rows show StrDisplay rather than
         // the object's type name.
         if ( mSeedDataBindList.Count == 1 )
         {
            seedRouterlist.DisplayMember = "StrDisplay";
         }
         // The ArrayList raises no change notifications, so the binding is re-assigned and the
         // CurrencyManager refreshed for the ListBox to show the new item.
         seedRouterlist.DataSource = mSeedDataBindList;
         ((CurrencyManager)BindingContext[mSeedDataBindList]).Refresh();
         seedRouterlist.SelectedIndex = pos;
         UpdateSeedRouterButtons();
      }

      private void LoadSeedItemsToListFromStr(string strSeedList, string strHopCountList)
      {
         string[] aSeeds     = strSeedList.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
         string[] aHopCounts = strHopCountList.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
         for ( int i=0; i < aSeeds.Length && i < aHopCounts.Length; ++i )
         {
            if ( IsSeedExist(aSeeds[i]) )
            {
               continue;
            }
            SeedItem seed = new SeedItem(aSeeds[i], aHopCounts[i]);
            mSeedDataBindList.Add(seed);
         }

         seedRouterlist.DataSource = mSeedDataBindList;
         ((CurrencyManager)BindingContext[mSeedDataBindList]).Refresh();
         if ( mSeedDataBindList.Count > 0 )
         {
            seedRouterlist.DisplayMember = "StrDisplay";
            // The last row is selected, while the IP and hops inputs are filled from the first
            // seed.
            seedRouterlist.SelectedIndex = seedRouterlist.Items.Count -1;
            seedIPControl.Text = ((SeedItem)mSeedDataBindList[0]).Seed;
            hopsNumericUpDown.Value = ElterixConvert.ToInt32(((SeedItem)mSeedDataBindList[0]).HopCount, 10);
         }

         UpdateSeedRouterButtons();
      }

      /// <summary>
      /// Linear search by exact address text. Returns -1 when the address is not present.
      /// </summary>
      private int GetSeedIndex(string seed)
      {
         for ( int i = 0; i < mSeedDataBindList.Count; ++i )
         {
            if ( ((SeedItem)mSeedDataBindList[i]).Seed == seed )
            {
               return i;
            }
         }

         return -1;
      }

      private bool IsSeedExist(string seed)
      {
         if ( GetSeedIndex(seed) != -1 )
         {
            return true;
         }
         return false;
      }

      /// <summary>
      /// Writes the seeds and their hop counts as two comma-terminated lists in display order. Both
      /// stay empty when seed discovery is off.
      /// </summary>
      private void SeedItemsFromListToStr(ref string seedsStr, ref string hopsStr)
      {
         seedsStr       = string.Empty;
         hopsStr        = string.Empty;

         if ( !seedCheckBox.Checked )
         {
            return;
         }

         foreach ( SeedItem seedItem in mSeedDataBindList )
         {
            seedsStr += seedItem.Seed +",";
            hopsStr  += seedItem.HopCount+",";
         }
      }

      private void seedUpButton_Click(object sender, EventArgs e)
      {
         System.Int32 selected = seedRouterlist.SelectedIndex;
         // An index of 0 or -1 (no selection) cannot move up.
         if ( selected <= 0 )
            return;

         // Swaps the item with its predecessor in the bound list, then refreshes the binding and
         // keeps the moved item selected.
         SeedItem tmp  = (SeedItem)mSeedDataBindList[selected - 1];
         mSeedDataBindList[selected - 1] = mSeedDataBindList[selected];
         mSeedDataBindList[selected] = tmp;
         ((CurrencyManager)BindingContext[mSeedDataBindList]).Refresh();
         seedRouterlist.SelectedIndex = selected - 1;
      }

      /// <summary>
      /// Up needs an index of at least 1, down needs a selection that is not the last row, and
      /// delete needs any selection. For example, with three rows and index 2 selected, up is on
      /// and down is off.
      /// </summary>
      private void UpdateSeedRouterButtons()
      {
         seedUpButton.Enabled = ( seedRouterlist.SelectedIndex < 1 )?false:true;
         seedDownButton.Enabled = ( seedRouterlist.SelectedIndex < 0 || seedRouterlist.SelectedIndex >= seedRouterlist.Items.Count-1 )?false:true;
         seedRouterDeleteButton.Enabled = ( seedRouterlist.SelectedIndex < 0 )?false:true;
      }

      private void seedDownButton_Click(object sender, EventArgs e)
      {
         System.Int32 selected = seedRouterlist.SelectedIndex;
         
         // No selection, or the last row, cannot move down.
         if ( ( selected == -1 ) || ( selected == seedRouterlist.Items.Count - 1 ) ) 
            return;
         SeedItem tmp  = (SeedItem)mSeedDataBindList[selected + 1];
         mSeedDataBindList[selected + 1] = mSeedDataBindList[selected];
         mSeedDataBindList[selected] = tmp;
         ((CurrencyManager)BindingContext[mSeedDataBindList]).Refresh();
         seedRouterlist.SelectedIndex = selected + 1;

      }

      /// <summary>
      /// Opens a grid editor on a DataTable copy of the seeds. If the dialog's Data is non-null
      /// after it closes, that table replaces the whole list.
      /// </summary>
      private void seedRouterCtrlButton_Click(object sender, EventArgs e)
      {
         SeedRouterFrm dlg = new SeedRouterFrm();
         dlg.Data = ConvertSeedListToDataTable();
         dlg.SetGridData();

         dlg.ShowDialog();
         if( dlg.Data != null )
         {
            ConvertDatatableToSeedList(dlg.Data);
         }
      }

      /// <summary>
      /// Builds a two-column table where column 0 is the seed address and column 1 the hop count.
      /// The empty names leave the column names to DataColumnCollection's defaults.
      /// </summary>
      private DataTable ConvertSeedListToDataTable()
      {
         DataTable dt = new DataTable();
         dt.Columns.Add(string.Empty);
         dt.Columns.Add(string.Empty);

         foreach ( SeedItem seedItem in mSeedDataBindList )
         {
            dt.Rows.Add(new object[] {seedItem.Seed, seedItem.HopCount});
         }
         
         return dt;
      }

      /// <summary>
      /// Rebuilds mSeedDataBindList from the grid, dropping rows where either cell is empty. The
      /// last seed is selected afterwards.
      /// </summary>
      private void ConvertDatatableToSeedList(DataTable data)
      {
         mSeedDataBindList.Clear();

         foreach( DataRow row in data.Rows )
         {
            if ( !row[0].ToString().Equals(string.Empty) && !row[1].ToString().Equals(string.Empty) )
            {
               SeedItem seedItem = new SeedItem(row[0].ToString() , row[1].ToString() );

               mSeedDataBindList.Add(seedItem);
            }
         }
         seedRouterlist.DataSource = mSeedDataBindList;
         ((CurrencyManager)BindingContext[mSeedDataBindList]).Refresh();

         if ( mSeedDataBindList.Count > 0 )
         {
            seedRouterlist.DisplayMember = "StrDisplay";
            seedRouterlist.SelectedIndex = mSeedDataBindList.Count - 1;
         }

         UpdateSeedRouterButtons();
      }

      /// <summary>
      /// Lets the user edit the include-devices XML in a dialog. On OK, device rows are rebuilt
      /// from the returned document, while subnets and advanced ranges stay.
      /// </summary>
      private void btnIncludeAddressDialog_Click(object sender, EventArgs e)
      {
         using ( IncludeAddressDialog dlg = new IncludeAddressDialog() )
         {
            // Without an engine the dialog is not shown. The using block still disposes it on this
            // early return.
            if ( EADEngine.CurrentEngine == null )
               return;

            Cursor saveCursor = Cursor;
            Cursor = Cursors.WaitCursor;

            dlg.LoadFromXML(m_XMLIncDevicesDoc);

            Cursor = saveCursor;

            if ( dlg.ShowDialog() == DialogResult.OK )
            {
               Cursor = Cursors.WaitCursor;

               XmlDocument xmlData  = dlg.GetXmlData();

               // Nodes are not detached from the old document because it is being replaced, so
               // only the rows and table entries are cleared.
               DeleteOldIncludeDevices(false);
               m_XMLIncDevicesDoc = xmlData;
               // Assigning the new document again inside LoadDevicesFromXML is harmless, because
               // it receives the same object.
               LoadDevicesFromXML(xmlData);

               Cursor = saveCursor;
            }
         }
      }
   }
}
