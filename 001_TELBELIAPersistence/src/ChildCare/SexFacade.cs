/*
 * Caches all sex values in a static dictionary keyed by id, which Load clears and refills from the
 * database. GetById, Values and Find read that cache and need Load first.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.ChildCare;

namespace TELBELIA.Persistence.ChildCare
{
    public class SexFacade : BaseFacadeWC<Sex>
    {
        private static SexFacade instance_;
        private static Dictionary<uint, Sex> values_;

        private static SexFacade Instance => instance_ ?? (instance_ = new SexFacade());

        public static Sex GetById(uint id)
        {
            return values_.ContainsKey(id) ? values_[id] : null;
        }

        public static List<Sex> Values => values_.Values.ToList();

        public static void Load(IDbConnection conn = null)
        {
            if (values_ == null)
                values_ = new Dictionary<uint, Sex>();

            values_.Clear();

            var list = Instance.List(conn);

            // Rows are stored through the indexer, so a duplicate id keeps the last row rather
            // than throwing as Add would.
            list.ForEach(c => values_[c.Id] = c);
        }

        public static Sex Find(uint id)
        {
            return values_.Values.ToList().FirstOrDefault(x => x.Id == id);
        }

    }
}
