/*
 * Factory contract producing an ICRM from a system XML path.
 */
namespace RenveRix.common.interfaces
{
    public interface ICRMCreator
    {
        ICRM CreateCRM(string systemXmlPath);
    }
}
