/*
 * A priced catalog item in the model tree that links a device object, a site and a drawing. It
 * starts as not validated and tied to a site. It prints as its catalog number, or else its name,
 * followed by its quantity.
 */
using NreAPI;
using System;


namespace ELTERIX.Advisors.Foundation.Model
{
    public class SKU : HierarchicalBaseObject
    {
        public SKU() : base()
        {
            this.ValidationState = "NotValidated";
            this.IsRelatedToSite = true;
        }

        public NreAPI.Device TheDevice { get; set; }
        public string CatalogNumber { get; set; }
        public string ValidationState { get; set; }
        public double Price { get; set; }
        public double TotalPrice { get; set; }
        public Site Site { get; set; }
        public Drawing Drawing { get; set; }

        [BaseObjectType]
        public override Type BaseObjectType { get { return this.GetType(); } }

        [BaseObjectAssemblyPath]
        public override string AssemblyPath { get { return this.BaseObjectType.Assembly.Location; } }

        public bool IsSystemSelected { get; set; }
        public string Vendor { get; set; }

        /// <summary>
        /// The named attribute constructor sets IsToUpdate to true, so this flag is tagged for
        /// update, unlike the type and assembly-path properties.
        /// </summary>
        [BaseObjectAttribute(".UNIQUE_IsRelatedToSite")]
        public bool IsRelatedToSite { get; set; }

        public override string ToString()
        {
            // A catalog number of "A1" with quantity 2 gives "A1(2)"; a null or empty number falls
            // back to Name.
            if (!string.IsNullOrEmpty(this.CatalogNumber))
            {
                return string.Format("{0}({1})", this.CatalogNumber, this.Quantity);
            }
            else
            {
                return string.Format("{0}({1})", this.Name, this.Quantity);
            }
        }
    }    
}
