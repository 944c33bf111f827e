/*
 * Declares three marker attributes with no members; each can be placed only on fields, at most
 * once per field, and is not inherited.
 */
using System;

namespace Solbetia.Foundation.WPF.Core {
    [AttributeUsage(AttributeTargets.Field, AllowMultiple=false, Inherited=false)]
    public class NonMergableAttribute : Attribute {
    }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class SerializeByRefAttribute : Attribute {
    }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class SerializeItemsByRefAttribute : Attribute {
    }
}
