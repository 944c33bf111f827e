/*
 * Error for a model that cannot be built or mapped, such as DeviceProxy not finding a device
 * property. Internal constructors keep raising it within this assembly; the protected one serves
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Solbetia.CompositionHost
{
    public class RuntimeModelGenerationException : ApplicationException
    {
        internal RuntimeModelGenerationException()
        { 
        }

        internal RuntimeModelGenerationException(string message) : base(message)
        { 
        }

        internal RuntimeModelGenerationException(string message, Exception innerException) : base(message, innerException)
        { 
        }

        protected RuntimeModelGenerationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
