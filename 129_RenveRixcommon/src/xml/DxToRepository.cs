/*
 * Adds nothing to DxToSystem; it only gives this side its own type.
 */
namespace RenveRix.common.xml
{
    public class DxToRepository : DxToSystem
    {
        public DxToRepository() 
        {   }
    }
}
