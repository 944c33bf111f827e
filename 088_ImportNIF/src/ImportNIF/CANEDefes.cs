/*
 * Shared constants for the NIF import. Small integers select a library, a value type, an access
 * level or a drawing layer, and strings supply progress, status and error text. As a VB standard
 * module it holds no state, and VB code can use its members unqualified. Many strings carry a
 * leading or trailing space, or start with " - ", so they read correctly once a name or a count is
 * joined to them.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;

namespace ImportNIF
{
    [StandardModule]
    internal sealed class CANEDefes
    {
        /// <summary>
        /// Library selectors run without gaps from 0 to 8, with 9 for the current slot list, so
        /// each value in 0..9 names exactly one of them.
        /// </summary>
        public const short COMPONENT_LIB = 0;

        public const short DEVICE_LIB = 1;

        public const short FUNCTION_LIB = 2;

        public const short PROTOCOL_LIB = 3;

        public const short VENDOR_LIB = 4;

        public const short PROFILE_LIB = 5;

        public const short CATEGORY_LIB = 6;

        public const short ICON_LIB = 7;

        public const short SYMBOL_LIB = 8;

        public const short CURR_SLOT_LIST = 9;

        /// <summary>
        /// Type codes are not contiguous: 2 and 5 have no name here, so a type code cannot be used
        /// as a dense index.
        /// </summary>
        public const short STRING_TYPE = 0;

        public const short INTEGER_TYPE = 1;

        public const short IP_TYPE = 3;

        public const short HOSTNAME_TYPE = 4;

        public const short MAC_TYPE = 6;

        public const short IPX_TYPE = 7;

        public const short GROUP_TYPE = 8;

        /// <summary>
        /// Access levels use only 0, 2 and 4; 1 and 3 have no name here.
        /// </summary>
        public const short READ_ACCESS = 0;

        public const short READ_WRITE_ACCESS = 2;

        public const short NOT_ACCESSIBLE = 4;

        /// <summary>
        /// A comma plus one space. Splitting on a bare comma instead would leave a leading blank on
        /// every item after the first.
        /// </summary>
        public const string LIST_VAL_DELIMITER = ", ";

        /// <summary>
        /// These equal the BACKGROUND_LAYER and FOREGROUND_LAYER members of NXDBIntfLib.layerType,
        /// so either form names the same layer.
        /// </summary>
        public const short BACKGROUND_LAYER = 0;

        public const short FOREGROUND_LAYER = 1;


        /// <summary>
        /// Each prefix ends in a space so that a document, project, drawing, device or shape name
        /// can follow it directly; PROGRESS can then be appended.
        /// </summary>
        public const string OPEN_DOC = "Opening NIF document ";

        public const string PROGRESS = "...";

        public const string CREATING_PROJECT = "Creating project ";

        public const string OPENING_PROJECT = "Opening project ";

        public const string CREATING_DRAWING = "Creating drawing ";

        public const string CREATING_DEVICE = "Creating device ";

        public const string PROCESSING_SHAPE = "Processing shape ";

        /// <summary>
        /// These start with " - " and end with "...", so they read as suffixes after text already
        /// shown.
        /// </summary>
        public const string PROCESSING_DEVICE = " - Processing Device...";

        public const string PROCESSING_COMPO = " - Processing Component...";

        public const string PROCESSING_SUBNET = " - Processing Subnet...";

        public const string PROCESSING_VLAN = " - Processing VLAN...";

        public const string PROCESSING_LABEL = " - Processing Label...";

        public const string PROCESSING_MASTER = " - Processing Master...";

        public const string CAN_NOT_FIND_DEVICE = "Cannot find device ";

        public const string FAIL_DEVICE = "Device conversion failed ";

        /// <summary>
        /// The space at each end lets it join pieces on either side without extra spacing;
        /// EXTERN_LIB likewise opens with a space.
        /// </summary>
        public const string CHECK_MAPPING = " check the mapping for visio shape ";

        public const string EXTERN_LIB = " or the external library";

        public const string CONVERSION_COMPLETED = "Conversion completed.";

        public const string VISIO_NAME = "Visio-";

        /// <summary>
        /// A minute count goes between the two parts: with 5 the text reads "This operation may
        /// take up to 5 minutes. Do you want to continue?".
        /// </summary>
        public const string TIME_MSG_1 = "This operation may take up to ";

        public const string TIME_MSG_2 = " minutes. Do you want to continue?";

        public const string ICON_TYPE = "Icon";

        public const string SYMBOL_TYPE = "Symbol";

        public const string UNGROUP = "Ungrouping...  ";


        /// <summary>
        /// Err_Exp_Process_Links and Err_Process_Shapes end in ": " so that detail text can follow
        /// them.
        /// </summary>
        public const string Title_Err_Create = "Error Creating NIF";

        public const string Title_Err_Exp = "Converting to NIF File";

        public const string Title_Err_Imp = "Error While converting from NIF File";

        public const string Title_Convert_to = "Convert to NIF";

        public const string Err_Create_Nif = "Could not create NIF database.";

        public const string Err_Exp_Dev = "Error - fail to export device.";

        public const string Err_Exp_LABEL = "Error - fail to export label.";

        public const string Err_Exp_Link = "Error - fail to export link.";

        public const string Err_Ungroup = "Error Ungroup_Sahpe";

        public const string Err_Exp_Process_Links = "List Draw For Links: ";

        public const string Err_Component = "Error: Add Component - ";

        public const string Err_Comm_Line = "Command Line arguments are not correct";

        public const string Err_File_Not_Found = "You must specify the location of the NIF file to be imported.";

        public const string Err_Process_Shapes = "Process Shapes: ";

        public const string Err_Bad_File = "The NIF file was corrupted, and could not be opened.";

        public const string Err_Export_End = "Some errors occurred during export. See Output window for details.";

        public const string msg_Convert_End = "Convert process was  completed successfully";

        public const string msg_Process_Draw = " - Processing Drawing...";

        public const string msg_Process_Links = " - Processing links in Drawing...";

        public const string msg_Start_Exp = " - Initializing export.";

        public const string msg_Start_Imp = " - Initializing import.";

        public const string msg_End_Exp = " - Export process was completed successfully.";


    }
}
