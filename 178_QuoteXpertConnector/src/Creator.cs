/*
 * Factory that gives the host this connector's ICRM, tied to one system XML path.
 */
namespace QuoteXpertConnector
{
    public class Creator : RenveRix.common.interfaces.ICRMCreator
    {
        public RenveRix.common.interfaces.ICRM CreateCRM(string systemXmlPath)
        {
            return new QuoteXpertCRMImpl(systemXmlPath);
        }
    }
}
