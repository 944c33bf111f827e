namespace CDSAPI.PsirtService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void getPSIRT_2_0CompletedEventHandler(object sender, getPSIRT_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void getPSIRTDetails_2_0CompletedEventHandler(object sender, getPSIRTDetails_2_0CompletedEventArgs e);
}
