/*
 * A hierarchical model node for a drawing, holding its full path, a site flag and a parent drawing
 * that is separate from the inherited Parent; its text form is the path alone.
 */
using System;

namespace ELTERIX.Advisors.Foundation.Model
{
    public class Drawing : HierarchicalBaseObject
    {
        public string DrawingFullPath { get; set; }
        public bool IsDefinedAsSite { get; set; }
        public Drawing ParentDrawing { get; set; }

        [BaseObjectType]
        public override Type BaseObjectType { get { return this.GetType(); } }

        [BaseObjectAssemblyPath]
        public override string AssemblyPath { get { return this.BaseObjectType.Assembly.Location; } }

        public Drawing() : base()
        {
        }

        public override string ToString()
        {
            return this.DrawingFullPath;
        }
    }
}
