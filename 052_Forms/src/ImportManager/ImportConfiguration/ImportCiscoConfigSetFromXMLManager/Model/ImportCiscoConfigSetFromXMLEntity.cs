using BeldeTia.Services;
using Forms.Common.Model;
using System;

namespace Forms.ImportManager.ImportConfiguration.ImportCiscoConfigSetFromXMLManager.Model
{
	/// <summary>
	/// One config set, estimate or quote in the import dialog's list.
	/// </summary>
	public class ImportCiscoConfigSetFromXMLEntity : EntityBase
	{
		public string ConfigSetID { get; set; }
		public string ConfigSetName { get; set; }
		public DateTime LastModificationDateTime { get; set; }
		public ConfigSetStatus Status { get; set; }
		public string CreatedBy { get; set; }
		public string PriceList { get; set; }
		public string PriceListId { get; set; }
	}
}
