/*
 * Derives each client's enrollment status from a flat list of dated PCSClientEnroll records. The
 * records are grouped by ClientId. Within a group, the latest record dated on or before a cut-off
 * stands for the client's state then. Only clients present in source can be returned.
 */
using TELBELIA.DomainModel.Common;
using System.Collections.Generic;
using System.Linq;
using System;

namespace TELBELIA.Persistence.Common
{
    public class PCSClientEnrollFacade : DBMapper.BaseFacade<PCSClientEnroll>
    {
        private static PCSClientEnrollFacade instance_;
        public static PCSClientEnrollFacade Instance
        {
            get { return instance_ ?? (instance_ = new PCSClientEnrollFacade()); }
        }

        /// <summary>
        /// Example: records day 1 active and day 5 inactive; day 3 gives active, so the client is
        /// excluded; day 6 gives inactive, so it is included. A client with no record at or before
        /// day is included.
        /// </summary>
        public static List<int> GetInactiveClientIds(List<PCSClientEnroll> source, DateTime day)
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
        /// Included when active going into from, or when any active record lies between from and to
        /// inclusive. Example: day 1 inactive and day 4 active, range day 2 to day 6, gives
        /// included.
        /// </summary>
        public static List<int> GetActiveClientIds(List<PCSClientEnroll> source, DateTime from, DateTime to)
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
