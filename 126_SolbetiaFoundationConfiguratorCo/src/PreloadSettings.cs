/*
 * Flags choosing which related data to load: tags, NGSpecs and catalog items are loaded by
 * default, while the selection path and slots stay off unless the caller turns them on.
 */
namespace Solbetia.Foundation.Configurator.Contract
{
    public class PreloadSettings
    {
        public PreloadSettings(bool shouldLoadTags = true, bool shouldLoadNGSpecs = true, bool shouldLoadCatalogItems = true, bool shouldLoadSelectionPath = false, bool shouldLoadSlots = false)
        {
            ShouldLoadTags = shouldLoadTags;
            ShouldLoadNGSpecs = shouldLoadNGSpecs;
            ShouldLoadCatalogItems = shouldLoadCatalogItems;
            ShouldLoadSelectionPath = shouldLoadSelectionPath;
            ShouldLoadSlots = shouldLoadSlots;
        }
        public bool ShouldLoadTags { get; set; }

        public bool ShouldLoadNGSpecs { get; set; }

        public bool ShouldLoadCatalogItems { get; set; }

        public bool ShouldLoadSelectionPath { get; set; }

        public bool ShouldLoadSlots { get; set; }
    }
}
