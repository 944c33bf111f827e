/*
 * Declares reading a BaseObjectCollection, given a type name string that defaults to empty, and
 * writing a collection back with a bool result.
 */
using ELTERIX.Advisors.Foundation.Model;
using ELTERIX.Advisors.Foundation.Synchronizer.Factory;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject;

namespace ELTERIX.Advisors.Foundation.Synchronizer
{
    public interface ISynchronizer
    {
        BaseObjectCollection<BaseObject> GetObjects(string piggyTypeName = "");

        bool UpdateObjects(BaseObjectCollection<BaseObject> baseObjectsToUpdate, bool isIncludeAllBaseObjects = false);
    }
}
