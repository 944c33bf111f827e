using System;
using System.Collections.Generic;
using Solbetia.Foundation.Configurator.Contract;
using Solbetia.Foundation.Configurator.Engine;

namespace Solbetia.Foundation.Configurator.InternalContract
{
    /// <summary>
    /// One configurator session: the settings, the loaded configuration, the undo and redo history,
    /// the options the session knows and the last validation.
    /// </summary>
    public class SessionPayload
    {
        public SessionPayload(ConfiguratorSettings settings, string clientID)
        {
            Settings = settings;
            ClientID = clientID;
        }

        public ConfiguratorSettings Settings { get; private set; }

        public string ClientID { get; private set; }

        public PreloadSettings PreloadSettings { get; internal set; }

        public ConfigurationComponent Configuration { get; internal set; }

        internal List<HistoryEntry> UndoStack = new List<HistoryEntry>();

        internal List<HistoryEntry> RedoStack = new List<HistoryEntry>();

        internal int NextStateID = 1;

        /// <summary>
        /// The state the configuration is in: the ID of the last entry on the undo stack, 0 when
        /// nothing was changed since loading.
        /// </summary>
        internal int StateID { get { return UndoStack.Count == 0 ? 0 : UndoStack[UndoStack.Count - 1].StateID; } }

        /// <summary>
        /// The state of the last validation that found the configuration valid; null when none did.
        /// </summary>
        internal int? LastValidStateID;

        internal int? ValidatedStateID;

        internal ValidationResult LastValidation;

        /// <summary>
        /// The option each attached component was made from, by the component's InstanceID; its
        /// quantity limits are checked by Validate.
        /// </summary>
        internal Dictionary<Guid, SelectionOption> SourceOptions = new Dictionary<Guid, SelectionOption>();

        /// <summary>
        /// The options known under each component: those its children were loaded or attached from.
        /// </summary>
        internal List<KnownOption> KnownOptions = new List<KnownOption>();

        /// <summary>
        /// The categories GetCategoriesTree handed out, by their InstanceID: the component they
        /// belong to and their category path.
        /// </summary>
        internal Dictionary<Guid, KeyValuePair<ConfigurationComponent, string>> Categories =
            new Dictionary<Guid, KeyValuePair<ConfigurationComponent, string>>();
    }
}
