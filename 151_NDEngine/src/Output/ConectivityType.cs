/*
 * Describes one way two interfaces are linked: a method name plus the source and destination
 * interfaces.
 */
namespace NDEngine.Output
{
    public class ConectivityType
    {
        public string Method { get; set; }
        public InterfaceInfo SourceInterface { get; set; }
        public InterfaceInfo DestinationInterface { get; set; }
    }
}
