using System.Collections.Generic;
using RenveRix.common;

namespace QuaraVo.ui
{
    /// <summary>
    /// What the upload dialogs are opened with: the connector, the system and object names, the
    /// storages and metadata the system offers, and the options the connector allows.
    /// </summary>
    public class FilesUploadDialogModel
    {
        public Context _context;
        public Consts.ConnectorType ConnectorType { get; set; }
        public string CloudSystemName { get; set; }
        public string BaseObjectName { get; set; }
        public List<string> ValidStoragesForSpecificObject { get; set; }
        public Dictionary<string, string> Storages { get; set; }
        public Dictionary<string, ListColumnMetadata> ListFieldsMetadata { get; set; }
        public string EcmTitleFieldName { get; set; }
        public string CloudGroupAttrName { get; set; }
        public List<Consts.CheckInType> CheckInTypes { get; set; }
        public bool ShowStoragesColumn { get; set; }
        public bool CanUploadAuxiliaryFiles { get; set; }
        public bool AllowUserSelectMetadataSynchDirection { get; set; }
        public string CurrentPriceBook { get; set; }
        public List<string> AvailablePriceBooks { get; set; }
        public string DefaultStorage { get; set; }
    }
}
