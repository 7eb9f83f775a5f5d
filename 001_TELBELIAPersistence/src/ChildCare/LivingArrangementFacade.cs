/*
 * Keeps every living arrangement in a static dictionary keyed by id. Load fills it from the
 * database, and GetById, Values and Find then read it. Calling any of those before Load meets a
 * null dictionary.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.ChildCare;

namespace TELBELIA.Persistence.ChildCare
{
    public class LivingArrangementFacade : BaseFacadeWC<LivingArrangement>
    {
        private static LivingArrangementFacade instance_;
        private static Dictionary<uint, LivingArrangement> livingArrangement_;

        private static LivingArrangementFacade Instance => instance_ ?? (instance_ = new LivingArrangementFacade());

        public static LivingArrangement GetById(uint id)
        {
            return livingArrangement_.ContainsKey(id) ? livingArrangement_[id] : null;
        }

        public static List<LivingArrangement> Values => livingArrangement_.Values.ToList();

        /// <summary>
        /// The dictionary is created only once and cleared before each refill, so rows removed
        /// since the last load drop out of the cache. A null conn is passed straight to List.
        /// </summary>
        public static void Load(IDbConnection conn = null)
        {
            if (livingArrangement_ == null)
                livingArrangement_ = new Dictionary<uint, LivingArrangement>();

            livingArrangement_.Clear();

            var list = Instance.List(conn);

            list.ForEach(c => livingArrangement_[c.Id] = c);
        }

        /// <summary>
        /// Each read returns a new empty LivingArrangement.
        /// </summary>
        public static LivingArrangement NullValue => new LivingArrangement();

        public static LivingArrangement Find(uint id)
        {
            return livingArrangement_.Values.ToList().FirstOrDefault(x => x.Id == id);
        }

    }
}
