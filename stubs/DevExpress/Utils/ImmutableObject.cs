// Stands in for DevExpress.Utils.ImmutableObject: the base of objects that do not change once made.
namespace DevExpress.Utils
{
    public abstract class ImmutableObject
    {
    }
}
