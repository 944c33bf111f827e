/*
 * Gathers the report template wizard's constants: registry and file paths, XML tag names for the
 * template and bill-of-materials structure, Excel formulas with ?NAME? placeholders, user-facing
 * messages, default names, and numbered error codes paired with their messages. Because each value
 * is a const, every use is substituted into the calling code at compile time.
 */
using CustomReport;
using Microsoft.VisualBasic.CompilerServices;

namespace CustomReport
{
	/// <summary>
	/// Marked as a VB standard module, so VB code can use its members without naming the class, and
	/// it is never instantiated.
	/// </summary>
	[StandardModule]
	internal sealed class mdlConstants
	{

		//// Registry key path to the master template

		public const string KEY_PATH = "Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\";

		//// Short path to the master template

		public const string C_MASTER_TEMPLATE_PATH = "\\Db\\Files\\SYSTEM\\CustomizeTemplates\\Template.xlt";

		//// name of the root XML tag for the master template
		public const string C_TEMPLATE_ROOT_XML = "SolbetiaBomParameters";

		//// name of the root XML tag for the custom template
		public const string C_BOM_ROOT_XML = "SolbetiaBomStructure";

		//// BOM XML groupings tags
		public const string C_BOM_FIELDS = "bomFields";
		/// <summary>
		/// Element names under the BOM root. XML names are case-sensitive, so these must match the
		/// template files character for character.
		/// </summary>
		public const string C_BOM_PROJECT_ATTRIBUTES = "bomProjectAttributes";
		public const string C_BOM_GROUPING = "bomGrouping";
		public const string C_BOM_GROUPING_ATTRIBUTES = "bomGroupingAttributes";
		public const string C_BOM_FIELDS_FORMULAS = "bomFieldFormulas";
		/// <summary>
		/// Attribute names carried on grouping entries; the suffixes 1 and 2 only tell the two
		/// constants apart.
		/// </summary>
		public const string C_BOM_GROUPING_ATTRIBUTE_1 = "Type";
		public const string C_BOM_GROUPING_ATTRIBUTE_2 = "Indent";

		//// BOM Fields' tags
		public const string C_BOM_FIELDS_TAG = "bomField";
		/// <summary>
		/// Element name of one grouping entry, the counterpart of C_BOM_FIELDS_TAG for fields.
		/// </summary>
		public const string C_BOM_GROUPING_TAG = "group";

		//// Identifiers numbers of array cell which contains bom grouping tables
		public const short C_BOM_FIELDS_ID = 0;

		/// <summary>
		/// Paired with C_BOM_FIELDS_ID = 0, so an array holding both tables needs at least two
		/// cells.
		/// </summary>
		public const short C_BOM_GROUPING_ID = 1;

		//// ID of One XML tag which stands for a starting point for initializing row location
		public const string C_HEADING_ROW_TAG = "starttable";

		//// ID of One XML tag which stands for a starting point for initializing column location
		public const string C_HEADING_COLUMN_TAG = "chassis.total";

		//// The row number for starting copying sample rows
		public const short C_START_SAMPLE_ROW = 27;

		public const string C_APP_NAME = "Custom Report Wizard";

		//// Software registry subkey
		public const string C_SOFTWARE_REGISTRY_KEY = "CustomizeReport";

		//// total price formula
		public const string C_TOTAL_PRICE_FORMULA = "=IF(ISNUMBER(?UNIT_PRICE?),?UNIT_PRICE? - IF(ISNUMBER(?DISCOUNT?),?DISCOUNT?*?UNIT_PRICE? /100,0),0)";

		//// final price formula
		public const string C_FINAL_PRICE_FORMULA = "=IF(ISNUMBER(?FINAL_PRICE?),?FINAL_PRICE?,0)*?QTY?";

		//// limit version
		public const string C_LIMITED_VERSION = "8.0";

		/// <summary>
		/// Character code 13 is a carriage return, the code the Enter key produces.
		/// </summary>
		public const short ENTER_KEY_CODE = 13;


		//// Messages' Strings
		public const string MSG_SHEETBREAK_LEVEL_GROUP = "In order to enable sheetbreak for the selected item you must set the item to first grouping level";

		/// <summary>
		/// Together with the sheetbreak and sons-break messages, states a grouping rule the wizard
		/// reports to the user: 'Options' may only follow 'Chassis'.
		/// </summary>
		public const string MSG_OPTIONS_GROUP = "'Options' grouping can be only after 'Chassis' grouping.";

		public const string MSG_SHEETBREAK_GROUP = "Only one sheetbreak can be defined at the same time.";

		public const string MSG_SONSBREAK_GROUP = "The Sons break is enabled only for groups above the chassis and when chassis is selected as a group.";

		/// <summary>
		/// Forms one message with MSG_FILE_IN_USE2 around a file name, for example "Cannot
		/// overwrite file 'a.xlt': There is a sharing violation."
		/// </summary>
		public const string MSG_FILE_IN_USE = "Cannot overwrite file '";

		public const string MSG_FILE_IN_USE2 = "': There is a sharing violation.";

		/// <summary>
		/// Reads as a separate follow-up line after the combined sharing-violation message.
		/// </summary>
		public const string MSG_FILE_IN_USE3 = "The destination file may be in use.";

		/// <summary>
		/// Path messages, one for each failed check: new path, existing template, base template,
		/// invalid path, wrong extension, and new path equal to base.
		/// </summary>
		public const string MSG_NEW_TEMPLATE_PATH = "The new template path does not exist.";

		public const string MSG_EXISTING_TEMPLATE_PATH = "The existing template path or file name does not exist.";

		public const string MSG_BASE_TEMPLATE_PATH = "Base template path does not exist.";

		/// <summary>
		/// Ends with a space so a file name can be appended directly; MSG_FILE_ALREADY_EXIST2 is
		/// the follow-up question.
		/// </summary>
		public const string MSG_FILE_ALREADY_EXIST = "The selected folder already contains a file named ";

		/// <summary>
		/// The base and master format messages share their wording and differ only in which
		/// template they name.
		/// </summary>
		public const string MSG_INVALID_BASE_TEMPLATE_FORMAT = "Invalid base template format please contact technical support.";

		public const string MSG_INVALID_MASTER_TEMPLATE_FORMAT = "Invalid master template format please contact technical support.";

		public const string MSG_FILE_ALREADY_EXIST2 = "Would you like to replace the existing file?";

		public const string MSG_TEMPLATE_PATH = "Invalid template path.";

		public const string MSG_INVALID_FILE_NAME = "A file name cannot contain any of the following characters:";

		/// <summary>
		/// Display text listing the forbidden characters separated by spaces, shown after
		/// MSG_INVALID_FILE_NAME.
		/// </summary>
		public const string MSG_INVALID_FILE_NAME2 = "\\ / : * ? '' < > |";

		public const string MSG_TEMPLATE_FILE_EXTENSION = "Invalid template file extension.";

		public const string MSG_MANDATORY_FIELDS = "This field is mandatory and cannot be removed from the report.";

		public const string MSG_NEW_EQUAL_COPY = "New template path can not be equal to the base template path.";

		/// <summary>
		/// Starts with a space so a field name can go in front: "Total" + this gives "Total field
		/// should always be the last column."
		/// </summary>
		public const string MSG_TOTAL_FIELD_POS = " field should always be the last column.";

		/// <summary>
		/// The minimum of two fields is stated only in this text; no numeric constant holds it.
		/// </summary>
		public const string MSG_MIN_FIELDS_NUM = "The report should have at least two fields.";

		/// <summary>
		/// The 30-character limit likewise exists only as text here.
		/// </summary>
		public const string MSG_MAX_FILE_NAME_LENGTH = "The maximum file name length is 30 characters.";

		public const string MSG_NOT_SUPPORTED_TEMPLATE = "The template you had chosen is not supported by the wizard, please choose a different template.";

		public const string MSG_MENU_NAME = "Please fill menu name or uncheck menu option.";

		public const string MSG_MENU_RENAME = "The menu already exists. Please change the menu name or uncheck menu option.";

		/// <summary>
		/// Built from two literals joined with +, which the compiler folds into one constant
		/// string.
		/// </summary>
		public const string MSG_READ_ONLY_TEMPLATE = "The selected template is a read-only file used by the software and may be overwritten by a future software upgrade." + 
                                                    " It is recommended that you use this template as a base for a new template and perform all changes on the new template.";

		/// <summary>
		/// Differs from MSG_NOT_SUPPORTED_TEMPLATE in blaming features the template contains rather
		/// than the choice of template.
		/// </summary>
		public const string MSG_NOT_SUPPORTED_VERSION = "This template include capabilities not yet supported by the custom report wizard.";

		//// default values
		public const string C_DEFAULT_NAME_DISCOUNT = "Discounts";

		/// <summary>
		/// Default names; C_DEFAULT_NAME_REPORT and C_DEFAULT_NAME_GENERAL are single words with no
		/// spaces.
		/// </summary>
		public const string C_DEFAULT_NAME_REPORT = "Report";

		public const string C_DEFAULT_NAME_GENERAL = "General";

		//// Error messages Strings
		public const string C_LOG_FILE = "\\CustomizeReport.log";

		/// <summary>
		/// Has no extension and no spaces, and at 9 characters fits the 30-character limit in
		/// MSG_MAX_FILE_NAME_LENGTH.
		/// </summary>
		public const string C_DEFAULT_TEPLATE_NAME = "My_Report";

		/// <summary>
		/// Holds a complete closing tag with angle brackets, unlike the other tag constants, which
		/// hold bare names.
		/// </summary>
		public const string C_ATTRIBUTES_GROUP_TAG = "</bomFieldsGroup>";

		/// <summary>
		/// Contains the ® sign, a non-ASCII character, so the source file's encoding affects this
		/// text.
		/// </summary>
		public const string MSG_CONTACT_TECH = "Please contact Solbetia® tech support.";

		/// <summary>
		/// Error codes run consecutively from 1000 (general) to 1011 (protected template), each
		/// followed by its message constant.
		/// </summary>
		public const int GENERAL_ERR_CODE = 1000;

		public const string MSG_GENERAL_ERR = "General error occurred while rebuilding template.";

		public const int REBUILD_ERR_CODE = 1001;

		public const string MSG_REBUILD_ERR = "An error occurred while rebuilding template.";

		public const int REBUILD_STYLES_ERR_CODE = 1002;

		public const string MSG_REBUILD_STYLES_ERR = "An error occurred while rebuilding template styles.";

		public const int INVALID_TEMPLATE_ERR_CODE = 1003;

		public const string MSG_INVALID_TEMPLATE_FORMAT_ERR = "Invalid template format.";

		public const int INIT_FAILURE_ERR_CODE = 1004;

		public const string MSG_INIT_FAILURE_ERR = "An error occurred while initializing template.";

		public const int REBUILD_TOTALS_ERR_CODE = 1005;

		public const string MSG_REBUILD_TOTALS_ERR = "An error occurred while rebuilding template totals.";

		public const int CALC_PRINT_AREA_ERR_CODE = 1006;

		public const string MSG_CALC_PRINT_AREA_ERR = "An error occurred while calculating print area.";

		/// <summary>
		/// Codes 1006 to 1008 cover the print area, template creation and template termination
		/// steps.
		/// </summary>
		public const int CREATE_TEMPLATE_ERR_CODE = 1007;

		public const string MSG_CREATE_TEMPLATE_ERR = "An error occurred while creating template.";

		public const int TERMINATE_TEMPLATE_ERR_CODE = 1008;

		public const string MSG_TERMINATE_TEMPLATE_ERR = "An error occurred while terminating template.";

		public const int FIELDS_DEFINITION_ERR_CODE = 1009;

		public const string MSG_FIELDS_DEFINITION_ERR = "An error occurred while reading fields definition.";

		public const int SELECTING_TEMPLATE_ERR_CODE = 1010;

		public const string MSG_SELECTING_TEMPLATE_ERR = "An error occurred while selecting template.";

		public const int PROTECTED_TEMPLATE_ERR_CODE = 1011;

		/// <summary>
		/// An explicit carriage return and line feed split this message over two lines.
		/// </summary>
		public const string MSG_PROTECTED_TEMPLATE_ERR = "The template you are trying to handle is protected." + "\r\n" + "Please remove the file protection and try again.";

		/// <summary>
		/// Display name and tooltip pairs for optional price fields; the tooltips describe how each
		/// value derives from the others.
		/// </summary>
		public const string OPTIONAL_FIELD_ANNUAL_PRICE_NAME = "Annual Price";

		public const string OPTIONAL_FIELD_ANNUAL_PRICE_TOOLTIP = "The price of the service that was purchased, for one year (divided by 12 months)";

		public const string OPTIONAL_FIELD_PRORATED_UNIT_LIST_PRICE_NAME = "Prorated Unit List Price";

		public const string OPTIONAL_FIELD_PRORATED_UNIT_LIST_PRICE_TOOLTIP_ROW1 = "(Unit List Price / 12 ) X Duration – Calculated By Cisco*";

		/// <summary>
		/// Second tooltip line, saying this value comes from an external web service rather than
		/// the template's formulas.
		/// </summary>
		public const string OPTIONAL_FIELD_PRORATED_UNIT_LIST_PRICE_TOOLTIP_ROW2 = "*Please note this value is calculated via  a Cisco Web Service and is not part of the calculated formulas";

		public const string OPTIONAL_FIELD_DURATION_NAME = "Duration [Month]";

		public const string OPTIONAL_FIELD_DURATION_TOOLTIP = "The period of time for which the service was purchased (in months)";

		public const string OPTIONAL_FIELD_EXTENDED_PRICE_NAME = "Extended Price";

		public const string OPTIONAL_FIELD_EXTENDED_PRICE_TOOLTIP = "Prorated Unit List Price X Quantity";

		/// <summary>
		/// Same text as OPTIONAL_FIELD_EXTENDED_PRICE_NAME, kept as a separate constant.
		/// </summary>
		public const string EXTENDED_PRICE_NAME = "Extended Price";

		/// <summary>
		/// Camel-case key with a numeric suffix, distinct from the display text "Extended Price".
		/// </summary>
		public const string EXTENDED_PRICE_1 = "extendedPrice1";
	}
}
