using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System.Collections.Generic;

namespace Solbetia.Foundation.CCWConfigurator
{
    /// <summary>
    /// Interface to be implemented if you wish to include handling for Optional Groups and Options not defined in CCW (Metric Based Options and Travel and Expense for now) in your integration
    /// </summary>
    public interface IExternalItemsProvider
    {
        /// <summary>
        /// Method called by the drawing tree in the configurator when it adds External Folders to the root header
        /// </summary>
        /// <param name="envelop">The Configuration</param>
        /// <param name="treeItem">The Tree Item Root Node</param>
        /// <param name="bIsBundleRoot">Flag that is set if this is part of a bundle</param>
        void AddExternalFolders(ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem, bool bIsBundleRoot);

        /// <summary>
        /// Method called for the drawing tree nodes for the External Option Groups
        /// </summary>
        /// <param name="envelop">The Configuration</param>
        /// <param name="treeItem">The Tree Item Root Node</param>
        /// <param name="bIsBundleRoot">Flag that is set if this is part of a bundle</param>
        List<ConsolidatedTreeItem> GetOptinalGroupsTreeItems(ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem, bool bIsBundleRoot);

        /// <summary>
        /// Method called for the drawing tree nodes for all the External Options inside a External Default Optional Group
        /// </summary>
        /// <param name="envelop">The Configuration</param>
        /// <param name="treeItem">The Tree Item Root Node</param>
        List<OptionalGroup> GetOptionalGroups(ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem);

        /// <summary>
        /// Method called for the drawing tree nodes for all the External Options inside a External Selectable Optional Group
        /// </summary>
        /// <param name="envelop">The Configuration</param>
        /// <param name="treeItem">The Tree Item Root Node</param>
        List<ExtendedOptionalGroup> GetExtendedOptionalGroups(ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem);

        /// <summary>
        /// Method called for the drawing tree nodes for all the External Options
        /// </summary>
        /// <param name="envelop">The Configuration</param>
        List<Option> GetOptions(ConfigurationEnvelop envelop);

        /// <summary>
        /// Method called for the handling the setting the quantity of an External Option
        /// </summary>
        /// <param name="parser">Xml Action Parser</param>
        /// <param name="envelop">The Configuration</param>
        /// <param name="optionId">ID of the External Option item</param>
        /// <param name="quantity">The quantity to set</param>
        ConfigurationEnvelop SetQuantityForOption(CCWXMLActionParser parser, ConfigurationEnvelop envelop, ItemIdentifier optionId, int quantity);

        /// <summary>
        /// Informs whether the item id is for an External Option Group
        /// </summary>
        /// <param name="optionalGroupItem">The item identified</param>
        /// <returns>True if External Option Group, false otherwise</returns>
        bool IsExternalOptionGroup(ItemIdentifier optionalGroupItem);

        /// <summary>
        /// Informs whether the item id is for an External Option
        /// </summary>
        /// <param name="option">The item identified</param>
        /// <returns>True if External Option, false otherwise</returns>
        bool IsExternalOption(ItemIdentifier option);

        /// <summary>
        /// Method called for the handling the setting the quantity of an External item
        /// Usually only called after an add for the External item
        /// </summary>
        /// <param name="parser">Xml Action Parser</param>
        /// <param name="envelop">The Configuration</param>
        /// <param name="quantity">The quantity to set</param>
        void UpdateQtyForExistingItem(CCWXMLActionParser parser, ConfigurationEnvelop envelop, int quantity, ItemIdentifier newId);

        /// <summary>
        /// Method called for the handling date ranges settings for an External Option
        /// </summary>
        /// <param name="parser">Xml Action Parser</param>
        /// <param name="envelop">The Configuration</param>
        /// <param name="optionId">ID of the External Option item</param>
        /// <param name="rangeInfo">The Date Range information</param>
        ConfigurationEnvelop SetDateRange(CCWXMLActionParser parser, ConfigurationEnvelop envelop, ItemIdentifier optionId, DateRangeInfo rangeInfo);

        /// <summary>
        /// Method called for the handling updates to the Standalone Service in the many to many mode
        /// </summary>
        /// <param name="envelop">The Configuration</param>
        ConfigurationEnvelop UpdateStandAloneService(ConfigurationEnvelop envelop, int quantity);

        /// <summary>
        /// Method called for the handling loading Service Based, Usage Based and Standalone Service Offerings into the many to many mode
        /// </summary>
        /// <param name="ti">The Tree Item</param>
        ConfigurationEnvelop CreateServiceBasedEnvelopFromTree(ConsolidatedTreeItem ti);

        /// <summary>
        /// Used to inform the configurator if in many to many mode
        /// </summary>
        bool IsMTMode { get; }

        /// <summary>
        /// The XAAS specific text
        /// </summary>
        string XAASConfigDisclaimer { get; }
    }
}
