/*
 * Attaches a schedule record to each schedule-type operation in a list. FillSchedule queries
 * schedules only when the list holds at least one operation of type Schedule. It keeps one record
 * per operation id and writes it onto the matching operations of the same list, which it then
 * returns.
 */
using System.Collections.Generic;
using System.Linq;
using DBMapper.Filters;
using TELBELIA.DomainModel.Common;
using System.Data;
using Utilities = DBMapper.Utilities.Utilities;
using IsolationLevel = System.Data.IsolationLevel;

namespace TELBELIA.Persistence.Common
{
    public class EVNENIAClientScheduleFacade : DBMapper.BaseFacade<EVNENIAClientSchedule>
    {
        private static EVNENIAClientScheduleFacade instance_;
        public static EVNENIAClientScheduleFacade Instance
        {
            get { return instance_ ?? (instance_ = new EVNENIAClientScheduleFacade()); }
        }

        public EVNENIAClientScheduleFacade()
        {
        }
        
        public IList<EVNENIAClientOperation> FillSchedule(List<EVNENIAClientOperation> list)
        {
            if (list.Any(x => x.OperationId == EVNENIAOperationType.Schedule))
            {
                // Only the ids of Schedule operations are sent, so operations of other types
                // cannot match below.
                var filter = DBMapper.Filters.FilterFactory.EqualFilter("EVNENIAClientSchedule", "OperationId", list.Where(x => x.OperationId == EVNENIAOperationType.Schedule).Select(x => x.Id).ToList());
                var pagination = new DBMapper.Filters.PaginationFilter { CurrentPage = null, ItemsPerPage = null };
                var sort = new DBMapper.Filters.SortFilter { { "OperationId" }, { "0" } };
                // Grouping keeps only the first row per OperationId, which keeps the ToDictionary
                // keys unique.
                var schedules = Find(filter, pagination, sort, true).GroupBy(x => x.OperationId).Select(x => x.First()).ToList();
                if (schedules != null)
                {
                    var dictionary = schedules.ToDictionary(item => item.OperationId);
                    list.ForEach(x =>
                    {
                        if (dictionary.ContainsKey(x.Id)) x.Schedule = dictionary[x.Id];
                    });
                }
            }
            // The same list comes back, changed in place. Without Schedule operations it is
            // returned unchanged and no query runs.
            return list;
        }
    }
}
