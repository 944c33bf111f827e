using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using static RenveRix.common.xml.DxToSystem;

namespace RenveRix.common
{
    /// <summary>
    /// a class that holds the sync related data
    /// </summary>
    public class SyncInfo
    {
        /// <summary>
        /// holds data about sinle design aux file 
        /// </summary>
        public class AuxiliaryFile
        {
            /// <summary>
            /// The comment defaults to an empty string and is set on its own afterwards, so it is
            /// not a constructor argument.
            /// </summary>
            public AuxiliaryFile(string path, string desc, string storage)
            {
                Path = path;
                Description = desc;
                Storage = storage;
            }

            /// <summary>
            /// These are public fields, not properties, so data binding and property-based
            /// serializers will not see them.
            /// </summary>
            public string Path = "";
            public string Description = "";
            public string Storage = "";
            public string Comment = "";
        }      
       

        //holds the aux files comments. The key is a combination of the description and storage and the value is the user comment
        public Dictionary<string, string> AuxiliaryFilesComments { get;set;}

        // holds the aux file metadata, The key is DX_SUB_FILE_initialstorage and the value is dictionary of description and storage pair
        public Dictionary<string, Dictionary<string, ProjectAttrToListColumnPair>> AuxiliaryFilesMetadata { get; set; }        


        /// holds the project files comments. The project file is used as a key.
        public Dictionary<DXFile, string> ProjectFilesComments { get; set; }

        /// holds the project files metadata, The key is DX_SUB_FILE_initialstorage and the value is dictionary of description and storage pair
        public Dictionary<DXFile, Dictionary<string, ProjectAttrToListColumnPair>> ProjectFilesMetadata { get; set; }      
        
        // hold the selected storage for attached files. This dictionary is enforced only in attachemnt grid.
        public Dictionary<DXFile, string> AttachmentGridUserSelectedStorage { get; set; }



        // Once form opened for upload this dictionary will contain all the projects and aux files to be uploaded
        // the key is the ID of the selecte file, thus it is generic id as the connectors is concern
        // in IBM FileNet and sharepoint it is only GUID strings, in DX it is numbers only
        // value is the file path .        
        public Dictionary<object, string> FilesToUpload { get; set; }

        /// Holds the number of aux files in the collection. This helps most of the connectors
        /// to save loops in checks, callcualtions and actions
        public int NumAuxiliaryFiles { get; set; }

        /// holds the number of desing selected to be uploaded to connected repository.
        public int NumSelectedFiles { get; set; }

        /// <summary>
        /// An option to hold the user selection of file version in DX 
        /// </summary>
        public string VersionType { get; set; }

        /// <summary>
        /// Stores the native line item price-books that is used in the user Native repository
        /// </summary>
        public string NativeLineItemsPriceBook { get; set; } // The select parent PriceBook in the native Site


        /// <summary>
        /// DefaultValue only gives a hint to designers and serializers. The property is never set
        /// by it, so a new instance starts at the enum's zero value unless someone assigns it.
        /// </summary>
        [DefaultValue(Consts.MetadataSynchDirection.Complete)]
        /// <summary>
        /// Should it synchronize metadata from system to project and vice versa
        /// </summary>
        public Consts.MetadataSynchDirection MetadataSyncDirection { get; set; }       

        /// <summary>
        /// Sets a default value that if the repository system support sunch of line items then by default always upload the line items as well
        /// </summary>
        [DefaultValue(true)]
        public bool SynchronizeLineItems { get; set; }

        public SyncInfo()
        {
            SynchronizeLineItems = true;
        }
    }
}
