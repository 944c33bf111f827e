/*
 * DesktopConfigurator runs a configuration engine in-process and keeps the engine's session
 * payload, passing it into every engine call. The payload comes from Initialize or the settings
 * constructor. LoadConfiguration hands it to InitConfiguration and keeps the payload that comes
 * back. Modification, history and validation calls return the Result of the engine's reply. The
 * counting helpers fetch the current tree through GetConfiguration, walk it depth-first and weight
 * each match by its Quantity.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Solbetia.Foundation.Configurator.Engine;
using Solbetia.Foundation.Configurator.Contract;
using Solbetia.Foundation.Configurator.InternalContract;

namespace Solbetia.Foundation.Configurator
{
    /// <summary>
    /// An implementation of the IConfigurator contract that works locally in .NET.
    /// </summary>
    public class DesktopConfigurator  : IConfigurator
    {
        /// <summary>
        /// Session state shared by every engine call. The parameterless constructor leaves it null
        /// until Initialize runs, and LoadConfiguration replaces it with the payload
        /// InitConfiguration returns.
        /// </summary>
        private SessionPayload _payload;
        private IConfigurationEngine _engine;
        /// <summary>
        /// Preload settings passed to InitConfiguration on every LoadConfiguration call; both
        /// constructors set the same flags.
        /// </summary>
        private PreloadSettings _defaultPreloadSettings;

        /// <summary>
        /// Setting a new engine does not rebuild the payload, so the existing payload, made by the
        /// previous engine, is passed to the new one.
        /// </summary>
        public IConfigurationEngine Engine
        {
            get { return _engine; }
            set { _engine = value; }
        }

       

        public DesktopConfigurator()
        {
            this.Engine = new ConfigurationEngine();
            // No payload is created here, so Initialize must run before any engine operation.
            _defaultPreloadSettings = new PreloadSettings (false, false, false, true, true);
        }

        /// <summary>
        /// Initializes the configurator using connection settings.
        /// </summary>
        /// <param name="Settings">Settings for the configurator.</param>
        public DesktopConfigurator(ConfiguratorSettings Settings)
        {
            this.Engine = new ConfigurationEngine();
            // Creates the payload at construction, so LoadConfiguration can be called straight
            // away.
            _payload = this.Engine.Initialize(Settings, null);
            _defaultPreloadSettings = new PreloadSettings(false, false, false, true, true);
        }

        /// <summary>
        /// Initializes the configurator using connection settings.
        /// </summary>
        /// <param name="Settings">Settings for the configurator.</param>
        public void Initialize(ConfiguratorSettings Settings)
        {
            if (Settings == null) throw new ArgumentNullException("Settings");
            // Overwrites any earlier payload, discarding that session's state.
            _payload = this.Engine.Initialize(Settings, null);
        }

        public void LoadConfiguration(ConfigurationComponent configurationTree, string clientID = null)
        {
            if (configurationTree == null) throw new ArgumentNullException("configurationTree");
            // The current payload goes in and the returned one replaces it, so Initialize must
            // have produced a payload first.
            this._payload = Engine.InitConfiguration(configurationTree, this._payload, this._defaultPreloadSettings, null);

        }

        #region modification operations
        public OperationResult Attach(ConfigurationComponent parentComponent, SelectionOption option, int quantity, ContentSlotID slotID = null, IEnumerable<string> instanceTags = null)
        {
            // A null slotID or instanceTags is forwarded unchanged for the engine to handle.
            return this.Engine.Attach(parentComponent, option, quantity, slotID, instanceTags, this._payload).Result;
        }

        public Contract.OperationResult Detach(Contract.ConfigurationComponent component)
        {
            return this.Engine.Detach(component, this._payload).Result;
        }

        /// <summary>
        /// Changes the quantity of the passed component.
        /// </summary>
        /// <param name="component">The target component.</param>
        /// <param name="newQuantity">New quantity for the component.</param>
        public Contract.OperationResult ChangeQuantity(Contract.ConfigurationComponent component, int newQuantity)
        {
            return this.Engine.ChangeQuantity(component, newQuantity, this._payload).Result;
        }

        public Contract.OperationResult Replace(Contract.ConfigurationComponent component, Contract.ContentItemInfo newComponent, int quantity)
        {
            return this.Engine.Replace(component, newComponent, quantity, this._payload).Result;
        }

        /// <summary>
        /// Moves the element identified by oldPath to the position identified by the newPath
        /// </summary>
        public Contract.OperationResult Move(Contract.ConfigurationPath oldPath, Contract.ConfigurationPath newPath)
        {
            return this.Engine.Move(oldPath, newPath, this._payload).Result;
        }
        #endregion // end modification operations

        #region state operations
        /// <summary>
        /// Returns the current configuration.
        /// </summary>
        public ConfigurationComponent GetConfiguration()
        {
            // Reads the tree from the payload on each call; the counting helpers call this every
            // time, so they see the latest state.
            return this.Engine.GetConfiguration(this._payload);
        }

        public Contract.OperationResult ApplyActions(IEnumerable<Contract.AtomicAction> actions)
        {
            return this.Engine.ApplyActions(actions, this._payload).Result;
        }

        /// <summary>
        /// Undo the previous action.
        /// </summary>
        public Contract.OperationResult Undo()
        {
            return this.Engine.Undo(this._payload).Result;
        }

        /// <summary>
        /// Redoes the last undone action.
        /// </summary>
        public Contract.OperationResult Redo()
        {
            return this.Engine.Redo(this._payload).Result;
        }

        /// <summary>
        /// Returns the configuration to the last valid configuration as per the last check.
        /// </summary>
        public Contract.OperationResult ReturnToLastValidConfiguration()
        {
            return this.Engine.ReturnToLastValidConfiguration(this._payload).Result;
        }

        #endregion // end state operations


        #region validations
        public ValidationResult Validate(IgnoreMessagesDelegate ignoreMessages = null, ValidaitonOptions options = null)
        {

            // Missing options are replaced by a default-constructed instance before reaching the
            // engine.
            if (options == null) options = new ValidaitonOptions();

            // The as-cast yields null instead of throwing when the engine's result is not a
            // ValidationResult.
            return this.Engine.Validate(this._payload, ignoreMessages, options).Result as ValidationResult;
        }
        #endregion // end validations


        #region selection option data operations
        public IEnumerable<SelectionCategory> GetCategoriesTree(ConfigurationComponent component)
        {
            return this.Engine.GetCategoriesTree(component, this._payload);
        }

        public SelectionOptionList GetSelectionOptions(SelectionCategory category)
        {
            return this.Engine.GetOptions(category, this._payload);
        }

        /// <summary>
        /// Same lookup as the category overload, but keyed by a component in the tree.
        /// </summary>
        public SelectionOptionList GetSelectionOptions(ConfigurationComponent configurationComponent)
        {
            return this.Engine.GetOptions(configurationComponent, this._payload);
        }

        /// <summary>
        /// Requirements may be null and are passed to the engine as is.
        /// </summary>
        public SelectionOptionList GetSelectionOptions(string tag, IEnumerable<Contract.Requirement> requirements = null)
        {
            return this.Engine.GetOptions(tag, requirements, this._payload);
        }
        #endregion // end selection option data operations

        #region component counts
        // Counts are by quantity: a component with quantity 3 counts as 3. Specs are read from the
        // components' tags, a tag "Spec=Value" giving the spec a value and a bare "Spec" none.
        public int CountComponents(string manufacturerId, string vendorName)
        {
            // Components without a CatalogID never match. Both fields are compared with ordinal,
            // case-sensitive string equality.
            return CountWhere(c => c.CatalogID != null && c.CatalogID.VendorPartNo == manufacturerId && c.CatalogID.VendorName == vendorName);
        }

        public int CountComponents(string productID)
        {
            // Matches against CatalogID's ToString text, so productID must be in exactly that
            // format.
            return CountWhere(c => c.CatalogID != null && c.CatalogID.ToString() == productID);
        }

        public int CountComponentsWithSpec(string specName)
        {
            // Any() counts a component once per unit of quantity, however many matching spec tags
            // it has.
            return CountWhere(c => SpecTags(c, specName).Any());
        }

        public double SumOfSpecValue(string specName)
        {
            double sum = 0;
            foreach (var component in Components(GetConfiguration()))
                foreach (var tag in SpecTags(component, specName))
                {
                    double value;
                    // The length check skips a bare "Power" tag. For "Power=12.5" with quantity 2,
                    // Substring skips the "=" and adds 25. Invariant culture means a dot is the
                    // decimal separator, and an unparsable value such as "Power=abc" is ignored.
                    // Each matching tag on a component adds separately.
                    if (tag.Length > specName.Length && double.TryParse(tag.Substring(specName.Length + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                        sum += value * component.Quantity;
                }
            return sum;
        }

        private int CountWhere(Func<ConfigurationComponent, bool> match)
        {
            // Enumerable.Sum over int throws OverflowException if the quantities total more than
            // int.MaxValue.
            return Components(GetConfiguration()).Where(match).Sum(c => c.Quantity);
        }

        private static IEnumerable<string> SpecTags(ConfigurationComponent component, string specName)
        {
            // A null Tags collection counts as no tags. Requiring "=" after the name keeps
            // "Spectrum" from matching spec "Spec".
            return component.Tags == null ? Enumerable.Empty<string>()
                : component.Tags.Where(t => t == specName || t.StartsWith(specName + "="));
        }

        private static IEnumerable<ConfigurationComponent> Components(ConfigurationComponent root)
        {
            // A null root yields nothing, so every count and sum comes out as 0.
            if (root == null) yield break;
            // Pre-order walk: the root is counted, then each child subtree in order.
            yield return root;
            foreach (var child in root.Children)
                foreach (var item in Components(child))
                    yield return item;
        }
        #endregion // end component counts
    }
}
