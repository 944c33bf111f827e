using System.Collections.Generic;

namespace Solbetia.WpfControls.Model.ConfigWizard
{
    /// <summary>
    /// Represents a technology/protocol that a port can support.
    /// </summary>
    public class GuiTechnology
    {
        /// <summary>
        /// Name of the technology
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Protocols supported by the technology
        /// </summary>
        public IEnumerable<GuiProtocol> Protocols { get; set; }
    }
}
