/*
 * A flat model object for a site whose data properties are tagged with attribute names through the
 * public attribute constructor, so each one has IsToUpdate set to true.
 */
using System;


namespace ELTERIX.Advisors.Foundation.Model
{
    public class Site : BaseObject
    {
        public Site() : base()
        {
        }

        [BaseObjectAttribute(".UNIQUE_IsHQ")]
        public Boolean IsHQ
        {
            get;set;
        }

        [BaseObjectAttribute(".SiteName")]
        public string SiteName
        {
            get;set;
        }

        [BaseObjectAttribute(".UNIQUE_IsSubDrawing")]
        public Boolean IsSubDrawing
        {
            get;set;
        }

        [BaseObjectAttribute(".UNIQUE_AutoIndex")]
        public int AutoIndex
        {
            get;set;
        }

        /// <summary>
        /// This property has no setter and always returns "YES", so every Site reports itself as
        /// managed.
        /// </summary>
        [BaseObjectAttribute(".IsManagedSite")]
        public string IsManagedSite
        {
            get {
                return "YES";
            }
        }

        [BaseObjectType]
        public override Type BaseObjectType { get { return this.GetType(); } }

        [BaseObjectAssemblyPath]
        public override string AssemblyPath { get { return this.BaseObjectType.Assembly.Location; } }
    }
}
