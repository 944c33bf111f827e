/*
 * A hierarchical model node that adds no data of its own, reporting only its runtime type and that
 * type's assembly file location.
 */
using NreAPI;
using System;

namespace ELTERIX.Advisors.Foundation.Model
{
    public class Container : HierarchicalBaseObject
    {
        public Container()
        {

        }

        [BaseObjectType]
        public override Type BaseObjectType { get { return this.GetType(); } }

        [BaseObjectAssemblyPath]
        public override string AssemblyPath { get { return this.BaseObjectType.Assembly.Location; } }
    }
}
