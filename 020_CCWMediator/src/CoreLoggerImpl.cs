/*
 * Adapts the IOperationLogger contract to an OperationLogger. Object logs pass straight through,
 * and each operation message is copied from the contract's LogInfo into this namespace's LogInfo
 * before being written. A null logger turns both calls into no-ops.
 */
using BeldeTia;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Communicator;
using System.Diagnostics;

// ReSharper disable once CheckNamespace
namespace CCWMediator
{
    public class CoreLoggerImpl : IOperationLogger
    {
        private OperationLogger logger;
        public CoreLoggerImpl(OperationLogger logger)
        {
            this.logger = logger;
        }
        
        public void LogObject(object obj, string subFolderName)
        {
            logger?.LogObject(obj, subFolderName);
        }

        public void WriteOperationMessage(Solbetia.CiscoCORE.Translator.Communicator.LogInfo logInfo, EventLogEntryType severity = EventLogEntryType.Information)
        {
            if (logger != null)
            {
                // IsJson picks ".json". A null FileExtension makes OperationLogger fall back to
                // ".xml".
                LogInfo info = new LogInfo()
                {
                    Direction = logInfo.Direction,
                    Text = logInfo.Text,
                    Operation = logInfo.Operation,
                    FileExtension = logInfo.IsJson? ".json" : null
                };

                logger.WriteOperationMessage(info, severity);
            }
        }
    }
}
