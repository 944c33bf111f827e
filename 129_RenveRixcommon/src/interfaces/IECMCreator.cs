/*
 * Factory contract producing an IECM from a Context.
 */
namespace RenveRix.common.interfaces
{
    public interface IECMCreator
    {
        IECM CreateECM(Context context);
    }
}
