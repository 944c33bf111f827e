/*
 * Carries one discount percentage per item category plus a flag, and DiscountItem.SetDiscount
 * reads the rate that matches each item's category.
 */
namespace Solbetia.SetDiscount
{
    public class DiscountInfo
    {
        public float HardwareDiscount { get; set; }
        public float SoftwareDiscount { get; set; }
        public float ServiceDiscount { get; set; }
        public float SubscriptionDiscount { get; set; }

        public bool IsSpecificDisocunt { get; set; }

        public DiscountInfo()
        {
        }
    }
}
