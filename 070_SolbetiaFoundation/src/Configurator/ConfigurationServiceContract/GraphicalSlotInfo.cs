/*
 * Describes a slot for graphical display, adding to SlotInfo an occupied flag, short and combined
 * names, and a position rectangle.
 */
using System;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    [DataContract]
    public class GraphicalSlotInfo : SlotInfo
    {
        [DataMember]
        public Boolean IsOccupied { get; set; }
        [DataMember]
        public String ShortSlotName { get; set; }

        [DataMember]
        public String SlotNamePlusCardName { get; set; }

        /// <summary>
        /// Stored as edge coordinates left, right, top, bottom, not as origin plus size.
        /// </summary>
        [DataMember]
        public Rect Position { get; set; }
    }
}
