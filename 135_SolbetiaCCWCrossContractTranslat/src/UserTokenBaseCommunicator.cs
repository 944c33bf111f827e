/*
 * Extends the token-based communicator so that it can start with a token obtained earlier, and
 * supplies fixed client credentials that are chosen by whether the configured endpoint uses online
 * CORE.
 */
using BeldeTia;
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.CiscoCORE.Translator.Implementation;
using Solbetia.Foundation.CCWConfigurator;
using System;
using ILogger = Solbetia.Foundation.CCWConfigurator.ILogger;

namespace Solbetia.CCWCrossContractTranslator
{
    public class UserTokenBaseCommunicator : TokenBasedCommunicator
    {
        public UserTokenBaseCommunicator(ConfigSetRequestParam param, TimeSpan span, ICache cache, ILogger logger) 
            : base(param, span, cache, logger)
        {
        }
        /// <summary>
        /// The logger is cast with "as", so an object that is not an ILogger reaches the base
        /// constructor as null.
        /// </summary>
        public UserTokenBaseCommunicator(ConfigSetRequestParam param, ICache cache, object logger, TimeSpan span, string token, DateTime? tokenTime, IOperationLogger oprationLogger) 
			: base(param, span, cache, logger as ILogger)
		{
			this.token = token;
			this.span = span;
			// With no value, tokenTime keeps whatever the base constructor set.
			if (tokenTime.HasValue)
			{
				this.tokenTime = tokenTime.Value;
			}
			OperationLogger = oprationLogger;
		}

		protected override bool GetClientIdAndClientSecret(ref string clientId, ref string secretId)
		{
			// A null param or endpoint gives the non-online credential pair.
			if (param != null && param.ccw_ws_endpointAddress != null && param.ccw_ws_endpointAddress.UseOnlineCORE)
			{
				clientId = "ONLINE_CLIENT_ID_PLACEHOLDER";
				secretId = "ONLINE_CLIENT_SECRET_PLACEHOLDER";
			}
			else
			{
				clientId = "CLIENT_ID_PLACEHOLDER";
				secretId = "CLIENT_SECRET_PLACEHOLDER";
			}

			return true;
		}
        
        /// <summary>
        /// Always false for this communicator.
        /// </summary>
        internal override bool CanUseSystemCridentals()
        {
            return false;
        }
    }
}
