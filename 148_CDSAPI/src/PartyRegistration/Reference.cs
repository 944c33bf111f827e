namespace CDSAPI.PartyRegistration {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void getCustomerNames_2_0CompletedEventHandler(object sender, getCustomerNames_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void getMyRegistrations_2_0CompletedEventHandler(object sender, getMyRegistrations_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void registerParty_2_0CompletedEventHandler(object sender, registerParty_2_0CompletedEventArgs e);
}
