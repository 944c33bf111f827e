// Stand-in for Infragistics.Shared.SubObjectBase (Infragistics Windows Forms): the base of the parts
// of a control's object model (rows, cells, headers), each able to carry a Tag.
namespace Infragistics.Shared
{
    public abstract class SubObjectBase
    {
        public object Tag { get; set; }
    }
}
