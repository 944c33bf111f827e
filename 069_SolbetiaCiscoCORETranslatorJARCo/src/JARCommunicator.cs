/*
 * Exposes the local Java process to the Communicator base: the support flag comes from
 * JARInvoker's configuration, the URL from JARInvoker.GetURL, and the communicator always reports
 * itself as local.
 */
namespace Solbetia.CiscoCORE.Translator.JARCommunicator
{
    using Solbetia.CiscoCORE.Translator.Communicator;
    using System;
    public class JARCommunicator : Communicator
    {
        public override bool OnCheckSupported()
        {
            return JARInvoker.OnCheckSupported;
        }

        /// <summary>
        /// Gives an empty string if GetURL throws, which is the same result GetURL returns when no
        /// port is recorded.
        /// </summary>
        public override string GetURL()
        {
            string res = string.Empty;

            try
            {
                res = JARInvoker.GetURL(Logger);
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return res;
        }

        /// <summary>
        /// A JAR counts as valid when GetURL gives a non-empty URL, so calling this also starts the
        /// process if it is not running.
        /// </summary>
        public static bool IsJarValid(ILogger logger)
        {
            string res = string.Empty;

            try
            {
                res = JARInvoker.GetURL(logger);
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
            }

            return !string.IsNullOrEmpty(res);
        }

        public override bool IsLocal()
        {
            return true;
        }
    }
}
