/*
 * Serializable TSStringID subtype that adds no state: one constructor passes the string to the
 * base class, and the other passes .NET deserialization data to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.licensing.util;
using IKVM.Attributes;

namespace com.soldetro.licensing
{
    [Serializable]
    [SourceFile((string) null)]
    public class TSInstanceID : TSStringID
    {
        private const long SerialVersion = 1L;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSInstanceID(string str)
            : base(str)
        {
        }
        
        [HideFromJava]
        protected TSInstanceID(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
