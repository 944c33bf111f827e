namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    using Solbetia.WpfControls.Base.Commands;
    using Solbetia.WpfControls.Model.HubProjectRepository;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Input;

    /// <summary>
    /// View model that defines the actions related to the form.
    /// </summary>
    public class HubShareProjectVm : ViewModelBase
    {
        /// <summary>
        /// List of users to be shared with.
        /// </summary>
        private ObservableCollection<HubShareData> _users;

        /// <summary>
        /// List of users to be shared with modify.
        /// </summary>
        private ObservableCollection<HubShareData> _modifiedUsers;

        /// <summary>
        /// List of users to be shared with read only.
        /// </summary>
        private ObservableCollection<HubShareData> _readOnlyUsers;

        /// <summary>
        /// List of users selected on the users grid.
        /// </summary>
        private ObservableCollection<HubShareData> _selectedUsers;

        /// <summary>
        /// List of users selected on the modified users grid.
        /// </summary>
        private ObservableCollection<HubShareData> _selectedModifyUsers;

        /// <summary>
        /// List of users selected on the read only users grid.
        /// </summary>
        private ObservableCollection<HubShareData> _selectedReadOnlyUsers;

        /// <summary>
        /// Add users of type Modify.
        /// </summary>
        private ICommand _addModifyUserCommand;

        /// <summary>
        /// Remove users of type Modify.
        /// </summary>
        private ICommand _removeModifyUserCommand;

        /// <summary>
        /// Add users of type Read Only.
        /// </summary>
        private ICommand _addReadOnlyUserCommand;

        /// <summary>
        /// Remove users of type ReadOnly.
        /// </summary>
        private ICommand _removeReadOnlyUserCommand;

        /// <summary>
        /// View model for the wpf HubShareProject form.
        /// </summary>
        /// <param name="users">The users.</param>
        /// <param name="modifiedUsers">The modified users.</param>
        /// <param name="readOnlyUsers">The read only users.</param>
        public HubShareProjectVm(List<HubShareData> users, List<HubShareData> modifiedUsers, List<HubShareData> readOnlyUsers)
        {
            // With null users the constructor stops early and every collection, including the
            // selections, stays null; the commands' null checks cover this.
            if (users == null)
            {
                return;
            }

            Users = new ObservableCollection<HubShareData>(users);
            // A null modifiedUsers or readOnlyUsers throws here once users is non-null.
            ModifiedUsers = new ObservableCollection<HubShareData>(modifiedUsers);
            ReadOnlyUsers = new ObservableCollection<HubShareData>(readOnlyUsers);
            SelectedUsers = new ObservableCollection<HubShareData>();
            SelectedModifyUsers = new ObservableCollection<HubShareData>();
            SelectedReadOnlyUsers = new ObservableCollection<HubShareData>();
            IsSaved = false;
        }

        /// <summary>
        /// Gets or sets the users list.
        /// </summary>
        /// <value>The users list.</value>
        public ObservableCollection<HubShareData> Users
        {
            get
            {
                return _users;
            }

            set
            {
                _users = value;
                RaisePropertyChanged(() => Users);
            }
        }
 
        /// <summary>
        /// Gets or sets the modify users.
        /// </summary>
        /// <value>The modify users.</value>
        public ObservableCollection<HubShareData> ModifiedUsers
        {
            get
            {
                return _modifiedUsers;
            }

            set
            {
                _modifiedUsers = value;
                RaisePropertyChanged(() => ModifiedUsers);
            }
        }

        /// <summary>
        /// Gets or sets the read only users.
        /// </summary>
        /// <value>The read only users.</value>
        public ObservableCollection<HubShareData> ReadOnlyUsers
        {
            get
            {
                return _readOnlyUsers;
            }

            set
            {
                _readOnlyUsers = value;
                RaisePropertyChanged(() => ReadOnlyUsers);
            }
        }

        /// <summary>
        /// Gets or sets the selected users.
        /// </summary>
        /// <value>The selected users.</value>
        public ObservableCollection<HubShareData> SelectedUsers
        {
            get
            {
                return _selectedUsers;
            }

            set
            {
                _selectedUsers = value;
                RaisePropertyChanged(() => SelectedUsers);
            }
        }

        /// <summary>
        /// Gets or sets the selected Modify users.
        /// </summary>
        /// <value>The selected Modify users.</value>
        public ObservableCollection<HubShareData> SelectedModifyUsers
        {
            get
            {
                return _selectedModifyUsers;
            }

            set
            {
                _selectedModifyUsers = value;
                RaisePropertyChanged(() => SelectedModifyUsers);
            }
        }

        /// <summary>
        /// Gets or sets the selected Read Only users.
        /// </summary>
        /// <value>The selected Read Only users.</value>
        public ObservableCollection<HubShareData> SelectedReadOnlyUsers
        {
            get
            {
                return _selectedReadOnlyUsers;
            }

            set
            {
                _selectedReadOnlyUsers = value;
                RaisePropertyChanged(() => SelectedReadOnlyUsers);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is saved.
        /// </summary>
        /// <value><c>true</c> if this instance is saved; otherwise, <c>false</c>.</value>
        public bool IsSaved { get; set; }

        /// <summary>
        /// Gets the add Modify user.
        /// </summary>
        public ICommand AddModifyUserCommand => _addModifyUserCommand ?? (_addModifyUserCommand = new RelayCommand(param => AddModifyUserCommandExecute()));

        /// <summary>
        /// Gets the remove modify user.
        /// </summary>
        public ICommand RemoveModifyUserCommand => _removeModifyUserCommand ?? (_removeModifyUserCommand = new RelayCommand(param => RemoveModifyUserCommandExecute()));

        /// <summary>
        /// Gets the add read only user.
        /// </summary>
        public ICommand AddReadOnlyUserCommand => _addReadOnlyUserCommand ?? (_addReadOnlyUserCommand = new RelayCommand(param => AddReadOnlyUserCommandExecute()));

        /// <summary>
        /// Gets the remove read only user.
        /// </summary>
        public ICommand RemoveReadOnlyUserCommand => _removeReadOnlyUserCommand ?? (_removeReadOnlyUserCommand = new RelayCommand(param => RemoveReadOnlyUserCommandExecute()));

        /// <summary>
        /// Add users of type Modify.
        /// </summary>
        private void AddModifyUserCommandExecute()
        {
            // AddUser is an extension on the collection; the selected users from the main grid are
            // passed as a group.
            ModifiedUsers?.AddUser(SelectedUsers);
        }

        /// <summary>
        /// Remove users of type modify.
        /// </summary>
        private void RemoveModifyUserCommandExecute()
        {
            if (SelectedModifyUsers != null)
            {
                // The selection is copied first because removing from ModifiedUsers can change
                // SelectedModifyUsers through the bound grid while it is being enumerated.
                List<HubShareData> shareDatas = new List<HubShareData>();
                foreach (var data in SelectedModifyUsers)
                {
                    shareDatas.Add(data);
                }

                foreach (var data in shareDatas)
                {
                    // Remove returns false and changes nothing for an item no longer in the list.
                    ModifiedUsers?.Remove(data);
                }
            }
        }

        /// <summary>
        /// Add users with read only access.
        /// </summary>
        private void AddReadOnlyUserCommandExecute()
        {
            ReadOnlyUsers?.AddUser(SelectedUsers);
        }

        /// <summary>
        /// Remove users with read only access.
        /// </summary>
        private void RemoveReadOnlyUserCommandExecute()
        {
            if (SelectedReadOnlyUsers != null)
            {
                // Copied first for the same reason as with the modify list: removals can alter the
                // bound selection during enumeration.
                List<HubShareData> shareDatas = new List<HubShareData>();

                foreach (var data in SelectedReadOnlyUsers)
                {
                    shareDatas.Add(data);
                }

                foreach (var data in shareDatas)
                {
                    // IndexOf gives -1 for an item not in the list, and RemoveAt(-1) throws
                    // ArgumentOutOfRangeException.
                    int? index = ReadOnlyUsers?.IndexOf(data);

                    ReadOnlyUsers?.RemoveAt(index ?? -1);
                }
            }
        }
    }
}
