/*
 * Defines ServiceItem, a service attached to a product with level, durations, price, sync keys,
 * nested secondary services, pricing storage and a date range. StandAloneServiceItem adds a
 * quantity to it. KnownType lets a StandAloneServiceItem be sent wherever a ServiceItem is
 * declared. The copy constructor builds a new item from an existing one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.CiscoCORE.Translator.Contracts
{
    [DataContract]
    [KnownType(typeof(StandAloneServiceItem))]
    public class ServiceItem
    {
        public ServiceItem()
        {
            IsSecondary = false;
        }

        /// <summary>
        /// src must not be null, since its members are read at once. Sync keys go into a new list.
        /// Secondary services are copied one by one through this same constructor, so every nested
        /// level gets new objects; a null list stays null.
        /// </summary>
        public ServiceItem(ServiceItem src)
        {
            ProductName = src.ProductName;
            ServiceLevelCode = src.ServiceLevelCode;
            SericeDurationYears = src.SericeDurationYears;
            ServiceDurationMonth = src.ServiceDurationMonth;
            Price = src.Price;
            IsSecondary = src.IsSecondary;
            DiscountPercent = src.DiscountPercent;
            Description = src.Description;
            SyncKeys = src.SyncKeys != null ? new LinkedList<string>(src.SyncKeys) : null;
            if (src.SecondaryServices != null)
            {
                SecondaryServices = new LinkedList<ServiceItem>();
                foreach (ServiceItem srv in src.SecondaryServices)
                    SecondaryServices.AddLast(new ServiceItem(srv));
            }
            // PricingStorage is assigned by reference, so the copy and src share one
            // PricingStorageInfo, and a change made through either one shows in both.
            PricingStorage = src.PricingStorage;

            // DateRange gets a new DateRangeInfo with its three values copied, so unlike
            // PricingStorage it is not shared; a null range stays null.
            if(src.DateRange != null)
            {
                DateRange = new DateRangeInfo
                {
                    StartDate = src.DateRange.StartDate,
                    EndDate = src.DateRange.EndDate,
                    EndDateSupported = src.DateRange.EndDateSupported
                };
            }
        }


        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public string ServiceLevelCode { get; set; }
        [DataMember]
        public int SericeDurationYears { get; set; }
        [DataMember]
        public int ServiceDurationMonth { get; set; }
        [DataMember]
        public decimal Price { get; set; }
        [DataMember]
        public LinkedList<string> SyncKeys { get; set; }
        [DataMember]
        public LinkedList<ServiceItem> SecondaryServices { get; set; }

        [DataMember]
        public bool IsSecondary { get; set; }

        [DataMember]
        public string[] ConfigErrorMessages { get; set; }

        [DataMember]
        public VersionInfoType OverrideSourceInfo { get; set; }

        [DataMember]
        public decimal DiscountPercent { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public PricingStorageInfo PricingStorage { get; set; }

        [DataMember]
        public DateRangeInfo DateRange { get; set; }
    }

    [DataContract]
    public class StandAloneServiceItem : ServiceItem
    {
        [DataMember]
        public decimal Qty { get; set; }
    }
}
