/*
 * Declares an empty model with only a parameterless constructor; it holds no state.
 */
namespace Solbetia.Configuration.Models
{
    public class PartnerCentralModel
    {
        public PartnerCentralModel()
        {
        }
    }
}
