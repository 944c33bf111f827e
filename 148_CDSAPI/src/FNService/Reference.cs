namespace CDSAPI.FNService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void getFNDetails_2_0CompletedEventHandler(object sender, getFNDetails_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void getFN_2_0CompletedEventHandler(object sender, getFN_2_0CompletedEventArgs e);
}
