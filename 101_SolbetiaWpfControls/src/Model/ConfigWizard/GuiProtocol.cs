namespace Solbetia.WpfControls.Model.ConfigWizard
{
    /// <summary>
    /// One protocol option for a technology. NumberOfPorts counts ports, not a port number.
    /// </summary>
    public class GuiProtocol
    {
        /// <summary>
        /// Name of the protocol
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Type name (e.g. OSI Layer 2, SNA)
        /// </summary>
        public string Technology { get; set; }

        /// <summary>
        /// Number of ports that support the technology
        /// </summary>
        public int NumberOfPorts { get; set; }
    }
}
