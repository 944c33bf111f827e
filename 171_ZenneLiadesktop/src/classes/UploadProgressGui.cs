/*
 * Runs the upload progress form on a thread of its own while the calling thread drives it. Init
 * stores the settings. Show starts the thread, which builds the form and runs it as a modal
 * dialog, and Show waits until the form reports that it is shown. After that, the message, finish
 * and close calls check InvokeRequired and marshal onto the form's thread when needed, and
 * ProgressObserver exposes the form's observer. Init must come before Show, and Show before any
 * member that uses the form.
 */
using ZenneLia.desktop.interfaces;
using QuaraVo.ui;
using RenveRix.common;
using RenveRix.common.xml;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows.Forms;

namespace ZenneLia.desktop.classes
{
   [ExcludeFromCodeCoverage]
    public class UploadProgressGui: IUploadProgressGui
    {
        FormUploadProgress _form = null;
        /// <summary>
        /// Starts unsignalled. ShowProgressForm sets it once the form object exists, and the
        /// auto-reset releases exactly one waiting Show.
        /// </summary>
        private readonly AutoResetEvent _eventProgressFormIsReady = new AutoResetEvent(false);
        private int _numFilesToUpload = 0;
        private Thread _progressFormThread = null;
        private Consts.ConnectorType _connectorType;
        private string _systemName;
        private Consts.Delegates.CancelSyncDelegate _cancelSyncDelegate;
        private Context _context;

        public void Init(Context context, FormUploadProgress form, Consts.ConnectorType connectorType, string systemName, int numUploads,
            Consts.Delegates.CancelSyncDelegate cancelSyncDelegate)
        {
            _form = form;
            _connectorType = connectorType;
            _systemName = systemName;
            _cancelSyncDelegate = cancelSyncDelegate;
            _numFilesToUpload = numUploads;
            _context = context;

        }
        string CheckInText
        {
            get
            {
                ECMXml xml = new ECMXml(_context.SystemXmlPath);
                return (xml.CheckInText);

            }
        }
        #region IProgressGui implementation

        /// <summary>
        /// The event only proves that the form object exists. The loop then spins until WindowShown
        /// is true, so that later Invoke calls find a window handle.
        /// </summary>
        public void Show()
        {
            _progressFormThread = new Thread(new ThreadStart(ShowProgressForm));
            _progressFormThread.Start();
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("Starting thread of the progress");
            _eventProgressFormIsReady.WaitOne();
            // Wait for window will be shown or you will get an exception "{"Invalid window handle."}" 
            while ((_form != null) && (!_form.WindowShown))
            {
            }
        }

        /// <summary>
        /// From another thread, FinishUpload runs on the form's thread and Invoke waits for it. The
        /// form must already exist.
        /// </summary>
        public void ShowFinishMessage(string text, string caption)
        {
            if (_form.InvokeRequired)
            {
                _form.Invoke(new FormProgressFinishDelegate(_form.FinishUpload), new object[] { text, caption });
            }
            else
            {
                _form.FinishUpload(text, caption);
            }
        }

        public void ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if ((_form != null) && (_form.InvokeRequired))
                _form.Invoke(new MethodInvoker(() => MessageBox.Show(_form, text, caption, buttons, icon)));
            else
                MessageBox.Show(_form, text, caption, buttons, icon);
        }

        /// <summary>
        /// When text is non-empty, the caption argument is replaced by the system XML's
        /// DefaultErrorCaption if that is set, otherwise by the default adapter caption. Empty or
        /// null text shows nothing. From another thread the form's own ShowFailedMessage is used,
        /// which takes the caption first and the text second.
        /// </summary>
        public void ShowFailedMessage(string text, string caption)
        {
            BaseXml xml = new BaseXml(_context.SystemXmlPath);
            if (!string.IsNullOrEmpty(text))
            {
                caption = $"Solbetia adapter for {_systemName}";
                if (!string.IsNullOrEmpty(xml.DefaultErrorCaption))
                    caption = xml.DefaultErrorCaption;
                if ((_form != null) && (_form.InvokeRequired))
                {
                    _form.ShowFailedMessage(caption, text);
                }
                else
                {
                    MessageBox.Show(_form, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// From another thread only Close is marshalled. On the form's own thread the form is
        /// closed and then disposed. Nothing happens when no form exists.
        /// </summary>
        public void Close()
        {
            if (_form != null)
            {
                if (_form.InvokeRequired)
                {
                    _form.Invoke(new FormProgressCloseDelegate(_form.Close));
                }
                else
                {
                    _form.Close();
                    _form.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads the observer from the form, so Show must already have created the form.
        /// </summary>
        public ProgressObserver ProgressObserver
        {
            get
            {
                return _form.ProgressObserver;
            }
        }

        #endregion

        #region Private functions
        /// <summary>
        /// Entry point of the thread. It builds the form from the Init values, signals Show, then
        /// blocks in ShowDialog until the form closes, which ends the thread.
        /// </summary>
        private void ShowProgressForm()
        {
            _form = new FormUploadProgress(_context, _systemName, _numFilesToUpload, _connectorType, _cancelSyncDelegate);
            _eventProgressFormIsReady.Set();
            if (_form.InvokeRequired)
            {
                _form.Invoke(new FormProgressShowDialogDelegate(_form.ShowDialog), new object[2]);
            }
            else
            {
                var hw = Process.GetCurrentProcess().MainWindowHandle;
                _form.ShowInTaskbar = true;
                _form.ShowDialog();
            }
        }
        #endregion

        #region Form Delegates
        private delegate void FormProgressCloseDelegate();
        private delegate DialogResult FormProgressFinishDelegate(string message, string caption);
        private delegate DialogResult FormProgressShowDialogDelegate(IWin32Window w);
        #endregion

        #region Properties
        /// <summary>
        /// Returns the form typed as Form, for example for a caller-supplied finish delegate.
        /// </summary>
        public Form FormUploadProgress
        {
            get
            {
                return (_form);
            }
        }
        #endregion

        #region Constructors
        public UploadProgressGui()
        {
        }
        #endregion
    }
}
