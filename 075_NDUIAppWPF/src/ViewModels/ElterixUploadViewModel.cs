/*
 * Uploads a single file to the AX upload URL through FileUploaderService, targeting a customer
 * chosen from a list of ElterixCustomerInfoModel wrappers. Upload builds the request, sets
 * IsUploading for the duration of the call, and turns the response status into Message and
 * UploadSucceeded. CancelUpload reaches the running call through the CancellationTokenSource
 * field, which Upload replaces and then clears. Closing goes from CloseCommand to the CloseEvent
 * callback set by the owner.
 */
using DevExpress.Mvvm;
using NDUIApp.WPF.Utils.Connectors;
using SyriVo.Auth;
using SyriVo.Contracts;
using SyriVo.Contracts.AX;
using SyriVo.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace NDUIApp.WPF.ViewModels
{
    /// <summary>
    /// Exposes only Name for display. _model is internal so that Upload can read the customer Id.
    /// </summary>
    public class ElterixCustomerInfoModel : NDEngine.ViewModels.ViewModelBase
    {
        internal CustomerInfo _model;
        public ElterixCustomerInfoModel(CustomerInfo ci)
        {
            _model = ci;
        }

        public string Name { get { return _model.Name; } }
    }

    public class ElterixUploadViewModel : NDEngine.ViewModels.ViewModelBase
    {
        private ObservableCollection<ElterixCustomerInfoModel> _customers = new ObservableCollection<ElterixCustomerInfoModel>();
        private bool _isUploading;
        private string _message;
        private ElterixCustomerInfoModel _selectedCustomer;
        /// <summary>
        /// Replaced by each Upload and set to null when that upload ends. CancelUpload cancels
        /// whichever instance it currently holds.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        private string _filePath;
        private TokenInfo _tokenInfo;
        private bool _uploadSucceeded;

        public ElterixUploadViewModel(string filePath, TokenInfo tokenInfo, IEnumerable<CustomerInfo> customers)
        {
            _filePath = filePath;
            _tokenInfo = tokenInfo;

            // A null customers sequence leaves the empty collection from the field initializer, so
            // Customers is never null.
            if (customers != null)
            {
                _customers = new ObservableCollection<ElterixCustomerInfoModel>(customers.Select(cur => new ElterixCustomerInfoModel(cur)));
            }

            CloseCommand = new DelegateCommand(OnClose);
        }

        public bool IsUploading
        {
            get { return _isUploading; }
            set
            {
                if (value != _isUploading)
                {
                    _isUploading = value;
                    RaisePropertyChanged(nameof(IsUploading));
                }
            }
        }
        public string Message
        {
            get { return _message; }
            set
            {
                if (value != _message)
                {
                    _message = value;
                    RaisePropertyChanged(nameof(Message));
                }
            }
        }
        public ObservableCollection<ElterixCustomerInfoModel> Customers
        {
            get
            {
                return _customers;
            }
        }
        public ElterixCustomerInfoModel SelectedCustomer
        {
            get
            {
                return _selectedCustomer;
            }
            set
            {
                // Reference comparison: two wrappers around the same customer still count as a
                // change.
                if (object.ReferenceEquals(value, _selectedCustomer) == false)
                {
                    _selectedCustomer = value;
                    RaisePropertyChanged(nameof(SelectedCustomer));
                }
            }
        }
        public bool UploadSucceeded
        {
            get
            {
                return _uploadSucceeded;
            }set
            {
                if (value != _uploadSucceeded)
                {
                    _uploadSucceeded = value;
                    RaisePropertyChanged(nameof(UploadSucceeded));
                }
            }
        }
        public Action CloseEvent { get; set; }
        public DelegateCommand CloseCommand { get; private set; }

        /// <summary>
        /// Uses the token passed to the constructor.
        /// </summary>
        public async void OnUpload()
        {
            await Upload(_tokenInfo);
        }

        public bool CanUpload()
        {
            return true;
        }

        public async Task Upload(TokenInfo tokenInfo)
        {
            // CustomerTargetId is the selected customer's Id. With no selection it falls back to
            // the token's CiscoEndCustomerGU, converted to int?. AddTimeStamp is always requested.
            var req = new FileUploaderRequest
            {
                FilePath = _filePath,
                AddTimeStamp = true,
                APIURL = ConnectorManager.GetAXUploadFileURL(),
                Token = tokenInfo.Token,
                CustomerTargetId = _selectedCustomer != null ? _selectedCustomer._model.Id : (int?)tokenInfo.CiscoEndCustomerGU
            };

            IsUploading = true;
            FileUploaderResponse resp = null;
            // The using disposes the source once the call ends. The field is set to null first, so
            // a later CancelUpload finds nothing to cancel.
            using (_cancellationTokenSource = new CancellationTokenSource())
            {
                try
                {
                    resp = await FileUploaderService.UploadAsync(req, _cancellationTokenSource.Token);
                }
                catch (TaskCanceledException)
                {
                }
                _cancellationTokenSource = null;
            }

            // When resp is null, as after a cancel, Message and UploadSucceeded keep their
            // previous values and only IsUploading is reset.
            if (resp != null)
            {
                if (resp.Status == ResponseStatus.SuccessResponseStatus)
                {
                    Message = resp.FileName + " has been successfully uploaded.";
                    UploadSucceeded = true;
                }
                else if (resp.Status == ResponseStatus.ServiceErrorResponseStatus)
                {
                    Message = "Upload has failed. Service error: '" + resp.Message + "'.";
                    UploadSucceeded = false;
                }
                else
                {
                    Message = "Upload has failed. Please check internet connectivity.";
                    UploadSucceeded = false;
                }
            }
            IsUploading = false;
        }

        public void OnClose()
        {
            CloseEvent?.Invoke();
        }

        public void CancelUpload()
        {
            // Reads the field once, so Upload setting it to null between the check and Cancel
            // cannot cause a null reference. The empty catch absorbs the ObjectDisposedException
            // that Cancel throws when the using block has already disposed the source.
            var localCopy = _cancellationTokenSource;
            if (localCopy != null)
            {
                try
                {
                    localCopy.Cancel();
                }
                catch
                {
                }
            }
        }
    }
}
