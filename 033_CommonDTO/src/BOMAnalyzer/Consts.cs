/*
 * Holds the enums the analyzer DTOs share; the Status fields and ExtraCalculation names use them.
 */
namespace CommonDTO.BOMAnalyzer
{
    public class Consts
    {
        /// <summary>
        /// These members have no explicit values, so they count from 0 in order: Eox is 0 and
        /// Promotions is 3.
        /// </summary>
        public enum BOMAnalyzerModuleEnum
        {
            Eox,
            Programs,
            Bundles,
            Promotions
        }

        public enum BOMColumns
        {
            ItemId,
            Name,
            CatalogNumber,
            Vendor,
            Description,
            Quantity,
            UnitPrice,
            ProratedUnitListPrice,
            Currency,
            ExchangeRate,
            UsdUnitPrice,
            Duration,
            ListPrice,
            ExtendedPrice,
            Discount,
            TotalPrice,
            EffectiveDiscount,
            Credits
        }

        /// <summary>
        /// Numbered from 1, so the 0 that a new ModuleSummaryResult or ModuleDetailedResult holds
        /// in Status matches no member.
        /// </summary>
        public enum ModuleExecutionStatus
        {
            running = 1, 
            success = 2, 
            terminate_by_client = 3, 
            terminate_by_service = 4, 
            failed = 5,
            missing = 6
        }

        public enum ModulesExtraCalculations
        {
            FutureCalculation
        }
    }
}
