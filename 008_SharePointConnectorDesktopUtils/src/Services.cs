/*
 * Provides the desktop dialogs for a SharePoint ECM connector: login, choosing a publish or
 * project location, editing the system configuration and a no-connection notice. Most dialogs are
 * owned by the host application's main window, wrapped in a NativeWindow handle that is released
 * once the dialog ends. Settings come from ECMXml objects built on the context's system XML path
 * each time they are needed. Failures are logged and become a negative result, with errMsg and rc
 * filled from the SharePoint exception handler where the method has them. Browsing depends on ECM
 * being a SharePointECMImpl, because its credentials are passed to the browse form.
 */
using QuaraVo.interfaces;
using System;
using System.Threading;
using SharePointConnector;
using RenveRix.common.xml;
using RenveRix.common;
using JalreTix;
using SharePointConnectorDesktopUtils.ui.customizer;
using System.Windows.Forms;
using QuaraVo.ui;
using Consts = RenveRix.common.Consts;

namespace SharePointConnectorDesktopUtils {
    public class Services : IECMDesktopUtils {
        /// <summary>
        /// Falls back to an empty path when no context is set, so reading the property itself does
        /// not throw.
        /// </summary>
        internal String SharePointXmlPath {
            get {
                if (Context != null) {
                    return this.Context.SystemXmlPath;
                } 
                return "";
            }
        }

        public RenveRix.common.interfaces.IECM ECM { get; set; }
        public RenveRix.common.Context Context { get; set; }
        public Services(RenveRix.common.interfaces.IECM ecm, RenveRix.common.Context context) {
            ECM = ecm;
            Context = context;
        }

        /// <summary>
        /// Re-reads the system XML on every access, so a configuration change takes effect at the
        /// next browse.
        /// </summary>
        public bool IsPublishLocationAutomaticMode {
            get {
                return new ECMXml(Context.SystemXmlPath).PublishLocationMode == Consts.ECMPublishLocationMode.Automatic;
            }
        }


        #region Login Handling

        /// <summary>
        /// Fills the ref outputs only when the login form opened; when it throws, they keep their
        /// incoming values and the caller gets Cancel.
        /// </summary>
        public DialogResult GetDataFromLoginDialog(Context ctx,
                                                   ref string username,
                                                   ref string password,
                                                   ref string domain,
                                                   ref string token,
                                                   ref string serverUrl,
                                                   ref bool useDefaultCredentials,
                                                   ref bool rememberMe,
                                                   ref string errMsg,
                                                   ref Consts.ReturnCode rc) {
            SharePointConnector.FormLogin login = null;
            // Wrapping the host's main window handle lets the login form be shown as a modal child
            // of the host window.
            NativeWindow nativeWindow = new NativeWindow();
            try {
                nativeWindow.AssignHandle(new IntPtr(Context.Application.MainWindowHandle));
                ECMXml Ecmxml = new ECMXml(SharePointXmlPath);
                login = new SharePointConnector.FormLogin(Context, Ecmxml.TargetUrl);
                login.ShowDialog(nativeWindow);
                useDefaultCredentials = login.IsDefaultCredentials;
                // With default credentials the explicit fields are cleared, so values passed in
                // never reach the caller.
                if (!useDefaultCredentials) {
                    username = login.Username;
                    password = login.Password;
                    domain = login.Domain;
                } else {
                    username = "";
                    password = "";
                    domain = "";
                }

                // This dialog never issues a token, so it is always returned empty.
                token = "";
                serverUrl = login.SharePointSiteURL;
                rememberMe = login.RememberMe;

                return login.DialogResult;
            } catch (Exception e) {
                // Turns the exception into the errMsg and rc values handed back to the caller.
                SharePointConnector.SharePointInfra.HandleSharePointException(e, ref errMsg, ref rc);
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return DialogResult.Cancel;
            } finally {
                // ReleaseHandle only detaches the wrapper; the host window itself stays open.
                if (nativeWindow != null) {
                    nativeWindow.ReleaseHandle();
                }

                if (login != null) {
                    login.Close();
                    login.Dispose();
                }
            }
        }

        #endregion Login Handling

        #region Publish Browse Dialog

        /// <summary>
        /// This function display the browse folder as the modal form and if the user pressed OK then the given variable take the location given
        /// from the input textbox.
        /// </summary>
        /// <returns>The user presses OK => return true,        else return false</returns>
        public bool GetPublishPathFromDialog(String rootUrl,
                                             ref String selectedPath,
                                             ref String errMsg,
                                             ref Consts.ReturnCode rc) {

            // Reset first, so cancel or failure leaves the caller with an empty path.
            selectedPath = "";
            try {

                // Normalizes the URL before the library suffix is checked.
                rootUrl = SharePointUrlHelper.FixTargetUrl(rootUrl);

                // The check ignores case, so a root ending in "Default.aspx" also keeps its URL
                // unchanged.
                if (!rootUrl.ToLower().EndsWith("default.aspx")) {
                    rootUrl = DocLibHelper.RemoveDotOfDocLibraryFromFileUrl(SharePointXmlPath, rootUrl);
                }

                ECMXml Ecmxml = new ECMXml(SharePointXmlPath);

                // Runs on a separate thread because the modal browse dialog below blocks this one.
                Thread thread = new Thread(MinimizeWaitMessage);
                thread.Start();

                /* Select publish path */
                if (ShowBrowseDialog(rootUrl, ref selectedPath, ui.FormBrowseFolder.Mode.BrowseLibrary) != DialogResult.OK) {
                    // Any result other than OK is logged as a cancel, including Abort from a
                    // failed browse.
                    ElterixLogger.Instance.DefaultLogger.WriteInfo("User press on cancel");
                    return false;
                }

                ElterixLogger.Instance.DefaultLogger.WriteInfo($"User chose to publish on {selectedPath} location");

                return true;
            } catch (Exception e) {
                SharePointConnector.SharePointInfra.HandleSharePointException(e, ref errMsg, ref rc);
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return false;
            }
        }

        #endregion Publish Browse Dialog

        #region Customize Handling
        /// <summary>
        /// This function opens the customizer dialog in which the user can update the system configuration,
        /// the function would return "true" result only if the customization succeeded.
        /// </summary>
        /// <returns>True in Success / False result in Failure</returns>
        public bool CustomizeXml(Context ctx, ref String errMsg, ref Consts.ReturnCode rc) {
            // The wait cursor stays in place until the finally block resets it, whichever way the
            // method exits.
            Cursor.Current = Cursors.WaitCursor;
            FormCustomizer frmCustomizer = null;
            FormEnterPassword formEnterPassword = null;

            NativeWindow nativeWindow = new NativeWindow();
            try {
                Cursor.Current = Cursors.WaitCursor;
                nativeWindow.AssignHandle(new IntPtr(ctx.Application.MainWindowHandle));

                string Password = new ECMXml(ctx.SystemXmlPath).Password;
                // The password prompt appears only when the configuration has a non-empty
                // password; otherwise the customizer opens directly.
                if (!String.IsNullOrEmpty(Password)) {
                    // A fresh prompt is created for each Retry, and the loop ends on any other
                    // result.
                    do {
                        formEnterPassword = new FormEnterPassword(Password);
                    } while (formEnterPassword.ShowDialog(nativeWindow) == DialogResult.Retry);

                    // The prompt's match flag decides access, not its dialog result.
                    if (formEnterPassword.PasswordsMatch == false) {
                        return false;
                    }
                }

                // Init must run before GetInstance so the customizer gets the SharePoint ECM and
                // this object's context.
                FormCustomizer.Init(ECM as SharePointECMImpl, this.Context);
                frmCustomizer = FormCustomizer.GetInstance(ctx.SystemXmlPath);
                if (frmCustomizer.ShowDialog(nativeWindow) != DialogResult.OK) {
                    return false;
                }

                if (JalreTix.Analytics.UsageTracker.Instance.IsUsageTrackerEnabled()) {
                    JalreTix.Analytics.UsageTracker.Instance.TrackOneTimeEvent("Collaboration", "Change SharePoint settings");
                }

                // OK alone is not enough; the customizer must also report that saving succeeded.
                return frmCustomizer.WasCustomizeSuccess;
            } catch (Exception e) {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return false;
            } finally {
                if (frmCustomizer != null) {
                    // CloseCustomizer is called only while the customizer is still initialized.
                    if (FormCustomizer.IsInit()) {
                        frmCustomizer.CloseCustomizer(false);
                    }
                    frmCustomizer.Dispose();
                }

                if (formEnterPassword != null) formEnterPassword.Dispose();

                if (nativeWindow != null) {
                    nativeWindow.ReleaseHandle();
                }

                Cursor.Current = Cursors.Default;
            }
        }

        #endregion Customize Handling

        #region Wait Window

        /// <summary>
        /// The window that MinimizeWaitMessage minimizes, if one is set.
        /// </summary>
        private QuaraVo.ui.customizer.InitWaitMsgForm _waitWindowMsg;

        private delegate void WaitWindowMimizeDelegate();

        private void MinimizeWaitMessage() {
            // Waits five seconds before acting, so the wait message stays visible for at least
            // that long.
            System.Threading.Thread.Sleep(5000);
            if (_waitWindowMsg != null) {
                // Minimize must run on the form's own UI thread, so calls from this background
                // thread go through Invoke.
                if (!_waitWindowMsg.InvokeRequired) {
                    _waitWindowMsg.Minimize();
                } else {
                    ((Form)_waitWindowMsg).Invoke(new WaitWindowMimizeDelegate(_waitWindowMsg.Minimize));
                }
            }
        }

        #endregion Wait Window

        #region Browse Dialog

        /// <summary>
        /// This function display the browse folder as the modal form and if the user pressed OK then the given variable take the location given
        /// from the input textbox.
        /// </summary>
        /// <returns>The dialog result, or Abort on failure</returns>
        private DialogResult ShowBrowseDialog(String initUrl,
                                               ref String selectedPath, ui.FormBrowseFolder.Mode mode = ui.FormBrowseFolder.Mode.BrowseLibrary) {
            // Cleared up front so a non-OK result never returns a stale path.
            selectedPath = "";
            try {
                ui.FormBrowseFolder browseFrm;
                // The cast assumes the ECM is a SharePointECMImpl; any other ECM causes an
                // exception here, which the catch turns into Abort.
                browseFrm = new ui.FormBrowseFolder(initUrl, mode, this.SharePointXmlPath, (ECM as SharePointECMImpl).UserCredentials, this.IsPublishLocationAutomaticMode);

                if (browseFrm.ShowDialog() == DialogResult.OK) {
                    selectedPath = browseFrm.SelectedLocation;

                    // The returned location is URL-decoded before it goes back to the caller.
                    selectedPath = ui.FormBrowseFolder.DecodeURL(selectedPath);
                }

                // Returns the form's own result, so Cancel from the user is kept distinct from
                // Abort on an exception.
                return browseFrm.DialogResult;
            } catch (Exception e) {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return DialogResult.Abort;
            }
        }

        #endregion Browse Dialog
        #region Project
        /// <summary>
        /// Same browse flow as publishing, but in project mode; the parent form is not passed on.
        /// </summary>
        public DialogResult BrowseProjectFile(Form parent,
                                              string initUrl,
                                              ref string fileUrl) {
            return this.ShowBrowseDialog(initUrl, ref fileUrl, mode: ui.FormBrowseFolder.Mode.BrowseProject);
        }
        #endregion
        /// <summary>
        /// Needs no upload settings, so it reports success without changes.
        /// </summary>
        public bool SetUploadSettings(RenveRix.common.interfaces.IECM iECM, Context ctx, ref string errMsg, ref Consts.ReturnCode rc) {
            return true;
        }

        /// <summary>
        /// Shows nothing when publishing finishes.
        /// </summary>
        public void ShowFinishMessage(Form parent) {
        }

        public DialogResult ShowCheckOutNoConnectionErrorMessage(Form parent) {
            // Shown without an owner window, unlike the login and customizer dialogs.
            ui.SharePointCheckOutNoConnectionErrorMessage noConnectoinErrorMsg = new ui.SharePointCheckOutNoConnectionErrorMessage();
            return noConnectoinErrorMsg.ShowDialog();
        }
    }
}
