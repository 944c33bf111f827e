namespace CommonDTO.CXEntities
{
    /// <summary>
    /// One row of bundle data; rows that share a bundlename describe the same bundle.
    /// </summary>
    public class CiscoBundleProductDTO
    {
        /// <summary>
        /// id of product
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// name of bundle
        /// </summary>
        public string bundlename { get; set; }

        /// <summary>
        /// description of bundle
        /// </summary>
        public string bundledescription { get; set; }

        /// <summary>
        /// minimum bundle line items
        /// </summary>
        public long? min { get; set; }

        /// <summary>
        /// maximim bundle line items
        /// </summary>
        public long? max { get; set; }

        /// <summary>
        /// list price of product
        /// </summary>
        public double? listprice { get; set; }

        /// <summary>
        /// minimum bundle category for ancillary items
        /// </summary>
        public long? categorymin { get; set; }

        /// <summary>
        /// maximim bundle category for ancillary items
        /// </summary>
        public long? categorymax { get; set; }

        /// <summary>
        /// Required flag of bundle category of ancillary items
        /// </summary>
        public bool? required { get; set; }

        /// <summary>
        /// belongs to only ancillaries: class of bundle purpose "Assoc" for ancillaries  "Host" for license
        /// </summary>
        public string classname { get; set; }

        /// <summary>
        /// belongs to only ancillaries: name of ancillary bundle category
        /// </summary>
        public string categoryname { get; set; }
    }
}
