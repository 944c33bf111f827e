/*
 * Wraps a native package as a container shape, casting its pointer to the wiring-closet type the
 * base constructor takes.
 */
using System;
using BOOL = System.Boolean;
using NExpose;

namespace DxAPI
{
    public class GroupShape : ContainerShape
    {
        public unsafe GroupShape(GPackage* pSource) : base((GWiringCloset*)pSource)
        {}

        public GroupShape()
        {
        }

        protected unsafe GPackage* GetSource(NXIOriginator* originator)
        {
            return (GPackage*)GetSourceObject(originator);
        }
    }
}
