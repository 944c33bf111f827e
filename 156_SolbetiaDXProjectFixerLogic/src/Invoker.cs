/*
 * Drives one run. It loads the project data, then loads the library data limited to the project's
 * product names, computes the id delta between them, and hands all three to UpdateLogic with the
 * project connection. The same instance serves as the logger passed to every step.
 */
using Solbetia.DXProject.Fixer.Interface;

namespace Solbetia.DXProject.Fixer.Logic
{
    public class Invoker
    {

        private IConnection libraryConnection;
        private IConnection projectConnection;
        private ILogger logger;

        /// <summary>
        /// Returns true whenever the run finishes without throwing; any exception propagates to the
        /// caller.
        /// </summary>
        public static bool Proceed(IConnection inlibraryConnection, IConnection inProjectConnection, ILogger inlogger)
        {
            Invoker invoke = new Invoker()
            {
                libraryConnection = inlibraryConnection,
                projectConnection = inProjectConnection,
                logger = inlogger
            };
            invoke.Proceed();
            return true;
        }
        private void Proceed()
        {
            ProjectDataCache projectDataCache = new ProjectDataCache(projectConnection, this);
            projectDataCache.CollectData();

            // This must follow the project collection, because the library queries are built from
            // projectDataCache.ProdNames.
            LibraryDataCache libraryDataCache = new LibraryDataCache(libraryConnection, this, projectDataCache.ProdNames);
            libraryDataCache.CollectData();

            Delta delta = new Delta(projectDataCache, libraryDataCache, this);
            delta.CreateData();

            new UpdateLogic(projectConnection, projectDataCache, libraryDataCache, delta, this).Proceed();
        }

        /// <summary>
        /// A null logger drops the message.
        /// </summary>
        internal void LogError(string msg)
        {
            if (logger != null)
            {
                logger.LogError(msg);
            }
        }
        internal void LogWarning(string msg)
        {
            if (logger != null)
            {
                logger.LogWarning(msg);
            }
        }
        internal void LogInfo(string msg)
        {
            if (logger != null)
            {
                logger.LogInfo(msg);
            }
        }
    }
}
