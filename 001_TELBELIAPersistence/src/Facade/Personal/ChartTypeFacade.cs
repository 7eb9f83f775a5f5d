/*
 * Caches all chart types in static fields on first use, sorted by Sort and then by ChartTypeId,
 * with a dictionary for lookup by id. Reset clears only the list, and the next call rebuilds both
 * the list and the dictionary. ById throws when the id is not loaded.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Personal;

namespace TELBELIA.Persistence.Facade.Personal
{
    public class ChartTypeFacade : BaseFacadeWC<ChartType>
    {
        private static List<ChartType> all_ = null;
        private static Dictionary<int, ChartType> info_ = new Dictionary<int, ChartType>();

        
        public static ChartType ById(int id, IDbConnection conn)
        {
            Load(conn);
            return info_[id];
        }

        public static List<ChartType> Types(IDbConnection conn, bool onlyActive = false)
        {
            Load(conn);
            // With onlyActive false every type is returned. The result is a new list, so callers
            // cannot reorder the cache.
            return all_.Where(x => !onlyActive || x.IsActive).ToList();
        }

        public static void Reset()
        {
            all_ = null;
        }

        private static void Load(IDbConnection conn)
        {
            if (all_ == null)
            {
                all_ = ChartTypeFacade.Instance.List(conn).OrderBy(x => x.Sort).ThenBy(x => x.ChartTypeId).ToList();
                // ToDictionary throws if two rows share a ChartTypeId.
                info_ = all_.ToDictionary(x => x.ChartTypeId, x => x);
            }
        }
    }
}
