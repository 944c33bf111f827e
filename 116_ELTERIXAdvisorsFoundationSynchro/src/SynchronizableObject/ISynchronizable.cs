/*
 * Reports an assembly path and the BaseObject type to build from it; BaseObjectFactory uses both
 * to choose what to create.
 */
using System;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject
{
    public interface ISynchronizable
    {
        string GetBaseObjectAssemblyPath();

        Type GetBaseObjectType(string assemblyPath);
    }
}
