/*
 * Lists the ECM operations that CheckIsValidAction can be asked to validate.
 */
namespace SolreTo.classes.ecm
{
    public enum EcmActions
    {
        Login,
        Publish,
        CheckIn,
        CheckOut,
        DisacrdCheckOut,
        Settings,
        GetVersions
    }
}
