/*
 * Names configuration groups, individual configuration parameters, and the two choices for a
 * data-access setting as int enums. Members take implicit values counting up from zero, and the
 * trailing comments on the parameter list record those values. Inserting or reordering a member
 * therefore renumbers every member after it, and any stored or compared numbers would point at
 * other settings.
 */
namespace ZenraFen
{
    /// <summary>
    /// Group values start at 0 and follow declaration order, so CCWData is 0 and SYSTEM_PARAM is
    /// 10.
    /// </summary>
    public enum CONFIGURATION_GROUP_PARAMS : int
    {
        CCWData,
        CustomizeReport,
        ExcelReports,
        DXProject,
        Configuration,
        Hub,
        CiscoData,
        GENERAL,
        XML_CONFIG_GROUP_MAIN,
        REPORT_NAME_FORMAT,
        SYSTEM_PARAM
    }

    /// <summary>
    /// CustomizeReport has the value 1 here and also 1 in the group enum, but the two are separate
    /// types and are not interchangeable without a cast.
    /// </summary>
    public enum CONFIGURATION_PARAMS : int
    {
        ViewConfiguration,  //0
        CustomizeReport,    //1
        NewTemplatePath,    //2
        CopyTemplatePath,    //3
        ExistingTemplatePath,    //4
        ServicesDataBase,    //5
        NoSupportServices,    //6
        PricesAndServicesExpirationNotification,    //7
        IncludeSummaryByDefault,    //8
        IncludeSummaryFirstSheet,    //9
        ServicesXmlURLAccess,    //10
        ServicesXmlURLSqlite,    //11
        DefaultProjectTemplate,    //12
        DefaultProjectTemplateEnable,    //13
        ForceDefaultProjectTemplate, //14
        SynchronizedProjectHub, //15
        CiscoQuoteTemplate, //16
        ObjectBrowserPanelWpf, //17
        ShowCommerseSection, //18
        ArchiveAlgorithm, // 19
        AlternatesForComponents, // 20
        HubDownloadFolder, // 21
        DefaultAssemblyView,    //22,
        TurnOnDrawingCountryFlags,    //23
        SaveProjectToHub, //24
        SaveProjectToHubEnable, //25
        SaveProjectToHub1,  //26
        ExplodeCiscoBundle, // 27
        OpenTemplateForEditShow, //28
        PostErpServices, //29
        ServicesDistributor, //30
        PricesDistributor, // 31
        DisplayVisualValidationState,   //32
        ValidationInteractiveMode,  //33
        ValidationErrorDontShowAgain,    //34
        PARAM_SHOW_SERVICE_VALIDATION_ERROR, //35
        OPEN_TEMPLATE_AS_DEFAULT, //36
        DEFAULT_TEMPLATE_PATH, //37
        DX_OPEN_TEMPLATE_FOR_EDIT, //38
        PriceTemplatePath, //39
        CR_REPORTS_SETTINGS_LIST //40
    }

    /// <summary>
    /// With implicit numbering, sqlAccess is 0 and sqlLite is 1, so an unset int field reads as
    /// sqlAccess.
    /// </summary>
    public enum CONFIGURATION_VALUES : int
    {
        sqlAccess,
        sqlLite
    }
}
