/*
 * Turns a JSON weekday plan into flags and readable day names, and gives schedules date ranges.
 * GetAll filters schedules by type, then AdjustScheduleDates sets each entry's EndDate from the
 * next entry of the same client. Callers therefore get consecutive periods rather than isolated
 * start dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;

using Newtonsoft.Json;

using DBMapper;
using TELBELIA.DomainModel;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;

namespace TELBELIA.Persistence.Facade.CareView
{
    public class ClientScheduleFacade : BaseFacadeWC<ClientSchedule>
    {
        #region Public
        public static bool[] BinarySFCGPlan(string plan)
        {
            // Null or empty text yields seven false flags, one per weekday; otherwise the JSON
            // must be a boolean array.
            return !string.IsNullOrEmpty(plan) ? JsonConvert.DeserializeObject<bool[]>(plan) : new bool[7];
        }

        public static string TextualSFCGPlan(string plan)
        {
            var data = BinarySFCGPlan(plan);
            // Array position maps to DayOfWeek, with index 0 as Sunday; for example
            // [false,true,false,true,false,false,false] gives "Monday, Wednesday".
            var days = data.Select((x, index) => new { Checked = x, Day = (DayOfWeek)index }).Where(x => x.Checked).Select(x => x.Day).ToList();
            return string.Join(", ", days.Select(x => x.ToString()));
        }

        public static string GetDescription(ClientSchedule schedule)
        {
            // Only self-administered medication plans have a text description; every other type
            // returns an empty string.
            if (schedule.ScheduleType == ScheduleType.SelfAdministeredMedicationPlan)
            {
                return TextualSFCGPlan(schedule.Plan);
            }
            return string.Empty;
        }

        public static List<ClientSchedule> GetAll(IDbConnection conn, ScheduleType type)
        {
            var query = Instance.Query.Where(x => x.ScheduleType == type);
            var list = Instance.List(conn, query);

            AdjustScheduleDates(list);
            return list;
        }
        #endregion

        #region Protected
        public static void AdjustScheduleDates(List<ClientSchedule> list)
        {
            var grouped = list.GroupBy(x => x.ClientId);
            foreach (var group in grouped)
            {
                var sorted = group.OrderBy(d => d.Date).ToList();
                var count = sorted.Count;
                for (int j = 0; j < count; j++)
                {
                    ClientSchedule entry = sorted[j];
                    // Each entry ends the day before the next one starts and the latest stays
                    // open, so start days 1, 10 and 20 give end days 9, 19 and none.
                    entry.EndDate = j >= count - 1 ? null : (DateTime?)sorted[j + 1].Date.AddDays(-1);
                }
            }
        }
        #endregion
    }
}
