/*
 * Holds one condition row: a deal start and finish number, a voucher count and cost, and two text
 * fields.
 */
namespace CommonDTO.CXEntities
{
    public class CiscoDNAConditionDTO
    {
        public int id { get; set; }
        public double deal_start_number { get; set; }
        public double deal_finish_number { get; set; }
        public int vouchers_number { get; set; }
        public double voucher_cost { get; set; }
        public string seeding_bonus { get; set; }
        public string cisco_capital { get; set; }
    }
}
