/*
 * Rectangle shape over a native wiring-closet object, passed to RectShape and cast back by
 * GetSource.
 */
namespace DxAPI
{
    public class ContainerShape : RectShape 
    {
        public unsafe ContainerShape(GWiringCloset* pSource) 
            : base((GRect*)pSource) { }
        public ContainerShape() { }

        protected unsafe GWiringCloset* GetSource(NXIOriginator* originator)
        {
            return (GWiringCloset*)GetSourceObject(originator);
        }
    }
}
