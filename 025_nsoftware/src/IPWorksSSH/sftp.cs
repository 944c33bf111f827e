using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using nsoftware.core;
using nsoftware.core.j2cs;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace nsoftware.IPWorksSSH {
	/// <summary>
	///   The Sftp component is used to transfer files between hosts using the SSH File Transfer Protocol.
	/// </summary>
	/// <remarks>
	///   <para>The Sftp component is an implementation of the SSH File Transfer Protocol (or SFTP). The class provides an interface 
	/// for manipulating remote files, exchanging files with a remote host, and retrieving and modifying directory listings. A complete
	/// list of supported operations can be found in the class reference. Access to these operations is provided through a single TCP connection.
	/// This connection is encrypted and configurable via the class interface.</para>
	///   
	/// </remarks>
	[DefaultEvent("OnTransfer")]
	[LicenseProvider(typeof(SftpExtraValues))]
	public class Sftp : System.ComponentModel.Component, iph80bh {
		
		/// <summary>
		///   Fired immediately after a connection completes (or fails).
		/// </summary>
		/// <remarks>
		///   This event is fired when a connection with the remote host completes, or if it fails for some reason.
		/// 
		///   If the connection fails, the <i>statusCode</i> and <i>description</i> parameters will indicate the cause of the failure.
		/// </remarks>
		[Description("Fired immediately after a connection completes (or fails).")]
		public event OnConnectedHandler OnConnected;
		
		/// <summary>
		///   Fired to indicate changes in connection state.
		/// </summary>
		/// <remarks>
		///   This event fires whenever the Sftp class's connection state changes, indicating progress in the connection process.
		/// </remarks>
		[Description("Fired to indicate changes in connection state.")]
		public event OnConnectionStatusHandler OnConnectionStatus;
		
		/// <summary>
		///   Fired when a directory entry is received.
		/// </summary>
		/// <remarks>
		///   This event fires after the <see cref="ListDirectory"/> method is called, once for each entry encountered as a response 
		///   to the directory list request. The event will fire until all directory entries are returned from the server; 
		///   the source of the event indicates which operation is being performed.
		/// </remarks>
		[Description("Fired when a directory entry is received.")]
		public event OnDirListHandler OnDirList;
		
		/// <summary>
		///   Fired when a connection is closed.
		/// </summary>
		/// <remarks>
		///   This event is fired when an existing connection is closed either by the remote host or by a local
		///   call to SSHLogoff. The parameters <i>statusCode</i> and <i>description</i> will indicate the 
		///   reason for the disconnection.
		/// </remarks>
		[Description("Fired when a connection is closed.")]
		public event OnDisconnectedHandler OnDisconnected;
		
		/// <summary>
		///   Fired when a file completes downloading/uploading.
		/// </summary>
		/// <remarks>
		///   This event is fired when a file transfer is complete. The <i>direction</i>
		///   parameter indicates whether the transfer was an upload or download.
		/// 
		/// </remarks>
		[Description("Fired when a file completes downloading/uploading.")]
		public event OnEndTransferHandler OnEndTransfer;
		
		/// <summary>
		///   Information about errors during data delivery.
		/// </summary>
		/// <remarks>
		///   The OnError event is fired in case of exceptional conditions 
		///   during the SFTP connection.  <i>ErrorCode</i> and <i>description</i> contain
		///   a backend-specific error code and a short description for the error, respectively.
		/// </remarks>
		[Description("Information about errors during data delivery.")]
		public event OnErrorHandler OnError;
		
		/// <summary>
		///   Fired after the server presents its public key to the client.
		/// </summary>
		/// <remarks>
		///   This event is fired during the SSH handshake. The event handler provides an opportunity for the client to
		///   validate the server identity, as attested by the public key received.
		/// 
		///   Set the <i>accept</i> parameter to true to continue with the SSH handshake.
		/// 
		///   A fingerprint of the server key, along with the key algorithm, are provided to facilitate validation efforts. The server
		///   key itself is provided as a byte array via <i>hostKey</i>. 
		/// </remarks>
		[Description("Fired after the server presents its public key to the client.")]
		public event OnSSHServerAuthenticationHandler OnSSHServerAuthentication;
		
		/// <summary>
		///   Shows the progress of the secure connection.
		/// </summary>
		/// <remarks>
		///   The OnSSHStatus event is fired with progress information about the SSH handshake initiated by calling SSHLogon.
		///   The <i>message</i> parameter of OnSSHStatus describes the progress.
		/// 
		/// </remarks>
		[Description("Shows the progress of the secure connection.")]
		public event OnSSHStatusHandler OnSSHStatus;
		
		/// <summary>
		///   Fired when a file starts downloading/uploading.
		/// </summary>
		/// <remarks>
		///   This event is fired when a file transfer starts. The <i>direction</i>
		///   parameter indicates whether the transfer is an upload or download.
		/// 
		/// </remarks>
		[Description("Fired when a file starts downloading/uploading.")]
		public event OnStartTransferHandler OnStartTransfer;
		
		/// <summary>
		///   Fired during file download/upload.
		/// </summary>
		/// <remarks>
		///   The OnTransfer event is fired when a file transfer is in progress.
		///   The <i>direction</i> parameter indicates whether the transfer is an upload or 
		///   download. <i>BytesTransferred</i> indicates the bytes transferred so far, and the ascii-encoded representation
		///   of these bytes is in the <i>text</i> parameter (some bytes may not be printable). Note: the component will
		///   not buffer <i>text</i> -- each OnTransfer event's <i>text</i> will be the data transferred since the last OnTransfer.
		/// </remarks>
		[Description("Fired during file download/upload.")]
		public event OnTransferHandler OnTransfer;
		
		
		/// <summary>
		///   A collection of DirEntry objects, resulting in the last call to ListDirectory.
		/// </summary>
		/// <remarks>
		///  This is a collection of DirEntry. It is only valid after the user has made a call to ListDirectory.
		/// </remarks>
		[Category("SFTP")]
		[Browsable(false)]
		[Description("Collection of entries resulting in the last directory listing.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public DirEntryList DirList {
			get {
				// Each get builds a new DirEntryList over obj.n(), so callers that cache the
				// result do not see later listings through it.
				return new DirEntryList(obj.n(), true);
			}
		}
		
		/// <summary>
		///   The attributes of the RemoteFile .
		/// </summary>
		/// <remarks>
		///   This object is used to set the fileattributes to be set on the remote file when uploading a file or changing file attributes on an existing one.
		/// </remarks>
		[Category("SFTP")]
		[Browsable(false)]
		[Description("The attributes of the RemoteFile .")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SFTPFileAttributes FileAttributes {
			get {
				iph80bw retVal = obj.l();
				// A null from obj is passed through as null, not as an empty wrapper.
				return retVal == null ? null : new SFTPFileAttributes(retVal);
			}
			set {
				
				try {
					// Null clears the attributes. Otherwise the wrapped object is unwrapped and
					// passed to obj.
					obj.a(value == null ? null : value.Unwrap());
				}
				catch (nsoftware.core.iph80bd e) {
					// Setter failures from obj reach callers as IPWorksSSHSftpException. The same
					// wrapping is used by every setter and method in this class.
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeFileAttributes() {
			// The designer calls ShouldSerialize methods by name. Code is written to the form only
			// when a value is present.
			return (this.FileAttributes != null);
		}
		
		/// <summary>
		///   A set of properties related to firewall access.
		/// </summary>
		/// <remarks>
		///   This property includes several properties that describe firewall access. If a 
		///   firewall is to be used, set the necessary values for this property before
		///   attempting a connection.
		/// 
		///   <b>FirewallType</b> denotes the firewall type (if any) to be used when connecting.
		/// 
		/// 
		///   <b>FirewallHost</b> tells the component what host is providing firewall services. This may be a 
		///   DNS name or an IP address provided as a string.  Please note that DNS resolution is
		///   done by the firewall host when <b>FirewallType</b> is set to userdefined and tunneling is <b>TRUE</b>.
		/// 
		///   <b>FirewallUser</b> and <b>FirewallPassword</b> are the login information for the component 
		///   to use when communicating with the firewall host.
		/// 
		///   <b>FirewallPort</b> describes the TCP port that the firewall host is providing services on. This is set
		///   to a standard port for each firewall type, but some firewall hosts may provide firewall services on a non-standard port that
		///   will need to be set.
		/// </remarks>
		[Category("SFTP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("A set of properties related to firewall access.")]
		[Browsable(true)]
		public Firewall Firewall {
			get {
				iph80b1 retVal = obj.be();
				return retVal == null ? null : new Firewall(retVal);
			}
			set {
				
				try {
					((iph80ch)obj).a(value == null ? null : value.Unwrap());
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeFirewall() {
			return (this.Firewall != null);
		}
		
		/// <summary>
		///   Instructs the component to accept the server host key that matches the supplied key.
		/// </summary>
		/// <remarks>
		///   This property allows for authentication of the remote server via a pre-generated certificate. If a host certificate is supplied via this field,
		///   and it matches that received from the remote host during the SSH handshake, the host will be accepted without fingerprint verification or
		///   the OnSSHServerAuthentication event firing.
		/// </remarks>
		[Category("SFTP")]
		[Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		[Description("Instructs the component to accept the server host key that matches the supplied key.")]
		public Certificate SSHAcceptServerHostKey {
			get {
				iph80f retVal = obj.ae();
				return retVal == null ? null : new Certificate(retVal);
			}
			set {
				
				try {
					((iph80bs)obj).a(value == null ? null : value.Unwrap());
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeSSHAcceptServerHostKey() {
			return (SSHAcceptServerHostKey != null);
		}
		/// <summary>
		///   A certificate to be used for authenticating the SSHUser .
		/// </summary>
		/// <remarks>
		///   This property specifies the client's certificate to be used to authenticate the user.
		/// </remarks>
		[Category("SFTP")]
		[Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		[Description("A certificate to be used for authenticating the SSHUser .")]
		public Certificate SSHCert {
			get {
				iph80f retVal = obj.aw();
				return retVal == null ? null : new Certificate(retVal);
			}
			set {
				
				try {
					obj.b(value == null ? null : value.Unwrap());
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeSSHCert() {
			return (SSHCert != null);
		}
		
		/// <summary>
		///   Triggers a connection or disconnection.
		/// </summary>
		/// <remarks>
		///    This property's value can be set to true to initiate a connection to an SSH server or false to log off.
		/// </remarks>
		[Category("SFTP")]
		[Browsable(false)]
		[DefaultValue(false)]
		[Description("Triggers a connection or disconnection.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Connected {
			get {
				return obj.ba();
			}
			set {
				
				try {
					((iph80bs)obj).b(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   Returns true if the file specified by RemoteFile exists on the remote server.
		/// </summary>
		[Category("SFTP")]
		[Browsable(false)]
		[DefaultValue(false)]
		[Description("Returns true if the file specified by RemoteFile exists on the remote server.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public bool FileExists {
			get {
				return obj.w();
			}
		}
		
		/// <summary>
		///   The current status of the component.
		/// </summary>
		/// <remarks>
		///   This will return <b>true</b> if the component is not busy. 
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue(true)]
		[Description("The current status of the component.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public bool Idle {
			get {
				return obj.h();
			}
		}
		
		/// <summary>
		///   The path to a local file for download/upload.  If the file exists, it is overwritten.
		/// </summary>
		/// <remarks>
		///   To upload a file, set this property to the path to a local file. This file must exist and be readable.
		///   The file will be uploaded to the remote file set in RemoteFile.
		///   To download a file, set this property to the path of the local file to write.
		///   The remote file set in RemoteFile must exist and be readable, it will be downloaded to the local file.
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("The path to a local file for download/upload.  If the file exists, it is overwritten.")]
		public string LocalFile {
			get {
				return obj.t();
			}
			set {
				
				try {
					obj.f(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   The name of the local host or user-assigned IP interface through which connections are initiated or accepted.
		/// </summary>
		/// <remarks>
		///   This property specifies the local interface from which the TCP connection is made.
		///   If this property contains the default value, the TCP stack selects the local network interface.  By setting
		///   this property to something other than the default value, the user can choose which local interface the
		///   component binds to, and therefore which network the connection is initiated from.
		/// 
		///   The local host name may be specified instead of an IP address.
		/// 
		///   This property must be set before connecting if you wish to bind
		///   to a specific local interface.
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string LocalHost {
			get {
				return obj.ai();
			}
			set {
				
				try {
					obj.g(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   The TCP port in the local host where IPPort binds.
		/// </summary>
		/// <remarks>
		///   This property is used to bind the TCP port in the local host.  Applications
		///   should not attempt to set this property in most cases, as the TCP stack will select the local port automatically
		///   and will ensure that it is unique.  To set the local network interface from which the connection is made, see
		///   LocalHost for more information.
		/// 
		///   When attempting to bind to a local port the port must be "available" (that is, no other application can be
		///   using the same port number).
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue(0)]
		[Description("The TCP port in the local host where IPPort binds.")]
		public int LocalPort {
			get {
				return obj.aj();
			}
			set {
				
				try {
					obj.g(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   Whether or not the component should overwrite files during transfer.
		/// </summary>
		/// <remarks>
		///   This property determines whether or not a the component should overwrite files during a 
		///   file transfer operation.
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue(false)]
		[Description("Whether or not the component should overwrite files during transfer.")]
		public bool Overwrite {
			get {
				return obj.u();
			}
			set {
				
				try {
					obj.a(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   The name of the remote file for uploading, downloading, etc.
		/// </summary>
		/// <remarks>
		///    This property is used to indicate the file being operated on by the server request
		///    such as Download, Upload, RenameFile, UpdateFileAttributes, etc.
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("The name of the remote file for uploading, downloading, etc.")]
		public string RemoteFile {
			get {
				return obj.i();
			}
			set {
				
				try {
					obj.h(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   The current path in the SFTP server.
		/// </summary>
		/// <remarks>
		///   This property specifies the working directory on the SFTP server.
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("The current path in the SFTP server.")]
		public string RemotePath {
			get {
				return obj.aa();
			}
			set {
				
				try {
					obj.j(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   The authentication method to be used the component when performing an SSHLogon .
		/// </summary>
		/// <remarks>
		///   This property is used to set the method used by the component to authenticate to an SSH server when calling SSHLogon .
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue(SftpSSHAuthModes.amPassword)]
		[Description("The authentication method to be used the component when performing an SSHLogon .")]
		public SftpSSHAuthModes SSHAuthMode {
			get {
				return (SftpSSHAuthModes)obj.ad();
			}
			set {
				
				try {
					obj.f((int) value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   A comma-separated list containing all allowable compression algorithms.
		/// </summary>
		/// <remarks>
		///   This property provides more specific control over the algorithms used for the compression of SSH connections.  
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue("none")]
		[Description("A comma-separated list containing all allowable compression algorithms.")]
		public string SSHCompressionAlgorithms {
			get {
				return obj.a1();
			}
			set {
				
				try {
					obj.p(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   A comma-separated list containing all allowable encryption algorithms.
		/// </summary>
		/// <remarks>
		///   This property provides more specific control over the algorithms used for the encryption of SSH connections.  
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue("aes256-cbc,3des-cbc")]
		[Description("A comma-separated list containing all allowable compression algorithms.")]
		public string SSHEncryptionAlgorithms {
			get {
				return obj.ao();
			}
			set {
				
				try {
					obj.z(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   The address of the SSH host.
		/// </summary>
		/// <remarks>
		///   This property sets the SSH host to be connected to. If an SSH connection is already established, the value contains the
		///   remote host's IP address in dotted quad form, or its domain name.
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("The address of the SSH host.")]
		public string SSHHost {
			get {
				return obj.av();
			}
			set {
				
				try {
					obj.u(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   The password for SSH password-based authentication.
		/// </summary>
		/// <remarks>
		///   This property is used in conjunction with SSHUser to provide SSH authentication credentials to the server.
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("The password for SSH password-based authentication.")]
		public string SSHPassword {
			get {
				return obj.ah();
			}
			set {
				
				try {
					obj.m(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   The port on the SSH server where the SSH service is running; by default, 22.
		/// </summary>
		/// <remarks>
		///   This property specifies the port number for the SSH connection (by default 22).
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue(22)]
		[Description("The port on the SSH server where the SSH service is running; by default, 22.")]
		public int SSHPort {
			get {
				return obj.ax();
			}
			set {
				
				try {
					obj.h(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   The username for SSH authentication.
		/// </summary>
		/// <remarks>
		///   This property is used in conjunction with SSHPassword to provide SSH authentication credentials to the server.
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("The username for SSH authentication.")]
		public string SSHUser {
			get {
				return obj.ac();
			}
			set {
				
				try {
					obj.o(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   A timeout for the component.
		/// </summary>
		/// <remarks>
		///   This property contains the amount of time, in seconds, that the component will wait before declaring a timeout has occurred.
		///   Setting this property to 0 specifies that the component will not time out.
		/// </remarks>
		[Category("SFTP")]
		[Browsable(true)]
		[DefaultValue(60)]
		[Description("A timeout for the component.")]
		public int Timeout {
			get {
				return obj.bo();
			}
			set {
				
				try {
					obj.af(value);
				}
				catch (nsoftware.core.iph80bd e) {
					throw new IPWorksSSHSftpException(e);
				}
			}
		}
		
		/// <summary>
		///   Appends data to the remote file.
		/// </summary>
		public void Append() {
			// On the first public method call of each instance, iph80dr.a runs once with rtk.
			// rtk_pass is set only after that call returns, so a call that throws is retried on
			// the next method call. The same guard opens every method below.
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				obj.y();
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Sets or retrieves a configuration setting.
		/// </summary>
		/// <remarks>
		/// Config is a generic method available in every IPWorks SSH component. This method is used to set and retrieve configuration settings for
		/// the component. These settings are analogous to properties, but are rarely used.
		/// 
		/// To set a configuration setting named 'Setting', the syntax is: Component.Config("Setting=SettingValue"). 
		/// 
		/// To retrieve the value of a configuration setting, the syntax is: SettingValue = Component.Config("Setting"). 
		/// </remarks>
		public string Config(string configurationString) {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				return obj.ad(configurationString);
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Deletes the specified file.
		/// </summary>
		/// <remarks>
		///   DeleteFile is used to delete files on the SFTP server. The file specified by FileName will be deleted.
		/// </remarks>
		public void DeleteFile(string fileName) {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				obj.i(fileName);
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   This method processes events.
		/// </summary>
		/// <remarks>
		///   DoEvents gives the component processor time to process any available data, then return.
		/// </remarks>
		public void DoEvents() {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				obj.bn();
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Downloads the specified file.
		/// </summary>
		/// <remarks>
		///   Download is used to download the file specified by RemoteFile.  If LocalFile is set,
		///   the file will be downloaded to that path.  If SetDownloadStream is called, the contents of the file will
		///   be written to the supplied stream.
		/// </remarks>
		public void Download() {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				obj.v();
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Interrupt the current method.
		/// </summary>
		/// <remarks>
		///   Interrupting a method will cause it to return immediately. 
		/// </remarks>
		public void Interrupt() {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				obj.bv();
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Lists the contents of the remote directory specified by RemotePath.
		/// </summary>
		/// <remarks>
		///   ListDirectory causes the component to fire the OnDirList event for each entry in the
		///   current working directory, following a SSHLogon. It is only valid after a call to SSHLogon 
		///   by the user.
		/// 
		/// </remarks>
		public void ListDirectory() {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				obj.j();
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Makes a directory on the server.
		/// </summary>
		/// <remarks>
		///   Using the MakeDirectory method, a user can create a new directory on current
		///   file system. The NewDir parameter specifies the full path name of the directory to
		///   be created.
		/// </remarks>
		public void MakeDirectory(string newDir) {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				obj.k(newDir);
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Removes the specified directory.
		/// </summary>
		/// <remarks>
		///   Using the RemoveDirectory method, a user can remove a directory from the current file
		///   system. The DirName parameter specifies the full path name of the directory to
		///   be removed.
		/// </remarks>
		public void RemoveDirectory(string dirName) {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				obj.c(dirName);
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Renames the remote file specified by RemoteFile.
		/// </summary>
		/// <remarks>
		///   RenameFile is used to rename files on the SFTP server. The file specified in RemoteFile will be renamed to the 
		///   string passed in for NewName.
		/// </remarks>
		public void RenameFile(string newName) {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				obj.e(newName);
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Sets a stream to write into when downloading files.
		/// </summary>
		/// <remarks>
		///    If this method is called, the contents of the remote file when Download is later called
		///    will be sent to the specified DownloadStream.
		/// </remarks>
		public void SetDownloadStream(System.IO.Stream downloadStream) {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				// The stream is wrapped before it is handed over. It is used when Download is
				// called later, not here.
				obj.b(nsoftware.core.j2cs.iph80d.a(downloadStream));
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Sets a stream to read from when uploading files.
		/// </summary>
		/// <remarks>
		///    If this method is called, when the client uploads the remote file, data will be read from the UploadStream.
		/// </remarks>
		public void SetUploadStream(System.IO.Stream uploadStream) {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				// The stream is wrapped and read from when Upload is called later.
				obj.a(nsoftware.core.j2cs.iph80d.a(uploadStream));
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Disconnects from an SSH-enabled server.
		/// </summary>
		/// <remarks>
		///   This method terminates the current SSH session.
		/// </remarks>
		public void SSHLogoff() {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				obj.af();
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Logs into an SSH-enabled server.
		/// </summary>
		/// <remarks>
		///   This method performs the SSH handshake and logon to the given host and port. To terminate the SSH
		///   session, call the <see cref="SSHLogoff"/> method.
		/// </remarks>
		public void SSHLogon(string SSHHost, int SSHPort) {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				// These parameters shadow the SSHHost and SSHPort properties. The passed values
				// are what go to obj.
				obj.a(SSHHost, SSHPort);
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Updates the attributes of the remote file.
		/// </summary>
		/// <remarks>
		///   The attributes set in <see cref="FileAttributes"/> are applied to the file specified in RemoteFile.
		/// </remarks>
		public void UpdateFileAttributes() {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				obj.q();
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Uploads the specified file.
		/// </summary>
		/// <remarks>
		///   Upload is used to upload a file to the specified RemoteFile. LocalFile must be set to a valid
		///   local file, containing the desired contents of RemoteFile. Alternately, the SetUploadStream method
		///   may be used to set a stream containing the new contents of RemoteFile.
		/// </remarks>
		public void Upload() {
			if (!rtk_pass) {
				iph80dr.a(17, typeof(Sftp), rtk);
				rtk_pass = true;
			}
			try {
				obj.k();
			}
			catch (nsoftware.core.iph80bd e) {
				throw new IPWorksSSHSftpException(e);
			}
		}
		
		/// <summary>
		///   Information about the component.
		/// </summary>
		/// <remarks>
		///   Information about the current version of the component.
		/// </remarks>
		
		[ParenthesizePropertyName(true)]
		[Editor(typeof(AboutSftpTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("IP*Works! SSH V8 - www.product-vendor.example")]
		[Description("Information about the component. Click to visit the product web page.")]
		public string About {
			get {
				return "IP*Works! SSH V8 - www.product-vendor.example";
			}
			// The setter ignores its value. It exists so the property grid can show the editor.
			set {
			}
		}
		
		/// <summary>
		///   If set to a valid Control, all event calls are synchronized through it.
		/// </summary>
		/// <remarks>
		///   If this property is set, the component will synchronize all events through the supplied control
		///   using its Control.BeginInvoke method. If this property is not set, the component defaults 
		///   to making direct calls to event methods. Cross-threaded applications that do not use a
		///   synchronizing control must handle their own synchronization and cross-threaded access.
		/// </remarks>
		[DefaultValue(null)]
		[Browsable(true)]
		[Description("If set to a valid Control, all event calls are synchronized through it.")]
		public Control InvokeThrough {
			get {
				return invoker;
			}
			set {
				// A null control means events are raised directly on the thread that produced
				// them.
				invoker = (Control) value;
			}
		}
		
		/// <summary>
		///   Gets or sets an object that can be used to synchronize access to this component.
		/// </summary>
		/// <remarks>
		///   Gets or sets an object that can be used to synchronize access to this component. Since components generally process events on a
		///   background thread, it is necessary to synchronize accesses between the interface thread and the processing thread if interaction
		///   is required during processing. The C# <b>lock</b> statement and the Visual Basic <b>SyncLock</b> statement can be used with this 
		///   property to provide exclusive access to the component.
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Gets or sets an object that can be used to synchronize access to this component.")]
		public object SyncRoot {
			get {
				return obj.bz();
			}
			// Assigning a new lock object while another thread holds the old one leaves the two
			// threads locking different objects.
			set {
				((iph80q)obj).d(value);
			}
		}
		
		/// <summary>
		/// System.Web is referenced only inside this method, so a failure to resolve it surfaces
		/// when the method is called and can be caught by GetHttpContext.
		/// </summary>
		static private object GetHttpContextBase() {
			return System.Web.HttpContext.Current;
		}
		
		/// <summary>
		/// Any exception, including one from loading System.Web, yields null. The constructor then
		/// takes the non-web licensing branch.
		/// </summary>
		static private object GetHttpContext() {
			try {
				return GetHttpContextBase();
			}
			catch {
				return null;
			}
		}
		
		private bool rtk_pass = false;
		
		private static readonly object licenseManagerLock = new object();
		
		
		public Sftp() : this(null) {
		}
		
		public Sftp(System.ComponentModel.IContainer container) {
			
			// Adding to the container ties this component's Dispose to the container's lifetime.
			if (container != null)
				container.Add(this);
				
			
			// These calls push the starting values into obj to match the DefaultValue attributes,
			// such as SSHPort 22 and Timeout 60. Any iph80bd thrown while doing so is ignored, so
			// a failed default leaves whatever obj already held.
			try {
				
				obj = new iph80ap(this, this);
				((iph80ap)obj).f(("ipworksssh"));
				
				((iph80ap)obj).g(0);
				((iph80ap)obj).a((false));
				((iph80ap)obj).h(("ipworksssh"));
				
				((iph80ap)obj).j(("ipworksssh"));
				
				((iph80ap)obj).f(2);
				((iph80ap)obj).p(("none"));
				((iph80ap)obj).z(("aes256-cbc,3des-cbc"));
				((iph80ap)obj).u(("ipworksssh"));
				((iph80ap)obj).m(("ipworksssh"));
				
				((iph80ap)obj).h(22);
				((iph80ap)obj).o(("ipworksssh"));
				((iph80ap)obj).af(60);
			}
			catch (nsoftware.core.iph80bd) {
			}
			
			// In a web-hosted runtime, validation runs under a fresh LicenseContext. Any failure
			// is swallowed and lob is never assigned, so it stays null here.
			if (GetHttpContext() != null && LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime) {
				// LicenseManager.CurrentContext is process-wide, so swapping it is serialized on
				// the LicenseManager type for the whole process.
				lock (typeof (LicenseManager)) {
					
					
					// The caller's context is saved so the finally block can restore it even when
					// Validate throws.
					LicenseContext vontxt = LicenseManager.CurrentContext;
					try {
						LicenseManager.CurrentContext = new LicenseContext();
						// LockContext keeps other code from replacing CurrentContext until
						// UnlockContext is called with the same licenseManagerLock object.
						LicenseManager.LockContext(licenseManagerLock);
						LicenseManager.Validate(typeof(Sftp), this);
					}
					catch (System.Exception) {
						
					}
					finally {
						// Unlock must come before the context is restored. Restoring first would
						// be refused while the context is still locked.
						LicenseManager.UnlockContext(licenseManagerLock);
						LicenseManager.CurrentContext = vontxt;
					}
				}
			}
			else {
				// Outside the web path, LicenseManager.Validate throws LicenseException when no
				// valid license is found, so construction fails. The returned license is held in
				// lob until MyDispose releases it.
				lob = LicenseManager.Validate(typeof(Sftp), (object) this);
			}
		}
		
		/// <summary>
		/// lob is null after a web-path construction or after a previous Dispose, so it is checked
		/// first. Clearing it makes a repeat call skip it.
		/// </summary>
		private void MyDispose() {
			if (lob != null) {
				lob.Dispose();
				lob = null;
			}
			// obj is dereferenced without a check, so this relies on the constructor having
			// assigned it.
			obj.Dispose();
		}
		
		[Browsable(false)]
		[Category("SFTP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[DefaultValue("")]
		[Description("Runtime license key (derived automatically from the development license).")]
		public string RuntimeLicense {
			// A non-empty rtk is returned as is. Otherwise it is fetched once through iph80dr.a
			// and cached in rtk.
			get { 
				if (rtk != null && rtk.Length > 0)
					return rtk;
				
				// Lookup failures are swallowed, so the getter returns "" rather than throwing.
				try {
					int reserved = 0;
					rtk = iph80dr.a(17, typeof(Sftp), ref reserved);
				}
				catch (System.Exception) {
					
				}
				
				// Callers always get a non-null string.
				return (rtk == null) ? "" : rtk;
			}
			// Null or empty values are ignored and keep the current key. Only "-" clears it, and
			// the next get then fetches it again.
			set { 
				if (value != null && value.Length > 0) 
					rtk = value;
				// The comparison is exact and case-sensitive, so only the single character "-"
				// clears the key.
				if (value == "-")
					rtk = null;
			}
		}
		
		/// <summary>
		/// MyDispose runs inside try so that base.Dispose always runs, even when disposing obj
		/// throws. obj is disposed for both disposing values.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try {
				MyDispose();
			}
			finally {
				base.Dispose(disposing);	    
			}
		}
		
		private string rtk;
		private System.ComponentModel.License lob;
		private Control invoker;
		
		internal iph80ap obj;
		
		public delegate void OnConnectedHandler(object sender, SftpConnectedEventArgs e);
		
		public delegate void OnConnectionStatusHandler(object sender, SftpConnectionStatusEventArgs e);
		
		public delegate void OnDirListHandler(object sender, SftpDirListEventArgs e);
		
		public delegate void OnDisconnectedHandler(object sender, SftpDisconnectedEventArgs e);
		
		public delegate void OnEndTransferHandler(object sender, SftpEndTransferEventArgs e);
		
		public delegate void OnErrorHandler(object sender, SftpErrorEventArgs e);
		
		public delegate void OnSSHServerAuthenticationHandler(object sender, SftpSSHServerAuthenticationEventArgs e);
		
		public delegate void OnSSHStatusHandler(object sender, SftpSSHStatusEventArgs e);
		
		public delegate void OnStartTransferHandler(object sender, SftpStartTransferEventArgs e);
		
		public delegate void OnTransferHandler(object sender, SftpTransferEventArgs e);
		
		/// <summary>
		/// Event relay pattern used by every handler below. Nothing happens when no handler is
		/// attached. When InvokeThrough is set and the call comes from another thread, the handler
		/// is queued with BeginInvoke. This thread then calls iph80u.a(this, 10) until the call
		/// completes, so the relay stays synchronous.
		/// </summary>
		void iph80bh.a(int statusCode, string description) {
			SftpConnectedEventArgs e;
			IAsyncResult ar;
			iph80bd ex;
			SftpErrorEventArgs es;
			if (OnConnected != null) {
				e = new SftpConnectedEventArgs();
				
				e._StatusCode = statusCode;
				e._Description = description;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						ar = invoker.BeginInvoke(OnConnected, new object[] { this, e });
						while (!((IAsyncResult) ar).IsCompleted)
							iph80u.a(this,10);
						
						// EndInvoke rethrows any exception raised by the handler on the control's
						// thread, so the catch below handles marshalled and direct calls alike.
						invoker.EndInvoke(ar);
					}
					else
						OnConnected(this, e);
				}
				catch (System.Exception oe) {
					// A handler exception never escapes into the caller. It is wrapped as error
					// code -1 with the "External application error: " prefix and handed to obj.
					ex = new iph80bd(oe, -1, "External application error: " + oe.Message);
					((iph80q)obj).a(ex);
					if (OnError != null) {
						es = new SftpErrorEventArgs();
						es._ErrorCode = -1;
						es._Description = ex.Message;
						
						// OnError is raised directly on the current thread here, not through
						// InvokeThrough, even when the failed event was marshalled.
						OnError(this, es);
					}
				}
			}
		}
		
		void iph80bh.a(string connectionEvent, int statusCode, string description) {
			SftpConnectionStatusEventArgs e;
			IAsyncResult ar;
			iph80bd ex;
			SftpErrorEventArgs es;
			if (OnConnectionStatus != null) {
				e = new SftpConnectionStatusEventArgs();
				e._ConnectionEvent = connectionEvent;
				e._StatusCode = statusCode;
				e._Description = description;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						ar = invoker.BeginInvoke(OnConnectionStatus, new object[] { this, e });
						while (!((IAsyncResult) ar).IsCompleted)
							iph80u.a(this,10);
						
						invoker.EndInvoke(ar);
					}
					else
						OnConnectionStatus(this, e);
				}
				catch (System.Exception oe) {
					ex = new iph80bd(oe, -1, "External application error: " + oe.Message);
					((iph80q)obj).a(ex);
					if (OnError != null) {
						es = new SftpErrorEventArgs();
						es._ErrorCode = -1;
						es._Description = ex.Message;
						
						OnError(this, es);
					}
				}
			}
		}
		
		void iph80bh.a(string dirEntry, string fileName, bool isDir, long fileSize, string fileTime) {
			SftpDirListEventArgs e;
			IAsyncResult ar;
			iph80bd ex;
			SftpErrorEventArgs es;
			if (OnDirList != null) {
				e = new SftpDirListEventArgs();
				e._DirEntry = dirEntry;
				e._FileName = fileName;
				e._IsDir = isDir;
				e._FileSize = fileSize;
				e._FileTime = fileTime;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						ar = invoker.BeginInvoke(OnDirList, new object[] { this, e });
						while (!((IAsyncResult) ar).IsCompleted)
							iph80u.a(this,10);
						
						invoker.EndInvoke(ar);
					}
					else
						OnDirList(this, e);
				}
				catch (System.Exception oe) {
					ex = new iph80bd(oe, -1, "External application error: " + oe.Message);
					((iph80q)obj).a(ex);
					if (OnError != null) {
						es = new SftpErrorEventArgs();
						es._ErrorCode = -1;
						es._Description = ex.Message;
						
						OnError(this, es);
					}
				}
			}
		}
		
		void iph80bh.b(int statusCode, string description) {
			SftpDisconnectedEventArgs e;
			IAsyncResult ar;
			iph80bd ex;
			SftpErrorEventArgs es;
			if (OnDisconnected != null) {
				e = new SftpDisconnectedEventArgs();
				e._StatusCode = statusCode;
				e._Description = description;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						ar = invoker.BeginInvoke(OnDisconnected, new object[] { this, e });
						while (!((IAsyncResult) ar).IsCompleted)
							iph80u.a(this,10);
						
						invoker.EndInvoke(ar);
					}
					else
						OnDisconnected(this, e);
				}
				catch (System.Exception oe) {
					ex = new iph80bd(oe, -1, "External application error: " + oe.Message);
					((iph80q)obj).a(ex);
					if (OnError != null) {
						es = new SftpErrorEventArgs();
						es._ErrorCode = -1;
						es._Description = ex.Message;
						
						OnError(this, es);
					}
				}
			}
		}
		
		void iph80bh.a(int direction) {
			SftpEndTransferEventArgs e;
			IAsyncResult ar;
			iph80bd ex;
			SftpErrorEventArgs es;
			if (OnEndTransfer != null) {
				e = new SftpEndTransferEventArgs();
				e._Direction = direction;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						ar = invoker.BeginInvoke(OnEndTransfer, new object[] { this, e });
						while (!((IAsyncResult) ar).IsCompleted)
							iph80u.a(this,10);
						
						invoker.EndInvoke(ar);
					}
					else
						OnEndTransfer(this, e);
				}
				catch (System.Exception oe) {
					ex = new iph80bd(oe, -1, "External application error: " + oe.Message);
					((iph80q)obj).a(ex);
					if (OnError != null) {
						es = new SftpErrorEventArgs();
						es._ErrorCode = -1;
						es._Description = ex.Message;
						
						OnError(this, es);
					}
				}
			}
		}
		
		/// <summary>
		/// A handler exception from OnError is only handed to obj. OnError is not raised again, so
		/// a failing error handler cannot recurse.
		/// </summary>
		void iph80bh.c(int errorCode, string description) {
			SftpErrorEventArgs e;
			IAsyncResult ar;
			iph80bd ex;
			if (OnError != null) {
				e = new SftpErrorEventArgs();
				e._ErrorCode = errorCode;
				e._Description = description;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						ar = invoker.BeginInvoke(OnError, new object[] { this, e });
						while (!((IAsyncResult) ar).IsCompleted)
							iph80u.a(this,10);
						
						invoker.EndInvoke(ar);
					}
					else
						OnError(this, e);
				}
				catch (System.Exception oe) {
					ex = new iph80bd(oe, -1, "External application error: " + oe.Message);
					((iph80q)obj).a(ex);
				}
			}
		}
		
		/// <summary>
		/// accept is a one-element array used as an in/out flag. The handler starts from the
		/// caller's value in accept[0].
		/// </summary>
		void iph80c4.bw(byte[] hostKey, string fingerprint, string keyAlgorithm, bool[] accept) {
			SftpSSHServerAuthenticationEventArgs e;
			IAsyncResult ar;
			iph80bd ex;
			SftpErrorEventArgs es;
			if (OnSSHServerAuthentication != null) {
				e = new SftpSSHServerAuthenticationEventArgs();
				e._HostKeyB = hostKey;
				e._Fingerprint = fingerprint;
				e._KeyAlgorithm = keyAlgorithm;
				// Only element 0 is read. A zero-length array would throw IndexOutOfRangeException
				// here, outside the try.
				e._Accept = accept[0];
				try {
					if (invoker != null && invoker.InvokeRequired) {
						ar = invoker.BeginInvoke(OnSSHServerAuthentication, new object[] { this, e });
						while (!((IAsyncResult) ar).IsCompleted)
							iph80u.a(this,10);
						
						invoker.EndInvoke(ar);
					}
					else
						OnSSHServerAuthentication(this, e);
				}
				catch (System.Exception oe) {
					ex = new iph80bd(oe, -1, "External application error: " + oe.Message);
					((iph80q)obj).a(ex);
					if (OnError != null) {
						es = new SftpErrorEventArgs();
						es._ErrorCode = -1;
						es._Description = ex.Message;
						
						OnError(this, es);
					}
				}
				// The value is written back after the try, so it holds whatever the handler set
				// before any exception. With no handler attached, accept[0] keeps its original
				// value.
				accept[0] = e._Accept;
			}
		}
		
		void iph80c4.bv(string message) {
			SftpSSHStatusEventArgs e;
			IAsyncResult ar;
			iph80bd ex;
			SftpErrorEventArgs es;
			if (OnSSHStatus != null) {
				e = new SftpSSHStatusEventArgs();
				e._Message = message;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						ar = invoker.BeginInvoke(OnSSHStatus, new object[] { this, e });
						while (!((IAsyncResult) ar).IsCompleted)
							iph80u.a(this,10);
						
						invoker.EndInvoke(ar);
					}
					else
						OnSSHStatus(this, e);
				}
				catch (System.Exception oe) {
					ex = new iph80bd(oe, -1, "External application error: " + oe.Message);
					((iph80q)obj).a(ex);
					if (OnError != null) {
						es = new SftpErrorEventArgs();
						es._ErrorCode = -1;
						es._Description = ex.Message;
						
						OnError(this, es);
					}
				}
			}
		}
		
		void iph80bh.b(int direction) {
			SftpStartTransferEventArgs e;
			IAsyncResult ar;
			iph80bd ex;
			SftpErrorEventArgs es;
			if (OnStartTransfer != null) {
				e = new SftpStartTransferEventArgs();
				e._Direction = direction;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						ar = invoker.BeginInvoke(OnStartTransfer, new object[] { this, e });
						while (!((IAsyncResult) ar).IsCompleted)
							iph80u.a(this,10);
						
						invoker.EndInvoke(ar);
					}
					else
						OnStartTransfer(this, e);
				}
				catch (System.Exception oe) {
					ex = new iph80bd(oe, -1, "External application error: " + oe.Message);
					((iph80q)obj).a(ex);
					if (OnError != null) {
						es = new SftpErrorEventArgs();
						es._ErrorCode = -1;
						es._Description = ex.Message;
						
						OnError(this, es);
					}
				}
			}
		}
		
		/// <summary>
		/// text holds only the bytes since the previous OnTransfer and is passed without copying.
		/// For example, two events with bytesTransferred of 4096 and then 8192 would each carry
		/// their own 4096-byte chunk.
		/// </summary>
		void iph80bh.a(int direction, long bytesTransferred, int percentDone, byte[] text) {
			SftpTransferEventArgs e;
			IAsyncResult ar;
			iph80bd ex;
			SftpErrorEventArgs es;
			if (OnTransfer != null) {
				e = new SftpTransferEventArgs();
				e._Direction = direction;
				e._BytesTransferred = bytesTransferred;
				e._PercentDone = percentDone;
				e._TextB = text;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						ar = invoker.BeginInvoke(OnTransfer, new object[] { this, e });
						while (!((IAsyncResult) ar).IsCompleted)
							iph80u.a(this,10);
						
						invoker.EndInvoke(ar);
					}
					else
						OnTransfer(this, e);
				}
				catch (System.Exception oe) {
					ex = new iph80bd(oe, -1, "External application error: " + oe.Message);
					((iph80q)obj).a(ex);
					if (OnError != null) {
						es = new SftpErrorEventArgs();
						es._ErrorCode = -1;
						es._Description = ex.Message;
						
						OnError(this, es);
					}
				}
			}
		}
	}
}
