/*
 * Holds one row of the upload conflict table: display fields for a device plus the chosen action.
 * Setting the action text also selects the matching UploadEntityState. Each setter stores its
 * field and raises a change notification through the base class. Action is the only property that
 * changes another field, and CatalogNumber indents rows that are not chassis when read.
 */
using CCWMediator;
using Forms.Common;
using System;
using System.Collections.Generic;

namespace Forms.UploadManager.ConflictResolution.Model
{
    public class EntityStatus : Forms.Common.Model.EntityBase
	{
		private UploadEntityState uploadEntityState;
		private bool chassis;
		private string catalogNumber;
		private string vendor;
		private string drawingName;
		private string customGroup;
		private string quantity;
		private string uploadStatus;
		private string action;
		private int index;
		private bool isChangeUploadMethod;
		private IList<string> actionPossible;
		

		public UploadEntityState UploadEntity { get { return uploadEntityState; } set { uploadEntityState = value; NotifyPropertyChanged("uploadEntityState"); } }
		public bool Chassis { get { return chassis; } set { chassis = value; NotifyPropertyChanged("chassis"); } }
		/// <summary>
		/// Reading indents rows that are not chassis by four spaces: a stored "ABC" reads as "
		/// ABC" when Chassis is false and as "ABC" when true. A null number reads as the indent
		/// alone.
		/// </summary>
		public string CatalogNumber { get { return String.Format(chassis ? "{0}" : "    {0}", catalogNumber); } set { catalogNumber = value; NotifyPropertyChanged("catalogNumber"); } }
		public string Vendor { get { return vendor; } set { vendor = value; NotifyPropertyChanged("vendor"); } }
		public string DrawingName { get { return drawingName; } set { drawingName = value; NotifyPropertyChanged("drawingName"); } }
		public string CustomGroup { get { return customGroup; } set { customGroup = value; NotifyPropertyChanged("customGroup"); } }
		public string Quantity { get { return quantity; } set { quantity = value; NotifyPropertyChanged("quantity"); } }
		public string UploadStatus { get { return uploadStatus; } set { uploadStatus = value; NotifyPropertyChanged("uploadStatus"); } }
		public string Action
		{
			get
			{
				// An unset or empty action becomes Skip on first read, which also sets the state
				// to SKIP without a change notification.
				if (string.IsNullOrEmpty(this.action))
				{
					this.action = "Skip";
					this.uploadEntityState = UploadEntityState.SKIP;
				}

				return action;
			}
			set 
			{ 
				action = value;
				this.NotifyPropertyChanged("Action");
				// Text is matched case-insensitively, and any other text keeps the previous upload
				// state. A null value throws here, after the notification has already been raised.
				if(action.Equals("Skip", StringComparison.OrdinalIgnoreCase))
				{
					this.uploadEntityState = UploadEntityState.SKIP;
				}
				else if (action.Equals("Upload to Legacy", StringComparison.OrdinalIgnoreCase))
				{
					this.uploadEntityState = UploadEntityState.CCO;
				}
				else if (action.Equals("Upload to CCW", StringComparison.OrdinalIgnoreCase))
				{
                    this.uploadEntityState = UploadEntityState.CCW;
				}
			}
		}
		public int Index { get { return index; } set { index = value; NotifyPropertyChanged("index"); } }
		public bool IsChangeUploadMethod { get { return isChangeUploadMethod; } set { isChangeUploadMethod = value; NotifyPropertyChanged("isChangeUploadMethod"); } }
		public IList<string> ActionPossible { get { return actionPossible; } set { actionPossible = value; NotifyPropertyChanged("actionPossible"); } }

	}


}
