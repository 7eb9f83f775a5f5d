/*
 * Caches all races in a static dictionary keyed by id, which Load clears and refills from the
 * database. GetById, Values and Find read that cache and need Load first.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.ChildCare;

namespace TELBELIA.Persistence.ChildCare
{
    public class RaceFacade : BaseFacadeWC<Race>
    {
        private static RaceFacade instance_;
        private static Dictionary<uint, Race> race_;

        private static RaceFacade Instance => instance_ ?? (instance_ = new RaceFacade());

        public static Race GetById(uint id)
        {
            return race_.ContainsKey(id) ? race_[id] : null;
        }

        /// <summary>
        /// Each read copies the cached values into a new list, so changing the list does not touch
        /// the cache.
        /// </summary>
        public static List<Race> Values => race_.Values.ToList();

        public static void Load(IDbConnection conn = null)
        {
            if (race_ == null)
                race_ = new Dictionary<uint, Race>();

            race_.Clear();

            var list = Instance.List(conn);

            list.ForEach(c => race_[c.Id] = c);
        }

        public static Race Find(uint id)
        {
            return race_.Values.ToList().FirstOrDefault(x => x.Id == id);
        }
    }
}
