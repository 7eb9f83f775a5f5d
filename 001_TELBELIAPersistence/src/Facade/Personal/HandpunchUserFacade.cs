/*
 * Reads the handpunch user records for one location and keeps a single record per SSN, the one
 * with the latest DateRecord.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;

using DBMapper;
using TELBELIA.DomainModel.Personal;

#endregion

namespace TELBELIA.Persistence.Facade.Personal
{
    /// <summary>Database read/write access for HandpunchUser objects</summary>
    public class HandpunchUserFacade : DBMapper.BaseFacade<HandpunchUser>
    {
        public static List<HandpunchUser> ByLocation(int location)
        {
            var sql = Reader.Query
                .Where(x => x.Location == location);

            // Grouping happens in memory after the query; because OrderBy is stable, records with
            // the same DateRecord resolve to the last one in read order.
            return Reader.List(sql).GroupBy(x => x.SSN).Select(x => x.OrderBy(d => d.DateRecord).Last()).ToList();
        }
    }
}
