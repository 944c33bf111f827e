// Stands in for DevExpress.Utils.DefaultBoolean: a three-state flag (true, false, or the control's default).
namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }
}
