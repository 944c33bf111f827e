/*
 * Identifies an extension point, either directly by its numeric id or by a slot number on a
 * catalog item or archetype. Public constructors build slot identifiers from catalog item keys,
 * while internal code fills in the resolved ids through the internal constructors or Resolve.
 * TryToCompare uses the strongest key both sides share and hands the item-based case to
 * CatalogItemIdentifier.TryToCompare.
 */
using System;

namespace Solbetia.Foundation.Catalog.Services.Common
{
    public class ExtensionPointIdentifier
    {
        /// <summary>
        /// Set only in constructors. The constructors taking an extension point id leave it null,
        /// and Resolve never changes it.
        /// </summary>
        private readonly CatalogItemIdentifier _catalogItemIdentifier;

        internal int? ExtensionsArchetypeId { get; set; }

        internal CatalogItemIdentifier CatalogItemIdentifier { get { return _catalogItemIdentifier; } }

        public ExtensionPointType? Type { get; set; }

        public short? SlotNumber { get; set; }

        internal long? ExtensionPointId { get; set; }

        public bool IsResolved
        {
            get
            {
                // Resolved needs the point id and the archetype id; a slot number is also needed
                // only when Type is Slot, so a Port or a null Type resolves without one.
                return ExtensionPointId != null && ExtensionsArchetypeId != null &&
                       (Type != ExtensionPointType.Slot || SlotNumber != null);
            }
        }


        /// <summary>
        /// Starts with an empty catalog identifier, so CatalogItemIdentifier is not null for
        /// instances built this way.
        /// </summary>
        public ExtensionPointIdentifier()
        {
            _catalogItemIdentifier = new CatalogItemIdentifier();
        }

        public ExtensionPointIdentifier(CatalogItemIdentifier itemIdentifier, short slotNumber)
        {
            _catalogItemIdentifier = itemIdentifier;
            Type = ExtensionPointType.Slot;
            SlotNumber = slotNumber;
        }

        public ExtensionPointIdentifier(string vendorName, string vendorPartNo, short slotNumber)
        {
            _catalogItemIdentifier = new CatalogItemIdentifier(vendorName, vendorPartNo);
            Type = ExtensionPointType.Slot;
            SlotNumber = slotNumber;
        }

        public ExtensionPointIdentifier(int vendorId, string vendorPartNo, short slotNumber)
        {
            _catalogItemIdentifier = new CatalogItemIdentifier(vendorId, vendorPartNo);
            Type = ExtensionPointType.Slot;
            SlotNumber = slotNumber;
        }

        public ExtensionPointIdentifier(string solbetiaCatalogName, short slotNumber)
        {
            _catalogItemIdentifier = new CatalogItemIdentifier(solbetiaCatalogName);
            Type = ExtensionPointType.Slot;
            SlotNumber = slotNumber;
        }

        internal ExtensionPointIdentifier(long extensionPointId)
        {
            ExtensionPointId = extensionPointId;
        }

        internal ExtensionPointIdentifier(int? extensionsArchetypeId, ExtensionPointType? type, long extensionPointId, short? slotNumber = null)
        {
            ExtensionsArchetypeId = extensionsArchetypeId;
            Type = type;
            SlotNumber = slotNumber;
            ExtensionPointId = extensionPointId;
        }

        /// <summary>
        /// Overwrites all four resolved values, so leaving out slotNumber clears any slot number
        /// set before; the catalog item identifier is kept.
        /// </summary>
        internal void Resolve(int? extensionsArchetypeId, ExtensionPointType? type, long extensionPointId, short? slotNumber = null)
        {
            ExtensionsArchetypeId = extensionsArchetypeId;
            Type = type;
            SlotNumber = slotNumber;
            ExtensionPointId = extensionPointId;
        }


        /// <summary>
        /// Returns whether equality could be decided and puts the answer in result. Keys are tried
        /// in order: point ids, then archetype id with slot, then catalog item with slot. The last
        /// two apply only when both Types are Slot and both slot numbers are set.
        /// </summary>
        public static bool TryToCompare(ExtensionPointIdentifier item1, ExtensionPointIdentifier item2, out bool result)
        {
            result = false;

            if (ReferenceEquals(item1, item2))
            {
                result = true;
                return true;
            }

            // Exactly one side is null, so the answer is decided as not equal.
            if (item1 == null || item2 == null)
                return true;

            if (item1.ExtensionPointId != null && item2.ExtensionPointId != null)
            {
                result = item1.ExtensionPointId == item2.ExtensionPointId;
                return true;
            }

            // Example: archetype 7 slot 2 against archetype 7 slot 3 gives a decided result of
            // false.
            if (item1.ExtensionsArchetypeId != null && item2.ExtensionsArchetypeId != null &&
                item1.Type == ExtensionPointType.Slot && item2.Type == ExtensionPointType.Slot &&
                item1.SlotNumber != null && item2.SlotNumber != null)
            {
                result = item1.ExtensionsArchetypeId == item2.ExtensionsArchetypeId && item1.SlotNumber == item2.SlotNumber;
                return true;
            }

            if (item1.CatalogItemIdentifier != null && item2.CatalogItemIdentifier != null 
                && item1.Type == ExtensionPointType.Slot && item2.Type == ExtensionPointType.Slot
                && item1.SlotNumber != null && item2.SlotNumber != null)
            {
                // If the catalog items cannot be compared, the whole comparison is inconclusive,
                // and result holds false from that call.
                if (!CatalogItemIdentifier.TryToCompare(item1.CatalogItemIdentifier, item2.CatalogItemIdentifier,
                                                       out result))
                    return false;

                // Equal items with different slot numbers still give false.
                if (result)
                    result = item1.SlotNumber == item2.SlotNumber;
                
                return true;
            }

            return false;
        }
        

        public override string ToString()
        {
            // Null values format as empty text, and the catalog item is written using its own
            // ToString.
            return string.Format("ExtensionArchitypeId: {0}, Type: {1}, SlotNumber: {2}, ExtensionPointId: {3}, CatalogItem: {4}",
                                 ExtensionsArchetypeId, Type, SlotNumber, ExtensionPointId, CatalogItemIdentifier);
        }

        public enum ExtensionPointType
        {
            Slot,
            Port
        }
    }
}
