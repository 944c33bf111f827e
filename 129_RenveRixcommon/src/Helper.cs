/*
 * Provides one process-wide instance of mixed desktop utilities: RSA string encryption, file and
 * folder handling under the user's roaming AppData, connectivity probes through network
 * interfaces, ping and HTTP HEAD requests, hashing of an XML settings file, and WinForms grid and
 * list helpers. Callers reach everything through Instance. The state held between calls is the
 * singleton reference with its lock, a resource manager and a public color field. Encrypt and
 * Decrypt each build a fresh provider with GenerateRSA and hand it to RemoveRSA in finally, which
 * deletes the key file through DeleteFile. Many methods log failures to the default logger, and
 * then some return an empty value while others rethrow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using JalreTix;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Security;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;
using System.Linq;
using Amazon;

namespace RenveRix.common
{
    /// <summary>
    /// The constructor is private, so the single object comes from Instance and every caller shares
    /// it.
    /// </summary>
    public class Helper : interfaces.IHelper
    {

        /// <summary>
        /// Guards the lazy creation in Instance so that two threads asking at the same time cannot
        /// build two Helper objects.
        /// </summary>
        private static object _lock = new object();
        private static Helper Me = null;

        /// <summary>
        /// Reads strings from the named embedded resource of this assembly; GetResourceKey is the
        /// only reader.
        /// </summary>
        private ResourceManagerBase _resource = new ResourceManagerBase(
            "RenveRix.common.SolbetiaConnectorsResource",
            System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// A public mutable field rather than a constant, so a change made by one caller is seen by
        /// every other user of the singleton.
        /// </summary>
        public Color InvalidGridCellBackgroundColor = Color.FromArgb(255, 255, 192);


        #region Singleton Code
        private Helper()
        {
        }

        /// <summary>
        /// Takes the lock on every access, not just the first, and creates the instance on the
        /// first call.
        /// </summary>
        public static Helper Instance
        {
            get
            {
                lock (_lock)
                {
                    if (Me == null)
                        Me = new Helper();
                    return Me;
                }
            }
        }
        #endregion

        #region IHelper Members

        /// <summary>
        /// Control.FromHandle returns null when the foreground window does not belong to a WinForms
        /// control of this process, for example when another application has focus.
        /// </summary>
        public IWin32Window ForgroundWindow
        {
            get
            {
                IntPtr h = GetForegroundWindow();
                return Control.FromHandle(h);
            }
        }

        /// <summary>
        /// Returns the raw handle even when it belongs to another process; it may be IntPtr.Zero
        /// when no window is in the foreground.
        /// </summary>
        public IntPtr ForgroundWindowHandle
        {
            get
            {
                IntPtr h = GetForegroundWindow();
                return h;
            }
        }

        #region CASPER11

        /// <summary>
        /// Win32 call that returns the handle of the window currently in the foreground.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        #endregion

        #region CASPER9

        /// <summary>
        /// Delegates to the resource manager built in the field initializer.
        /// </summary>
        public string GetResourceKey(string key)
        {
            return _resource.GetString(key);
        }

        #endregion
        #region CASPER16

        /// <summary>
        /// Binds a provider to a named key container in the machine key store, then replaces its
        /// key with the parameters from the embedded XML, so Encrypt and Decrypt work on the same
        /// key pair. The container persists on disk, which is why callers pass the provider to
        /// RemoveRSA when they finish.
        /// </summary>
        private RSACryptoServiceProvider GenerateRSA()
        {
            CspParameters param = new CspParameters();
            param.KeyContainerName = "xkcdSMBC Container";
            param.ProviderName = "Microsoft Strong Cryptographic Provider";
            // A machine store keeps the container under the machine-wide MachineKeys folder rather
            // than the user profile, and RemoveRSA scans that folder.
            param.Flags = CspProviderFlags.UseMachineKeyStore;
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(param);

            // The XML carries the private parameters as well as the modulus and exponent;
            // FromXmlString needs them for Decrypt to succeed.
            string PublicKeyString = "<RSAKeyValue><Modulus>RSA_MODULUS_PLACEHOLDER</Modulus><Exponent>RSA_EXPONENT_PLACEHOLDER</Exponent><P>RSA_P_PLACEHOLDER</P><Q>RSA_Q_PLACEHOLDER</Q><DP>RSA_DP_PLACEHOLDER</DP><DQ>RSA_DQ_PLACEHOLDER</DQ><InverseQ>RSA_INVERSEQ_PLACEHOLDER</InverseQ><D>RSA_D_PLACEHOLDER</D></RSAKeyValue>";

            // Import key from the foregoing string.
            rsa.FromXmlString(PublicKeyString);
            return rsa;
        }

        /// <summary>
        /// Reverses Encrypt: Base64 decode, RSA decrypt, then UTF-8 decode. Null or empty input
        /// returns "" without touching the key store. Any failure, such as bad Base64 or a
        /// mismatched key, is logged and also yields "", so callers cannot tell an empty input from
        /// a failed one.
        /// </summary>
        public string Decrypt(string val)
        {
            if (string.IsNullOrEmpty(val))
                return "";

            RSACryptoServiceProvider RSAalg = null;
            try
            {
                RSAalg = GenerateRSA();
                // The false argument selects PKCS#1 v1.5 padding, which must match the padding
                // Encrypt uses.
                string res = System.Text.Encoding.UTF8.GetString(RSAalg.Decrypt(Convert.FromBase64String(val), false));
                return res;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return "";
            }
            finally
            {
                // Runs after the result is computed and removes the container file that
                // GenerateRSA created.
                if (RSAalg != null)
                {
                    RemoveRSA(RSAalg);
                }
            }
        }

        /// <summary>
        /// Finds the container's file by comparing UniqueKeyContainerName with each file name,
        /// ignoring case, and force-deletes the first match. An exception here, from the directory
        /// listing or from DeleteFile, replaces the return value of Encrypt or Decrypt, because
        /// this runs in their finally block.
        /// </summary>
        private void RemoveRSA(RSACryptoServiceProvider rsa)
        {
            if (rsa != null)
            {
                string[] fileName = Directory.GetFiles(@"C:\Documents and Settings\All Users\Application Data\Microsoft\Crypto\RSA\MachineKeys");
                foreach (var filestr in fileName)
                {
                    FileInfo file = new FileInfo(filestr);
                    if (rsa.CspKeyContainerInfo.UniqueKeyContainerName.ToLower() == file.Name.ToLower())
                    {
                        DeleteFile(filestr, true);
                        // Container names are unique, so at most one file can match.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Encodes the text as UTF-8, RSA-encrypts it with PKCS#1 v1.5 padding and returns Base64.
        /// Null input throws inside the try and ends up as a logged "". Padding limits the
        /// plaintext to the key size minus 11 bytes, so a 1024-bit key takes at most 117 UTF-8
        /// bytes. Longer input throws a CryptographicException, which is logged and also returns
        /// "".
        /// </summary>
        public string Encrypt(string val)
        {
            RSACryptoServiceProvider RSAalg = null;
            try
            {
                RSAalg = GenerateRSA();
                string res = Convert.ToBase64String(RSAalg.Encrypt(Encoding.UTF8.GetBytes(val), false));
                return res;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return "";
            }
            finally
            {
                if (RSAalg != null)
                {
                    RemoveRSA(RSAalg);
                }
            }
        }
        #endregion

        /// <summary>
        /// A missing file is a no-op. With bForceDelete, a read-only file has all its attributes
        /// reset to Normal first, because File.Delete refuses read-only files. Errors are logged
        /// with the path and then rethrown.
        /// </summary>
        public void DeleteFile(string filePath, bool bForceDelete)
        {
            try
            {
                if (!File.Exists(filePath))
                    return;
                if (bForceDelete)
                {
                    if ((File.GetAttributes(filePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        File.SetAttributes(filePath, FileAttributes.Normal);
                }
                File.Delete(filePath);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("File:" + filePath + ".Exception:" + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Puts a local-time stamp in MMddyyyy_HHmm form before the last dot of the file name and
        /// drops the folder. For example, "report.v2.docx" becomes "report.v2_&lt;stamp&gt;.docx".
        /// </summary>
        public string GenerateAttachFileName(string filePath)
        {
            FileInfo fi = new FileInfo(filePath);
            DateTime dt = DateTime.Now;
            string date = dt.ToString("MMddyyyy_HHmm");
            string name = fi.Name;
            // The test is > 0 and not >= 0, so a name that starts with its only dot, such as
            // ".config", is treated as having no extension and becomes ".config_<stamp>".
            if (name.LastIndexOf(".") > 0)
            {
                int index = name.LastIndexOf(".");
                string nameWithoutExtension = name.Substring(0, index);
                string extension = name.Substring(index);
                return nameWithoutExtension + "_" + date + extension;
            }
            else
            {
                return name + "_" + date;
            }
        }


        /// <summary>
        /// Encoder file to a base64 string.
        /// </summary>
        /// <param name="objFileName">File path</param>
        /// <returns>String data</returns>
        public string GetFileBase64String(string objFileName)
        {
            // Opens the file with FileShare.ReadWrite, so a file that another process holds open
            // for writing can still be read. The whole file goes into one array, so its length
            // must fit in an int. Errors are logged and rethrown.
            FileStream objfilestream = null;
            try
            {
                byte[] bytFileData;
                string returnValue = "";

                // Create FileStream object.
                objfilestream = new FileStream(objFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);

                // Create the file buffer.
                bytFileData = new byte[objfilestream.Length];

                // Read File.
                long l = objfilestream.Read(bytFileData, 0, Convert.ToInt32(objfilestream.Length));

                // Convert the FileBuffer to Base64 string.
                returnValue = Convert.ToBase64String(bytFileData, 0, bytFileData.Length);
                return returnValue;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                throw;
            }
            finally
            {
                // Closes the stream on both the success and the rethrow paths.
                if (objfilestream != null)
                {
                    objfilestream.Close();
                    objfilestream.Dispose();
                }
            }
        }

        /// <summary>
        /// A missing file counts as passing. The limit is maxUploadFileSize * 1000 * 1024 bytes, so
        /// 10 allows 10,240,000 bytes and a file of 10,240,001 bytes fails and is logged. The
        /// product is computed in int arithmetic, so values above 2097 wrap to a negative limit and
        /// every existing file then fails.
        /// </summary>
        public bool CheckFileSize(string filePath, int maxUploadFileSize)
        {
            if (!System.IO.File.Exists(filePath))
                return true;

            FileInfo f = new FileInfo(filePath);
            if (f.Length <= maxUploadFileSize * 1000 * 1024)
                return true;
            ElterixLogger.Instance.DefaultLogger.WriteError("CheckFileSize failed.\nFile: " + filePath + "\nFile size: " + f.Length + "\nMax size allowed: " + maxUploadFileSize * 1000 * 1024);
            return false;

        }

        /// <summary>
        /// Loads the assembly from a path, finds the type by its full name and the public method by
        /// name, then calls that method. It returns true whenever the call completes, whatever
        /// value lands in result. A missing type or method, ambiguous overloads, or an exception
        /// thrown by the method itself is logged and returns false.
        /// </summary>
        public bool InvokeStaticBoolMethod(string assemblyPath, string className, string method, ref object result)
        {
            result = null;
            try
            {
                ElterixLogger.Instance.DefaultLogger.WriteInfo("Going to invoke - Assembly: " + assemblyPath + ". Class: " + className + ". Method: " + method);
                System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFrom(assemblyPath);
                if (asm == null)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("Fail to load assembly " + assemblyPath);
                    return false;
                }
                Type type = asm.GetType(className);
                if (type == null)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("Fail to get class " + className);
                    return false;
                }
                System.Reflection.MethodInfo mtd = type.GetMethod(method);
                if (mtd == null)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("Fail to get method " + method);
                    return false;
                }
                // Calling with a null target and no arguments means only static, parameterless
                // methods succeed; an instance method throws and the call returns false.
                result = mtd.Invoke(null, null);
                return true;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }
        #region CASPER14

        /// <summary>
        /// Looks up the COM ProgID in the registry without starting the application;
        /// GetTypeFromProgID returns null when the ProgID is not registered.
        /// </summary>
        public bool MSExcelInstalled
        {
            get
            {
                try
                {
                    Type officeType = Type.GetTypeFromProgID("Excel.Application");
                    if (officeType == null)
                        return false;
                    else
                        return true;
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Per-user roaming application data folder. The path getters below build their folders
        /// under it.
        /// </summary>
        public string AppDataPath
        {
            get
            {
                return System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
        }

        /// <summary>
        /// Creates the folder, including missing parents, on each access when it is absent, so
        /// callers always get a folder that exists.
        /// </summary>
        public string SolbetiaDownloadsPath
        {
            get
            {
                string dir = AppDataPath + @"\Solbetia\Downloads";
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Uses the same ensure-then-return pattern as the downloads path.
        /// </summary>
        public string SharePointDraftsFolder
        {
            get
            {
                string dir = AppDataPath + @"\Solbetia\SharePoint Projects";
                if (Directory.Exists(dir))
                {
                    return dir;
                }
                else
                {
                    Directory.CreateDirectory(dir);
                    return dir;
                }
            }
        }


        /// <summary>
        /// A filePath that exists as given, either absolute or relative to the current directory,
        /// wins. Otherwise the result is binPath joined with filePath, and that joined path is not
        /// checked.
        /// </summary>
        public string GetReportFilePath(string binPath, string filePath)
        {
            if (File.Exists(filePath))
                return filePath;
            else
                return binPath + @"\" + filePath;
        }

        /// <summary>
        /// Passing the same path as both folder and root removes everything inside the folder but
        /// keeps the folder itself.
        /// </summary>
        public void EmptyTempFolder(string folderPath)
        {
            DeleteFolderRecursive(folderPath, folderPath);
        }

        /// <summary>
        /// Deletes the files first, resetting their attributes so read-only files do not block the
        /// delete. Then it removes empty subfolders directly and recurses into non-empty ones. Each
        /// recursive call deletes its own folder at the end because it is not the root. A missing
        /// folder only logs a warning, while delete failures propagate uncaught.
        /// </summary>
        private void DeleteFolderRecursive(string folderPath, string rootFolderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                ElterixLogger.Instance.DefaultLogger.WriteWarning("Could not find temp folder:" + folderPath);
                return;
            }

            string[] files = Directory.GetFiles(folderPath);
            foreach (string file in files)
            {
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            string[] folders = Directory.GetDirectories(folderPath);
            foreach (string folder in folders)
            {
                if (Directory.GetFiles(folder).Count() == 0 && Directory.GetDirectories(folder).Count() == 0)
                    Directory.Delete(folder, true);
                else
                    DeleteFolderRecursive(folder, rootFolderPath);
            }
            // The comparison ignores case, so "C:\Temp" and "c:\temp" both count as the root.
            if (folderPath.ToLower() != rootFolderPath.ToLower())
                Directory.Delete(folderPath, true);
        }

        /// <summary>
        /// Get report type by template
        /// </summary>
        /// <param name="templatePath">Path of the file</param>
        /// <param name="type">Consts.Report.Type</param>
        /// <returns>succeeded or not</returns>
        public bool GetReportType(string templatePath, out Consts.Report.Type type)
        {
            // The out value defaults to DesignDoc, so a false return still leaves DesignDoc in
            // type, and callers must check the return value before using it. Extensions are
            // compared case-insensitively: .dot and .dotx map to DesignDoc, .xlt and .xltx map to
            // SxExcel, and anything else returns false.
            type = Consts.Report.Type.DesignDoc;
            if (string.IsNullOrEmpty(templatePath) || !System.IO.File.Exists(templatePath))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("File " + templatePath + " is empty or not exist");
                return false;
            }
            FileInfo f = new FileInfo(templatePath);
            if (f.Extension.ToLower() == ".dot" || f.Extension.ToLower() == ".dotx")
            {
                type = Consts.Report.Type.DesignDoc;
                return true;
            }
            else if (f.Extension.ToLower() == ".xlt" || f.Extension.ToLower() == ".xltx")
            {
                type = Consts.Report.Type.SxExcel;
                return true;
            }
            else
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("File extension of " + templatePath + " is unknown as a report");
                return false;
            }
        }

        /// <summary>
        /// Keeps the original folder and extension, so newFileName must not include an extension.
        /// For example, "C:\r\a.docx" with "b" becomes "C:\r\b.docx". File.Move throws if that
        /// target already exists.
        /// </summary>
        public string RenameFileName(string filePath, string newFileName)
        {
            FileInfo fi = new FileInfo(filePath);

            string newFile = fi.Directory + @"\" + newFileName + fi.Extension;
            System.IO.File.Move(filePath, newFile);
            return newFile;
        }
        #endregion

        /// <summary>
        /// Disallow sorting for all columns of the grid
        /// </summary>
        /// <param name="grid"></param>
        public void DisallowGridSort(DataGridView grid)
        {
            // Only affects columns present now; columns added later keep their own SortMode.
            foreach (DataGridViewColumn col in grid.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Get the main window handle
        /// </summary>
        public IWin32Window MainWindowHandle
        {
            // Returns null when the process has no main window (handle zero) or when the handle is
            // not a WinForms control.
            get
            {
                IntPtr h = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
                IWin32Window win32Window = System.Windows.Forms.Control.FromHandle(h);
                return win32Window;
            }
        }

        /// <summary>
        /// A cell counts as empty when the cell is null, its Value is null, or Value.ToString() is
        /// empty. DBNull.Value therefore counts as empty, while whitespace does not.
        /// </summary>
        public bool IsCellEmpty(DataGridViewCell cell)
        {
            if (cell == null || cell.Value == null || string.IsNullOrEmpty(cell.Value.ToString()))
                return true;

            return false;
        }

        /// <summary>
        /// Only existing files can be remote. A path with no colon, such as a UNC path or a
        /// relative one, counts as remote. Otherwise the first character is taken as the drive
        /// letter and looked up among the machine's drives. For example, "Z:\x.txt" on a mapped
        /// network drive returns true, and a local drive returns false.
        /// </summary>
        public bool IsRemoteFile(string filePath)
        {
            if (System.IO.File.Exists(filePath))
            {
                if (filePath.IndexOf(":") == -1)
                    return true;//No disk name

                string drive = filePath[0].ToString() + ":\\";
                DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
                foreach (DriveInfo f in drives)
                {
                    if (f.Name.ToLower() == drive.ToLower()){
                        if (f.DriveType == System.IO.DriveType.Network)
                            return true;
                        return false;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Uses ASCII, so each non-ASCII character becomes '?'. The stream starts at position 0,
        /// and the caller owns it and must dispose it.
        /// </summary>
        public MemoryStream GetStream(string text)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes(text);
            MemoryStream stream = new MemoryStream(byteArray);
            return stream;
        }

        /// <summary>
        /// Get the identical item's index of the item text in the list
        /// </summary>
        /// <param name="list">List object</param>
        /// <param name="itemText">The item text that need to search identical one </param>
        /// <returns>Index of identical item or -1 if not found</returns>
        public int GetItemIndex(ListBox list, string itemText)
        {
            // Uses an exact, case-sensitive comparison of each item's ToString() and returns the
            // first match.
            if (list == null || string.IsNullOrEmpty(itemText))
                return -1;

            for (var i = 0; i < list.Items.Count; i++)
            {
                if (list.Items[i].ToString() == itemText)
                    return i;
            }
            return -1;
        }


        /// <summary>
        /// Computes the hash of the file as it is on disk, then writes it into the value attribute
        /// of the root's protectedContent child and saves. The hash leaves out protectedContent, so
        /// storing it does not change a later hash of the same file. When hashing fails, an empty
        /// string is written. A missing element or attribute throws a NullReferenceException.
        /// </summary>
        public void UpdateProtectedContent(string systemXml)
        {
            string hash = Instance.ComputeContentHash(systemXml);
            XmlDocument objPropsDoc = new XmlDocument();
            objPropsDoc.Load(systemXml);
            XmlNode protectedContent = objPropsDoc.DocumentElement.SelectSingleNode("protectedContent");
            protectedContent.Attributes["value"].Value = hash;
            objPropsDoc.Save(systemXml);
        }

        /// <summary>
        /// MD5 over the bytes of Encoding.Default, the system ANSI code page, so non-ASCII input
        /// can hash differently on machines with other code pages. BitConverter gives "9E-10-…",
        /// and removing the dashes leaves 32 uppercase hex characters.
        /// </summary>
        public string ComputeHash(string input)
        {
            MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();

            byte[] buffer = System.Text.Encoding.Default.GetBytes(input);
            byte[] computedHash = MD5.ComputeHash(buffer);
            return BitConverter.ToString(computedHash).Replace("-", "");
        }

        /// <summary>
        /// Removes the root's first direct password child and first protectedContent child, if
        /// present, and then hashes the root's OuterXml. A missing file logs a warning and returns
        /// "". A load or parse error is logged and also returns "".
        /// </summary>
        public string ComputeContentHash(string xmlPath)
        {
            if (!File.Exists(xmlPath))
            {
                ElterixLogger.Instance.DefaultLogger.WriteWarning("File " + xmlPath.ToString() + " does not exist");
                return "";
            }
            XmlDocument doc = null;
            try
            {
                doc = new XmlDocument();
                doc.Load(xmlPath);
                XmlNode protectedContent = doc.DocumentElement.SelectSingleNode("password");
                if (protectedContent != null)
                    doc.DocumentElement.RemoveChild(protectedContent);
                XmlNode password = doc.DocumentElement.SelectSingleNode("protectedContent");
                if (password != null)
                    doc.DocumentElement.RemoveChild(password);
                string source = doc.DocumentElement.OuterXml;
                return ComputeHash(source);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }
            finally
            {
            }
            return "";
        }

        /// <summary>
        /// Passes the screen name straight to the help manager.
        /// </summary>
        public void RunHelp(string screenName)
        {
            DaldeTix.HelpManager.RunHelp(screenName);
        }

        /// <summary>
        /// Returns true if any interface is up and is neither loopback nor tunnel, and its name
        /// does not start with the filtered prefix (case-insensitive). No host is contacted, so a
        /// live LAN with no outside route still reports true.
        /// </summary>
        public bool AvailableInternetConnection
        {
            get
            {
                NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                bool availableInternetConnection = false;

                foreach (NetworkInterface networkInterface in networkInterfaces)
                {
                    if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback
                        && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                        && !networkInterface.Name.ToLower().StartsWith("vmware")
                        && networkInterface.OperationalStatus == OperationalStatus.Up)
                    {
                        availableInternetConnection = true;
                    }
                }
                return availableInternetConnection;
            }

        }

        /// <summary>
        /// Pings the configured host with a 3-second timeout. A non-success reply or a ping
        /// exception falls back to HeadToServer. The outer catch covers failures from reading
        /// settings or creating the Ping, and returns false.
        /// </summary>
        public bool AvailableInternetConnection_Deprecated
        {
            get
            {
                try
                {
                    Ping myPing = new Ping();
                    String host = ConnectivitySetting("ConnectivityPingHost", "4.2.2.1");
                    bool pingFailure = false;
                    try
                    {
                        PingReply reply = myPing.Send(host, 3000);
                        if (reply.Status == IPStatus.Success)
                            return true;
                        else
                            pingFailure = true;
                    }
                    catch (Exception ex)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError("Failed to ping: " + ex?.ToString());
                        pingFailure = true;
                    }
                    finally
                    {
                        if (myPing != null)
                            myPing.Dispose();
                    }
                    if (pingFailure)
                    {
                        return HeadToServer();
                    }
                }
                catch (Exception)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("Internet connection is disconnected");
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Sends up to three HEAD requests with a 5-second timeout to the configured URL, so the
        /// worst case is about 15 seconds. Any response counts as success, while HTTP error
        /// statuses raise WebException and count as a failed attempt. Exceptions other than
        /// WebException are not caught here.
        /// </summary>
        public bool HeadToServer()
        {
            HttpWebResponse response = null;
            WebRequest request = WebRequest.Create(ConnectivitySetting("ConnectivityServerUrl", "https://updates.example/services/updateV4/updateserver.aspx"));
            request.Timeout = 5000;
            request.Method = "HEAD";

            int count = 0;
            while (count < 3)
            {
                try
                {
                    response = (HttpWebResponse)request.GetResponse();

                    return true;
                }
                catch (WebException)
                {
                }
                finally
                {
                    if (response != null)
                        response.Close();
                }

                count++;
            }
            return false;
        }

        /// <summary>
        /// Reads a connectivity address from this assembly's .config appSettings; the given default is used when
        /// the key is absent or empty.
        /// </summary>
        private string ConnectivitySetting(string key, string defaultValue)
        {
            // Reads the config next to this assembly's file on every call, so setting changes are
            // picked up without a restart.
            string value = new Solbetia.Common.Utils.AppConfigFileHelper().GetValueFromAppConfig(System.Reflection.Assembly.GetExecutingAssembly().Location, key);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// Builds a HEAD request with a timeout in milliseconds, leaving proxy and credentials at
        /// the WebRequest defaults.
        /// </summary>
        private WebRequest GetHeadRequest(string serverAddress, int timeout)
        {
            WebRequest request = WebRequest.Create(serverAddress);
            request.Method = "HEAD";
            request.Timeout = timeout;

            //Look up proxy info
            Uri proxyAdderess = null;
            string proxyUserName = null;
            string proxyPassword = null;
            ICredentials networkCredential = CredentialCache.DefaultCredentials;
            return request;
        }

        /// <summary>
        /// Overwrites destination if it exists. Failures are logged and rethrown, so the method
        /// either returns true or throws, and errMsg is empty in both cases.
        /// </summary>
        public bool DownloadWebFile(string fileUrl, string destination, ICredentials cred, out string errMsg)
        {
            WebClient webClient = null;
            errMsg = "";
            try
            {
                webClient = new WebClient();
                webClient.Credentials = cred;
                webClient.DownloadFile(fileUrl, destination);
                return true;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                throw;
            }
            finally
            {
                if (webClient != null)
                {
                    webClient.Dispose();
                }
            }
        }



        /// <summary>
        /// Converts attribute form to child-element form. For example, &lt;x type="a"
        /// destination="D" source="S"/&gt; becomes &lt;x type="a"&gt;&lt;item
        /// type='a'&gt;&lt;destination&gt;&lt;![CDATA[D]]&gt;&lt;/destination&gt;&lt;source&gt;&lt;![CDATA[S]]&gt;&lt;/source&gt;&lt;/item&gt;&lt;/x&gt;.
        /// A node that already has children is left as it is and returns false. A missing
        /// destination or source throws when its Value is read.
        /// </summary>
        public bool UpgradeXmlNodeMetadata(ref XmlNode xItem)
        {
            //check if the node is aleady upgraded
            if (xItem.HasChildNodes)
                return false;

            XmlAttribute destination = xItem.Attributes["destination"];
            XmlAttribute source = xItem.Attributes["source"];
            XmlAttribute type = xItem.Attributes["type"];

            xItem.Attributes.Remove(destination);
            xItem.Attributes.Remove(source);

            StringBuilder s = new StringBuilder();
            // CDATA sections let values containing & or < pass through unescaped.
            s.Append("<item type='" + (type != null ? type.Value : null) + "'>");
            s.Append("<destination><![CDATA[" + destination.Value + "]]></destination>");
            s.Append("<source><![CDATA[" + source.Value + "]]></source>");
            s.Append("</item>");
            xItem.InnerXml = s.ToString();

            return true;
        }

        /// <summary>
        /// Maps each entry's Type string to the enum by exact name match: CalcAttribute,
        /// RegularAttribute, and anything else becomes Static. It keeps only entries whose
        /// Destination is a key of listFieldsMetadata. A duplicate Destination makes Dictionary.Add
        /// throw ArgumentException.
        /// </summary>
        public Dictionary<string, ProjectAttrToListColumnPair> InitMetadata(
            Dictionary<string, ListColumnMetadata> listFieldsMetadata,
            List<xml.DxToSystem.DXFile.MetadataInfo> xmlMetadata)
        {
            Dictionary<string, ProjectAttrToListColumnPair> outMD = new Dictionary<string, ProjectAttrToListColumnPair>();
            foreach (xml.DxToSystem.DXFile.MetadataInfo col in xmlMetadata)
            {
                string strTy = col.Type;
                ListColumnMetadata.MetadataSourceType ty = ListColumnMetadata.MetadataSourceType.Static;
                if (strTy == ListColumnMetadata.MetadataSourceType.CalcAttribute.ToString())
                    ty = ListColumnMetadata.MetadataSourceType.CalcAttribute;
                else if (strTy == ListColumnMetadata.MetadataSourceType.RegularAttribute.ToString())
                    ty = ListColumnMetadata.MetadataSourceType.RegularAttribute;

                ProjectAttrToListColumnPair attr = new ProjectAttrToListColumnPair(col.Destination, ty, col.Source);

                if (listFieldsMetadata.ContainsKey(col.Destination))
                {
                    outMD.Add(col.Destination, attr);
                }
            }

            return outMD;
        }

        /// <summary>
        /// Gets ping reply details for host name.
        /// </summary>
        /// <param name="host">String of server name.</param>
        /// <returns>String of ping results.</returns>
        public string CheckSiteStatus(string host)
        {
            // Resolves the host to its first DNS address and checks the offline flag. It then
            // pings four times with a 1-second timeout and a 32-byte zero buffer. Each attempt
            // overwrites the report, so only the last one is returned. A DNS failure leaves the
            // address null, Ping.Send then throws, and the outer catch returns "".
            try
            {
                string connectionReport = string.Empty;

                // Check up to 4 times in case host's intermittent connectetion.
                IPAddress address = GetIpFromHost(ref host);
                // Sets TTL 128 and the don't-fragment flag.
                PingOptions pingOptions = new PingOptions(128, true);
                Ping ping = new Ping();
                byte[] buffer = new byte[32];

                if (HasConnection())
                {
                    for (int i = 0; i < 4; i++)
                    {
                        try
                        {
                            PingReply reply = ping.Send(address, 1000, buffer, pingOptions);

                            if (reply != null)
                            {
                                switch (reply.Status)
                                {
                                    case IPStatus.Success:
                                        connectionReport = string.Format("Reply from {0}: bytes={1} time={2}ms TTL={3}", reply.Address, reply.Buffer.Length, reply.RoundtripTime, reply.Options.Ttl);
                                        break;

                                    case IPStatus.TimedOut:
                                        connectionReport = "Connection has timed out...";
                                        break;

                                    default:
                                        connectionReport = string.Format("Ping failed: {0}", reply.Status.ToString());
                                        break;
                                }
                            }
                            else
                            {
                                connectionReport = "Connection failed for an unknown reason...";
                            }
                        }
                        catch (PingException ex)
                        {
                            connectionReport = string.Format("Connection Error: {0}", ex.Message);
                        }
                        catch (SocketException ex)
                        {
                            connectionReport = string.Format("Connection Error: {0}", ex.Message);
                        }
                    }
                }
                else
                {
                    connectionReport = "No Internet connection found...";
                }


                return connectionReport;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Bit flags filled in by InternetGetConnectedState; several can be set at once.
        /// </summary>
        [Flags]
        private enum ConnectionStatusEnum : int
        {
            INTERNET_CONNECTION_MODEM = 1,
            INTERNET_CONNECTION_LAN = 2,
            INTERNET_CONNECTION_PROXY = 4,
            INTERNET_RAS_INSTALLED = 16,
            INTERNET_CONNECTION_OFFLINE = 32,
            INTERNET_CONNECTION_CONFIGURED = 64
        }
        /// <summary>
        /// WinINet call that reports the machine's connection state through the flags argument.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("wininet", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool InternetGetConnectedState(ref ConnectionStatusEnum flags, int dw);

        /// <summary>
        /// Checks machine for internet connection.
        /// </summary>
        /// <returns>Boolean true if internet connection found.</returns>
        private bool HasConnection()
        {
            // Only the offline bit is consulted. The return value of the call is ignored, so if
            // the call leaves the flags at zero, the result is true.
            var stateFlags = (ConnectionStatusEnum)0;
            InternetGetConnectedState(ref stateFlags, 0);
            if ((ConnectionStatusEnum.INTERNET_CONNECTION_OFFLINE & stateFlags) != 0)
                return false;
            return true;
        }

        /// <summary>
        /// Get IP address from host name.
        /// </summary>
        /// <param name="host">Host name.</param>
        /// <returns>IP address.</returns>
        private IPAddress GetIpFromHost(ref string host)
        {
            // Takes the first address of the DNS result, which may be IPv4 or IPv6. A
            // SocketException yields null, and other exceptions, such as an invalid host name,
            // reach the caller.
            string connectionAddress = string.Empty;
            IPAddress address = null;

            try
            {
                address = Dns.GetHostEntry(host).AddressList[0];
            }
            catch (SocketException ex)
            {
                connectionAddress = string.Format("DNS Error: {0}", ex.Message);
            }

            return address;
        }
        #region CASPER15

        /// <summary>
        /// Get the public IP address of the current machine
        /// </summary>
        public string PublicIP
        {
            // Fetches the configured page and returns the text between "Address: " and the last
            // "</body>", untrimmed; for example, "…Address: X</body>" gives "X". If "Address: " is
            // absent, IndexOf returns -1 and slicing starts at offset 8. If "</body>" is absent,
            // the length goes negative, Substring throws, and the error is logged and "" returned.
            get
            {
                WebRequest request = null;
                WebResponse response = null;
                StreamReader reader = null;
                try
                {
                    request = System.Net.WebRequest.Create(ConnectivitySetting("PublicIPServiceUrl", "http://checkip.dyndns.org/"));
                    response = request.GetResponse();
                    reader = new System.IO.StreamReader(response.GetResponseStream());
                    string ipAddress = reader.ReadToEnd();
                    reader.Close();
                    response.Close();
                    int start = ipAddress.IndexOf("Address: ") + 9;
                    int endd = ipAddress.LastIndexOf("</body>");
                    ipAddress = ipAddress.Substring(start, endd - start);
                    return ipAddress;
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                    return "";
                }
                finally
                {
                    // Closes the response and reader on paths that throw before the explicit Close
                    // calls; closing an already closed object has no effect.
                    if (response != null)
                    {
                        response.Close();
                    }
                    if (reader != null)
                    {
                        reader.Dispose();
                        reader.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces &amp; first so the entities made by the later replacements are not escaped
        /// again. For example, "&lt;a&gt;" becomes "&amp;lt;a&amp;gt;", whereas doing &amp; last
        /// would turn "&amp;lt;" into "&amp;amp;lt;". A null text throws.
        /// </summary>
        public void ReplaceHtmlSpecialCharcters(ref string text)
        {
            //CASPER19
            text = text.Replace("&", "&amp;");
            text = text.Replace("<", "&lt;");
            text = text.Replace(">", "&gt;");
            text = text.Replace("\"", "&quot;");
            text = text.Replace("'", "&apos;");
        }

        /// <summary>
        /// Convert first letter of a text to upper case
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string MakeFirstLetterUpper(string text)
        {
            // Changes only the first character, using current-culture casing, so "hello world"
            // becomes "Hello world". A Turkish culture would turn 'i' into 'İ'.
            if (string.IsNullOrEmpty(text))
                return text;

            char c = text[0];
            c = c.ToString().ToUpper()[0];
            text = c.ToString() + text.Substring(1);
            return text;
        }

        /// <summary>
        /// convert first letter to lower case
        /// </summary>
        public string MakeFirstLetterLower(string text)
        {
            // Works the same way as MakeFirstLetterUpper but lowers the first character, so
            // "Hello" becomes "hello".
            if (string.IsNullOrEmpty(text))
                return text;
            char c = text[0];
            c = c.ToString().ToLower()[0];
            text = c.ToString() + text.Substring(1);
            return text;
        }

        /// <summary>
        /// This StreamReader constructor still detects a byte order mark and uses UTF-8 only when
        /// there is none. Loading from a TextReader means the XML declaration's encoding attribute
        /// does not change the decoding. Errors are logged and return null, so callers must check
        /// for null.
        /// </summary>
        public XmlDocument OpenXmlWithEncodingUTF8(string xmlPath)
        {
            try
            {
                using (StreamReader sr = new StreamReader(xmlPath, Encoding.UTF8))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(sr);
                    return doc;
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return null;
            }
        }

        #endregion


        /// <summary>
        /// Get system time
        /// </summary>
        public DateTime Now
        {
            // Returns local time, not UTC.
            get
            {
                return System.DateTime.Now;
            }
        }

        /// <summary>
        /// Extract file name from a file path
        /// </summary>
        /// <param name="filePath">Path of the file</param>
        /// <returns>File name</returns>
        public string ExtractFileName(string filePath)
        {
            // Returns "" for a null, empty or nonexistent path; otherwise returns the name with
            // its extension and no folder.
            FileInfo fi = null;
            if (!string.IsNullOrEmpty(filePath) && System.IO.File.Exists(filePath))
                fi = new FileInfo(filePath);
            string fileName = "";
            if (fi != null)
                fileName = fi.Name;
            return fileName;
        }

        /// <summary>
        /// Tell whether a file is exist
        /// </summary>
        /// <param name="filePath">Path of the file</param>
        /// <returns>Exist or not exist</returns>
        public bool IsFileExist(string filePath)
        {
            return System.IO.File.Exists(filePath);
        }

        /// <summary>
        /// Tell whether a folder is exist
        /// </summary>
        /// <param name="dirName">Folder name to check</param>
        /// <returns>true/false</returns>
        public bool IsDirectoryExist(string dirName)
        {
            return Directory.Exists(dirName);
        }

        /// <summary>
        /// Create Directory
        /// </summary>
        public DirectoryInfo CreateDirectory(string dirName)
        {
            // Creates any missing parent folders. If the folder already exists, it is returned
            // without error.
            return Directory.CreateDirectory(dirName);
        }

        /// <summary>
        /// Get the extension of a file
        /// </summary>
        /// <param name="filePath">Template path</param>
        /// <returns>file extension</returns>
        public string GetFileExtension(string filePath)
        {
            // The file need not exist. The result includes the dot, such as ".docx", or is "" when
            // there is no extension.
            FileInfo fi = new FileInfo(filePath);
            return fi.Extension;
        }

        /// <summary>
        /// Move a file
        /// </summary>
        public void MoveFile(string sourceFileName, string destFileName)
        {
            // Throws if the destination exists or the source is missing; nothing is caught here.
            File.Move(sourceFileName, destFileName);
        }


        /// <summary>
        /// Copy a file, will return true if successfully
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <param name="createPathIfNotExist">Create the path of the file if it's not exist</param>
        /// <returns></returns>
        public bool CopyFile(string source, string destination, bool createPathIfNotExist = false)
        {
            // With createPathIfNotExist, a destination with no colon is prefixed with the current
            // directory; for example, "out\a.txt" with current directory C:\w becomes
            // "C:\w\out\a.txt". The parent folder is then created if needed. File.Copy does not
            // overwrite, so an existing destination is logged and returns false.
            try
            {
                //If the path is only filename, add local path before the filename
                if (createPathIfNotExist)
                {
                    if (!destination.Contains(":"))
                    {
                        var currPath = Directory.GetCurrentDirectory();
                        destination = currPath + ((!destination.StartsWith(@"\")) ? @"\" : "") + destination;
                    }
                    //Create the path of the file if it's not exist
                    FileInfo destFile = new FileInfo(destination);
                    if (!Directory.Exists(destFile.DirectoryName))
                        Directory.CreateDirectory(destFile.DirectoryName);
                }
                File.Copy(source, destination);
                return true;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// A missing file returns 0, the same as an empty file.
        /// </summary>
        public long GetFileLength(string filepath)
        {
            if (File.Exists(filepath))
            {
                FileInfo fi = new FileInfo(filepath);
                return fi.Length;
            }
            return 0;
        }

        public string GetWindowsUsername()
        {
            try
            {
                using (PrincipalContext Context = new PrincipalContext(ContextType.Domain))
                {
                    return WindowsIdentity.GetCurrent().Name.Split('\\')[1];
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return "";
            }
        }

        #region DesignXpert Temp Path, DD2

        /// <summary>
        /// Creates the folder on first use if it is absent, using the same pattern as the other
        /// AppData path getters.
        /// </summary>
        public string DesignXpertTempPath
        {
            get
            {
                string dir = Instance.AppDataPath + @"\Solbetia\DesignXpert\Temp";
                if (!this.IsDirectoryExist(dir))
                    this.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>
        /// Works like the temp path above, for a separate zip folder next to it.
        /// </summary>
        public string ZipTmpPath
        {
            get
            {
                string dir = Instance.AppDataPath + @"\Solbetia\DesignXpert\ZipTemp";
                if (!this.IsDirectoryExist(dir))
                    this.CreateDirectory(dir);
                return dir;
            }
        }

        #endregion

        /// <summary>
        /// UTF-8 bytes are encoded as Base64; for example, "é" (bytes C3 A9) becomes "w6k=".
        /// DecodeFrom64 reverses it.
        /// </summary>
        public string EncodeTo64UTF8(string text)
        {
            byte[] toEncodeAsBytes = System.Text.Encoding.UTF8.GetBytes(text);
            string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        /// <summary>
        /// Invalid Base64 throws FormatException uncaught. Invalid UTF-8 sequences decode to U+FFFD
        /// rather than throwing.
        /// </summary>
        public string DecodeFrom64(string encodedText)
        {
            byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedText);
            string returnValue = System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
            return returnValue;
        }
        #endregion
    }
}
