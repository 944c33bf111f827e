namespace Solbetia.RoamingProfilesConfigurator
{
    /// <summary>
    /// Codes are passed to RoamingErrorHandler.HandleErrorMsg, which turns them into messages; the
    /// order of the members sets their numeric values, so new codes should be added at the end.
    /// </summary>
    public enum RoamingErrorCode
    {
        //Registy Error code
        ERR_REGISTRY_LOCAL_MACHINE_IMPORT,//failed adding reg file to local HKEY_LOCAL_MACHINE:
        ERR_REGISTRY_CURRENT_USER_IMPORT, //failed adding reg file to local HKEY_CURRENT_USER
        ERR_REGISTRY_LOCAL_MACHINE_EXPORT,//local exporting to registry HKEY_LOCAL_MACHINE failed:
        ERR_REGISTRY_CURRENT_USER_EXPORT, //local exporting to registry HKEY_CURRENT_USER failed:

        ERR_LOAD_CONFIG_SETTINGS,
        ERR_CONVERT_XML_OBJECT,
        ERR_CONVERT_OBJECT_XML,
        ERR_FILE_NOT_EXIST,
        ERR_LOAD_XML,
        
        ERR_LOAD_ZIP, //Load profile data failed.
        ERR_SAVE_ZIP, //Save profile data failed.
        ERR_SAVE_XML,
        ERR_XML_QUERY,
        ERR_XML_FORMAT,

        ERR_CREATE_ZIP,
        ERR_EXTRACT_ZIP,
        ERR_ZIP_NOT_EXIST,
        ERR_ENCRYPT_ZIP, //Failed to encrypt zip file: {0}

        ERR_INVALID_PATH
    }
}
