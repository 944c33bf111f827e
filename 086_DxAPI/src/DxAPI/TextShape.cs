/*
 * Wraps a native label as a rectangle shape and adds a font-resize helper. Generic operations on a
 * cloned label act on the label it was cloned from.
 */
using System;
using BOOL = System.Boolean;
using NExpose;
using System.Drawing;

namespace DxAPI
{
    public class TextShape : RectShape
    {
        public unsafe TextShape(GLabel* pSource) : base(pSource)
        {}

        /// <summary>
        /// Returns a new Font with the same name, style, charset and vertical flag in the new size
        /// and unit; a null font comes back as null.
        /// </summary>
        public static Font ChangeFontSize(Font font, float fontSize, GraphicsUnit unit)
        {
            if (font != null)
            {
                font = new Font(font.Name,
                    fontSize,
                    font.Style,
                    unit,
                    font.GdiCharSet,
                    font.GdiVerticalFont);
            }

            return font;
        }

        /// <summary>
        /// Returns null if no source resolves. A cloned label returns its source label, so generic
        /// edits reach that source, not the copy.
        /// </summary>
        protected override unsafe GObj* GetGenericSource(NXIOriginator* originator)
        {
            GLabel* pSource = (GLabel*)GetSourceObject(originator);
            if (pSource == null)
            {
                return null;
            }
            
            GLabel* pTextShape = pSource;
            
            if (pSource->IsCloned() != 0)
            {
                pTextShape = (GLabel*)pSource->GetClonedFrom();
            }

            GC.KeepAlive(this);
            return (GObj *)pTextShape;
        }

        protected unsafe GLabel* GetSource(NXIOriginator* originator)
        {
            return (GLabel*)GetSourceObject(originator);
        }
    }
}
