/*
 * Caches chart type groups sorted by name in a static list that is loaded on first read. Add saves
 * one new group in a transaction and, only if that succeeds, clears the cache, so the next read
 * reloads the groups with the new row included.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Personal;

namespace TELBELIA.Persistence.Facade.Personal
{
    public class ChartTypeGroupFacade : BaseFacadeWC<ChartTypeGroup>
    {
        private static List<ChartTypeGroup> all_ = null;

        public static bool Add(string text, IDbConnection conn, out string error)
        {
            ChartTypeGroup gr = new ChartTypeGroup()
            {
                Name = text
            };
            // The error text is whatever TransactorWC.Run puts in its out parameter.
            bool res = TransactorWC.Run(conn, (c, t) => ChartTypeGroupFacade.Instance.Save(c, t, gr), out error);
            if (res)
                Reset();
            return res;
        }

        public static List<ChartTypeGroup> All(IDbConnection conn)
        {
            Load(conn);
            // This returns the cached list itself, so a caller that changes it changes what every
            // later caller sees.
            return all_;
        }

        public static ChartTypeGroup ById(int id, IDbConnection conn)
        {
            Load(conn);
            // Returns null when no group has this id.
            return all_.FirstOrDefault(x => x.ChartTypeGroupId == id);
        }

        public static void Reset()
        {
            all_ = null;
        }

        private static void Load(IDbConnection conn)
        {
            if (all_ == null)
            {
                all_ = ChartTypeGroupFacade.Instance.List(conn).OrderBy(x => x.Name).ToList();
            }
        }
    }
}
