namespace CDSAPI.TransactionService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void createNewTransaction_2_0CompletedEventHandler(object sender, createNewTransaction_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void reProfileTransaction_2_0CompletedEventHandler(object sender, reProfileTransaction_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void uploadComplete_2_0CompletedEventHandler(object sender, uploadComplete_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void getTransactionStatus_2_0CompletedEventHandler(object sender, getTransactionStatus_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void getTransactionData_2_0CompletedEventHandler(object sender, getTransactionData_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void getTransactionSummary_2_0CompletedEventHandler(object sender, getTransactionSummary_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void getTransactions_2_0CompletedEventHandler(object sender, getTransactions_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void abortTransaction_2_0CompletedEventHandler(object sender, abortTransaction_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void purgeTransactionData_2_0CompletedEventHandler(object sender, purgeTransactionData_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void getPendingDevicesProcessingTime_2_0CompletedEventHandler(object sender, getPendingDevicesProcessingTime_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void isValidVersion_2_0CompletedEventHandler(object sender, isValidVersion_2_0CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public delegate void getValidVersions_2_0CompletedEventHandler(object sender, getValidVersions_2_0CompletedEventArgs e);

}
