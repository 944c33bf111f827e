/*
 * Supplies fixed product identification strings: name, edition, version in several lengths, and
 * release, availability and certification labels. All values are literals, so every call returns
 * the same text.
 */
using System;
namespace com.soldetro.dotnet
{
	using System.Runtime.Serialization;
	using TSProduct = com.soldetro.util.TSProduct;
	
    [Serializable]
    public class ProductInfo : TSProduct
    {
        private const string ProductNameValue = "SoldeTro Analysis";
        private const string EditionValue = "[Unknown Edition]";
        public const string UnknownRelease = "[Unknown Release]";
        public const string UnknownAvailability = "[Unknown Availability]";
        public const string UnknownCertification = "[Unknown Certification]";
        private const string VersionValue = "0.0.0.0000";
        private const long SerialVersionUid = 1L;

        /// <summary>
        /// Cuts the version before its third dot: for 0.0.0.0000 the dots sit at 1, 3 and 5, giving
        /// Substring(0, 5), which is 0.0.0. If the literal had exactly two dots, the third search
        /// would return -1 and Substring would throw ArgumentOutOfRangeException.
        /// </summary>
        public static string GetVersion()
        {
            string version = "0.0.0.0000";
            int first = version.IndexOf('.');
            int second = version.IndexOf('.', first + 1);
            int third = version.IndexOf('.', second + 1);
            return version.Substring(0, third);
        }
        
        public static string GetProductName()
        {
            return "SoldeTro Analysis";
        }
        
        public static string GetProductEdition()
        {
            return "[Unknown Edition]";
        }
        
        public ProductInfo()
        {
        }
        
        /// <summary>
        /// Keeps the text before the second dot: dots at 1 and 3 give Substring(0, 3), which is
        /// 0.0.
        /// </summary>
        public static string GetMajorMinorVersion()
        {
            string version = "0.0.0.0000";
            int first = version.IndexOf('.');
            int second = version.IndexOf('.', first + 1);
            return version.Substring(0, second);
        }
        
        public static string GetFullVersion()
        {
            return "0.0.0.0000";
        }
        
        public static string GetReleaseId()
        {
            return "Unknown";
        }
        
        public static string GetAvailabilityId()
        {
            return "Unknown";
        }
        
        public static string GetReleaseName()
        {
            // The release and availability names append a suffix word to the text of the matching
            // unknown label constant.
            return "[Unknown Release] Release";
        }
        
        public static string GetAvailabilityName()
        {
            return "[Unknown Availability] Availability";
        }
        
        public static string GetCertificationName()
        {
            return "[Unknown Certification]";
        }
        
        // TSProduct uses default serialization and has no (info, context) constructor.
        protected ProductInfo(SerializationInfo info, StreamingContext context)
        : base()
        {
		}
    }
}
