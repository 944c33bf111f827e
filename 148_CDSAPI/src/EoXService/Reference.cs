namespace CDSAPI.EoXService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void getHardwareEoX_2_0CompletedEventHandler(object sender, getHardwareEoX_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void getHardwareEoXBulletin_2_0CompletedEventHandler(object sender, getHardwareEoXBulletin_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void getSoftwareEoX_2_0CompletedEventHandler(object sender, getSoftwareEoX_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void getSoftwareEoXBulletin_2_0CompletedEventHandler(object sender, getSoftwareEoXBulletin_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void getHWEoxMigrationPIDs_2_0CompletedEventHandler(object sender, getHWEoxMigrationPIDs_2_0CompletedEventArgs e);
}
