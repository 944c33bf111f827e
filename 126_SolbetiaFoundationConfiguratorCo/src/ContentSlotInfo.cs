using System;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// A class used to capture the content slot information.
    /// </summary>
    public class ContentSlotInfo
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentSlotInfo"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="slotIndex">Index of the slot.</param>
        /// <param name="slotID">The slot ID.</param>
        public ContentSlotInfo(string name, short slotIndex, ContentSlotID slotID)
        {
            // Values are stored as given; ComponentSlot copies them into its own fields.
            this.Name = name;
            this.SlotIndex = slotIndex;
            this.SlotID = slotID;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the slot.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the index of the slot.
        /// </summary>
        /// <value>The index of the slot.</value>
        public short SlotIndex { get; set; }

        /// <summary>
        /// Gets or sets the slot ID.
        /// </summary>
        public ContentSlotID SlotID { get; set; }

        #endregion
    }
}
