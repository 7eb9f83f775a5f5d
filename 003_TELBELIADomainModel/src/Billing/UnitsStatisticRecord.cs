/*
 * Describes one row of visit and unit counts per month, year, department, unit type and status,
 * bound to kdcbilling.vUnitsStatistic by its nested map class.
 */
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.Billing
{
    public class UnitsStatisticRecord
    {
        public int Month { get; set; }
        public int Year { get; set; }
        public string Department { get; set; }
        public string UnitType { get; set; }
        public string Status { get; set; }
        public int Visits { get; set; }
        public int Units { get; set; }
        public int MonthId { get; set; }

        public class UnitsStatisticRecordMap : BaseMap<UnitsStatisticRecord>
        {
            public UnitsStatisticRecordMap()
            {
                // Table and MapAll run in the constructor, so every new map instance sets up the
                // same binding.
                Table(@"kdcbilling.vUnitsStatistic");
                MapAll(
                );
            }
        }
    }
}
