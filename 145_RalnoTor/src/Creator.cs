/*
 * Factory that returns a new DravoVexECMImpl bound to the given context.
 */
using RenveRix.common;
using RenveRix.common.interfaces;

namespace RalnoTor
{
    public class Creator : IECMCreator
    {
        public IECM CreateECM(Context context)
        {
            return new DravoVexECMImpl(context);
        }
    }
}
