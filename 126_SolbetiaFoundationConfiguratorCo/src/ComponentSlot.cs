namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// Class contains the information about the slot that has been occupied by some other components
    /// </summary>
    public class ComponentSlot
    {
        /// <summary>
        /// Initialize the slot for some components
        /// </summary>
        /// <param name="slotInfo">slot information</param>
        public ComponentSlot(ContentSlotInfo slotInfo)
        {
            // A null slotInfo throws NullReferenceException here, since it is read without a
            // check.
            this.Name = slotInfo.Name;
            this.SlotIndex = slotInfo.SlotIndex;
            // A new slot starts with nothing occupied; callers raise OccupiedSize as components
            // take space in it.
            this.OccupiedSize = 0.0F;
            // The SlotID reference is shared with slotInfo, not copied.
            this.SlotID = slotInfo.SlotID;
        }

        /// <summary>
        /// Gets or sets the name of the slot.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the slot index.
        /// </summary>
        public short SlotIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the size of the occupied space of the slot
        /// </summary>
        public float OccupiedSize
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets slot Identifier.
        /// </summary>
        public ContentSlotID SlotID
        {
            get;
            set;
        }
    }
}
