/*
 * Wraps the upload-files dialog for an ECM connector behind IUploadFilesGui. Init must run first:
 * it stores the Context and creates the dialog, either the default FormUploadFiles or a class
 * named in the system XML and loaded by reflection. Show passes a NativeWindow bound to the host
 * application's main window handle to the dialog, and the other members read the user's choices
 * back from it, such as the selected files, the sync info and whether to open the cloud after
 * upload.
 */
using ZenneLia.desktop.interfaces;
using QuaraVo.interfaces;
using QuaraVo.ui;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.xml;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows.Forms;

namespace ZenneLia.desktop.ecm.classes
{
    internal class ECMUploadFilesGui : IUploadFilesGui
    {
        /// <summary>
        /// Set by the constructor or the write-only Connector property; only the reflection path of
        /// CreateUploadFilesDialog uses it.
        /// </summary>
        private IECMConnector _connector;

        private IUploadFilesDialog _form;

        public Context Context { get; set; }

        [ExcludeFromCodeCoverage]
        public ECMUploadFilesGui(IECMConnector connector)
        {
            _connector = connector;
        }

        public ECMUploadFilesGui()
        {
        }

        public IECMConnector Connector
        {
            set { _connector = value; }
        }

        [ExcludeFromCodeCoverage]
        public bool Init(Context context, ref IUploadFilesDialog form, FilesUploadDialogModel model, ref string errMsg, ref Consts.ReturnCode rc)
        {
            Context = context;
            _form = CreateUploadFilesDialog(model);
            form = _form;
            return true;
        }

        /// <summary>
        /// UploadDialogClass is read as "assembly,type": the part before the first comma goes to
        /// Assembly.Load and the second part is the full type name, as in
        /// "MyDialogs,MyDialogs.UploadForm". The type needs a constructor taking the model and the
        /// connector's ECM object.
        /// </summary>
        private IUploadFilesDialog CreateUploadFilesDialog(FilesUploadDialogModel model)
        {
            var xmlHelper = new ECMXml(Context.SystemXmlPath);
            if (string.IsNullOrEmpty(xmlHelper.UploadDialogClass))
                return new FormUploadFiles(model);

            var uploadDialogClassType = xmlHelper.UploadDialogClass.Split(',')[0];
            var uploadDialogClassName = xmlHelper.UploadDialogClass.Split(',')[1];

            var assembly = Assembly.Load(uploadDialogClassType);
            var uploadDialogClass = assembly.GetType(uploadDialogClassName);
            var dialog = Activator.CreateInstance(uploadDialogClass, model, _connector.ECM);
            return (IUploadFilesDialog)dialog;
        }


        [ExcludeFromCodeCoverage]
        public DialogResult Show()
        {
            // The main window handle is attached to a NativeWindow only for this call and released
            // in finally, so the handle is not kept after the dialog returns.
            NativeWindow wind = new NativeWindow();
            try
            {
                wind.AssignHandle(new IntPtr(Context.Application.MainWindowHandle));
                _form.ShowTheDialog(wind);
                return _form.TheDialogResult;
            }
            finally
            {
                if(wind != null)
                    wind.ReleaseHandle();
            }
        }
        [ExcludeFromCodeCoverage]
        public void Hide()
        {
            _form.Hide();
        }
        [ExcludeFromCodeCoverage]
        public void Close()
        {
            if (_form != null)
            {
                _form.CloseDialog();
                _form.DisposeDialog();
            }
        }
        [ExcludeFromCodeCoverage]
        public SyncInfo SynchInfo
        {
            get
            {
                return _form.SyncInfo;
            }
        }
        [ExcludeFromCodeCoverage]
        internal virtual int NumSelectedFiles
        {
            get
            {
                return _form.NumSelectedFiles;
            }
        }
        [ExcludeFromCodeCoverage]
        internal virtual int NumAuxiliaryFiles
        {
            get
            {
                return _form.NumAuxiliaryFiles;
            }
        }
        [ExcludeFromCodeCoverage]
        public bool ToOpenCloudAfterSynch
        {
            get
            {
                return _form.OpenCloudAfterUpload;
            }
            set
            {
                _form.OpenCloudAfterUpload = value;
            }
        }
        [ExcludeFromCodeCoverage]
        internal virtual Dictionary<object, string> FilesToUpload
        {
            get{return _form.FilesToUpload;}
        }

        /// <summary>
        /// Counts selected plus auxiliary files, plus one when UploadFilesMode is OneZipFile; for
        /// example, 3 selected and 1 auxiliary in that mode give 5.
        /// </summary>
        public int NumUploadFiles
        {
            get
            {
                var temp = NumSelectedFiles + NumAuxiliaryFiles;
                var xmlHelper = new ECMXml(Context.SystemXmlPath);
                if (xmlHelper.UploadFilesMode == Consts.UploadFilesMode.OneZipFile)
                    temp++;
                return temp;
            }
        }

        /// <summary>
        /// False when the project holds no config set. Otherwise true when FilesToUpload is empty,
        /// or when any key is a DXFile mapped with the ConfigSets calc; keys of other types are
        /// ignored.
        /// </summary>
        public bool ToUploadConfigSetFile
        {
            get 
            {
                var isProjectContainsCiscoConfigSet = Context.Project.IsProjectContainsCiscoConfigSet();

                if (!isProjectContainsCiscoConfigSet)
                    return false;
                else if (FilesToUpload.Keys.Count == 0)
                    return true;
                else
                {
                    foreach (var item in FilesToUpload.Keys)
                    {
                        if (item is DxToSystem.DXFile)
                        {
                            if ((item as DxToSystem.DXFile).Mapping.Calc == Consts.Xml.Calc.ConfigSets)
                            {
                                return true;
                            }
                        }
                    }
                        
                    return false;
                }
            }
        }
    }
}
