/*
 * Provides a dialog where the user picks a certificate or private key from one of five tabs:
 * system store, user store, PFX file, PEM file or certificate file. The form passes itself twice
 * to a single iph80b5 instance and implements iph80ak. The storeNames and certificates buffers are
 * filled only through those iph80ak callbacks, and ListStores and ListCertificates read them right
 * after calling into that instance. Each listed row keeps its iph80f in Tag. A click on a row,
 * opening a PEM or certificate file, or assigning Certificate updates selectedCertificate, which
 * the Certificate getter returns.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace nsoftware.core {
    /// <summary>
    /// Implements iph80ak so certManager, built with this form as both arguments, has a target for
    /// its calls; only the store-name and certificate callbacks act here.
    /// </summary>
    internal class CertificateSelectorForm : Form, iph80ak {

        #region Designer-generated code
        private Button bCancel, bOK;
        private TabControl tcTabs;
        private TabPage tpSystemStore, tpUserStore, tpPFXStore, tpPEMStore, tpCertificateFile;
        private GroupBox gbSystemStores, gbSystemCerts;
        private ComboBox cbSystemStores;
        private ListView lvwSystemCerts;
        private ColumnHeader chSystemIssuedTo, chSystemIssuedBy, chSystemExpiration;
        private GroupBox gbUserCerts;
        private ListView lvwUserCerts;
        private ColumnHeader chUserIssuedTo, chUserIssuedBy, chUserExpiration;
        private GroupBox gbUserStores;
        private ComboBox cbUserStores;
        private GroupBox gbUser;
        private GroupBox gbPFXCertificates;
        private ListView lvwPFXCerts;
        private ColumnHeader chPFXIssuedTo, chPFXIssuedBy, chPFXExpiration;
        private GroupBox gbPFXStore;
        private Button bBrowsePFX;
        private GroupBox gbPEMData;
        private TextBox tbPEMData;
        private TextBox tbPFXFile;
        private Button bOpenPFX;
        private GroupBox gbCertData;
        private TextBox tbCertData;
        private GroupBox gbCertificate;
        private Button bOpenCert, bBrowseCert;
        private TextBox tbCertFile;
        private OpenFileDialog ofdOpen;
        private Label lblCurrentUser;
        private Button bChangeUser;
        private Label lblPFXPassword;
        private TextBox tbPFXPassword;
        private Label lblPFXFile;
        private GroupBox gbPEMFile;
        private Label lblPEMPassword;
        private TextBox tbPEMPassword;
        private Label lblPEMFile;
        private Button bPEMOpen;
        private TextBox tbPEMFile;
        private Button bPEMBrowse;

        /// <summary>
        /// Holds the current pick and stays null until a row is clicked, a PEM or certificate file
        /// is opened, or Certificate is assigned.
        /// </summary>
        private iph80f selectedCertificate = null;
        private iph80b5 certManager = null;
        private iph80ab userSwitcher = null;
        /// <summary>
        /// Scratch buffers written only by the iph80ak callbacks; ListStores and ListCertificates
        /// clear them before and after each use, so nothing carries over between stores.
        /// </summary>
        private ArrayList certificates = new ArrayList();
        private ArrayList storeNames = new ArrayList();
        /// <summary>
        /// When true, certificates without a private key are left out of every list, the
        /// Certificate File tab is removed and the PEM browse filter changes.
        /// </summary>
        private bool privateKeyMode = false;

        /// <summary>
        /// Default mode lists every reported certificate, whether or not it has a private key.
        /// </summary>
        public CertificateSelectorForm() : this(false) { }

        public CertificateSelectorForm(bool privateKey) {
            privateKeyMode = privateKey;
            InitializeComponent();
            // InitializeComponent must run first because ListStores fills combo boxes it creates,
            // and certManager must exist before ListStores calls into it.
            certManager = new iph80b5(this, this);
            userSwitcher = new iph80ab();
            if (privateKeyMode) {
                Name = "PrivateKeySelectorForm";
                Text = "Select a Private Key";
                tcTabs.TabPages.Remove(tpCertificateFile);
            }
            // System stores load first; ListStores selects index 0, which raises
            // SelectedIndexChanged, so the first system store is opened and listed during
            // construction.
            ListStores(1, cbSystemStores);
            ShowCurrentUser();
        }

        private void InitializeComponent() {
            bCancel = new Button();
            bOK = new Button();
            ofdOpen = new OpenFileDialog();
            tcTabs = new TabControl();
            tpUserStore = new TabPage();
            gbUser = new GroupBox();
            lblCurrentUser = new Label();
            bChangeUser = new Button();
            gbUserCerts = new GroupBox();
            lvwUserCerts = new ListView();
            chUserIssuedTo = new ColumnHeader();
            chUserIssuedBy = new ColumnHeader();
            chUserExpiration = new ColumnHeader();
            gbUserStores = new GroupBox();
            cbUserStores = new ComboBox();
            tpSystemStore = new TabPage();
            gbSystemCerts = new GroupBox();
            lvwSystemCerts = new ListView();
            chSystemIssuedTo = new ColumnHeader();
            chSystemIssuedBy = new ColumnHeader();
            chSystemExpiration = new ColumnHeader();
            gbSystemStores = new GroupBox();
            cbSystemStores = new ComboBox();
            tpPFXStore = new TabPage();
            gbPFXCertificates = new GroupBox();
            lvwPFXCerts = new ListView();
            chPFXIssuedTo = new ColumnHeader();
            chPFXIssuedBy = new ColumnHeader();
            chPFXExpiration = new ColumnHeader();
            gbPFXStore = new GroupBox();
            lblPFXPassword = new Label();
            tbPFXFile = new TextBox();
            tbPFXPassword = new TextBox();
            bBrowsePFX = new Button();
            lblPFXFile = new Label();
            bOpenPFX = new Button();
            tpPEMStore = new TabPage();
            gbPEMFile = new GroupBox();
            lblPEMPassword = new Label();
            tbPEMPassword = new TextBox();
            lblPEMFile = new Label();
            bPEMOpen = new Button();
            tbPEMFile = new TextBox();
            bPEMBrowse = new Button();
            gbPEMData = new GroupBox();
            tbPEMData = new TextBox();
            tpCertificateFile = new TabPage();
            gbCertData = new GroupBox();
            tbCertData = new TextBox();
            gbCertificate = new GroupBox();
            bOpenCert = new Button();
            tbCertFile = new TextBox();
            bBrowseCert = new Button();
            tcTabs.SuspendLayout();
            tpUserStore.SuspendLayout();
            gbUser.SuspendLayout();
            gbUserCerts.SuspendLayout();
            gbUserStores.SuspendLayout();
            tpSystemStore.SuspendLayout();
            gbSystemCerts.SuspendLayout();
            gbSystemStores.SuspendLayout();
            tpPFXStore.SuspendLayout();
            gbPFXCertificates.SuspendLayout();
            gbPFXStore.SuspendLayout();
            tpPEMStore.SuspendLayout();
            gbPEMFile.SuspendLayout();
            gbPEMData.SuspendLayout();
            tpCertificateFile.SuspendLayout();
            gbCertData.SuspendLayout();
            gbCertificate.SuspendLayout();
            this.SuspendLayout();
            // 
            // bCancel
            // 
            bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new System.Drawing.Point(525, 334);
            bCancel.Name = "bCancel";
            bCancel.Size = new System.Drawing.Size(75, 23);
            bCancel.TabIndex = 6;
            bCancel.Text = "Cancel";
            // 
            // bOK
            // 
            bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bOK.DialogResult = DialogResult.OK;
            bOK.Location = new System.Drawing.Point(444, 334);
            bOK.Name = "bOK";
            bOK.Size = new System.Drawing.Size(75, 23);
            bOK.TabIndex = 5;
            bOK.Text = "OK";
            // 
            // tcTabs
            // 
            tcTabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tcTabs.Controls.Add(tpSystemStore);
            tcTabs.Controls.Add(tpUserStore);
            tcTabs.Controls.Add(tpPFXStore);
            tcTabs.Controls.Add(tpPEMStore);
            tcTabs.Controls.Add(tpCertificateFile);
            tcTabs.Location = new System.Drawing.Point(12, 12);
            tcTabs.Name = "tcTabs";
            tcTabs.SelectedIndex = 0;
            tcTabs.Size = new System.Drawing.Size(588, 316);
            tcTabs.TabIndex = 7;
            // 
            // tpSystemStore
            // 
            tpSystemStore.Controls.Add(gbSystemCerts);
            tpSystemStore.Controls.Add(gbSystemStores);
            tpSystemStore.Location = new System.Drawing.Point(4, 22);
            tpSystemStore.Name = "tpSystemStore";
            tpSystemStore.Size = new System.Drawing.Size(580, 290);
            tpSystemStore.TabIndex = 0;
            tpSystemStore.Text = "System Store";
            // 
            // gbSystemCerts
            // 
            gbSystemCerts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gbSystemCerts.Controls.Add(lvwSystemCerts);
            gbSystemCerts.Location = new System.Drawing.Point(3, 55);
            gbSystemCerts.Name = "gbSystemCerts";
            gbSystemCerts.Size = new System.Drawing.Size(574, 232);
            gbSystemCerts.TabIndex = 1;
            gbSystemCerts.TabStop = false;
            gbSystemCerts.Text = "Certificates";
            // 
            // lvwSystemCerts
            // 
            lvwSystemCerts.AllowColumnReorder = true;
            lvwSystemCerts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvwSystemCerts.Columns.AddRange(new ColumnHeader[] { chSystemIssuedTo, chSystemIssuedBy, chSystemExpiration });
            lvwSystemCerts.Location = new System.Drawing.Point(6, 19);
            lvwSystemCerts.Name = "lvwSystemCerts";
            lvwSystemCerts.MultiSelect = false;
            lvwSystemCerts.HideSelection = false;
            lvwSystemCerts.FullRowSelect = true;
            lvwSystemCerts.Size = new System.Drawing.Size(562, 207);
            lvwSystemCerts.TabIndex = 0;
            lvwSystemCerts.View = View.Details;
            lvwSystemCerts.Click += lvwCerts_Click;
            // 
            // chSystemIssuedTo
            // 
            chSystemIssuedTo.Text = "Issued To";
            chSystemIssuedTo.Width = 204;
            // 
            // chSystemIssuedBy
            // 
            chSystemIssuedBy.Text = "Issued By";
            chSystemIssuedBy.Width = 204;
            // 
            // chSystemExpiration
            // 
            chSystemExpiration.Text = "Expiration Date";
            chSystemExpiration.Width = 150;
            // 
            // gbSystemStores
            // 
            gbSystemStores.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gbSystemStores.Controls.Add(cbSystemStores);
            gbSystemStores.Location = new System.Drawing.Point(3, 3);
            gbSystemStores.Name = "gbSystemStores";
            gbSystemStores.Size = new System.Drawing.Size(574, 46);
            gbSystemStores.TabIndex = 0;
            gbSystemStores.TabStop = false;
            gbSystemStores.Text = "Store";
            // 
            // cbSystemStores
            // 
            cbSystemStores.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbSystemStores.Location = new System.Drawing.Point(6, 19);
            cbSystemStores.Name = "cbSystemStores";
            cbSystemStores.Size = new System.Drawing.Size(562, 21);
            cbSystemStores.TabIndex = 0;
            cbSystemStores.SelectedIndexChanged += cbSystemStores_SelectedIndexChanged;
            // 
            // tpUserStore
            // 
            tpUserStore.Controls.Add(gbUser);
            tpUserStore.Controls.Add(gbUserCerts);
            tpUserStore.Controls.Add(gbUserStores);
            tpUserStore.Location = new System.Drawing.Point(4, 22);
            tpUserStore.Name = "tpUserStore";
            tpUserStore.Size = new System.Drawing.Size(580, 290);
            tpUserStore.TabIndex = 1;
            tpUserStore.Text = "User Store";
            // 
            // gbUser
            // 
            gbUser.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            gbUser.Controls.Add(lblCurrentUser);
            gbUser.Controls.Add(bChangeUser);
            gbUser.Location = new System.Drawing.Point(329, 3);
            gbUser.Name = "gbUser";
            gbUser.Size = new System.Drawing.Size(248, 46);
            gbUser.TabIndex = 1;
            gbUser.TabStop = false;
            gbUser.Text = "User Account";
            // 
            // lblCurrentUser
            // 
            lblCurrentUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblCurrentUser.Location = new System.Drawing.Point(6, 22);
            lblCurrentUser.Name = "lblCurrentUser";
            lblCurrentUser.Size = new System.Drawing.Size(155, 18);
            lblCurrentUser.TabIndex = 0;
            lblCurrentUser.Text = "Current User";
            // 
            // bChangeUser
            // 
            bChangeUser.Location = new System.Drawing.Point(167, 17);
            bChangeUser.Name = "bChangeUser";
            bChangeUser.Size = new System.Drawing.Size(75, 23);
            bChangeUser.TabIndex = 1;
            bChangeUser.Text = "Change...";
            bChangeUser.Click += bChangeUser_Click;
            // 
            // gbUserCerts
            // 
            gbUserCerts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gbUserCerts.Controls.Add(lvwUserCerts);
            gbUserCerts.Location = new System.Drawing.Point(3, 55);
            gbUserCerts.Name = "gbUserCerts";
            gbUserCerts.Size = new System.Drawing.Size(574, 232);
            gbUserCerts.TabIndex = 2;
            gbUserCerts.TabStop = false;
            gbUserCerts.Text = "Certificates";
            // 
            // lvwUserCerts
            // 
            lvwUserCerts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvwUserCerts.Columns.AddRange(new ColumnHeader[] { chUserIssuedTo, chUserIssuedBy, chUserExpiration });
            lvwUserCerts.Location = new System.Drawing.Point(6, 19);
            lvwUserCerts.Name = "lvwUserCerts";
            lvwUserCerts.MultiSelect = false;
            lvwUserCerts.HideSelection = false;
            lvwUserCerts.FullRowSelect = true;
            lvwUserCerts.Size = new System.Drawing.Size(562, 207);
            lvwUserCerts.TabIndex = 0;
            lvwUserCerts.View = View.Details;
            lvwUserCerts.Click += lvwCerts_Click;
            // 
            // chUserIssuedTo
            // 
            chUserIssuedTo.Text = "Issued To";
            chUserIssuedTo.Width = 204;
            // 
            // chUserIssuedBy
            // 
            chUserIssuedBy.Text = "Issued By";
            chUserIssuedBy.Width = 204;
            // 
            // chUserExpiration
            // 
            chUserExpiration.Text = "Expiration Date";
            chUserExpiration.Width = 150;
            // 
            // gbUserStores
            // 
            gbUserStores.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gbUserStores.Controls.Add(cbUserStores);
            gbUserStores.Location = new System.Drawing.Point(3, 3);
            gbUserStores.Name = "gbUserStores";
            gbUserStores.Size = new System.Drawing.Size(320, 46);
            gbUserStores.TabIndex = 0;
            gbUserStores.TabStop = false;
            gbUserStores.Text = "Store";
            // 
            // cbUserStores
            // 
            cbUserStores.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbUserStores.Location = new System.Drawing.Point(6, 19);
            cbUserStores.Name = "cbUserStores";
            cbUserStores.Size = new System.Drawing.Size(308, 21);
            cbUserStores.TabIndex = 0;
            cbUserStores.SelectedIndexChanged += cbUserStores_SelectedIndexChanged;
            // 
            // tpPFXStore
            // 
            tpPFXStore.Controls.Add(gbPFXCertificates);
            tpPFXStore.Controls.Add(gbPFXStore);
            tpPFXStore.Location = new System.Drawing.Point(4, 22);
            tpPFXStore.Name = "tpPFXStore";
            tpPFXStore.Size = new System.Drawing.Size(580, 290);
            tpPFXStore.TabIndex = 2;
            tpPFXStore.Text = "PFX Store";
            // 
            // gbPFXCertificates
            // 
            gbPFXCertificates.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gbPFXCertificates.Controls.Add(lvwPFXCerts);
            gbPFXCertificates.Location = new System.Drawing.Point(3, 83);
            gbPFXCertificates.Name = "gbPFXCertificates";
            gbPFXCertificates.Size = new System.Drawing.Size(574, 204);
            gbPFXCertificates.TabIndex = 1;
            gbPFXCertificates.TabStop = false;
            gbPFXCertificates.Text = "Certificates";
            // 
            // lvwPFXCerts
            // 
            lvwPFXCerts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvwPFXCerts.Columns.AddRange(new ColumnHeader[] { chPFXIssuedTo, chPFXIssuedBy, chPFXExpiration });
            lvwPFXCerts.Location = new System.Drawing.Point(6, 19);
            lvwPFXCerts.Name = "lvwPFXCerts";
            lvwPFXCerts.MultiSelect = false;
            lvwPFXCerts.HideSelection = false;
            lvwPFXCerts.FullRowSelect = true;
            lvwPFXCerts.Size = new System.Drawing.Size(562, 179);
            lvwPFXCerts.TabIndex = 0;
            lvwPFXCerts.View = View.Details;
            lvwPFXCerts.Click += lvwCerts_Click;
            // 
            // chPFXIssuedTo
            // 
            chPFXIssuedTo.Text = "Issued To";
            chPFXIssuedTo.Width = 204;
            // 
            // chPFXIssuedBy
            // 
            chPFXIssuedBy.Text = "Issued By";
            chPFXIssuedBy.Width = 204;
            // 
            // chPFXExpiration
            // 
            chPFXExpiration.Text = "Expiration Date";
            chPFXExpiration.Width = 150;
            // 
            // gbPFXStore
            // 
            gbPFXStore.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gbPFXStore.Controls.Add(lblPFXPassword);
            gbPFXStore.Controls.Add(tbPFXFile);
            gbPFXStore.Controls.Add(tbPFXPassword);
            gbPFXStore.Controls.Add(bBrowsePFX);
            gbPFXStore.Controls.Add(lblPFXFile);
            gbPFXStore.Controls.Add(bOpenPFX);
            gbPFXStore.Location = new System.Drawing.Point(3, 3);
            gbPFXStore.Name = "gbPFXStore";
            gbPFXStore.Size = new System.Drawing.Size(574, 74);
            gbPFXStore.TabIndex = 0;
            gbPFXStore.TabStop = false;
            gbPFXStore.Text = "PFX File";
            // 
            // lblPFXPassword
            // 
            lblPFXPassword.Location = new System.Drawing.Point(6, 50);
            lblPFXPassword.Name = "lblPFXPassword";
            lblPFXPassword.Size = new System.Drawing.Size(120, 13);
            lblPFXPassword.TabIndex = 3;
            lblPFXPassword.Text = "Password (Optional):";
            // 
            // tbPFXFile
            // 
            tbPFXFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbPFXFile.Location = new System.Drawing.Point(132, 18);
            tbPFXFile.Name = "tbPFXFile";
            tbPFXFile.Size = new System.Drawing.Size(355, 20);
            tbPFXFile.TabIndex = 1;
            // 
            // tbPFXPassword
            // 
            tbPFXPassword.Location = new System.Drawing.Point(132, 47);
            tbPFXPassword.Name = "tbPFXPassword";
            tbPFXPassword.PasswordChar = '*';
            tbPFXPassword.Size = new System.Drawing.Size(200, 20);
            tbPFXPassword.TabIndex = 4;
            // 
            // bBrowsePFX
            // 
            bBrowsePFX.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bBrowsePFX.Location = new System.Drawing.Point(493, 16);
            bBrowsePFX.Name = "bBrowsePFX";
            bBrowsePFX.Size = new System.Drawing.Size(75, 23);
            bBrowsePFX.TabIndex = 2;
            bBrowsePFX.Text = "Browse...";
            bBrowsePFX.Click += bBrowse_Click;
            // 
            // lblPFXFile
            // 
            lblPFXFile.Location = new System.Drawing.Point(6, 21);
            lblPFXFile.Name = "lblPFXFile";
            lblPFXFile.Size = new System.Drawing.Size(120, 13);
            lblPFXFile.TabIndex = 0;
            lblPFXFile.Text = "PFX File Location:";
            // 
            // bOpenPFX
            // 
            bOpenPFX.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bOpenPFX.Location = new System.Drawing.Point(493, 45);
            bOpenPFX.Name = "bOpenPFX";
            bOpenPFX.Size = new System.Drawing.Size(75, 23);
            bOpenPFX.TabIndex = 5;
            bOpenPFX.Text = "Open";
            bOpenPFX.Click += bOpen_Click;
            // 
            // tpPEMStore
            // 
            tpPEMStore.Controls.Add(gbPEMFile);
            tpPEMStore.Controls.Add(gbPEMData);
            tpPEMStore.Location = new System.Drawing.Point(4, 22);
            tpPEMStore.Name = "tpPEMStore";
            tpPEMStore.Size = new System.Drawing.Size(580, 290);
            tpPEMStore.TabIndex = 3;
            tpPEMStore.Text = "PEM";
            // 
            // gbPEMFile
            // 
            gbPEMFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gbPEMFile.Controls.Add(lblPEMPassword);
            gbPEMFile.Controls.Add(tbPEMPassword);
            gbPEMFile.Controls.Add(lblPEMFile);
            gbPEMFile.Controls.Add(bPEMOpen);
            gbPEMFile.Controls.Add(tbPEMFile);
            gbPEMFile.Controls.Add(bPEMBrowse);
            gbPEMFile.Location = new System.Drawing.Point(3, 3);
            gbPEMFile.Name = "gbPEMFile";
            gbPEMFile.Size = new System.Drawing.Size(574, 74);
            gbPEMFile.TabIndex = 0;
            gbPEMFile.TabStop = false;
            gbPEMFile.Text = "PEM File";
            // 
            // lblPEMPassword
            // 
            lblPEMPassword.Location = new System.Drawing.Point(6, 50);
            lblPEMPassword.Name = "lblPEMPassword";
            lblPEMPassword.Size = new System.Drawing.Size(120, 13);
            lblPEMPassword.TabIndex = 3;
            lblPEMPassword.Text = "Password (Optional):";
            // 
            // tbPEMPassword
            // 
            tbPEMPassword.Location = new System.Drawing.Point(132, 47);
            tbPEMPassword.Name = "tbPEMPassword";
            tbPEMPassword.PasswordChar = '*';
            tbPEMPassword.Size = new System.Drawing.Size(200, 20);
            tbPEMPassword.TabIndex = 4;
            // 
            // lblPEMFile
            // 
            lblPEMFile.Location = new System.Drawing.Point(6, 21);
            lblPEMFile.Name = "lblPEMFile";
            lblPEMFile.Size = new System.Drawing.Size(120, 13);
            lblPEMFile.TabIndex = 0;
            lblPEMFile.Text = "PEM File Location:";
            // 
            // bPEMOpen
            // 
            bPEMOpen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bPEMOpen.Location = new System.Drawing.Point(493, 45);
            bPEMOpen.Name = "bPEMOpen";
            bPEMOpen.Size = new System.Drawing.Size(75, 23);
            bPEMOpen.TabIndex = 5;
            bPEMOpen.Text = "Open";
            bPEMOpen.Click += bOpen_Click;
            // 
            // tbPEMFile
            // 
            tbPEMFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbPEMFile.Location = new System.Drawing.Point(132, 18);
            tbPEMFile.Name = "tbPEMFile";
            tbPEMFile.Size = new System.Drawing.Size(355, 20);
            tbPEMFile.TabIndex = 1;
            // 
            // bPEMBrowse
            // 
            bPEMBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bPEMBrowse.Location = new System.Drawing.Point(493, 16);
            bPEMBrowse.Name = "bPEMBrowse";
            bPEMBrowse.Size = new System.Drawing.Size(75, 23);
            bPEMBrowse.TabIndex = 2;
            bPEMBrowse.Text = "Browse...";
            bPEMBrowse.Click += bBrowse_Click;
            // 
            // gbPEMData
            // 
            gbPEMData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gbPEMData.Controls.Add(tbPEMData);
            gbPEMData.Location = new System.Drawing.Point(3, 83);
            gbPEMData.Name = "gbPEMData";
            gbPEMData.Size = new System.Drawing.Size(574, 204);
            gbPEMData.TabIndex = 1;
            gbPEMData.TabStop = false;
            gbPEMData.Text = "PEM-Encoded Key";
            // 
            // tbPEMData
            // 
            tbPEMData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tbPEMData.Font = new System.Drawing.Font("Courier New", 8.25F);
            tbPEMData.Location = new System.Drawing.Point(6, 19);
            tbPEMData.Multiline = true;
            tbPEMData.Name = "tbPEMData";
            tbPEMData.ScrollBars = ScrollBars.Both;
            tbPEMData.Size = new System.Drawing.Size(562, 179);
            tbPEMData.TabIndex = 0;
            // 
            // tpCertificateFile
            // 
            tpCertificateFile.Controls.Add(gbCertData);
            tpCertificateFile.Controls.Add(gbCertificate);
            tpCertificateFile.Location = new System.Drawing.Point(4, 22);
            tpCertificateFile.Name = "tpCertificateFile";
            tpCertificateFile.Size = new System.Drawing.Size(580, 290);
            tpCertificateFile.TabIndex = 4;
            tpCertificateFile.Text = "Certificate File";
            // 
            // gbCertData
            // 
            gbCertData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gbCertData.Controls.Add(tbCertData);
            gbCertData.Location = new System.Drawing.Point(3, 55);
            gbCertData.Name = "gbCertData";
            gbCertData.Size = new System.Drawing.Size(574, 232);
            gbCertData.TabIndex = 1;
            gbCertData.TabStop = false;
            gbCertData.Text = "Certificate Data";
            // 
            // tbCertData
            // 
            tbCertData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tbCertData.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbCertData.Location = new System.Drawing.Point(6, 19);
            tbCertData.Multiline = true;
            tbCertData.Name = "tbCertData";
            tbCertData.ScrollBars = ScrollBars.Both;
            tbCertData.Size = new System.Drawing.Size(562, 207);
            tbCertData.TabIndex = 0;
            // 
            // gbCertificate
            // 
            gbCertificate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gbCertificate.Controls.Add(bOpenCert);
            gbCertificate.Controls.Add(tbCertFile);
            gbCertificate.Controls.Add(bBrowseCert);
            gbCertificate.Location = new System.Drawing.Point(3, 3);
            gbCertificate.Name = "gbCertificate";
            gbCertificate.Size = new System.Drawing.Size(574, 46);
            gbCertificate.TabIndex = 0;
            gbCertificate.TabStop = false;
            gbCertificate.Text = "Certificate File";
            // 
            // bOpenCert
            // 
            bOpenCert.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bOpenCert.Location = new System.Drawing.Point(493, 17);
            bOpenCert.Name = "bOpenCert";
            bOpenCert.Size = new System.Drawing.Size(75, 23);
            bOpenCert.TabIndex = 2;
            bOpenCert.Text = "Open";
            bOpenCert.Click += bOpen_Click;
            // 
            // tbCertFile
            // 
            tbCertFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbCertFile.Location = new System.Drawing.Point(6, 19);
            tbCertFile.Name = "tbCertFile";
            tbCertFile.Size = new System.Drawing.Size(400, 20);
            tbCertFile.TabIndex = 0;
            // 
            // bBrowseCert
            // 
            bBrowseCert.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bBrowseCert.Location = new System.Drawing.Point(412, 17);
            bBrowseCert.Name = "bBrowseCert";
            bBrowseCert.Size = new System.Drawing.Size(75, 23);
            bBrowseCert.TabIndex = 1;
            bBrowseCert.Text = "Browse...";
            bBrowseCert.Click += bBrowse_Click;
            // 
            // CertificateSelectorForm
            // 
            AcceptButton = bOK;
            CancelButton = bCancel;
            ClientSize = new System.Drawing.Size(612, 369);
            Controls.Add(tcTabs);
            Controls.Add(bOK);
            Controls.Add(bCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "CertificateSelectorForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Select a Certificate";
            tcTabs.ResumeLayout(false);
            tpUserStore.ResumeLayout(false);
            gbUser.ResumeLayout(false);
            gbUserCerts.ResumeLayout(false);
            gbUserStores.ResumeLayout(false);
            tpSystemStore.ResumeLayout(false);
            gbSystemCerts.ResumeLayout(false);
            gbSystemStores.ResumeLayout(false);
            tpPFXStore.ResumeLayout(false);
            gbPFXCertificates.ResumeLayout(false);
            gbPFXStore.ResumeLayout(false);
            gbPFXStore.PerformLayout();
            tpPEMStore.ResumeLayout(false);
            gbPEMFile.ResumeLayout(false);
            gbPEMFile.PerformLayout();
            gbPEMData.ResumeLayout(false);
            gbPEMData.PerformLayout();
            tpCertificateFile.ResumeLayout(false);
            gbCertData.ResumeLayout(false);
            gbCertData.PerformLayout();
            gbCertificate.ResumeLayout(false);
            gbCertificate.PerformLayout();
            ResumeLayout(false);
        }
        #endregion

        void iph80ak.a(byte[] data, string text1, string text2, string text3, int value1, int value2) { }

        void iph80ak.a(byte[] certEncoded, string certSubject, string certIssuer, string certSerialNumber, bool hasPrivateKey) {
            // The argument values are not stored; the item added is whatever certManager.f()
            // returns at the time of the callback.
            if (!privateKeyMode || hasPrivateKey)
                certificates.Add(certManager.f());
        }

        void iph80ak.a(string text1, int value1, string text2, int value2) { }
        void iph80ak.a(int code, string description) { }
        /// <summary>
        /// Collects names only while ListStores is running, since ListStores clears the list on
        /// both sides of its call.
        /// </summary>
        void iph80ak.a(string storeName) { storeNames.Add(storeName); }

        protected iph80f Certificate {
            get { return selectedCertificate; }
            // A null value only clears the selection. Otherwise certManager.a(value) runs first,
            // and h() picks the tab: 0 user, 1 system, 2 PFX, 6 PEM, 8 certificate file. Any other
            // value changes no tab but is still stored. If anything throws, selectedCertificate
            // keeps its old value and the error is shown rather than raised.
            set {
                try {
                    if (value != null) {
                        certManager.a(value);
                        switch (certManager.h()) {
                            case 0:
                                SelectCertificate(lvwUserCerts, value);
                                tcTabs.SelectedTab = tpUserStore;
                                break;
                            case 1:
                                SelectCertificate(lvwSystemCerts, value);
                                tcTabs.SelectedTab = tpSystemStore;
                                break;
                            case 2:
                                // The path and password are filled in before listing.
                                // ListCertificates reads the store left open by
                                // certManager.a(value), so SelectCertificate has rows to search.
                                tbPFXFile.Text = iph80dj.b(value.ai());
                                tbPFXPassword.Text = value.ad();
                                ListCertificates(lvwPFXCerts);
                                SelectCertificate(lvwPFXCerts, value);
                                tcTabs.SelectedTab = tpPFXStore;
                                break;
                            case 6:
                                ShowPEMKey(value);
                                tcTabs.SelectedTab = tpPEMStore;
                                break;
                            case 8:
                                ShowCertFile(value);
                                tcTabs.SelectedTab = tpCertificateFile;
                                break;
                        }
                    }
                    selectedCertificate = value;
                } catch (Exception ex) {
                    MessageBox.Show(this, ex.Message, "Error Reloading Certificate", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void ShowCurrentUser() {
            string domain = System.Environment.UserDomainName;
            string username = System.Environment.UserName;
            // For domain LAB and user tester the label reads LAB\tester; an empty domain gives
            // just tester.
            lblCurrentUser.Text = (domain.Length > 0 ? domain + "\\" : "") + username;
            // User stores are relisted here so that a user change also refreshes that tab.
            ListStores(0, cbUserStores);
        }

        private void ListStores(int storeType, ComboBox storeList) {
            // Both buffers are reset first so the combo box shows only names reported during t()
            // or i(). A storeType other than 0 or 1 calls neither.
            storeNames.Clear();
            storeList.Items.Clear();
            certManager.a(storeType);
            switch (storeType) {
                case 0:
                    certManager.t();
                    break;
                case 1:
                    certManager.i();
                    break;
            }
            foreach (string s in storeNames) {
                storeList.Items.Add(s);
            }
            // Setting the index raises SelectedIndexChanged, which opens and lists the first
            // store. An empty combo box leaves the certificate view untouched.
            if (storeList.Items.Count > 0) {
                storeList.SelectedIndex = 0;
            }
            storeNames.Clear();
        }

        private void OpenStore(int storeType, string store, string password) {
            // Sets type and password on the shared certManager, then passes the store through
            // iph80dj.d to b(). Later ListCertificates calls read whichever store was opened last.
            certManager.a(storeType);
            certManager.a(password);
            certManager.b(iph80dj.d(store));
        }

        private void cbUserStores_SelectedIndexChanged(object sender, EventArgs e) {
            // User and system stores take no password, so an empty one is passed.
            OpenStore(0, (string)((ComboBox)sender).SelectedItem, "");
            ListCertificates(lvwUserCerts);
        }

        private void cbSystemStores_SelectedIndexChanged(object sender, EventArgs e) {
            OpenStore(1, (string)((ComboBox)sender).SelectedItem, "");
            ListCertificates(lvwSystemCerts);
        }

        private void ListCertificates(ListView list) {
            // Rows come from whatever the certificate callback added during certManager.l(). The
            // three values fill the Issued To, Issued By and Expiration Date columns in that
            // order, and Tag keeps the iph80f for selection.
            list.Items.Clear();
            certificates.Clear();
            certManager.l();
            foreach (iph80f cert in certificates) {
                ListViewItem item = new ListViewItem();
                item.Text = cert.x();
                item.SubItems.Add(cert.h());
                item.SubItems.Add(FormatDate(cert.f()));
                item.Tag = cert;
                list.Items.Add(item);
            }
            certificates.Clear();
        }

        private void lvwCerts_Click(object sender, EventArgs e) {
            ListView lv = sender as ListView;
            // Takes the first selected row, since MultiSelect is off, and hands the same object to
            // certManager.a.
            if (lv != null && lv.SelectedItems.Count > 0) {
                selectedCertificate = (iph80f)lv.SelectedItems[0].Tag;
                certManager.a(selectedCertificate);
            }
        }

        private void SelectCertificate(ListView list, iph80f cert) {
            // Rows match when iph80dj.a accepts the two u() values. Only the first match is
            // selected, and no match leaves the list unselected.
            foreach (ListViewItem item in list.Items) {
                if (iph80dj.a(cert.u(), ((iph80f)item.Tag).u())) {
                    list.SelectedIndices.Add(item.Index);
                    break;
                }
            }
        }

        private void bBrowse_Click(object sender, System.EventArgs e) {
            if (sender == bBrowsePFX) {
                BrowseFile(tbPFXFile, "PFX Files (*.pfx;*.p12)|*.pfx;*.p12");
            } else if (sender == bPEMBrowse) {
                if (privateKeyMode) {
                    BrowseFile(tbPEMFile, "Private Key Files (*.pem;*.priv)|*.pem;*.priv");
                } else {
                    BrowseFile(tbPEMFile, "Public Key Files (*.pem;*.pub)|*.pem;*.pub|Private Key Files (*.priv)|*.priv");
                }
            } else if (sender == bBrowseCert) {
                BrowseFile(tbCertFile, "Certificate Files (*.cer;*.der)|*.cer;*.der");
            }
        }

        private void BrowseFile(TextBox target, string filter) {
            // For the PFX button the filter becomes PFX Files (*.pfx;*.p12)|*.pfx;*.p12|All Files
            // (*.*)|*.*. Cancelling leaves the text box as it was.
            ofdOpen.Filter = filter + "|All Files (*.*)|*.*";
            if (ofdOpen.ShowDialog() == DialogResult.OK) {
                target.Text = ofdOpen.FileName;
            }
        }

        private void ShowPEMKey(iph80f cert) {
            tbPEMFile.Text = iph80dj.b(cert.ai());
            tbPEMPassword.Text = cert.ad();
            // The af() text comes first. The text made from u() follows after a CRLF, only when it
            // is non-empty.
            tbPEMData.Text = cert.af();
            string blob = iph80dj.b(cert.u());
            if (blob.Length > 0) {
                tbPEMData.Text += "\r\n" + blob;
            }
        }

        private void ShowCertFile(iph80f cert) {
            tbCertFile.Text = iph80dj.b(cert.ai());
            tbCertData.Text = iph80dj.b(cert.u());
        }

        private void bOpen_Click(object sender, EventArgs e) {
            // Opening a PFX only lists its certificates and leaves the selection alone until a row
            // is clicked, while a PEM or certificate file becomes the selection at once. If a
            // constructor throws, selectedCertificate keeps its previous value.
            try {
                if (sender == bOpenPFX) {
                    OpenStore(2, tbPFXFile.Text, tbPFXPassword.Text);
                    ListCertificates(lvwPFXCerts);
                } else if (sender == bPEMOpen) {
                    selectedCertificate = new iph80f(6, tbPEMFile.Text, tbPEMPassword.Text, "*");
                    ShowPEMKey(selectedCertificate);
                } else if (sender == bOpenCert) {
                    selectedCertificate = new iph80f(tbCertFile.Text);
                    ShowCertFile(selectedCertificate);
                }
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, "Error Opening File", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The input must match "dd-MMM-yyyy HH:mm:ss" exactly, with month abbreviations taken from
        /// the invariant culture, otherwise ParseExact throws FormatException. For example,
        /// "05-Mar-2030 14:00:00" becomes the culture's short date, such as "3/5/2030".
        /// </summary>
        static String FormatDate(String date) {
                return DateTime.ParseExact(date, "dd-MMM-yyyy HH:mm:ss", formatProvider).ToShortDateString();
        }
        /// <summary>
        /// This is read by FormatDate, so it is the invariant culture, matching the English dates
        /// the library reports.
        /// </summary>
        private static IFormatProvider formatProvider = CultureInfo.InvariantCulture;
        private void bChangeUser_Click(object sender, System.EventArgs e) {
            try {
                iph80bg changeUserDialog = new iph80bg();
                if (changeUserDialog.ShowDialog(this) == DialogResult.OK) {
                    // ShowCurrentUser reads the Environment names again after userSwitcher.a
                    // returns. If the dialog or that call throws, the label and user stores stay
                    // as they were.
                    userSwitcher.a(changeUserDialog.b(), changeUserDialog.c());
                    ShowCurrentUser();
                }
            } catch (Exception exg) {
                MessageBox.Show(this, exg.Message, "Failed User Change", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
