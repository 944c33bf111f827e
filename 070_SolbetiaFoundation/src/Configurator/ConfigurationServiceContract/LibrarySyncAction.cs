/*
 * Has no DataContract attribute, so DataContractSerializer handles it as a plain type and
 * serializes its public read/write properties.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    public class LibrarySyncAction 
    {
        public string SourceItemName { get; set; }

        public LibrarySyncActionType ActionType { get; set; }
    }
}
