/*
 * Holds per-department counts for a year and month (total, free, reduced, paid and days) and maps
 * them to the telbelia_global.custom_roster table through a DBMapper class map.
 */
using DBMapper;

namespace TELBELIA.DomainModel.Common
{
    public class CustomRoster
    {
        public int Id { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int DepartmentId { get; set; }
        /// <summary>
        /// Total, Free, Reduced and Paid are stored as independent numbers; nothing here checks
        /// that Free, Reduced and Paid add up to Total.
        /// </summary>
        public int Total { get; set; }
        public int Free { get; set; }
        public int Reduced { get; set; }
        public int Paid { get; set; }
        public int Days { get; set; }
        public string Mask { get; set; }

        public class CustomRosterMap : BaseMap<CustomRoster>
        {
            public CustomRosterMap()
            {
                Table("telbelia_global.custom_roster");
                Map(x => x.Id).Identity();
                Map(x => x.DepartmentId, x => x.Year, x => x.Month, x => x.Total,
                    x => x.Days, x => x.Free, x => x.Reduced, x => x.Paid);
            }
        }
    }
}
