/*
 * Declares the operations of a configurator over a tree of ConfigurationComponent nodes.
 * Initialize takes settings and LoadConfiguration takes a tree. Attach, Detach, ChangeQuantity,
 * Replace, Move, ApplyActions, Undo, Redo and ReturnToLastValidConfiguration each report through
 * an OperationResult. Validate returns a ValidationResult, which derives from OperationResult.
 * Other members return selection categories and option lists, counts and a spec sum.
 */
using System.Collections.Generic;
using System;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// Predicate over one ValidationMessage, handed to Validate through its ignoreMessages
    /// parameter.
    /// </summary>
    public delegate Boolean IgnoreMessagesDelegate(ValidationMessage message);

    public interface IConfigurator
    {
        void Initialize(ConfiguratorSettings Settings);

        void LoadConfiguration(ConfigurationComponent configurationTree, string clientID = null);

        /// <summary>
        /// slotID and instanceTags default to null, so callers may leave them out.
        /// </summary>
        OperationResult Attach(ConfigurationComponent parentComponent
            , SelectionOption option
            , int quantity, ContentSlotID slotID = null
            , IEnumerable<string> instanceTags = null);

        OperationResult Detach(ConfigurationComponent component);

        OperationResult ChangeQuantity(ConfigurationComponent component, int newQuantity);

        OperationResult Replace(ConfigurationComponent component, ContentItemInfo newComponent, int quantity);

        OperationResult Move(ConfigurationPath oldPath, ConfigurationPath newPath);

        OperationResult ApplyActions(IEnumerable<AtomicAction> actions);

        ConfigurationComponent GetConfiguration();

        OperationResult Undo();

        OperationResult Redo();

        OperationResult ReturnToLastValidConfiguration();

        /// <summary>
        /// Both parameters default to null, so Validate can be called with no arguments.
        /// </summary>
        ValidationResult Validate(IgnoreMessagesDelegate ignoreMessages = null, ValidaitonOptions options = null);

        IEnumerable<SelectionCategory> GetCategoriesTree(ConfigurationComponent component);

        SelectionOptionList GetSelectionOptions(SelectionCategory category);

        SelectionOptionList GetSelectionOptions(ConfigurationComponent configurationComponent);

        SelectionOptionList GetSelectionOptions(string tag, IEnumerable<Requirement> requirements = null);

        int CountComponents(string manufacturerId, string vendorName);

        int CountComponents(string productID);

        int CountComponentsWithSpec(string specName);

        double SumOfSpecValue(string specName);
    }
}
