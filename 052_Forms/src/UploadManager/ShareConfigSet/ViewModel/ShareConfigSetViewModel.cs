/*
 * View model for the share dialog. It holds the editable list of recipient rows, relays the Update
 * and Close commands to events the window handles, and adds or removes rows in place. Its two
 * conversion methods turn the current rows into request objects for a config set or an estimate,
 * each filtering and mapping rows in its own way. The title text depends on the upload system type
 * given at construction.
 */
using BeldeTia;
using BeldeTia.Services;
using CCWMediator;
using Forms.Common;
using Forms.Common.Model;
using Forms.Common.ViewModel;
using Forms.UploadManager.ShareConfigSet.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Forms.UploadManager.ShareConfigSet.ViewModel
{
	public class ShareConfigSetViewModel : ViewModelBase<ShareConfigSetEntityStatus>
	{
		private string _systemTypeString;

		public ShareConfigSetViewModel(CCWUploadSystemType uploadType)
		{
			// The ESTIMATE and CONFIGSET field initializers have already run when this body
			// executes, so either label is available here.
			this.SystemTypeString = uploadType.Equals(CCWUploadSystemType.ESTIMATE_TYPE) ? ESTIMATE: CONFIGSET;
		}

		public event RoutedEventHandler UpdateButtonCommand;

		public event RoutedEventHandler CloseButtonCommand;


		#region Properties
		public int SelectedIndex { get; set; }

		public string SystemTypeString
		{
			get { return _systemTypeString; }
			set
			{
				this._systemTypeString = value;
				NotifyPropertyChanged("SystemTypeString");
			}
		}



		#endregion

		#region Implementation of ICommand
		private ICommand updater;

		public ICommand UpdateCommand
		{
			get
			{
				if (updater == null)
					updater = new CommandEx(delegate (object t)
					{
						this.UpdateAction();
					});
				return updater;
			}
			set { updater = value; }
		}

		private ICommand closer;

		public ICommand CloseCommand
		{
			get
			{
				if (closer == null)
					closer = new CommandEx(delegate (object t)
					{
						this.CloseAction();
					});
				return closer;
			}
			set { closer = value; }
		}

		private ICommand addNewer;
		public ICommand AddNewCommand
		{
			get
			{
				if (addNewer == null)
					addNewer = new CommandEx(delegate (object t)
					{
						this.AddNewAction();
					});
				return addNewer;
			}
			set { addNewer = value; }
		}

		private ICommand deleter;
		public ICommand DeleteCommand
		{
			get
			{
				if (deleter == null)
					deleter = new CommandEx(delegate (object t)
					{
						this.DeleteAction();
					});
				return deleter;
			}
			set { deleter = value; }
		}
		#endregion

		#region Action

		public void UpdateAction()
		{
			// The event is invoked without a null check, so the window must subscribe to
			// UpdateButtonCommand and CloseButtonCommand before these commands run.
			this.UpdateButtonCommand(this, new RoutedEventArgs());
		}

		public void CloseAction()
		{
			this.CloseButtonCommand(this, new RoutedEventArgs());
		}

		public void AddNewAction()
		{
			// A new row starts blank; its labels default to Email Address and Read Only when first
			// read.
			this.entities.Add(new ShareConfigSetEntityStatus());
		}

		public void DeleteAction()
		{
			// SelectedIndex must also be below Count, because RemoveAt throws otherwise. After a
			// removal the selection resets to the first row without a change notification.
			if(this.entities.Count > 0 && this.SelectedIndex >= 0)
			{
				this.entities.RemoveAt(this.SelectedIndex);
				SelectedIndex = 0;
			}
		}

		#endregion

		#region Public Function

		public ShareConfigSetObjectRequest ToShareConfigSetObjectRequest(string ccoId = null)
		{
			// Only rows with non-empty Data are sent, untrimmed. Cisco IDs come from CISCO_ID rows
			// and mail addresses from rows whose ShareTypeData is the enum's zero value. For
			// example, rows (CISCO_ID "a"), (CISCO_ID "") and (zero-valued "b") give CiscoId ["a"]
			// and MailAddress ["b"].
			var request = new ShareConfigSetObjectRequest()
			{
				CiscoId = new List<string>(this.entities.Where(t => t.ShareTypeData == EntityType.CISCO_ID && t.Data != null && t.Data.Length > 0).Select(t => t.Data)),
				MailAddress = new List<string>(this.entities.Where(t => t.ShareTypeData == 0 && t.Data != null && t.Data.Length > 0).Select(t => t.Data)),
				CCO_ID = ccoId
			};

			return request;
		}

		public ShareEstimateRequest ToShareEstimateRequest(string estimateID)
		{
			ShareEstimateRequest request = new ShareEstimateRequest();
			request.EstimateID = estimateID;
			request.Items = new List<ShareEstimateRequestItem>();
			// Every row becomes an item, blank rows included, with Data trimmed or replaced by an
			// empty string. Writability comes from AccessTypeData rather than IsWritable, and
			// every type other than CISCO_ID maps to EMAIL. A null list leaves Items empty.
			if (this.entities != null)
			{
				foreach (var i in this.entities)
				{
					ShareEstimateRequestItem szi = new ShareEstimateRequestItem()
					{
						IsWritable = i.AccessTypeData == AccessTypeEntity.READ_WRITE,
						ShareType = (i.ShareTypeData == EntityType.CISCO_ID ? ShareEstimateRequestItem.ShareTypeEnum.CCOID : ShareEstimateRequestItem.ShareTypeEnum.EMAIL),
						Value = (i.Data != null ? i.Data.Trim() : string.Empty)
					};
					request.Items.Add(szi);
				}
			}
			return request;
		}

		#endregion
		private readonly string ESTIMATE = "CCW Estimate";
		private readonly string CONFIGSET = "ConfigSet";
	}
}
