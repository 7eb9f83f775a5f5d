/*
 * Derives each client's activity status from a flat list of dated activity records. The records
 * are grouped by ClientId. Within a group, the latest record dated on or before a cut-off is taken
 * as the client's status at that point. Only clients with at least one record in source can appear
 * in a result.
 */
using TELBELIA.DomainModel.Common;
using System.Collections.Generic;
using System.Linq;
using System;

namespace TELBELIA.Persistence.Common
{
    public class HDMClientActivityFacade : DBMapper.BaseFacade<HDMClientActivity>
    {
        private static HDMClientActivityFacade instance_;
        public static HDMClientActivityFacade Instance
        {
            get { return instance_ ?? (instance_ = new HDMClientActivityFacade()); }
        }

        /// <summary>
        /// Example: records day 1 active and day 5 inactive; for day 3 the latest is day 1, active,
        /// so the client is excluded; for day 6 it is included. A client whose records all come
        /// after day is included too.
        /// </summary>
        public static List<int> GetInactiveClientIds(List<HDMClientActivity> source, DateTime day)
        {
            var result = new List<int>();

            var map = source.GroupBy(x => x.ClientId);

            foreach (var group in map)
            {
                var last = group.OrderBy(x => x.Date).
                    LastOrDefault(x => x.Date <= day);
                if (last == null || !last.IsActive)
                    result.Add(group.Key);
            }

            return result;
        }
        /// <summary>
        /// Example: records day 1 inactive and day 4 active, range day 2 to day 6. The status going
        /// into day 2 is inactive, but the active record on day 4 falls within the inclusive range,
        /// so the client is included.
        /// </summary>
        public static List<int> GetActiveClientIds(List<HDMClientActivity> source, DateTime from, DateTime to)
        {
            var result = new List<int>();

            var map = source.GroupBy(x => x.ClientId);
            foreach (var group in map)
            {
                var last = group.OrderBy(x => x.Date).
                    LastOrDefault(x => x.Date <= from);
                if (last != null && last.IsActive)
                    result.Add(group.Key);
                else if (group.Any(x => x.Date >= from && x.Date <= to && x.IsActive))
                    result.Add(group.Key);
            }

            return result;
        }
    }
}
