/*
 * Currency record with an integer id, a name and a short name, declared without data-contract
 * attributes.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Hub_Model
{
    public class NCurrency
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
    }
}
