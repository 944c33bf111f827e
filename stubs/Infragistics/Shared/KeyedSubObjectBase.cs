// Stand-in for Infragistics.Shared.KeyedSubObjectBase (Infragistics Windows Forms): a part of a
// control's object model found by key (bands, columns).
namespace Infragistics.Shared
{
    public abstract class KeyedSubObjectBase : SubObjectBase
    {
        public string Key { get; set; }
    }
}
