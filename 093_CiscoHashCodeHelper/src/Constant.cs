/*
 * Shared string constants: device attribute names read and written by the device mapper, error
 * messages recorded by the service and the timer, a severity label, and XML element names and text
 * markers.
 */
namespace CiscoHashCodeHelper
{
    public class Constant
    {
        /// <summary>
        /// Attribute names start with a dot; GetCiscoProductPathFromDevice reads CICSO_PRODUCT_PATH
        /// for list-BOM entries and CICSO_PRODUCT_PATH_FOR_VALIDATION otherwise, and
        /// UpdateDeviceWithRefCode writes codes under CISCO_REF_CODE.
        /// </summary>
        public static class AttributeName
        {
            public const string CICSO_PRODUCT_PATH = ".CiscoProductPath";
            public const string CICSO_PRODUCT_PATH_FOR_VALIDATION = ".CiscoProductPathForValidation";
            public const string CISCO_REF_CODE = ".CiscoRefCode";
        }
        public static class Severety
        {
            public const string CRITICAL = "Critical";
        }
        /// <summary>
        /// ERROR_DEVICES_COLLECTION_CONTAINS_NON_VALIDATED_DEVICES is recorded by
        /// UpdateRefCodeForDevices without stopping the run; TIMER_TIMEOUT is recorded by the
        /// timer's elapsed handler.
        /// </summary>
        public static class ErrorMessages
        {
            public const string ERROR_DEVICES_COLLECTION_CONTAINS_NON_VALIDATED_DEVICES = "Devices Collection contains non validated Devices";

            public const string GENERAL_ERROR = "General Error";
            public const string TIMER_TIMEOUT = "Request Timed Out , aborting service.";


        }
        public static class XML
        {
            public const string PRODUCT_LINE_ITEM = "ProductLineItem";
            public const string LINE_NUMBER = "LineNumber";
            public const string CISCO_PRODUCT_PATH = "CiscoProductPath";
            public const string CISCO_PRODUCT_REFERENCE = "CiscoProductReference";
            public const string CISCO_PRODUCT_TYPE = "ProductType";
            public const string CISCO_RESPONSE_NAMESPACE = "http://www.cisco.com/gct/sparx/configurator";


            public const string HEADER = "Header";
            public const string STATUS = "Status";
            public const string PAYLOAD = "PayLoad";
            public const string MESSAGE = "Message";
            public const string ERRORS = "Errors";

            public const string TEMPLATE_PLACE_TO_BE_REPLACED_BY_DEVICE_NAME = "TEMPLATE_PLACE";

            public const string UCS_BUNDLE_DEFAULT_DEVICE_NAME = "N20-Z0001";
            public const string XML_TAG_CISCO_LIST_BOM_RESPONSE = "<CiscoListBomResponse";

        }

    }
}
