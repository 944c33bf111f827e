using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms;
using JalreTix;
using JalreTix.interfaces;

namespace Solbetia.SetDiscount
{
    /// <summary>
    ///     Validate xml using its xsd
    /// </summary>
    public class XmlValidator : IXmlValidator
    {
        /// <summary>
        ///     Valid status for the last validation method, True if it is valid otherwise False
        /// </summary>
        public bool IsValid {get; internal set; }

        /// <summary>
        ///     Check if the xml/xaml file is valid, and return a valid status with an error message
        /// </summary>
        /// <param name="pXml"></param>
        ///     the xml/xaml which is needed to be validated
        /// <param name="pErrMsg"></param>
        ///     Output parameter, error message in case of any errors
        /// <returns>Return True if it is Valid</returns>
        public bool Validate(string pXml, ref string pErrMsg)
        {
            var errored = false;

            // Parses the string as an element fragment with an empty namespace context.
            var reader = new XmlValidatingReader(pXml, XmlNodeType.Element, new XmlParserContext(null, new XmlNamespaceManager(new NameTable()), null, XmlSpace.None));
            // With no resolver, no external entities or schemas are fetched.
            reader.XmlResolver = null;

            reader.ValidationEventHandler += (sender, e) =>
                                             {
                                                 // Any error sets the flag; a later warning does
                                                 // not reset it.
                                                 errored = errored || e.Severity == XmlSeverityType.Error;
                                             };

            // Validation events are raised only while the reader advances, so the whole input must
            // be read.
            while (reader.Read())
            {
                // Read the whole document
            }

            reader.Close();

            IsValid = !errored;

            if (!IsValid)
            {
                pErrMsg = Resource.IDS_XML_FILE_VALIDATION_ERROR;
            }

            return !errored;
        }

        /// <summary>
        ///     Check if the discount item is valid
        /// </summary>
        /// <param name="pDiscount">Represent Discount Item</param>
        /// <param name="pErrMsg"></param>
        /// <returns>True if all discounts are valid otherwise False</returns>
        public bool IsValidDiscounts(DiscountInfo pDiscount, ref string pErrMsg)
        {
            // Each of the four discounts must lie in 0 to 100 inclusive. A NaN value passes,
            // because every comparison with NaN is false.
            if (pDiscount.HardwareDiscount < 0f || pDiscount.HardwareDiscount > 100f ||
                pDiscount.SoftwareDiscount < 0f || pDiscount.SoftwareDiscount > 100f ||
                pDiscount.ServiceDiscount < 0f || pDiscount.ServiceDiscount > 100f ||
                pDiscount.SubscriptionDiscount < 0f || pDiscount.SubscriptionDiscount > 100f)
            {
                pErrMsg = Resource.IDS_XML_VALIDATE_DISCOUNTS_FAILED;
                return false;
            }

            return true;
        }
    
        /// <summary>
        /// Check if the discount value is valid [0 - 100]
        /// </summary>
        /// <param name="pDiscount"></param>
        /// <param name="pErrMsg"></param>
        /// <returns></returns>
        public bool IsValidDiscounts(float pDiscount, ref string pErrMsg)
        {
            // Bounds are inclusive; a value equal to the minimum or maximum constant is accepted.
            if (pDiscount < Const.DISCOUNT_MIN_VAL || pDiscount > Const.DISCOUNT_MAX_VAL)
            {
                pErrMsg = Resource.IDS_XML_VALIDATE_DISCOUNTS_FAILED;
                return false;
            }

            return true;
        }
    }
}
