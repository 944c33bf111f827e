using System.Collections.Generic;
using Solbetia.Foundation.Configurator.Contract;

namespace Solbetia.Foundation.Configurator.InternalContract
{
    /// <summary>
    /// The engine behind DesktopConfigurator. It keeps no state of its own: every call works on the
    /// SessionPayload it is given, which holds the configuration and its undo and redo history.
    /// </summary>
    public interface IConfigurationEngine
    {
        SessionPayload Initialize(ConfiguratorSettings settings, string clientID);

        /// <summary>
        /// Loads a configuration tree into the payload (a new payload when null), clearing its history.
        /// </summary>
        SessionPayload InitConfiguration(ConfigurationComponent configurationTree, SessionPayload payload,
            PreloadSettings preloadSettings, string clientID);

        EngineResponse Attach(ConfigurationComponent parentComponent, SelectionOption option, int quantity,
            ContentSlotID slotID, IEnumerable<string> instanceTags, SessionPayload payload);

        EngineResponse Detach(ConfigurationComponent component, SessionPayload payload);

        EngineResponse ChangeQuantity(ConfigurationComponent component, int newQuantity, SessionPayload payload);

        EngineResponse Replace(ConfigurationComponent component, ContentItemInfo newComponent, int quantity, SessionPayload payload);

        EngineResponse Move(ConfigurationPath oldPath, ConfigurationPath newPath, SessionPayload payload);

        ConfigurationComponent GetConfiguration(SessionPayload payload);

        EngineResponse ApplyActions(IEnumerable<AtomicAction> actions, SessionPayload payload);

        EngineResponse Undo(SessionPayload payload);

        EngineResponse Redo(SessionPayload payload);

        EngineResponse ReturnToLastValidConfiguration(SessionPayload payload);

        /// <summary>
        /// The response's Result is a ValidationResult.
        /// </summary>
        EngineResponse Validate(SessionPayload payload, IgnoreMessagesDelegate ignoreMessages, ValidaitonOptions options);

        IEnumerable<SelectionCategory> GetCategoriesTree(ConfigurationComponent component, SessionPayload payload);

        SelectionOptionList GetOptions(SelectionCategory category, SessionPayload payload);

        SelectionOptionList GetOptions(ConfigurationComponent component, SessionPayload payload);

        SelectionOptionList GetOptions(string tag, IEnumerable<Requirement> requirements, SessionPayload payload);
    }

    /// <summary>
    /// What an engine operation gives back: the operation's result and the payload it worked on.
    /// </summary>
    public class EngineResponse
    {
        public EngineResponse(OperationResult result, SessionPayload payload)
        {
            Result = result;
            Payload = payload;
        }

        public OperationResult Result { get; private set; }

        public SessionPayload Payload { get; private set; }
    }
}
