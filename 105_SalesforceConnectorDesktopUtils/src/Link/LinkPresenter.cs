using System;
using System.Linq;
using System.Text.RegularExpressions;
using RenveRix.common;
using SalesforceConnector;
using Consts = RenveRix.common.Consts;

namespace SalesforceConnectorDesktopUtils.Link
{
    /// <summary>
    /// Drives the link dialog: opens the CRM's list of records of the object type, follows the
    /// pages the user browses to, and lets Select through only on a record of that type. The
    /// record id is the page's first path segment (15 or 18 characters) starting with the type's
    /// key prefix.
    /// </summary>
    public class LinkPresenter
    {
        private readonly ILinkView _view;
        private readonly SalesforceCore _core;
        private readonly Context _context;
        private readonly string _objectTypeName;
        private string _keyPrefix = "";
        private string _currentId;

        public LinkPresenter(ILinkView view, SalesforceCore core, Context context, string objectTypeName)
        {
            _view = view;
            _core = core;
            _context = context;
            _objectTypeName = objectTypeName;
        }

        /// <summary>
        /// The id of the record the user selected; null when the dialog was closed without one
        /// </summary>
        public string SelectedId { get; private set; }

        internal bool Run(ref string errMsg, ref Consts.ReturnCode rc)
        {
            try
            {
                _keyPrefix = _core.URLManager.GetBaseObjectPrefixUrl(_objectTypeName);
                string label = _core.ObjectsManager.GetObjectLabel(_objectTypeName);
                Uri start = new Uri(_core.URLManager.GetBrowseUrl("", _objectTypeName, _core.SalesforceXml.UrlLandingPage));
                _view.Initialize(this, "Select " + label, "Link the project to this " + label, start, false);
                _view.ShowLinkDialog();
                return !string.IsNullOrEmpty(SelectedId);
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                _core.HandleSalesforceError(ex, ref errMsg, ref rc, _objectTypeName);
                return false;
            }
        }

        /// <summary>
        /// The record id a page shows, or null when the page is no record of the object type
        /// </summary>
        public string GetRecordId(Uri uri)
        {
            if (uri == null || string.IsNullOrEmpty(_keyPrefix)) return null;
            string segment = uri.AbsolutePath.Trim('/').Split('/').FirstOrDefault() ?? "";
            bool isId = Regex.IsMatch(segment, "^[A-Za-z0-9]{15}([A-Za-z0-9]{3})?$");
            return isId && segment.StartsWith(_keyPrefix) ? segment : null;
        }

        public void OnNavigated(Uri uri)
        {
            _currentId = GetRecordId(uri);
            _view.EnableSelectedButton = _currentId != null;
        }

        public void OnSelect()
        {
            if (_currentId == null) return;
            SelectedId = _currentId;
            _view.CloseDialog();
        }

        public void OnCancel() { _view.CloseDialog(); }
        public void OnBack() { _view.GoBack(); }
        public void OnForward() { _view.GoForward(); }
        public void OnHelp() { _view.RunHelp(_context.BinPath); }
    }
}
