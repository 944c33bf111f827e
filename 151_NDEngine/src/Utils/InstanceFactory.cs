/*
 * Creates objects via Activator.CreateInstance, which picks a constructor matching the arguments;
 * the generic form casts the result to T.
 */
using System;

namespace NDEngine.Utils
{
    public static class InstanceFactory
    {
        public static T CreateInstance<T>(params object[] args)
        {
            return (T)CreateInstance(typeof(T), args);
        }

        public static object CreateInstance(this Type type, params object[] args)
        {
            return Activator.CreateInstance(type, args);
        }
    }
}
