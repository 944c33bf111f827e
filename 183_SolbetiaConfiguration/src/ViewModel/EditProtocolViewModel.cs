/*
 * Backs the protocol palette page, where two protocol lists with their labels, the selection in
 * each list, and an Edit command all read and write an EditProtocolModel created in the
 * constructor. LoadCore loads the model and then raises a notification for every public property
 * so bindings pick up the loaded lists. The Edit command is enabled only while exactly one
 * protocol is selected across both lists. ApprovalExecute stores the palette through the model and
 * returns its result.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Solbetia.Configuration.Commands;
using Solbetia.Configuration.Models;

namespace Solbetia.Configuration.ViewModel
{
    public class EditProtocolViewModel : OptionControlBaseViewModel
    {
        private RelayCommand m_EditCommand;
        private EditProtocolModel _model;

        public override string MainTitleImagePath { get { return Path.Combine(@"db\Icons\Options Window Icons", IconsResource.Single_link); } }
        public override string TabDescription { get { return "Managing the Protocol Palette (Draft mode only)"; } }

        public ObservableCollection<string> PaletteProtocol
        {
            get { return _model.PaletteProtocol; }
            set
            {
                _model.PaletteProtocol = value;
                RaisePropertyChanged(() => PaletteProtocol);
            }
        }
        public ObservableCollection<string> AllProtocol
        {
            get { return _model.AllProtocol; }
            set
            {
                _model.AllProtocol = value;
                RaisePropertyChanged(() => AllProtocol);
            }
        }
        public ObservableCollection<string> SelectedProtocolsFromSource
        {
            get { return _model.SelectedProtocolsFromSource; }
            set
            {
                _model.SelectedProtocolsFromSource = value;
                // Raised by string name rather than by expression. The notification name is the
                // same, but renaming the property means changing this literal too.
                RaisePropertyChanged("SelectedProtocolsFromSource");
            }
        }
        public ObservableCollection<string> SelectedProtocolsFromTarget
        {
            get { return _model.SelectedProtocolsFromTarget; }
            set
            {
                _model.SelectedProtocolsFromTarget = value;
                RaisePropertyChanged("SelectedProtocolsFromTarget");
            }
        }

        public String PaletteProtocolLabel
        {
            get { return _model.PaletteProtocolLabel; }
            set
            {
                _model.PaletteProtocolLabel = value;
                RaisePropertyChanged(() => PaletteProtocolLabel);
            }
        }
        public String AllProtocolLabel
        {
            get { return _model.AllProtocolLabel; }
            set
            {
                _model.AllProtocolLabel = value;
                RaisePropertyChanged(() => AllProtocolLabel);
            }
        }
        public ICommand Edit
        {
            get
            {
                if (m_EditCommand == null)
                {
                    // Created on first read and reused, so the view binds to a single command
                    // whose enabled state comes from CanExecuteEdit.
                    m_EditCommand = new RelayCommand(param => this.EditSelectedProtocol(), param => this.CanExecuteEdit());
                }
                return m_EditCommand;
            }
        }

        public EditProtocolViewModel()
        {
            _model = new EditProtocolModel();
        }

        protected override void LoadCore()
        {
            _model.Load();
            foreach (PropertyInfo p in typeof(EditProtocolViewModel).GetProperties())
            {
                RaisePropertyChanged(p.Name);
            }
        }

        #region Edit Command
        public void EditSelectedProtocol()
        {
            string protocol = null;
            // The source list wins when both lists hold one item each. That can only happen when
            // this method is called directly, since CanExecuteEdit requires a combined count of
            // one. For example, an empty source and a target holding one name picks that target
            // name.
            if (SelectedProtocolsFromSource != null && SelectedProtocolsFromSource.Count == 1)
            {
                protocol = SelectedProtocolsFromSource[0];
            }
            else if (SelectedProtocolsFromTarget != null && SelectedProtocolsFromTarget.Count == 1)
            {
                protocol = SelectedProtocolsFromTarget[0];
            }
            // A null or empty name, including the case where neither list has exactly one item,
            // means no edit happens.
            if (!string.IsNullOrEmpty(protocol))
            {
                _model.EditProtocol(protocol);
            }
        }

        public bool CanExecuteEdit()
        {
            // Null lists count as zero. For example, one item in the source and one in the target
            // gives 2, so the command is disabled.
            int count = 0;
            if (SelectedProtocolsFromSource != null)
            {
                count += SelectedProtocolsFromSource.Count;
            }
            if (SelectedProtocolsFromTarget != null)
            {
                count += SelectedProtocolsFromTarget.Count;
            }
            return count == 1;
        }
        #endregion
        public override bool ApprovalExecute()
        {
            // Returns the model's result unchanged.
            return _model.SetPaletteProtocol();
        }

        public override void HelpExecute()
        {
            DaldeTix.HelpManager.RunHelp("Edit Protocols");
        }
    }
}
