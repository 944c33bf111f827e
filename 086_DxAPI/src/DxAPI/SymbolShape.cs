using System;
using BOOL = System.Boolean;
using NExpose;
namespace DxAPI
{
    public class SymbolShape : RectShape
    {
        public unsafe SymbolShape(GSymbolInst* pSource)
            : base((GRect*)pSource)
        {
        }
        public SymbolShape()
        {
        }

        protected unsafe GSymbolInst* GetSource(NXIOriginator* originator)
        {
            return (GSymbolInst*)GetSourceObject(originator);
        }
    }
}
