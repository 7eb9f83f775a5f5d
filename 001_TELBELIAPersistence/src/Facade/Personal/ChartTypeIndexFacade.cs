/*
 * Keeps the links between chart type groups and chart types in a static list that is loaded once.
 * Group filters that list by group id. AddToGroup and RemoveFromGroup save or delete one link in a
 * transaction, and on success they update the cached list in place instead of reloading it. Adding
 * a link that already exists, or removing one that is absent, returns true with an empty error and
 * does not touch the database.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Personal;

namespace TELBELIA.Persistence.Facade.Personal
{
    public class ChartTypeIndexFacade : BaseFacadeWC<ChartTypeIndex>
    {
        private static List<ChartTypeIndex> all_;

        public static List<ChartTypeIndex> All(IDbConnection conn)
        {
            Load(conn);
            return all_;
        }

        public static void Reset()
        {
            all_ = null;
        }

        public static List<int> GroupIds(int groupId, IDbConnection conn)
        {
            return Group(groupId, conn).Select(x => x.ChartTypeId).ToList();
        }

        public static List<ChartTypeIndex> Group(int groupId, IDbConnection conn)
        {
            return All(conn).Where(x => x.ChartTypeGroupId == groupId).ToList();
        }

        public static bool AddToGroup(int groupId, int chartTypeId, IDbConnection conn, out string error)
        {
            error = string.Empty;
            // GroupIds loads the cache through All, so all_ is not null by the time all_.Add runs.
            List<int> types = GroupIds(groupId, conn);
            if (!types.Contains(chartTypeId))
            {
                ChartTypeIndex index = new ChartTypeIndex()
                {
                    ChartTypeGroupId = groupId,
                    ChartTypeId = chartTypeId
                };
                bool res = TransactorWC.Run(conn, (c, t) => Instance.Save(c, t, index), out error);
                // The cache changes only when the save succeeded, so a failed transaction leaves
                // it matching the database.
                if (res) all_.Add(index);
                return res;
            }
            return true;
        }

        public static bool RemoveFromGroup(int groupId, int chartTypeId, IDbConnection conn, out string error)
        {
            error = string.Empty;
            // Group filters the cached elements without copying them, so item is an element of
            // all_ and all_.Remove can find it.
            ChartTypeIndex item = Group(groupId, conn).FirstOrDefault(x => x.ChartTypeId == chartTypeId);
            if (item != null)
            {
                bool res = TransactorWC.Run(conn, (c, t) => ChartTypeIndexFacade.Instance.Delete(c, t, item), out error);
                if (res) all_.Remove(item);
                return res;
            }
            return true;
        }

        private static void Load(IDbConnection conn)
        {
            if (all_ == null)
            {
                // The list stays in query order, without sorting.
                all_ = ChartTypeIndexFacade.Instance.List(conn);
            }
        }
    }
}
