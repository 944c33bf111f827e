/*
 * A flat model object that adds no data, reporting only its runtime type and assembly location.
 */
using System;

namespace ELTERIX.Advisors.Foundation.Model
{
    public class GeneralProperties : BaseObject
    {
        [BaseObjectType]
        public override Type BaseObjectType { get { return this.GetType(); } }

        [BaseObjectAssemblyPath]
        public override string AssemblyPath { get { return this.BaseObjectType.Assembly.Location; } }
    }
}
